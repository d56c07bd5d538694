/*
 * Records one item of SUserMessage.Shows: the date of the show and its IsSendToServer flag.
 */
using System;
using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    [DataContract(IsReference = true)]
    public class SUserMessageShow
    {
        [DataMember]
        public DateTime Date;

        [DataMember]
        public Boolean IsSendToServer;

    }
}
