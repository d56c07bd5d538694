/*
 * Serializable request naming a session by Guid and the wanted assembly names. The constructor
 * starts the name list empty, and it may hold duplicates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CALTARIOClientStartupDecl2
{
    [DataContract(IsReference = true)]
    public class SSystemAssembliesRequest
    {
        [DataMember]
        public Guid UserSessionID;
        [DataMember]
        public List<String> AssemblyNames;

        public SSystemAssembliesRequest()
        {
            AssemblyNames = new List<string>();
        }
    }
}
