/*
 * Gives a store product its slot in a product list; ProductData holds a reference, and IsReference
 * lets the same product object also listed in StoreProducts be written only once.
 */
using GarviViaMetadataDecl2;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet2StoreProductsListItemData
    {
        /// <summary>
        /// Описание продукта
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SApplicationVersionDataGet2StoreProductData ProductData;

        /// <summary>
        /// Позиция в списке
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long Position;
    }
}
