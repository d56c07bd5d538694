/*
 * Defines the Get2 request and result contracts. A caller sends a store type and an application
 * Guid and receives a list of product records. Unlike Get1 records, each record also carries
 * IsActive. All types use IsReference=true, so shared objects serialize once and are then
 * referenced.
 */
namespace PGStoreProductDecl1
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using CALTARIOClientLibraryDecl1;
	using GarviViaMetadataDecl2;

	[DataContract(IsReference=true)]
	public class SStoreProductsGet2Params
	{
		[DataMember]
		public StoreProductsGet2StoreTypesEnum StoreType;
		
		[DataMember]
		public Guid ApplicationID;
	}

	[DataContract(IsReference=true)]
	public class SStoreProductsGet2Result
	{
		/// <summary>
		/// The list starts empty here, but DataContractSerializer skips constructors, so after
		/// deserialization it depends on the payload.
		/// </summary>
		public SStoreProductsGet2Result()
		{
			this.StoreProducts = new List<SStoreProductsGet2StoreProductData>();
		}

		[DataMember]
		public List<SStoreProductsGet2StoreProductData> StoreProducts;
	}

	[DataContract(IsReference=true)]
	public class SStoreProductsGet2StoreProductData
	{
		[DataMember]
		public string StoreProductID;
		
		[DataMember]
		public bool IsMain;

		[DataMember]
		public bool IsActive;

		[DataMember]
		public bool IsConsumable;

		[DataMember]
		public StoreProductsGet2FunctionalityTypesEnum FunctionalityType;

		/// <summary>
		/// GameTime and Sum are nullable, so a record can omit either and it serializes as nil.
		/// </summary>
		[DataMember]
		public TimeSpan? GameTime;

		[DataMember]
		public double? Sum;
	}
}
