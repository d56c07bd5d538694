/*
 * Defines the request and reply of the second application-version data call, shaped like the
 * first, except that its product entries also carry StoreProductTitle and StoreProductDescription.
 * The Params object sends the client request info, the version string and the
 * inactive-content-versions flag. The Result returns store products, product lists, top-level
 * navigation nodes and content entries. Nested nodes and list items point at other objects, and
 * IsReference lets one shared instance be written once and then referenced.
 */
using GarviViaMetadataDecl2;
using ElvaNix;
using System.Collections.Generic;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    /// <summary>
    /// Параметры процедуры
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet2Params
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SClientRequestInfo RequestInfo;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApplicationVersion;

        /// <summary>
        /// Признак того, что сервер должен вернуть контент деактивированных версий контента
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool WithInactiveContentversions;
    }

    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet2Result
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApplicationVersion;

        /// <summary>
        /// Продукты, по которым может быть совершена покупка в приложении
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SApplicationVersionDataGet2StoreProductData> StoreProducts;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SApplicationVersionDataGet2StoreProductsListData> StoreProductsLists;

        /// <summary>
        /// Первый уровень дерева навигации приложения
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SApplicationVersionDataGet2NavigationTreeNodeData> NavigationTreeFirstLevelNodes;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SApplicationVersionDataGet2ContentData> Contents;

        /// <summary>
        /// Empty lists are created for code that builds a reply; the serializer does not call this
        /// constructor when reading, so absent lists arrive as null.
        /// </summary>
        public SApplicationVersionDataGet2Result()
        {
            StoreProducts = new List<SApplicationVersionDataGet2StoreProductData>();
            StoreProductsLists = new List<SApplicationVersionDataGet2StoreProductsListData>();
            NavigationTreeFirstLevelNodes = new List<SApplicationVersionDataGet2NavigationTreeNodeData>();
            Contents = new List<SApplicationVersionDataGet2ContentData>();
        }
    }
}
