using GarviViaMetadataDecl2;
using System;
using System.Collections.Generic;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    /// <summary>
    /// Navigation node of the version-1 result; product lists are embedded here instead of
    /// referenced by ID.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SApplicationVersionDataGet1NavigationTreeNodeData
    {
        /// <summary>
        /// Тип узла в навигации
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ApplicationVersionDataGet1NavigationTreeNodeTypesEnum Type;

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
        public SApplicationVersionDataGet1StoreProductsListData StoreProductsList;

        /// <summary>
        /// Вложенные узлы
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SApplicationVersionDataGet1NavigationTreeNodeData> Nodes;

        /// <summary>
        /// Nodes starts empty here, but the deserializer skips this constructor, so received nodes
        /// may hold null.
        /// </summary>
        public SApplicationVersionDataGet1NavigationTreeNodeData()
        {
            Nodes = new List<SApplicationVersionDataGet1NavigationTreeNodeData>(); 
        }
    }
}
