/*
 * Full product record without DataContract attributes. It adds SLink identifiers, a begin and
 * optional end date, and a remark to the fields the Get1 and Get2 records expose.
 */
namespace PGStoreProductDecl1
{
	using System;
	using CALTARIOClientLibraryDecl1;
	using GarviViaMetadataDecl2;

	public class SStoreProductData
	{
		public SLink ID;
		public SLink ApplicationID;
		public PGStoreTypesEnum StoreType;
		public DateTime BeginDate;
		public DateTime? EndDate;
		public bool IsActive;
		public bool IsConsumable;
		public bool IsMain;
		public string StoreProductID;
		public PGApplicationFunctionalityTypesEnum ApplicationFunctionalityType;
		public TimeSpan? GameTime;
		public double? Sum;
		public string Remark;
	}
}
