/*
 * An AUserAnswer tied by two Guids to one exam and one lesson.
 */
using System;
using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    [DataContract(IsReference = true)]
    public class SExamUserAnswer : AUserAnswer
    {
        [DataMember]
        public Guid ExamID;

        [DataMember]
        public Guid LessonID;

    }
}
