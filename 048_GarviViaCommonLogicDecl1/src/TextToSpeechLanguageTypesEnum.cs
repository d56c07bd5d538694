namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Text to speech locales; the names use underscores in place of hyphens.
    /// </summary>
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

        zh_TW
    }
}
