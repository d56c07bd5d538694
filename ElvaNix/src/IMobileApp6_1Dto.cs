/*
 * Declares further DataContract enums for ContentFilesSync1, LastApplicationVersionGet1 and 2,
 * AdsGet1 and SettingsSync3, 4 and 5. These cover content types, platforms, languages, work modes,
 * sign-in types, devices and message repeat types. Members marked EnumMember serialize by name
 * under each contract's fixed type name, and every set starts at None = 0, so an unset field still
 * maps to a contract member. Numbering differs from the sets in IMobileApp6Dto.cs in places, so
 * values cross between them by name rather than by a numeric cast.
 */
using System.Runtime.Serialization;

namespace ElvaNix
{
    // Properties files ContentFilesSync1.properties.

    [DataContract( Name = "ContentFilesSync1ContentTypesEnum" )]
    public enum ContentFilesSync1ContentTypesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Polyglot16 = 1,

        [EnumMember]
        ThematicDictionaries = 2,

        [EnumMember]
        Polyglot16Italian = 3,

        [EnumMember]
        RuGramma = 4,

        [EnumMember]
        PolyglotUkrainian = 5,

        /// <summary>
        /// With no Polyglot32Russian or Polyglot16Spanish, RussianAsForeign sits at 6 here and in
        /// SettingsSync3ContentTypesEnum, one below its value 7 in ContentFilesSync2 and
        /// ContentFileDownload2.
        /// </summary>
        [EnumMember]
        RussianAsForeign = 6,
    }

    [DataContract( Name = "ContentFilesSync1PlatformTypesEnum" )]
    public enum ContentFilesSync1PlatformTypesEnum
    {
        [EnumMember]
        None = 0,

        /// <summary>
        /// Windows, Android and IOS hold 1 to 3 in every platform enum of this file, SettingsSync5
        /// included, so casts among them keep the meaning; the SettingsSync6 to SettingsSync9 sets
        /// insert UWP at 2.
        /// </summary>
        [EnumMember]
        Windows = 1,

        [EnumMember]
        Android = 2,

        [EnumMember]
        IOS = 3,
    }

    // Properties files LastApplicationVersionGet1.properties.

    [DataContract( Name = "LastApplicationVersionGet1PlatformTypesEnum" )]
    public enum LastApplicationVersionGet1PlatformTypesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Windows = 1,

        [EnumMember]
        Android = 2,

        [EnumMember]
        IOS = 3,
    }

    // Properties files SettingsSync5.properties.

    [DataContract( Name = "SettingsSync5AppLanguagesEnum" )]
    public enum SettingsSync5AppLanguagesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Russian = 1,

        [EnumMember]
        Italian = 2,

        [EnumMember]
        Turkish = 3,

        /// <summary>
        /// This language list matches SettingsSync6 value for value, Turkish at 3 included, so a
        /// numeric cast between the two keeps the meaning.
        /// </summary>
        [EnumMember]
        Ukrainian = 4,
    }

    [DataContract( Name = "SettingsSync5ApplicationWorkModesEnum" )]
    public enum SettingsSync5ApplicationWorkModesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Trial = 1,

        [EnumMember]
        LessonsAvailable = 2,

        [EnumMember]
        LessonsPaid = 3,
    }

    [DataContract( Name = "SettingsSync5AuthenticationTypesEnum" )]
    public enum SettingsSync5AuthenticationTypesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Polyglot = 1,

        [EnumMember]
        VKontakte = 2,

        [EnumMember]
        Facebook = 3,

        [EnumMember]
        Yandex = 4,

        [EnumMember]
        Google = 5,

        [EnumMember]
        Microsoft = 6,

        [EnumMember]
        Odnoklassniki = 7,

        [EnumMember]
        MailRu = 8,
    }

    [DataContract( Name = "SettingsSync5DeviceTypesEnum" )]
    public enum SettingsSync5DeviceTypesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Phone = 1,

        [EnumMember]
        Tablet = 2,

        [EnumMember]
        Desktop = 3,
    }

    [DataContract( Name = "SettingsSync5PlatformTypesEnum" )]
    public enum SettingsSync5PlatformTypesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Windows = 1,

        [EnumMember]
        Android = 2,

        [EnumMember]
        IOS = 3,
    }

    [DataContract( Name = "SettingsSync4ApplicationWorkModesEnum" )]
    public enum SettingsSync4ApplicationWorkModesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Trial = 1,

        [EnumMember]
        LessonsAvailable = 2,

        [EnumMember]
        LessonsPaid = 3,
    }

    [DataContract( Name = "SettingsSync4AuthenticationTypesEnum" )]
    public enum SettingsSync4AuthenticationTypesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Polyglot = 1,

        [EnumMember]
        VKontakte = 2,

        [EnumMember]
        Facebook = 3,

        [EnumMember]
        Yandex = 4,

        [EnumMember]
        Google = 5,

        [EnumMember]
        Microsoft = 6,

        [EnumMember]
        Odnoklassniki = 7,

        [EnumMember]
        MailRu = 8,
    }

    // Properties files SettingsSync3.properties.

    [DataContract( Name = "SettingsSync3ContentTypesEnum" )]
    public enum SettingsSync3ContentTypesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Polyglot16 = 1,

        [EnumMember]
        ThematicDictionaries = 2,

        [EnumMember]
        Polyglot16Italian = 3,

        [EnumMember]
        RuGramma = 4,

        [EnumMember]
        PolyglotUkrainian = 5,

        [EnumMember]
        RussianAsForeign = 6,
    }

    [DataContract( Name = "SettingsSync3AuthenticationTypesEnum" )]
    public enum SettingsSync3AuthenticationTypesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Polyglot = 1,

        [EnumMember]
        VKontakte = 2,

        [EnumMember]
        Facebook = 3,

        [EnumMember]
        Yandex = 4,

        [EnumMember]
        Google = 5,

        [EnumMember]
        Microsoft = 6,

        [EnumMember]
        Odnoklassniki = 7,

        [EnumMember]
        MailRu = 8,
    }

    [DataContract( Name = "SettingsSync3ApplicationWorkModesEnum" )]
    public enum SettingsSync3ApplicationWorkModesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Trial = 1,

        [EnumMember]
        LessonsAvailable = 2,

        [EnumMember]
        LessonsPaid = 3,
    }

    /// <summary>
    /// Repeat types appear only in this SettingsSync3 group; no other settings version in these
    /// files declares them.
    /// </summary>
    [DataContract( Name = "SettingsSync3MessageRepeatTypesEnum" )]
    public enum SettingsSync3MessageRepeatTypesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        One = 1,

        [EnumMember]
        OneInNStart = 2,

        [EnumMember]
        OneInNDay = 3,
    }

    // Properties files ContentFileDownload1.properties.

    // Properties files LastApplicationVersionGet2.properties.

    [DataContract( Name = "LastApplicationVersionGet2PlatformTypesEnum" )]
    public enum LastApplicationVersionGet2PlatformTypesEnum
    {
        /// <summary>
        /// Same members and values as LastApplicationVersionGet1PlatformTypesEnum; only the
        /// contract name differs, so each travels under its own type name.
        /// </summary>
        [EnumMember]
        None = 0,

        [EnumMember]
        Windows = 1,

        [EnumMember]
        Android = 2,

        [EnumMember]
        IOS = 3,
    }

    // Properties files AdsGet1.properties.

    [DataContract( Name = "AdsGet1PlatformTypesEnum" )]
    public enum AdsGet1PlatformTypesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Windows = 1,

        /// <summary>
        /// Galaxy below aliases this value, so Galaxy means 2 in this set. In
        /// SettingsSync9PlatformTypesEnum it means 3, since there it aliases Android at 3.
        /// </summary>
        [EnumMember]
        Android = 2,

        [EnumMember]
        IOS = 3,

        // Name that the settings logic uses for this platform.
        Galaxy = Android,
    }
}
