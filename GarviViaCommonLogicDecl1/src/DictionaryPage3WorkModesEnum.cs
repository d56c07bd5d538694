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

        FixedWordCard,

        // The pages' names: learning with hints, the graded exam, and cards watched from a given
        // word.
        LEARN = Learn,
        Learning = Learn,
        Remember = Learn,
        Mode1 = Learn,
        Default = Learn,
        Dictionary = Learn,
        NotRemember = Exam,
        Mode2 = Exam,
        Watch = FixedWordCard,
        WordStudyState = FixedWordCard
    }
}
