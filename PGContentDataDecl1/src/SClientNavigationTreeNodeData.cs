/*
 * Recursive navigation node carrying a type, caption, position, a content short ID, a product list
 * and child nodes. Because IsReference is set, a product list here can be the same object held
 * elsewhere in the version data. The constructor starts Nodes empty, so a new node is a leaf.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PGContentDataDecl1
{
    [DataContract(IsReference = true)]
    public class SClientNavigationTreeNodeData
    {
        [DataMember]
        public NavigationTreeNodeTypesEnum Type;
        [DataMember]
        public String Caption;
        [DataMember]
        public Int64 Position;
        [DataMember]
        public String ContentShortID;
        [DataMember]
        public SClientStoreProductsListData StoreProductsList;
        [DataMember]
        public List<SClientNavigationTreeNodeData> Nodes;

        public SClientNavigationTreeNodeData()
        {
            Nodes = new List<SClientNavigationTreeNodeData>();
        }
    }
}
