/*
 * Defines the reply of the fourth application-version data call. Besides products, product lists,
 * top-level navigation nodes, content entries, the ad policy and reward-video rules, it carries an
 * optional InternalCurrencyVersion and a list of currency weight coefficients, each with its own
 * version number and weights for answers and reward videos. IsReference on the contracts lets
 * shared objects, such as a product in several lists, be written once.
 */
using GarviViaMetadataDecl2;
using System.Collections.Generic;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet4Result
    {
        /// <summary>
        /// Версия настройки приложения
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApplicationVersion;

        /// <summary>
        /// Продукты, по которым может быть совершена покупка в приложении
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SApplicationVersionDataGet4StoreProductData> StoreProducts;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SApplicationVersionDataGet4StoreProductsListData> StoreProductsLists;

        /// <summary>
        /// Первый уровень дерева навигации приложения
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SApplicationVersionDataGet4NavigationTreeNodeData> NavigationTreeFirstLevelNodes;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SApplicationVersionDataGet4ContentData> Contents;

        /// <summary>
        /// Рекламная политика приложения
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SApplicationVersionDataGet4AdSettings AdSettings;

        /// <summary>
        /// Nullable, so the reply can leave the currency setting version unset; null is distinct
        /// from 0.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long? InternalCurrencyVersion;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public SApplicationVersionDataGet4RewardVideoRules RewardVideoRules;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SApplicationVersionDataGet4ClientInternalCurrencyWeightCoefficient> InternalCurrencyWeightCoefficients;

        /// <summary>
        /// The five lists start empty, while AdSettings and RewardVideoRules are left null.
        /// DataContractSerializer does not call this constructor when reading, so absent members
        /// keep their default values.
        /// </summary>
        public SApplicationVersionDataGet4Result()
        {
            StoreProducts = new List<SApplicationVersionDataGet4StoreProductData>();
            StoreProductsLists = new List<SApplicationVersionDataGet4StoreProductsListData>();
            NavigationTreeFirstLevelNodes = new List<SApplicationVersionDataGet4NavigationTreeNodeData>();
            Contents = new List<SApplicationVersionDataGet4ContentData>();
            InternalCurrencyWeightCoefficients = new List<SApplicationVersionDataGet4ClientInternalCurrencyWeightCoefficient>();
        }
    }
}
