using GarviViaMetadataDecl2;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    /// <summary>
    /// Product description in the version-3 result.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet3StoreProductData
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
        /// Title to show in the client app, separate from Caption.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StoreProductTitle;
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StoreProductDescription;
        /// <summary>
        /// Consumable products can be bought repeatedly; both flags are sent separately and not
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
        public ApplicationVersionDataGet3FunctionalityTypesEnum FunctionalityType;

        /// <summary>
        /// Контент, который получается после покупки этого продукта
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContentShortID;
    }
    
}
