using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    /// <summary>
    /// None is zero, which is also the default for an unset state.
    /// </summary>
    [DataContract]
    public enum LessonStatesEnum
    {
        [EnumMember]
        None,
        [EnumMember]
        NotBegin,
        [EnumMember]
        InProcess,
        [EnumMember]
        Finish,
    }
}
