/*
 * Binds one store product description to a position in a product list; because ProductData is a
 * reference, IsReference allows it to share one serialized instance with StoreProducts.
 */
using GarviViaMetadataDecl2;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet3StoreProductsListItemData
    {
        /// <summary>
        /// Описание продукта
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SApplicationVersionDataGet3StoreProductData ProductData;

        /// <summary>
        /// Позиция в списке
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long Position;
    }
}
