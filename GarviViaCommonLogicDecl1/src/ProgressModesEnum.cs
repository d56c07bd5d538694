namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Whether progress is shown as a count or a percentage.
    /// </summary>
    public enum ProgressModesEnum
    {
        None,

        Counter,

        Percent,

        // Names the parts use for the members above.
        Custom = Counter,
        MetricValue = Percent,
    }
}
