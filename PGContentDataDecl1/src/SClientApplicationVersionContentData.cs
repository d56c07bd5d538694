/*
 * Serializable record that pairs a content short ID with a minimum content version and a content
 * size, both stored as 64-bit integers.
 */
using System;


using System.Runtime.Serialization;

namespace PGContentDataDecl1
{
    [DataContract(IsReference = true)]
    public class SClientApplicationVersionContentData
    {
        [DataMember]
        public String ContentShortID;
        [DataMember]
        public Int64 MinContentVersion;
        [DataMember]
        public Int64 ContentSize;
    }
}
