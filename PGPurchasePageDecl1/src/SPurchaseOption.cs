/*
 * Holds the fields of one purchasable option, with no behavior of its own.
 */
namespace PGPurchasePageDecl1
{
	public class SPurchaseOption
	{
		public long OrderIndex;
		
		public string ProductID;
		/// <summary>
		/// Links to another option object of this same type.
		/// </summary>
		public SPurchaseOption WithoutDiscountProduct;

		public string ShortCaption;
		
		public string Title;
		public string Description;

		public string PricePrefix;
		public string PriceSuffix;
	}
}
