using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    /// <summary>
    /// Serialized by name. None is zero and is distinct from No.
    /// </summary>
    [DataContract]
    public enum SayAnswerModesEnum
    {
        [EnumMember]
        None,
        [EnumMember]
        No,
        [EnumMember]
        Once,
        [EnumMember]
        Twice,
    }
}
