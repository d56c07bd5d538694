/*
 * Defines the request and reply of the first application-version data call. The Params object
 * carries the client request info, the wanted version string and a flag asking for inactive
 * content versions. The Result returns the purchasable store products, the product lists, the
 * first level of the navigation tree and the content entries. A product can appear both in
 * StoreProducts and inside list items; with IsReference set, one shared instance is written once
 * and referenced elsewhere.
 */
using System.Collections.Generic;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet1Params
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ElvaNix.SClientRequestInfo RequestInfo;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApplicationVersion;

        /// <summary>
        /// Признак того, что сервер должен вернуть контент деактивированных версий контента
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool WithInactiveContentversions;
    }

    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet1Result
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApplicationVersion;

        /// <summary>
        /// Продукты, по которым может быть совершена покупка в приложении
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SApplicationVersionDataGet1StoreProductData> StoreProducts;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SApplicationVersionDataGet1StoreProductsListData> StoreProductsLists;

        /// <summary>
        /// Первый уровень дерева навигации приложения
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SApplicationVersionDataGet1NavigationTreeNodeData> NavigationTreeFirstLevelNodes;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SApplicationVersionDataGet1ContentData> Contents;

        /// <summary>
        /// Every list gets an empty instance here for code that builds a reply;
        /// DataContractSerializer does not run this constructor when reading, so a list missing
        /// from the payload stays null.
        /// </summary>
        public SApplicationVersionDataGet1Result()
        {
            StoreProducts = new List<SApplicationVersionDataGet1StoreProductData>();
            StoreProductsLists = new List<SApplicationVersionDataGet1StoreProductsListData>();
            NavigationTreeFirstLevelNodes = new List<SApplicationVersionDataGet1NavigationTreeNodeData>();
            Contents = new List<SApplicationVersionDataGet1ContentData>();
        }
    }
}
