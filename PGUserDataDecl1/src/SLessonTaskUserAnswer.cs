/*
 * An AUserAnswer that adds the Guid of one round.
 */
using System;
using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    [DataContract(IsReference = true)]
    public class SLessonTaskUserAnswer : AUserAnswer
    {
        [DataMember]
        public Guid RoundID;
    }
}
