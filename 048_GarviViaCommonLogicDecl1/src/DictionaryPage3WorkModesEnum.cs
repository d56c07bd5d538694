namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Work modes of the third dictionary page.
    /// </summary>
    public enum DictionaryPage3WorkModesEnum
    {
        None,

        Learn,

        Exam,

        FixedWordCard
    }
}
