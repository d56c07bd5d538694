/*
 * Pairs the Guid of a word form with an Int64 Position.
 */
using System;
using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    [DataContract(IsReference = true)]
    public class SUserAnswerElement
    {
        [DataMember]
        public Int64 Position;

        [DataMember]
        public Guid WordFormID;
    }
}
