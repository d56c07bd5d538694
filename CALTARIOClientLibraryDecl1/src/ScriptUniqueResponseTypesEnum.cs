/*
 * Data contract enum whose three members are serialized by name. None, the first member, is the
 * default value.
 */
using System;
using System.Runtime.Serialization;

namespace CALTARIOClientLibraryDecl1
{
    [DataContract]
    public enum ScriptUniqueResponseTypesEnum
    {
        [EnumMember]
        None,
        [EnumMember]
        OK,
        [EnumMember]
        Exception
    }
}
