namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Display states of a navigator item.
    /// </summary>
    public enum NavigatorItemStatesEnum
    {
        None,
        Finish,
        Enable,
        InProcess,
        Unavailable,
        Available,
        TimeCounter,
    }
}
