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
    }
}
