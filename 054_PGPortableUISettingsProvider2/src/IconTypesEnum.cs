namespace PGPortableUISettingsProvider2
{
    /// <summary>
    /// Members take implicit values: None = 0, BigSpeaker = 1, and so on in order. Inserting or
    /// reordering members renumbers every member after that point, so add new ones at the end if
    /// the numbers are stored or mapped anywhere.
    /// </summary>
    public enum IconTypesEnum
    {
        None,

        BigSpeaker,
        Help,
        Settings,
        Synopsis,
        Dictionary,
        Lesson,
        SmallSpeaker,
        AutoNext,
        ArrowBack,
        ArrowForward,
        AngleArrowBack,
        AngleArrowForward,
        LightBulb,
        Home,
        Pencil,
        Tip,
        Video,
        Statistics,
        SwitchOff,
        SwitchOn,
        /// <summary>
        /// The _1, _2 and _3 suffixes mark separate icons, not aliases; each suffixed member gets
        /// its own value.
        /// </summary>
        Synopsis_1,
        LessonList,
        GoogleLogo,
        MailRuLogo,
        OdnoklassnikiLogo,
        FacebookLogo,
        MicrosoftLogo,
        VKontakteLogo,
        YandexLogo,
        CabinetNotAuthorized,
        CabinetAuthorized,
        CabinetHasMessages,
        Backspace,
        SignOut,
        AppleSmallLogo,
        GoogleSmallLogo,
        MailRuSmallLogo,
        OdnoklassnikiSmallLogo,
        FacebookSmallLogo,
        MicrosoftSmallLogo,
        VKontakteSmallLogo,
        YandexSmallLogo,
        Exam,
        Message,
        WithServerSync,
        WithServerSyncProcess,
        WithServerSyncError,
        Test,
        GradeStar,
        WordCardStar,
        /// <summary>
        /// The indicators come as an Active and an Inactive set of three, in matching order.
        /// </summary>
        Indicator1Active,
        Indicator2Active,
        Indicator3Active,
        Indicator1Inactive,
        Indicator2Inactive,
        Indicator3Inactive,
        Points,
        RewardedVideo,
        /// <summary>
        /// This _2 block gives second versions of icons that appear earlier in the enum.
        /// </summary>
        Home_2,
        AngleArrowForward_2,
        ArrowBack_2,
        BigSpeaker_2,
        GradeStar_2,
        LessonList_2,
        LightBulb_2,
        Settings_2,
        Synopsis_2,
        PersonalArea,
        LockOpened,
        Manual,
        ArrowForward_2,
        GradeStar_Gray_2,
        LockClosedBig,
        Exit,
        ShoppingCart,
        LockOpened_2,
        LockClosedSmall,
        StarLeft,
        StarRight,
        CabinetNotAuthorized_2,
        CabinetAuthorized_2,
        CabinetHasMessages_2,
        Backspace_2,
        Synopsis_3,
        OpenedMessage,
        ClosedMessage,
        FlagLong,
        FlagShort,
    }
}
