/*
 * Keeps SGuid values under Words in a list that allows duplicates and starts empty.
 */
using AIPortableService2;

using System.Collections.Generic;

using System.Runtime.Serialization;

namespace PGContentDataDecl1
{
    [DataContract(IsReference = true)]
    public class STaskExclusion
    {
        [DataMember]
        public List<SGuid> Words;

        public STaskExclusion()
        {
            Words = new List<SGuid>();
        }
    }
}
