namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Background highlight states for an answer.
    /// </summary>
    public enum BackgroundHighlightStatesEnum
    {
        None,
        Normal,
        Correct,
        Incorrect,
    }
}
