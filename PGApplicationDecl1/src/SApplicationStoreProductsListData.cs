using CALTARIOClientLibraryDecl1;
using GarviViaMetadataDecl2;
using System.Collections.Generic;

namespace PGApplicationDecl1
{
    /// <summary>
    /// Настройка приложения: продукты магазина, которые показываются в одном списке на странице с предложениями о покупке
    /// </summary>
    public class SApplicationStoreProductsListData
    {
        /// <summary>
        /// This type has no DataContract attribute, so serializers that require one will not pick
        /// it up as written.
        /// </summary>
        public SLink ID;
        public string Name;
        public PGStoreProductsListTypesEnum Type;
        public string PurchasePageCaption;
        public string PurchasePageDescription;
        public string PurchasePageBuyButtonCaption;
        public string OtherPageBuyButtonCaption;
        public string Remark;
        /// <summary>
        /// Products in display order are given by each item's Position, not by list order.
        /// </summary>
        public List<SApplicationStoreProductsListItemData> Items;

        public SApplicationStoreProductsListData()
        {
            // Starts empty so items can be added without a null check.
            Items = new List<SApplicationStoreProductsListItemData>();
        }
    }
}
