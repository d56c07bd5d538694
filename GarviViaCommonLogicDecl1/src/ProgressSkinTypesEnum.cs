namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Ways a progress value is shown in the skin.
    /// </summary>
    public enum ProgressSkinTypesEnum
    {
        None,

        Color,

        Visible,

        // Names the parts use that none of the members above means.
        CarouselBar = 3,
        DictionaryCounter = 4,
        Success = 5,
        Error = 6,
        // Names the parts use for the members above.
        WithoutProgress = Color,
        FilledProgress = Visible,
    }
}
