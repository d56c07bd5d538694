/*
 * Plain data carriers: the purchasable options, the result the page produces, and the settings the
 * page starts from.
 */
using System;
using System.Collections.Generic;
using GarviViaCommonLogicDecl1;
using AIPortableService2;

namespace PGPurchasePage1
{
    public class SPurchaseOption
    {
        public Int64 OrderIndex;

        public String ProductID;

        public String ShortCaption;

        public String Title;

        public String Description;
    }


    public class SPurchasePageResult
    {
        public Boolean Purchase;
        public String DiscountCode;
        /// <summary>
        /// Null when no promo code applies.
        /// </summary>
        public Nullable<Guid> PromoCodeID;
        public SPurchaseOption PurchaseOption;
    }

    public class SPurchasePageSettings
    {
        /// <summary>
        /// Held as an SDynamicReference rather than an ASkinManager instance.
        /// </summary>
        public SDynamicReference SkinManager;

        public SApplicationData ApplicationData;

        public SApplicationLicenseInfo LicenseInfo;

        public List<SPurchaseOption> ProductsToPurchase;

        public SPurchasePageSettings()
        {
            // Starts empty so products can be added without a null check.
            this.ProductsToPurchase = new List<SPurchaseOption>();
        }
    }
}
