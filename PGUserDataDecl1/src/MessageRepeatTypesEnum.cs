using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    /// <summary>
    /// Serialized by name. Only the One-in-N types use SUserMessage.RepeatFrequency.
    /// </summary>
    [DataContract]
    public enum MessageRepeatTypesEnum
    {
        [EnumMember]
        None,
        [EnumMember]
        One,
        [EnumMember]
        OneInNStart,
        [EnumMember]
        OneInNDay,

        // Names used by CEnumConvert.
        Session = OneInNStart,
        Day = OneInNDay,

        // Repeat kind of another version.
        [EnumMember]
        All = 4,
    }
}
