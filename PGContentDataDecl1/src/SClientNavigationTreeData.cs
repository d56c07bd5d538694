/*
 * Top of the client navigation tree: a list of root nodes, each nesting its own children, created
 * empty so a newly built tree has no nodes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PGContentDataDecl1
{
    [DataContract(IsReference = true)]
    public class SClientNavigationTreeData
    {
        [DataMember]
        public List<SClientNavigationTreeNodeData> Nodes;

        public SClientNavigationTreeData()
        {
            Nodes = new List<SClientNavigationTreeNodeData>();
        }
    }
}
