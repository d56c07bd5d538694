using System.Runtime.Serialization;

namespace PGMessageDecl1
{
    /// <summary>
    /// Numeric values are sent on the wire; renumbering breaks older clients.
    /// </summary>
    [DataContract]
    public enum MessagesSync1MessageRepeatTypesEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        One = 1,
        [EnumMember]
        OneInNStart = 2,
        [EnumMember]
        OneInNDay = 3,
        // Names that the settings logic uses for these repeat types.
        Session = OneInNStart,
        Day = OneInNDay,
        // Repeat type that the settings logic names and this enum lacks.
        [EnumMember]
        All = 4
    }
}
