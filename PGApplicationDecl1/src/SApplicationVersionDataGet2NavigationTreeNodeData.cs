using GarviViaMetadataDecl2;
using System;
using System.Collections.Generic;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    /// <summary>
    /// Navigation node of the version-2 result, with the product list embedded.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet2NavigationTreeNodeData
    {
        /// <summary>
        /// Тип узла в навигации
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ApplicationVersionDataGet2NavigationTreeNodeTypesEnum Type;

        /// <summary>
        /// Заголовок узла
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Caption;

        /// <summary>
        /// Указывает на последовательность в которой появляется узел при выводе дерева навигации
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long Position;

        /// <summary>
        /// Контент, который выводится при открытии данного узла навигации
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContentShortID;

        /// <summary>
        /// Если задано, вместе со страницей контента выводится список продуктов для предложения к покупке
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SApplicationVersionDataGet2StoreProductsListData StoreProductsList;

        /// <summary>
        /// Вложенные узлы
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SApplicationVersionDataGet2NavigationTreeNodeData> Nodes;

        public SApplicationVersionDataGet2NavigationTreeNodeData()
        {
            // Deserialized nodes skip this constructor, so Nodes may be null on the client.
            Nodes = new List<SApplicationVersionDataGet2NavigationTreeNodeData>(); 
        }
    }
}
