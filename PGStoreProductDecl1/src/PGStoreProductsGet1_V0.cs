/*
 * Defines the serialized result of a Get1 store-product query: one result object holding a list of
 * per-product records. IsReference=true makes DataContractSerializer keep object identity, so a
 * record shared in the graph is written once and referenced.
 */
namespace PGStoreProductDecl1
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using CALTARIOClientLibraryDecl1;
	using GarviViaMetadataDecl2;

	[DataContract(IsReference=true)]
	public class SStoreProductsGet1Result
	{
		/// <summary>
		/// DataContractSerializer does not run constructors, so a deserialized result gets its list
		/// only from the payload.
		/// </summary>
		public SStoreProductsGet1Result()
		{
			this.StoreProducts = new List<SStoreProductsGet1StoreProductData>();
		}

		[DataMember]
		public List<SStoreProductsGet1StoreProductData> StoreProducts;
	}

	[DataContract(IsReference=true)]
	public class SStoreProductsGet1StoreProductData
	{
		[DataMember]
		public string StoreProductID;
		
		[DataMember]
		public bool IsMain;

		[DataMember]
		public bool IsConsumable;

		[DataMember]
		public StoreProductsGet1FunctionalityTypesEnum FunctionalityType;

		[DataMember]
		public TimeSpan? GameTime;

		[DataMember]
		public double? Sum;
	}
}
