/*
 * Data handed to AContentSkin.SettingsApply: the license, the products, a checked discount code,
 * and promotion details with its time window and discount.
 */
using System;
using System.Collections.Generic;
using AIPortableService2;
using PGPurchasePageDecl1;

namespace PGPurchasePage1
{
    public class SContentSkinSettings
    {
        public SApplicationLicenseInfo LicenseInfo;
        public List<SPurchaseOption> ProductsToPurchase;
        public String CheckedDiscountCode;
        public Boolean IsPromoActionActive;
        public DateTime PromoActionStart;
        public DateTime PromoActionEnd;
        public String PromoActionCaption;
        public String PromoActionDescription;
        public Double PromoActionDiscount;

        public SContentSkinSettings()
        {
            // Starts empty so products can be added without a null check.
            this.ProductsToPurchase = new List<SPurchaseOption>();
        }
    }
}
