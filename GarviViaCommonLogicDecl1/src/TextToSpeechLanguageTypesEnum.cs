/*
 * Lists text-to-speech languages by locale code: None at zero, then de_DE at 1 through zh_TW at
 * 15. Ten of the locales also have language-name aliases.
 */
namespace GarviViaCommonLogicDecl1
{
    public enum TextToSpeechLanguageTypesEnum
    {
        None,

        de_DE,

        en_GB,

        en_IN,

        en_US,

        es_ES,

        es_MX,

        fr_FR,

        it_IT,

        ja_JP,

        pl_PL,

        pt_BR,

        ru_RU,

        zh_CN,

        zh_HK,

        zh_TW,

        // Language names used by CPolyglotConst and CPolyglotCommonLogic.LanguageTypeConvert.
        English = en_US,
        /// <summary>
        /// English maps to en_US and Spanish to es_ES, so the British, Indian, Mexican, Hong Kong
        /// and Taiwan locales have no language-name alias.
        /// </summary>
        Spanish = es_ES,
        French = fr_FR,
        Italian = it_IT,
        German = de_DE,
        Russian = ru_RU,
        Portuguese = pt_BR,
        Chinese = zh_CN,
        Japanese = ja_JP,
        Polish = pl_PL,

        // Languages without a locale above.
        Korean = 16,
        Dutch = 17,
        Turkish = 18,
        Arabic = 19,
        Hindi = 20
    }
}
