/*
 * Records one lesson's progress for a user: its state, two completion flags, and the nullable date
 * and word form of the last dictionary error. Statistics carries Order 100, so it is written after
 * the other members.
 */
using System;
using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    [DataContract(IsReference = true)]
    public class SUserLesson
    {
        [DataMember(Order = 100)]
        public SUserLessonStatisticsAggregation Statistics;

        [DataMember]
        public Guid LessonID;

        [DataMember]
        public Boolean ConspectRead;

        [DataMember]
        public LessonStatesEnum LessonState;

        [DataMember]
        public Boolean DictionaryFinish;

        [DataMember]
        public DateTime? LastDictionaryFinishCancelByDictionaryErrorDate;

        [DataMember]
        public Guid? LastDictionaryFinishCancelByDictionaryErrorWordFormID;

    }
}
