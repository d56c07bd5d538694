/*
 * Stores one navigation tree of an application for a platform: identifying links, name, remark and
 * its top-level Nodes, each of which nests further nodes. The constructor starts Nodes empty, but
 * the serializer skips it when reading.
 */
using GarviViaMetadataDecl2;
using System.Collections.Generic;
using CALTARIOClientLibraryDecl1;

namespace PGApplicationDecl1
{
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SNavigationTreeData
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SLink ID;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public SLink ApplicationID;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public PGStoreTypesEnum PlatformType;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Remark;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<SNavigationTreeNodeData> Nodes;

        public SNavigationTreeData()
        {
            Nodes = new List<SNavigationTreeNodeData>();
        }
       
    }
}
