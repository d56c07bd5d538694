/*
 * Pairs two Guids: one of a task element and one of a word form.
 */
using System;
using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    [DataContract(IsReference = true)]
    public class SUserAnswerTaskElement
    {
        [DataMember]
        public Guid TaskElementID;

        [DataMember]
        public Guid WordFormID;
    }
}
