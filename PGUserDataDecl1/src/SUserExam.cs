/*
 * Records one exam's progress: its ID, a LessonStatesEnum state, the begin date, and an end date
 * that is nullable.
 */
using System;
using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    [DataContract(IsReference = true)]
    public class SUserExam
    {
        [DataMember]
        public Guid ID;

        [DataMember]
        public LessonStatesEnum ExamState;

        [DataMember]
        public DateTime BeginDate;

        [DataMember]
        public DateTime? EndDate;

    }
}
