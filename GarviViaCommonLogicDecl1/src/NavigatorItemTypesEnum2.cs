/*
 * Lists the kinds of item a navigator can show, with None as zero. The later names are aliases
 * that reuse five of those values.
 */
namespace GarviViaCommonLogicDecl1
{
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
        // Names the parts use for the members above.
        Switch = SwitchItem,
        Button = SettingsItem,
        CustomButton = MessageItem,
        SkinButtonItem = AuthenticationItem,
        Level_0 = FirstLevelNavigatorItem,
    }
}
