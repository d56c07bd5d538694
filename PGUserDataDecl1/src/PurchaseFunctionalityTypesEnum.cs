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

        // Names of the access check in CPurchaseLogic: the course licences, all lessons of a
        // content (the bundle for one ContentShortID) and one lesson of a content.
        POLYGLOT16 = Polyglot16,
        POLYGLOT32 = Polyglot32,
        RUGRAMMA = RuGramma,
        RUSSIAN_AS_FOREIGN = RussianAsForeign,
        POLYGLOT16_16ALL = ContentLessons_All,
        LESSON = ContentLessons_Lesson,

        // What the pages ask the access check for: all lessons of the content (the exam, the
        // toolbars, ads and reward videos of the content), one lesson (opening it, its ads), and a
        // dictionary content.
        LessonData = ContentLessons_All,
        Exam = ContentLessons_All,
        CONTENT_EXAM = ContentLessons_All,
        REWARDENED_VIDEO = ContentLessons_All,
        Content = ContentLessons_All,
        CentralToolbar = ContentLessons_All,
        SetTails = ContentLessons_All,
        ShowAd = ContentLessons_All,
        AllExercisesExtraDictionaryViewing = ContentLessons_All,
        LessonDataOpen = ContentLessons_Lesson,
        Lesson = ContentLessons_Lesson,
        LessonContentAccess = ContentLessons_Lesson,
        OpenLesson = ContentLessons_Lesson,
        LESSON_INSTERSTITIAL_AD = ContentLessons_Lesson,
        CHOICE_SKIN = ContentLessons_Lesson,
        NoAdAvailable_FirstLessons = ContentLessons_Lesson,
        NoAdAvailable_SecondLessons = ContentLessons_Lesson,
        ContentDictionaryPage = ContentDictionary_All,
        CONTENT_DICTIONARY_INSTERSTITIAL_AD = ContentDictionary_All,
        ExtraDictionaryViewing = ContentDictionary_All,

        // Bundles and functionalities of other versions and product lines; the access check grants
        // none of them unless it names them.
        [EnumMember]
        POLYGLOT16_32 = 17,
        [EnumMember]
        POLYGLOT32_ALL = 18,
        [EnumMember]
        RUGRAMMA_ALL = 19,
        [EnumMember]
        RUSSIAN_AS_FOREIGN_ALL = 20,
        [EnumMember]
        POLYGLOT16_32ALL = 21,
        [EnumMember]
        EDUCATION_CENTER = 22,
        [EnumMember]
        PermanentContentUpdate = 23,
        [EnumMember]
        MultiUserInCloudWatchStore = 24,
        [EnumMember]
        InApp = 25,
        [EnumMember]
        Product = 26,
        [EnumMember]
        Service = 27,
        [EnumMember]
        FeatureInApp = 28,
        [EnumMember]
        QuestionnaireApplicationInApp = 29,
        [EnumMember]
        InformationApplicationInApp = 30,
        [EnumMember]
        CustomTemplateInApp = 31,
        [EnumMember]
        FullPolyglotServerFunctionalityInApp = 32,
        [EnumMember]
        RemoveAdsInApp = 33,
        [EnumMember]
        PurchasedProductComponentSubscription = 34,
        [EnumMember]
        TourMapInApp = 35,
        [EnumMember]
        TourDatabaseInApp = 36,
        [EnumMember]
        TourResultsInApp = 37,
        [EnumMember]
        TourFullInApp = 38,
        // A member of its own, not ContentLessons_Lesson: CEnumConvert's switches name both.
        [EnumMember]
        PurchasedProductComponentExtend = 39,
    }
}
