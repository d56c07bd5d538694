namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Whether the user remembered a word's meaning.
    /// </summary>
    public enum DictionaryWordMeaningWorkModesEnum
    {
        None,

        Remember,

        NotRemember,
    }
}
