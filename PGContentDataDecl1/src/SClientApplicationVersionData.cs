/*
 * Root settings record for one client application version. It gathers store products and product
 * lists keyed by string, content entries, a navigation tree, reward-video and ad settings, and
 * currency weight coefficients. IsReference is set on this type and on the nested types. As a
 * result, an object reached twice is written once and referenced after that. One example is a
 * product list held both in StoreProductsLists and by a tree node.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PGContentDataDecl1
{
    [DataContract(IsReference = true)]
    public class SClientApplicationVersionData
    {
        /// <summary>
        /// DataContractSerializer writes members without an Order first, alphabetically, and
        /// ordered members after them, so these four always come last in 100 to 103 sequence.
        /// </summary>
        [DataMember(Order = 100)]
        public SRewardVideoRules RewardVideoRules;
        [DataMember(Order = 101)]
        public SClientAdSettings AdSettings;
        [DataMember(Order = 102)]
        public Nullable<Int64> InternalCurrencyVersion;
        [DataMember(Order = 103)]
        public List<SClientInternalCurrencyWeightCoefficient> InternalCurrencyWeightCoefficients;

        [DataMember]
        public String Version;
        [DataMember]
        public Dictionary<String, SClientStoreProductData> StoreProducts;
        [DataMember]
        public Dictionary<String, SClientStoreProductsListData> StoreProductsLists;
        [DataMember]
        public List<SClientApplicationVersionContentData> Contents;
        [DataMember]
        public SClientNavigationTreeData NavigationTree;

        
        /// <summary>
        /// Creates the four collections empty, while RewardVideoRules, AdSettings, NavigationTree
        /// and InternalCurrencyVersion stay null until assigned. DataContractSerializer does not
        /// run constructors when deserializing, so these empty defaults apply only to objects built
        /// in code.
        /// </summary>
        public SClientApplicationVersionData()
        {
            StoreProducts = new Dictionary<String, SClientStoreProductData>();
            StoreProductsLists = new Dictionary<String, SClientStoreProductsListData>();
            Contents = new List<SClientApplicationVersionContentData>();
            InternalCurrencyWeightCoefficients = new List<SClientInternalCurrencyWeightCoefficient>();
        }
    }
}
