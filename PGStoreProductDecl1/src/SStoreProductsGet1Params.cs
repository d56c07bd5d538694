/*
 * Get1 request input: a store type and an application Guid, shaped like the Get2 parameters.
 */
namespace PGStoreProductDecl1
{
	using System;
	using System.Runtime.Serialization;
	using CALTARIOClientLibraryDecl1;
	using GarviViaMetadataDecl2;

	[DataContract(IsReference=true)]
	public class SStoreProductsGet1Params
	{
		[DataMember]
		public StoreProductsGet1StoreTypesEnum StoreType;
		
		[DataMember]
		public Guid ApplicationID;
	}
}
