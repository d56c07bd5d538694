/*
 * Pairs a word form type with a Position held as a 64-bit integer.
 */
using System;
using System.Runtime.Serialization;

namespace PGContentDataDecl1
{
    [DataContract(IsReference = true)]
    public class SDictionaryAdditionalWordForm
    {
        [DataMember]
        public WordFormTypesEnum FormType;
        [DataMember]
        public Int64 Position;
    }
}
