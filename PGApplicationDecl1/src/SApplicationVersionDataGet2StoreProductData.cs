using GarviViaMetadataDecl2;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    /// <summary>
    /// Product description in the version-2 result; unlike version 1 it carries store title and
    /// description.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet2StoreProductData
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
        /// <summary>
        /// Description to show in the client app.
        /// </summary>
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
        public ApplicationVersionDataGet2FunctionalityTypesEnum FunctionalityType;

        /// <summary>
        /// Контент, который получается после покупки этого продукта
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContentShortID;
    }
    
}
