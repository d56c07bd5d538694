namespace PGDictionaryPage3
{
    /// <summary>
    /// Stage of the current dictionary step: the test is shown, or its result is shown.
    /// </summary>
    internal enum DictionaryStepStatesEnum
    {
        None,

        TestShow,

        ResultShow
    }

    /// <summary>
    /// Direction in which the word card moves during a card change.
    /// </summary>
    internal enum WordCardMoveDirectionsEnum
    {
        None,

        Forward,

        Back
    }

    public enum WordCardWorkModesEnum
    {
        None,

        RememberNotRemember,

        WordCard
    }

    /// <summary>
    /// How a letter option relates to the expected answer, including letters that are correct at a
    /// later or earlier position.
    /// </summary>
    public enum LetterVariantTypesEnum
    {
        None,

        Correct,

        CorrectOnNextSteps,

        CorrectOnPreviousSteps,

        Incorrect
    }
}
