namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Caption toolbar button kinds; the three WithServerSync values reflect the sync state.
    /// </summary>
    public enum PageCaptionToolbarButtonTypesEnum
    {
        None,
        Settings,
        Help,
        Back,
        Synopsis,
        LessonList,
        CabinetNotAuthorized,
        CabinetNoMessages,
        CabinetHasMessages,
        Backspace,
        SignOut,
        WithServerSync,
        WithServerSyncProcess,
        WithServerSyncError,
        Points,
        RewardedVideo,
        PersonalArea,
        LockOpened,
        Manual,
    }
}
