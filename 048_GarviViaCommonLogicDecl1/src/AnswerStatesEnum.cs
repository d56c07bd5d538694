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

        Unchecked
    }
}
