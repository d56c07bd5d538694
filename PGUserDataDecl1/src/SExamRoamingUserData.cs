/*
 * Holds one user's exam answers for one content, tagged with the device, the file version and the
 * app version. Only ContentShortID has an Order, so it is written last. The constructor starts
 * Answers empty.
 */
using System;
using System.Collections.Generic;
using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    [DataContract(IsReference = true)]
    public class SExamRoamingUserData
    {
        [DataMember(Order = 100)]
        public string ContentShortID;

        [DataMember]
        public Int64 FileVersion;

        [DataMember]
        public Guid DeviceID;

        [DataMember]
        public SVersion Version;

        [DataMember]
        public Guid UserID;

        [DataMember]
        public List<SExamUserAnswer> Answers;

        public SExamRoamingUserData()
        {
            Answers = new List<SExamUserAnswer>();
        }
    }
}
