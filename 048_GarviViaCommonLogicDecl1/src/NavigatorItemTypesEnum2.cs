namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Layout kinds for navigator items.
    /// </summary>
    public enum NavigatorItemTypesEnum2
    {
        None,
        LessonListItem,
        SwitchItem,
        AuthenticationItem,
        LessonItem,
        MessageItem,
        SettingsItem,
        FirstLevelNavigatorItem,
    }
}
