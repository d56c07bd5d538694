/*
 * Places one store product at a position in a product list; ProductData is a reference, so with
 * IsReference the same product object can be shared with the reply's StoreProducts.
 */
using GarviViaMetadataDecl2;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet1StoreProductsListItemData
    {
        /// <summary>
        /// Описание продукта
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SApplicationVersionDataGet1StoreProductData ProductData;

        /// <summary>
        /// Позиция в списке
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long Position;
    }
}
