/*
 * Describes one user: ID, name, two answer options, and progress per lesson, exam and dictionary.
 * Lessons and exams are each held in both a Guid-keyed and an SGuid-keyed dictionary, and both are
 * serialized, while dictionaries exist only keyed by SGuid. The constructor creates all five
 * dictionaries empty. The SGuid-keyed ones carry Orders 100 to 102 and are written after the
 * unordered members.
 */
using System;
using System.Collections.Generic;
using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    [DataContract(IsReference = true)]
    public class SUser
    {
        [DataMember(Order = 100)]
        public Dictionary<SGuid, SUserLesson> LessonsProtobuf;

        [DataMember]
        public Dictionary<Guid, SUserLesson> Lessons;

        [DataMember(Order = 101)]
        public Dictionary<SGuid, SUserExam> ExamsProtobuf;

        [DataMember]
        public Dictionary<Guid, SUserExam> Exams;

        [DataMember(Order = 102)]
        public Dictionary<SGuid, SUserNewDictionary> Dictionaries;

        [DataMember]
        public Guid ID;

        [DataMember]
        public string Name;

        [DataMember]
        public Boolean AutoGoToNextTask;

        [DataMember]
        public Boolean SayAnswer;

        public SUser()
        {
            LessonsProtobuf = new Dictionary<SGuid, SUserLesson>();
            Lessons = new Dictionary<Guid, SUserLesson>();
            ExamsProtobuf = new Dictionary<SGuid, SUserExam>();
            Exams = new Dictionary<Guid, SUserExam>();
            Dictionaries = new Dictionary<SGuid, SUserNewDictionary>();
        }
    }
}
