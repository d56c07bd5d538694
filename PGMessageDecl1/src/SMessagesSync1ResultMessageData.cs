/*
 * One message returned by a sync: its Guid, display window, enforced flag, caption, text and
 * repeat settings; the repeat frequency may be null.
 */
using System;
using System.Runtime.Serialization;

namespace PGMessageDecl1;

[DataContract(IsReference = true)]
public class SMessagesSync1ResultMessageData
{
    [DataMember]
    public Guid ID;
    [DataMember]
    public DateTime BeginDate;
    [DataMember]
    public DateTime EndDate;
    [DataMember]
    public bool EnforcedShow;
    [DataMember]
    public String Caption;
    [DataMember]
    public String Text;
    /// <summary>
    /// Typed with the sync repeat enum, not the repeat type that SMessageData stores.
    /// </summary>
    [DataMember]
    public MessagesSync1MessageRepeatTypesEnum RepeatType;
    [DataMember]
    public Int64? RepeatFrequency;
}
