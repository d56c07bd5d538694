/*
 * Carries a purchase page's outcome as public fields only.
 */
using System;

namespace PGPurchasePageDecl1
{
	public class SPurchasePageResult
	{
		public bool Purchase;
		public string DiscountCode;
		public Guid? PromoCodeID;
		public SPurchaseOption PurchaseOption;
	}
}
