/*
 * Serializable store product entry keyed by a StoreProductID string, with flags, an enum
 * functionality type and a nullable sum and game time.
 */
using System;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SStoreProduct
	{
		[DataMember(Order = 100)]
		public bool? IsActive;
		[DataMember(Order = 101)]
		public bool? IsSubscription;
		[DataMember(Order = 102)]
		public string Caption;
		[DataMember()]
		public string StoreProductID;
		[DataMember()]
		public bool IsMain;
		/// <summary>
		/// Order 103 writes this after Caption at 102, although it is declared among unordered
		/// members; declaration position does not set the order.
		/// </summary>
		[DataMember(Order = 103)]
		public string ContentShortID;
		[DataMember()]
		public bool IsConsumable;
		[DataMember()]
		public PurchaseFunctionalityTypesEnum FunctionalityType;
		[DataMember()]
		public double? Sum;
		[DataMember()]
		public TimeSpan? GameTime;

		public SStoreProduct()
		{
		}
	}
}
