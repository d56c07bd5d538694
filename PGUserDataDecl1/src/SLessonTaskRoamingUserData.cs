/*
 * Holds one user's lesson task answers for one content and lesson, tagged with the writing device,
 * the file version and the app version. FileVersion and ContentShortID carry Orders and are
 * written after the unordered members. The constructor starts Answers empty.
 */
using System;
using System.Collections.Generic;
using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    [DataContract(IsReference = true)]
    public class SLessonTaskRoamingUserData
    {
        [DataMember(Order = 100)]
        public Int64 FileVersion;

        [DataMember(Order = 101)]
        public string ContentShortID;

        [DataMember]
        public Guid DeviceID;

        [DataMember]
        public SVersion Version;

        [DataMember]
        public Guid UserID;

        [DataMember]
        public Guid LessonID;

        [DataMember]
        public List<SLessonTaskUserAnswer> Answers;

        public SLessonTaskRoamingUserData()
        {
            Answers = new List<SLessonTaskUserAnswer>();
        }
    }
}
