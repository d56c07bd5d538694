/*
 * Gives a number to each kind of navigator item, from content modes and lesson views to settings
 * switches, account providers, sync and purchase actions. The first 43 members take 0 to 42 in
 * order, and the next ten fix 43 to 52 explicitly. Every name after Card is a second name for one
 * of these, so switches and comparisons treat an alias and its target as one value.
 */
namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Navigator item identities; new values are added at the end.
    /// </summary>
    public enum NavigatorItemTypesEnum
    {
        /// <summary>
        /// None is 0, the value of a default-initialized field.
        /// </summary>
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

        /// <summary>
        /// AppleAccount is 42, the last implicit value. A member inserted right after it would take
        /// 43 and equal DICTIONARY_LANG_INTERFACE_CHANGE, since C# allows duplicate enum values.
        /// </summary>
        AppleAccount,

        // Names the parts use that none of the members above means.
        DICTIONARY_LANG_INTERFACE_CHANGE = 43,
        DICTIONARY_ORIGINAL_LANG_CHANGE = 44,
        DICTIONARY_TRANSLATE_LANG_CHANGE = 45,
        ExtraButtonBuyPermanentContentUpdate = 46,
        APPSECONDARY = 47,
        APPASSISTANT = 48,
        APPCONFIGURATOR = 49,
        OAuthProvider = 50,
        LoginPassProvider = 51,
        Card = 52,
        // Names the parts use for the members above.
        Conspect = Synopsis,
        MODE_SYNOPSIS = Synopsis,
        SYNOPSIS = Synopsis,
        Dictionaries = Dictionary,
        MODE_DICTIONARY = Dictionary,
        DICTIONARY = Dictionary,
        /// <summary>
        /// Questions, MODE_TASKS and TASK all equal LessonTasks (5), not ExamTasks (7).
        /// </summary>
        Questions = LessonTasks,
        MODE_TASKS = LessonTasks,
        TASK = LessonTasks,
        /// <summary>
        /// The exam-begin names map to Exam (2), not to ExamTasks (7).
        /// </summary>
        MODE_EXAM_BEGIN = Exam,
        EXAMBEGIN = Exam,
        Statistic = Statistics,
        MODE_STATISTICS = Statistics,
        STATISTICS = Statistics,
        AutoGoToNextTask = SettingsAutoGoToNextTask,
        SETTINGSITEM_AUTO_GOTO_NEXT_TASK = SettingsAutoGoToNextTask,
        SETTINGS_AUTO_GOTO_NEXT_QUESTION = SettingsAutoGoToNextTask,
        SayAnswerAndScroll = SettingsSayAnswer,
        SETTINGSITEM_SAY_ANSWER = SettingsSayAnswer,
        SETTINGS_SAY_ANSWER = SettingsSayAnswer,
        SayAnswerTwice = SettingsSayAnswerCount,
        SETTINGSITEM_SAY_ANSWER_COUNT = SettingsSayAnswerCount,
        SETTINGS_SAY_ANSWER_COUNT = SettingsSayAnswerCount,
        SETTINGSITEM_USE_CONTRACTION = UseContraction,
        SETTINGS_USE_CONTRACTION = UseContraction,
        SETTINGSITEM_HAPTIC_FEEDBACK = HapticFeedback,
        SETTINGS_HAPTIC_FEEDBACK = HapticFeedback,
        ACTION_DEVICES_SYNC = DevicesSync,
        DEVICESYNC = DevicesSync,
        ACTION_GET_CODE = CodeGet,
        CONNECTIONCODEGET = CodeGet,
        ACTION_INPUT_CODE = InputCode,
        CONNECTIONCODEINPUT = InputCode,
        ACTION_PURCHASE_RESTORE = PurchaseRestore,
        PURCHASERESTORE = PurchaseRestore,
        PurchasesRecover = PurchaseRestore,
        REGISTER = UserRegister,
        SIGNIN = SignIn,
        LOGIN = SignIn,
        /// <summary>
        /// EXIT_WITH_CONFIRM is SignOut (20), but EXIT_WITH_MESSAGES below is Messages (25), so the
        /// two exits are different values.
        /// </summary>
        EXIT_WITH_CONFIRM = SignOut,
        LOGOUT = SignOut,
        EXIT_WITH_MESSAGES = Messages,
        MESSAGES = Messages,
        /// <summary>
        /// INPUTMESSAGES is Message (27), while MESSAGES above is Messages (25).
        /// </summary>
        INPUTMESSAGES = Message,
        MODE_ABOUT = About,
        ABOUT = About,
        UPDATE_MESSAGE = UpdateMessage,
        APPUPDATE = UpdateMessage,
        UpdateApplication = UpdateMessage,
        ADREMOVE_MODE = AdRemove,
        APPREMOVE = AdRemove,
        ACTION_WITH_SERVER_SYNCHRONIZATION = WithServerSync,
        WITHSERVERSYNC = WithServerSync,
        ExternalAuthenticationGoogle = GoogleAccount,
        ExternalAuthenticationMicrosoft = MicrosoftAccount,
        ExternalAuthenticationYandex = YandexAccount,
        /// <summary>
        /// The MailRu alias points at the member spelled MaulRuAccount (36).
        /// </summary>
        ExternalAuthenticationMailRu = MaulRuAccount,
        ExternalAuthenticationFacebook = FacebookAccount,
        ExternalAuthenticationVK = VKontakteAccount,
        ExternalAuthenticationOK = OdnoklassnikiAccount,
        ExternalAuthenticationApple = AppleAccount,
        /// <summary>
        /// Button here equals FirstLevelNavigatorItem (40), while in NavigatorItemTypesEnum2 Button
        /// is SettingsItem. A cast between the two enums goes by number, so names do not carry
        /// over.
        /// </summary>
        Button = FirstLevelNavigatorItem,
        LinkUserToEn16 = LinkUserToEn16User,
        SUBSCRIPTION_ORDER = ExtraButtonBuyPermanentContentUpdate,
        /// <summary>
        /// Authenticate is OAuthProvider (50), a value apart from every ExternalAuthentication
        /// alias.
        /// </summary>
        Authenticate = OAuthProvider,
    }
}
