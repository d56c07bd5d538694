namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Answer buttons; WordError and GrammaticError map to the two error counts in SStatistics.
    /// </summary>
    public enum AnswerButtonTypesEnum
    {
        None,

        Correct,

        WordError,

        GrammaticError,

        Unknown,
    }
}
