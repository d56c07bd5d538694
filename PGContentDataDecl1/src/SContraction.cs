/*
 * Describes a contraction as a full text and its contracted text. An instance places that
 * contraction over a span given by a first and a last element index, both Int32.
 */
using System;
using System.Runtime.Serialization;

namespace PGContentDataDecl1
{
    [DataContract(IsReference = true)]
    public class SContraction
    {
        [DataMember]
        public String FullText;
        [DataMember]
        public String ContractedText;
    }

    [DataContract(IsReference = true)]
    public class SContractionInstance
    {
        [DataMember]
        public SContraction Metadata;
        [DataMember]
        public Int32 FirstElementIndex;
        [DataMember]
        public Int32 LastElementIndex;
    }
}
