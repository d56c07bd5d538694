/*
 * One message entry in sync parameters: the message Guid, the date the server received it, and
 * show entries in a list that starts empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PGMessageDecl1;

[DataContract(IsReference = true)]
public class SMessagesSync1ParamsMessageData
{
    [DataMember]
    public Guid MessageID;
    [DataMember]
    public DateTime ReceiveServerDate;
    [DataMember]
    public List<SMessagesSync1ParamsMessageShowData> MessageShows;

    public SMessagesSync1ParamsMessageData()
    {
        MessageShows = new List<SMessagesSync1ParamsMessageShowData>();
    }
}
