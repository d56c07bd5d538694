/*
 * Carries the date of one message show in a sync call.
 */
using System;
using System.Runtime.Serialization;

namespace PGMessageDecl1;

[DataContract(IsReference = true)]
public class SMessagesSync1ParamsMessageShowData
{
    [DataMember]
    public DateTime Date;
}
