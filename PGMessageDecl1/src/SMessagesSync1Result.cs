/*
 * Sync result holding the server date and a message list that starts empty, both serialized as
 * data members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PGMessageDecl1;

[DataContract(IsReference = true)]
public class SMessagesSync1Result
{
    [DataMember]
    public DateTime ServerDate;
    [DataMember]
    public List<SMessagesSync1ResultMessageData> Messages;

    public SMessagesSync1Result()
    {
        Messages = new List<SMessagesSync1ResultMessageData>();
    }
}
