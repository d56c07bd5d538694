using AIPortableService2;
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
    /// <summary>
    /// Serialized by name, so keep the existing names, including their underscores and casing.
    /// </summary>
    [DataContract]
    public enum PurchaseFunctionalityTypesEnum
    {
        /// <summary>
        /// Zero and the default. New members can be appended without changing the stored names.
        /// </summary>
        [EnumMember]
        None,
        [EnumMember]
        Polyglot16,
        [EnumMember]
        GameTime,
        [EnumMember]
        Polyglot32,
        [EnumMember]
        Polyglot16_trial,
        [EnumMember]
        Polyglot32_trial,
        [EnumMember]
        RuGramma,
        [EnumMember]
        RuGramma_Trial,
        [EnumMember]
        RussianAsForeign,
        [EnumMember]
        RussianAsForeign_Trial,
        [EnumMember]
        ContentLessons_Trial,
        [EnumMember]
        ContentLessons_All,
        [EnumMember]
        ContentLessons_Lesson,
        [EnumMember]
        ContentDictionaries_Trial,
        [EnumMember]
        ContentDictionaries_All,
        [EnumMember]
        ContentDictionaries_Dictionary,
        [EnumMember]
        ContentDictionary_All,
    }
}
