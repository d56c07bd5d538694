namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Unchecked is a separate value from None.
    /// </summary>
    public enum AnswerStatesEnum
    {
        None,

        Correct,

        Incorrect,

        Unchecked,

        // Names the parts use that none of the members above means.
        NotAnswered = 4,
        // Names the parts use for the members above.
        EvveVo = Correct,
        Wrong = Incorrect,
        InevveVo = Incorrect,
        NotCheck = Unchecked,
        Default = Unchecked,
        UncheckedAnswer = Unchecked,
        UnknownWord = NotAnswered,
    }
}
