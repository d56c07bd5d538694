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

        WordCard,

        // Names the parts use for the members above.
        SAY = WordCard,
        REMEMBER = RememberNotRemember,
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

        Incorrect,

        // Names the parts use that none of the members above means.
        Plug = 5,
        // Names the parts use for the members above.
        TestCorrect = Correct,
        TestError = CorrectOnNextSteps,
        EnteredNotExpected = CorrectOnPreviousSteps,
        NotEnteredNotExpected = Incorrect,
    }
}
