/*
 * Serializable report of a startup failure, giving its time, the host URL and the error text.
 */
using System;
using System.Runtime.Serialization;

namespace CALTARIOClientStartupDecl2
{
[DataContract(IsReference = true)]
    public class SStartUpExceptionInfo
    {
    [DataMember]
    public DateTime Time;
    [DataMember]
    public string HostUrl;
    [DataMember]
    public string ErrorMessage;

    }
}
