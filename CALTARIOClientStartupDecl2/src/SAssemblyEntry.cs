/*
 * Serializable record pairing an assembly's name and date with its raw bytes, with object
 * references preserved.
 */
using System;
using System.Runtime.Serialization;

namespace CALTARIOClientStartupDecl2
{
[DataContract(IsReference = true)]
public class SAssemblyEntry
    {
    [DataMember]
    public String Name;
    [DataMember]
    public DateTime Date;
    [DataMember]
    public byte[] Body;
    }
}
