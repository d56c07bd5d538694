/*
 * Enumerates content kinds as a data contract enum. Each member carries EnumMember without a
 * Value, so the DataContractSerializer writes and reads it by its member name, and renaming a
 * member breaks data that is already stored.
 */
using System.Runtime.Serialization;

namespace GarviViaCommonLogicDecl1
{
    [DataContract]
    public enum ContentOldTypesEnum
    {
        [EnumMember]
        None,

        [EnumMember]
        Polyglot16,

        [EnumMember]
        ThematicDictionaries,

        [EnumMember]
        Polyglot16Italian,

        [EnumMember]
        RuGramma,

        [EnumMember]
        PolyglotUkrainian,

        [EnumMember]
        Polyglot32Russian,

        [EnumMember]
        RussianAsForeign,

        [EnumMember]
        Polyglot16Spanish,
    }
}
