/*
 * Declares the enums that DataContractSerializer carries for ContentFilesSync2,
 * ContentFileDownload2, four SettingsSync versions (9, 6, 7 and 8) and SyncCode, grouped under the
 * properties file each belongs to. Each DataContract fixes the wire type name, so renaming a C#
 * type leaves the serialized form alone. Members marked EnumMember without a Value travel by their
 * own member name, so renaming one of those members changes the serialized text. Each version
 * numbers its members on its own, so one integer can name different members in different versions.
 * Converting by name keeps the meaning, while a plain numeric cast can change it.
 */
using System.Runtime.Serialization;

namespace ElvaNix
{
    // Properties files ContentFilesSync2.properties.

    [DataContract( Name = "ContentFilesSync2ContentTypesEnum" )]
    public enum ContentFilesSync2ContentTypesEnum
    {
        /// <summary>
        /// None is 0, the default of any unset enum field, so an unassigned value still maps to a
        /// contract member when serialized.
        /// </summary>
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
        /// Polyglot32Russian takes 6 and pushes RussianAsForeign to 7, while ContentFilesSync1 and
        /// SettingsSync3 hold RussianAsForeign at 6, so a 6 read from one of those sets and cast
        /// into this one becomes Polyglot32Russian.
        /// </summary>
        [EnumMember]
        Polyglot32Russian = 6,

        [EnumMember]
        RussianAsForeign = 7,

        [EnumMember]
        Polyglot16Spanish = 8,
    }

    [DataContract( Name = "ContentFilesSync2PlatformTypesEnum" )]
    public enum ContentFilesSync2PlatformTypesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Windows = 1,

        /// <summary>
        /// Android is 2 in this platform set, which has no UWP; the SettingsSync6 to SettingsSync9
        /// platform enums put UWP at 2 and Android at 3.
        /// </summary>
        [EnumMember]
        Android = 2,

