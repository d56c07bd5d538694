/*
 * Parameters for a sync call: application, user and device Guids, plus a per-message list that
 * starts empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PGMessageDecl1;

/// <summary>
/// IsReference makes the data-contract serializer keep object identity, so an instance shared in
/// the graph is written once.
/// </summary>
[DataContract(IsReference = true)]
public class SMessagesSync1Params
{
    [DataMember]
    public Guid ApplicationID;
    [DataMember]
    public Guid UserID;
    [DataMember]
    public Guid DeviceID;
    [DataMember]
    public List<SMessagesSync1ParamsMessageData> Messages;

    public SMessagesSync1Params()
    {
        Messages = new List<SMessagesSync1ParamsMessageData>();
    }
}
