/*
 * Serializable reply carrying a list of assembly entries. The constructor starts the list empty,
 * so a reply with no assemblies has an empty list rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CALTARIOClientStartupDecl2
{
    [DataContract(IsReference = true)]
    public class SSystemAssembliesResponse
    {
        [DataMember]
            public List<SAssemblyEntry> Assemblies;

        public SSystemAssembliesResponse()
        {
            Assemblies = new List<SAssemblyEntry>();
        }
    }
}
