/*
 * Describes one node of an application's navigation tree. It refers to its content and optional
 * product list by SLink rather than embedding them, and holds child nodes in Nodes, so a tree of
 * any depth is built recursively. IsReference lets a node shared by two parents be written once
 * and referenced.
 */
using GarviViaMetadataDecl2;
using System;
using System.Collections.Generic;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    /// <summary>
    /// Узел дерева навигации приложения
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SNavigationTreeNodeData
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SLink ID;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public PGNavigationTreeNodeTypesEnum Type;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Caption;

        /// <summary>
        /// Ordering key among sibling nodes; nothing here sorts Nodes by it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long Position;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public SLink ContentID;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public SLink StoreProductsListID;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SNavigationTreeNodeData> Nodes;

        public SNavigationTreeNodeData()
        {
            Nodes = new List<SNavigationTreeNodeData>();
        }
    }
}
