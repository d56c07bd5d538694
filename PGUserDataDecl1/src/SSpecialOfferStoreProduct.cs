/*
 * Serializable pair of store product ID strings, one old and one new, as listed in
 * SSpecialOffer.StoreProducts.
 */
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SSpecialOfferStoreProduct
	{
		[DataMember()]
		public string OldStoreProductID;
		[DataMember()]
		public string NewStoreProductID;

		public SSpecialOfferStoreProduct()
		{
		}
	}
}
