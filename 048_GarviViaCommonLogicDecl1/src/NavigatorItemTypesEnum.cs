namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Navigator item identities; new values are added at the end.
    /// </summary>
    public enum NavigatorItemTypesEnum
    {
        None,

        Lesson,

        Exam,

        Synopsis,

        Dictionary,

        LessonTasks,

        LessonVideos,

        ExamTasks,

        SettingsAutoGoToNextTask,

        SettingsSayAnswer,

        LessonFullVideo,

        LessonShortVideo,

        LessonVideoBookmark,

        DevicesSync,

        CodeGet,

        InputCode,

        PurchaseRestore,

        Statistics,

        UserRegister,

        SignIn,

        SignOut,

        ExistingExternalAccount,

        NewExternalAccount,

        NewInternalAccount,

        SettingsSayAnswerCount,

        Messages,

        About,

        Message,

        UpdateMessage,

        AdRemove,

        WithServerSync,

        UseContraction,

        HapticFeedback,

        GoogleAccount,

        MicrosoftAccount,

        YandexAccount,

        /// <summary>
        /// The name is kept as spelled, since renaming would change every reference to it.
        /// </summary>
        MaulRuAccount,

        FacebookAccount,

        VKontakteAccount,

        OdnoklassnikiAccount,

        /// <summary>
        /// The name also appears in NavigatorItemTypesEnum2, but the two enums are separate types.
        /// </summary>
        FirstLevelNavigatorItem,

        LinkUserToEn16User,

        AppleAccount,
    }
}
