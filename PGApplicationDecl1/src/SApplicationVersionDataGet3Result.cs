/*
 * Defines the reply of the third application-version data call: store products, product lists,
 * top-level navigation nodes and content entries as before, plus the ad policy in AdSettings and
 * the reward-video rules in RewardVideoRules. Contract objects are marked IsReference, so a
 * product referenced from several lists is written once.
 */
using GarviViaMetadataDecl2;
using System.Collections.Generic;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet3Result
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApplicationVersion;

        /// <summary>
        /// Продукты, по которым может быть совершена покупка в приложении
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SApplicationVersionDataGet3StoreProductData> StoreProducts;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SApplicationVersionDataGet3StoreProductsListData> StoreProductsLists;

        /// <summary>
        /// Первый уровень дерева навигации приложения
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SApplicationVersionDataGet3NavigationTreeNodeData> NavigationTreeFirstLevelNodes;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SApplicationVersionDataGet3ContentData> Contents;

        /// <summary>
        /// Рекламная политика приложения
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SApplicationVersionDataGet3AdSettings AdSettings;

        /// <summary>
        /// Holds the error and question bounds plus a Rules list of reward amounts.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SApplicationVersionDataGet3RewardVideoRules RewardVideoRules;

        /// <summary>
        /// Only the four lists are created here; AdSettings and RewardVideoRules stay null until
        /// assigned, and deserialization skips this constructor, so a missing list also stays null.
        /// </summary>
        public SApplicationVersionDataGet3Result()
        {
            StoreProducts = new List<SApplicationVersionDataGet3StoreProductData>();
            StoreProductsLists = new List<SApplicationVersionDataGet3StoreProductsListData>();
            NavigationTreeFirstLevelNodes = new List<SApplicationVersionDataGet3NavigationTreeNodeData>();
            Contents = new List<SApplicationVersionDataGet3ContentData>();
        }
    }
}
