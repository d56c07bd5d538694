/*
 * Data-contract wrapper around a string-to-object dictionary. The constructor creates the
 * dictionary empty, so entries can be added at once; a deserialized instance may have it null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GalroRio
{
    [DataContract(IsReference = true)]
    public class SSerializableParametersData
    {
        [DataMember]
        public Dictionary<string, object> Parameters;

        public SSerializableParametersData()
        {
            Parameters = new Dictionary<string, object>();
        }
    }
}
