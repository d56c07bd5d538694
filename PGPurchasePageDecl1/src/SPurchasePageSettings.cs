/*
 * Public-field settings for a purchase page, derived from AComponentSettings; only the product
 * list gets a value at construction.
 */
using AIPortableApplicationService1;
using AIPortableService2;
using System.Collections.Generic;
using GarviViaCommonLogicDecl1;

namespace PGPurchasePageDecl1
{
	public class SPurchasePageSettings : AComponentSettings
	{
		public SDynamicReference SkinManager;

		public SApplicationData ApplicationData;
		public SApplicationLicenseInfo LicenseInfo;

		public List<SPurchaseOption> ProductsToPurchase;
		public string ContentShortID;

		public string PageCaption;
		public string ProductListDescription;
		public string BuyButtonCaption;

		public SPurchasePageSettings() : base()
		{
			// Lets callers add options right after construction without a null check.
			ProductsToPurchase = new List<SPurchaseOption>();
		}
	}
}
