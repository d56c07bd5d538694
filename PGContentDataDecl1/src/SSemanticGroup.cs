/*
 * Holds a set of tag types, where the HashSet drops duplicate types; a new group starts empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PGContentDataDecl1
{
    [DataContract(IsReference = true)]
    public class SSemanticGroup
    {
        [DataMember]
        public HashSet<TagTypesEnum> Tags;


        public SSemanticGroup()
        {
            Tags = new HashSet<TagTypesEnum>();
        }
    }
}
