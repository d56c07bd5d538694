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

        En1632
    }
}
