namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Ways a progress value is shown in the skin.
    /// </summary>
    public enum ProgressSkinTypesEnum
    {
        None,

        Color,

        Visible
    }
}
