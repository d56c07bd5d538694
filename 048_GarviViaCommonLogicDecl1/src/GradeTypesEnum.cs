namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Three grade levels used for answer results.
    /// </summary>
    public enum GradeTypesEnum
    {
        None,
        Excellent,
        Middle,
        Bad,
    }
}