        [EnumMember]
        IOS = 3,
    }

    // Properties files ContentFileDownload2.properties.

    [DataContract( Name = "ContentFileDownload2ContentTypesEnum" )]
    public enum ContentFileDownload2ContentTypesEnum
    {
        /// <summary>
        /// Names and values match ContentFilesSync2ContentTypesEnum member for member, from None 0
        /// to Polyglot16Spanish 8, so a numeric cast between the two keeps the meaning.
        /// </summary>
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
        Polyglot32Russian = 6,

        [EnumMember]
        RussianAsForeign = 7,

        [EnumMember]
        Polyglot16Spanish = 8,
    }

    // Properties files SettingsSync9.properties.

    [DataContract( Name = "SettingsSync9AppLanguagesEnum" )]
    public enum SettingsSync9AppLanguagesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Russian = 1,

        [EnumMember]
        Italian = 2,

        /// <summary>
        /// With no Turkish member, Ukrainian is 3 here and in SettingsSync8, while SettingsSync6
        /// and SettingsSync7 hold it at 4; their 4 cast straight into this enum reads as Spanish.
        /// </summary>
        [EnumMember]
        Ukrainian = 3,

        [EnumMember]
        Spanish = 4,

        // Name that the settings logic uses for this language.
        RuRu = Russian,

        // Languages that the settings logic names and this enum lacks.
        [EnumMember]
        EnUs = 5,

        /// <summary>
        /// EnUs, JaJp and ThTh continue after Spanish at 5 to 7, so none collides with an existing
        /// value, and unlike RuRu they carry EnumMember and so add new wire names.
        /// </summary>
        [EnumMember]
        JaJp = 6,

        [EnumMember]
        ThTh = 7,
    }

    [DataContract( Name = "SettingsSync9ApplicationWorkModesEnum" )]
    public enum SettingsSync9ApplicationWorkModesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Trial = 1,

        [EnumMember]
        LessonsAvailable = 2,

        [EnumMember]
        LessonsPaid = 3,

        // Names that the settings logic uses for these work modes.
        Free = Trial,
        /// <summary>
        /// Aliases without EnumMember add no wire names: a value set as Licensed has the number 3
        /// and is written under the LessonsPaid name.
        /// </summary>
        Licensed = LessonsPaid,
        PaidParentAccess = LessonsAvailable,
        /// <summary>
        /// ConfigurationV1 and PaidParentAccess both equal LessonsAvailable (2), so after
        /// assignment code cannot tell the three apart, and Enum.ToString on 2 may return any of
        /// those names.
        /// </summary>
        ConfigurationV1 = LessonsAvailable,
    }

    [DataContract( Name = "SettingsSync9AuthenticationTypesEnum" )]
    public enum SettingsSync9AuthenticationTypesEnum
    {
        /// <summary>
        /// This enum has no Polyglot member before the providers (PolyglotUser comes last), so every
        /// provider sits one below its SettingsSync6 and SettingsSync7 value. For example, Google is
        /// 4 here and 5 there.
        /// </summary>
        [EnumMember]
        None = 0,

        [EnumMember]
        VKontakte = 1,

        [EnumMember]
        Facebook = 2,

        [EnumMember]
        Yandex = 3,

        [EnumMember]
        Google = 4,

        [EnumMember]
        Microsoft = 5,

        [EnumMember]
        Odnoklassniki = 6,

        [EnumMember]
        MailRu = 7,

        /// <summary>
        /// Apple at 8 has no counterpart in SettingsSync6, 7 or 8; in SettingsSync6 and
        /// SettingsSync7, 8 is MailRu.
        /// </summary>
        [EnumMember]
        Apple = 8,

        // Sign-in types that the settings logic names and this enum lacks.
        [EnumMember]
        Twitter = 9,

        [EnumMember]
        Instagram = 10,

        /// <summary>
        /// A SettingsSync6 or SettingsSync7 Polyglot value (1) cast by number lands on VKontakte
        /// here, so reaching this member takes a by-name or explicit conversion.
        /// </summary>
        [EnumMember]
        PolyglotUser = 11,

        [EnumMember]
        Anonymous = 12,
    }

    [DataContract( Name = "SettingsSync9DeviceTypesEnum" )]
    public enum SettingsSync9DeviceTypesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Phone = 1,

        [EnumMember]
        Tablet = 2,

        [EnumMember]
        Desktop = 3,

        // Device types that the settings logic names and this enum lacks.
        [EnumMember]
        Console = 4,

        /// <summary>
        /// Phone, Tablet and Desktop keep 1 to 3 in every SettingsSync version in these files, so
        /// only Console (4) and Portable (5) are new to this set.
        /// </summary>
        [EnumMember]
        Portable = 5,
    }

    [DataContract( Name = "SettingsSync9PlatformTypesEnum" )]
    public enum SettingsSync9PlatformTypesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Windows = 1,

        /// <summary>
        /// UWP at 2 shifts Android to 3 and IOS to 4. In the ContentFilesSync,
        /// LastApplicationVersionGet and AdsGet platform enums and in SettingsSync5, Android is 2.
        /// </summary>
        [EnumMember]
        UWP = 2,

        [EnumMember]
        Android = 3,

        [EnumMember]
        IOS = 4,

        // Name that the settings logic uses for this platform.
        Galaxy = Android,

        // Platform that the settings logic names and this enum lacks.
        [EnumMember]
        WindowsPad = 5,
    }

    // Properties files SettingsSync6.properties.

    [DataContract( Name = "SettingsSync6AppLanguagesEnum" )]
    public enum SettingsSync6AppLanguagesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Russian = 1,

        [EnumMember]
        Italian = 2,

        /// <summary>
        /// Turkish holds 3 here and in SettingsSync5 and SettingsSync7, so Ukrainian is 4;
        /// SettingsSync8 and SettingsSync9 have no Turkish and number Ukrainian 3.
        /// </summary>
        [EnumMember]
        Turkish = 3,

        [EnumMember]
        Ukrainian = 4,
    }

    [DataContract( Name = "SettingsSync6ApplicationWorkModesEnum" )]
    public enum SettingsSync6ApplicationWorkModesEnum
    {
        /// <summary>
        /// Trial, LessonsAvailable and LessonsPaid keep 1 to 3 in every SettingsSync version in
        /// these files. That makes work modes the one settings set where a numeric cast between
        /// versions keeps the meaning.
        /// </summary>
        [EnumMember]
        None = 0,

        [EnumMember]
        Trial = 1,

        [EnumMember]
        LessonsAvailable = 2,

        [EnumMember]
        LessonsPaid = 3,
    }

    [DataContract( Name = "SettingsSync6AuthenticationTypesEnum" )]
    public enum SettingsSync6AuthenticationTypesEnum
    {
        [EnumMember]
        None = 0,

        /// <summary>
        /// SettingsSync3, 4, 5 and 7 use this same nine-member numbering with Polyglot at 1, so
        /// among them a numeric cast keeps the meaning.
        /// </summary>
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

    [DataContract( Name = "SettingsSync6DeviceTypesEnum" )]
    public enum SettingsSync6DeviceTypesEnum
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

    [DataContract( Name = "SettingsSync6PlatformTypesEnum" )]
    public enum SettingsSync6PlatformTypesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Windows = 1,

        [EnumMember]
        UWP = 2,

        [EnumMember]
        Android = 3,

        [EnumMember]
        IOS = 4,
    }

    // Properties files SettingsSync7.properties.

    [DataContract( Name = "SettingsSync7AppLanguagesEnum" )]
    public enum SettingsSync7AppLanguagesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Russian = 1,

        [EnumMember]
        Italian = 2,

        [EnumMember]
        Turkish = 3,

        [EnumMember]
        Ukrainian = 4,

        /// <summary>
        /// Spanish is 5 here, after Turkish, but 4 in SettingsSync8 and SettingsSync9; 5 is absent
        /// in SettingsSync8 and is EnUs in SettingsSync9.
        /// </summary>
        [EnumMember]
        Spanish = 5,
    }

    [DataContract( Name = "SettingsSync7ApplicationWorkModesEnum" )]
    public enum SettingsSync7ApplicationWorkModesEnum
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

    [DataContract( Name = "SettingsSync7AuthenticationTypesEnum" )]
    public enum SettingsSync7AuthenticationTypesEnum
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

    [DataContract( Name = "SettingsSync7DeviceTypesEnum" )]
    public enum SettingsSync7DeviceTypesEnum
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

    [DataContract( Name = "SettingsSync7PlatformTypesEnum" )]
    public enum SettingsSync7PlatformTypesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Windows = 1,

        [EnumMember]
        UWP = 2,

        [EnumMember]
        Android = 3,

        [EnumMember]
        IOS = 4,
    }

    // Properties files SettingsSync8.properties.

    [DataContract( Name = "SettingsSync8AppLanguagesEnum" )]
    public enum SettingsSync8AppLanguagesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Russian = 1,

        [EnumMember]
        Italian = 2,

        /// <summary>
        /// Values 0 to 4 match SettingsSync9AppLanguagesEnum name for name, so this set carries
        /// over into it unchanged.
        /// </summary>
        [EnumMember]
        Ukrainian = 3,

        [EnumMember]
        Spanish = 4,
    }

    [DataContract( Name = "SettingsSync8ApplicationWorkModesEnum" )]
    public enum SettingsSync8ApplicationWorkModesEnum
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

    [DataContract( Name = "SettingsSync8AuthenticationTypesEnum" )]
    public enum SettingsSync8AuthenticationTypesEnum
    {
        [EnumMember]
        None = 0,

        /// <summary>
        /// VKontakte to MailRu hold 1 to 7 exactly as in SettingsSync9, so values in this range
        /// carry over unchanged; SettingsSync9 only adds members above 7.
        /// </summary>
        [EnumMember]
        VKontakte = 1,

        [EnumMember]
        Facebook = 2,

        [EnumMember]
        Yandex = 3,

        [EnumMember]
        Google = 4,

        [EnumMember]
        Microsoft = 5,

        [EnumMember]
        Odnoklassniki = 6,

        [EnumMember]
        MailRu = 7,
    }

    [DataContract( Name = "SettingsSync8DeviceTypesEnum" )]
    public enum SettingsSync8DeviceTypesEnum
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

    [DataContract( Name = "SettingsSync8PlatformTypesEnum" )]
    public enum SettingsSync8PlatformTypesEnum
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Windows = 1,

        [EnumMember]
        UWP = 2,

        [EnumMember]
        Android = 3,

        [EnumMember]
        IOS = 4,
    }

    // Properties files SyncCode.properties.

    [DataContract( Name = "SyncCodeSendRequestResultsEnum" )]
    public enum SyncCodeSendRequestResultsEnum
    {
        [EnumMember]
        None = 0,

        /// <summary>
        /// OK is 1 rather than 0, so an unset result field reads as None and not as success.
        /// </summary>
        [EnumMember]
        OK = 1,

        [EnumMember]
        InvalidCode = 2,
    }
}
