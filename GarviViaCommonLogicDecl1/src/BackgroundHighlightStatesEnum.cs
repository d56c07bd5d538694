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
        // Names the parts use for the members above.
        UnHighlightedDefault = Normal,
        Pressed = Correct,
        Masked = Correct,
        Wrong = Incorrect,
        Error = Incorrect,
    }
}
