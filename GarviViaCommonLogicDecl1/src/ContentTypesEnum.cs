namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// The kind of content a file or item belongs to.
    /// </summary>
    public enum ContentTypesEnum
    {
        None,

        Lessons,

        Dictionary,

        // Names used by the settings logic.
        Урок = Lessons,
        PolyglotLogic = Lessons,
        Словарь = Dictionary,
        CONTENT_TYPE_DICTIONARY = Dictionary
    }
}
