using GarviViaMetadataDecl2;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    /// <summary>
    /// Product description sent to the client in the version-1 result.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet1StoreProductData
    {
        /// <summary>
        /// Идентификатор продукта в магазине
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StoreProductID;

        /// <summary>
        /// Заголовок продукта
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Caption;

        /// <summary>
        /// Consumable products can be bought repeatedly; both flags are sent separately and are not
        /// checked against each other here.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsConsumable;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSubscription;

        /// <summary>
        /// Тип функциональности, которая получается после покупки данного продукта
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ApplicationVersionDataGet1FunctionalityTypesEnum FunctionalityType;

        /// <summary>
        /// Контент, который получается после покупки этого продукта
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContentShortID;
    }
    
}
