/*
 * Puts one store product at a position in a product list; ProductData is a reference, and
 * IsReference lets a product shared with StoreProducts be serialized once.
 */
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet4StoreProductsListItemData
    {
        /// <summary>
        /// Описание продукта
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SApplicationVersionDataGet4StoreProductData ProductData;

        /// <summary>
        /// Позиция в списке
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long Position;
    }
}
