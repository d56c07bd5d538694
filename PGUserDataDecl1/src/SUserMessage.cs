/*
 * Describes one message for a user: caption, text, a period from BeginDate to EndDate, a repeat
 * kind with an Int64 frequency, and the list of its shows. DoNotAskMe and the nullable
 * EnforcedShow carry Orders and are written after the other members. The constructor starts Shows
 * empty.
 */
using System;
using System.Collections.Generic;
using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    [DataContract(IsReference = true)]
    public class SUserMessage
    {
        [DataMember(Order = 100)]
        public Boolean DoNotAskMe;

        [DataMember(Order = 101)]
        public Boolean? EnforcedShow;

        [DataMember]
        public Guid ID;

        [DataMember]
        public Boolean IsSendToServer;

        [DataMember]
        public DateTime ReceiveServerDate;

        [DataMember]
        public DateTime BeginDate;

        [DataMember]
        public DateTime EndDate;

        [DataMember]
        public string Caption;

        [DataMember]
        public string Text;

        [DataMember]
        public MessageRepeatTypesEnum RepeatType;

        [DataMember]
        public Int64 RepeatFrequency;

        [DataMember]
        public List<SUserMessageShow> Shows;

        public SUserMessage()
        {
            Shows = new List<SUserMessageShow>();
        }
    }
}
