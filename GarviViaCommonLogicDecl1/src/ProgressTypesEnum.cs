namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Progress bar sizes.
    /// </summary>
    public enum ProgressTypesEnum
    {
        None,
        Small,
        Normal,
        // Names the parts use that none of the members above means.
        Line = 3,
        Percents = 4,
    }
}
