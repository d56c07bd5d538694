using GarviViaMetadataDecl2;
using System.Collections.Generic;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    /// <summary>
    /// Настройка приложения: настройки в определенном магазине
    /// </summary>
    public class SApplicationStoreData
    {
        public SLink ID;

        /// <summary>
        /// Тип магазина
        /// </summary>
        public PGStoreTypesEnum StoreType;

        /// <summary>
        /// Продукты
        /// </summary>
        public List<SApplicationStoreProductData> Products;

        /// <summary>
        /// Named product lists for purchase pages; their items refer to entries in Products by
        /// identifier.
        /// </summary>
        public List<SApplicationStoreProductsListData> StoreProductsLists;

        public SApplicationStoreData()
        {
            Products = new List<SApplicationStoreProductData>();
            // Both lists start empty so callers can add to them without null checks.
            StoreProductsLists = new List<SApplicationStoreProductsListData>();
        }
    }
}
