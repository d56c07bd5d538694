using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    /// <summary>
    /// Настройка приложения: продукты магазина, которые показываются в одном списке на странице с предложениями о покупке
    /// </summary>
    public class SApplicationStoreProductsListItemData
    {
        /// <summary>
        /// Identifier of this list entry.
        /// </summary>
        public SLink ID;
        /// <summary>
        /// Refers to a product setting by its identifier rather than holding a copy of it.
        /// </summary>
        public SLink StoreProductID;
        public long Position;
    }
}
