namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Each app type matches an application ID and a short ID in CPolyglotCommomLogicConst.
    /// </summary>
    public enum ApplicationTypesEnum
    {
        None,

        PolyglotRussian,

        PolyglotItalian,

        RuGramma,

        PolyglotUkrainian,

        Polyglot32Russian,

        RussianAsForeign,

        Polyglot16Spanish,

        En1632,

        // Names the parts use for the declared application types. PEMain is the application with
        // no default content (En1632), the one that opens the root page with its course tree.
        Polyglot16Russian = PolyglotRussian,
        Polyglot16Ukrainian = PolyglotUkrainian,
        Polyglot16Italian = PolyglotItalian,
        EN1632 = En1632,
        POLYGLOT16 = PolyglotRussian,
        PEMain = En1632,
        Russian = PolyglotRussian,
        Extended = Polyglot32Russian,
        SecondFullApplicationVariant = En1632,
        // The lesson page offers the lesson's words on the app platforms; this app is the Android one.
        ANDROID_APP = En1632,

        // Application types, variants and platforms of other versions and product lines; they have
        // no application ID here.
        Defaults = 9,
        Academic = 10,
        LanguageLearning = 11,
        BirthBaby = 12,
        English = 13,
        ApiPolyglotDictionariesAndroid = 14,
        ApiPolyglotDictionariesApple = 15,
        Project = 16,
        BelarusianApplicationVariant = 17,
        KazakhApplicationVariant = 18,
        FirstTrialApplicationVariant = 19,
        FirstFullApplicationVariant = 20,
        IOS_APP = 22,
        WINDOWS_8_1_APP = 23,
        WINDOWS_8_APP = 24,
        CHROME_MARKET_APP = 25,
        INTERNET_BROWSER = 26,
        English16Lessons = 27,
        English16Lessons3 = 28,
        English16Lessons6 = 29,
        English16Lessons7 = 30,
        Tenses = 31,
        PolyglotEnglish = 32,
        PolyglotEnglish8 = 33,
        PolyglotSchool = 34,
        TestCreatorTool = 35,
        New2_EnglishRu = 36,
        New2_EnglishOn = 37,
        PGPortable = 38,
        PGFrancais = 39,
        PGItalia = 40,
        PolyglotSpanishExTasty = 41,
        PolyglotFrenchExTasty = 42,
        PolyglotGermanExTasty = 43,
        PolyglotGrammar = 44,
        PolyglotPlayerService = 45,
        PlayerLocationService = 46,
        Player = 47,
        PolyglotProcessingService = 48
    }
}
