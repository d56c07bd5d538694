namespace AIPortableApplicationService1
{
    /// <summary>
    /// Перечисление компонентов.
    /// </summary>
    public enum ComponentSkinEnum
    {
        /// <summary>
        /// Неопределено.
        /// </summary>
        None = 0,
        #region Страницы

        /// <summary>
        /// Стартовая страница.
        /// </summary>
        StartupPageSkin = 1,

        /// <summary>
        /// Страница списка уроков.
        /// </summary>
        LessonListPageSkin = 2,

        /// <summary>
        /// Страница настроек.
        /// </summary>
        SettingsPageSKin = 3,

        /// <summary>
        /// Страница конспекта.
        /// </summary>
        SynopsisPageSKin = 4,

        /// <summary>
        /// Страница помощи.
        /// </summary>
        HelpPageSkin = 5,

        /// <summary>
        /// Страница урока.
        /// </summary>
        LessonPageSkin = 6,

        /// <summary>
        /// Страница аутентификации.
        /// </summary>
        AuthenticationPageSkin = 7,

        /// <summary>
        /// Страница личного кабинета.
        /// </summary>
        CabinetPageSkin = 8,

        /// <summary>
        /// Страница покупок.
        /// </summary>
        PurchasePageSkin = 9,

        /// <summary>
        /// Страница вопроса.
        /// </summary>
        QuestionPageSkin = 10,

        /// <summary>
        /// Старая страница словаря.
        /// </summary>
        OldDictionaryPageSkin = 11,

        /// <summary>
        /// Страница словаря.
        /// </summary>
        DictionaryPageSkin = 12,

        /// <summary>
        /// Страница экзамена.
        /// </summary>
        ExamPageSkin = 13,

        /// <summary>
        /// Страница пользователя с курсами
        /// </summary>
        RootPageSkin = 14,
        #endregion

        #region Контроллы

        /// <summary>
        /// Окно сообщений.
        /// </summary>
        MessageBoxSkin = 100,

        /// <summary>
        /// Фон страницы.
        /// </summary>
        Background = 101,

        /// <summary>
        /// Заголовок окна.
        /// </summary>
        PageCaption = 102,

        /// <summary>
        /// Панель инструментов.
        /// </summary>
        Toolbar = 103,

        /// <summary>
        /// Ожидание операции.
        /// </summary>
        ActivityIndicator = 104,

        /// <summary>
        /// Скин активности.
        /// </summary>
        ActivityIndicatorSkin = 105,

        /// <summary>
        /// Скин прокрутки.
        /// </summary>
        ScrollViewerSkin = 106,

        /// <summary>
        /// Скин списка уроков.
        /// </summary>
        LessonListViewSkin = 107,

        /// <summary>
        /// Скин списка аутентификации.
        /// </summary>
        AuthenticationListViewSkin = 108,

        /// <summary>
        /// Скин навигации по страницам.
        /// </summary>
        Navigator = 109,

        /// <summary>
        /// Скин кнопки покупки.
        /// </summary>
        PurchaseButtonSkin = 110,

        /// <summary>	
        /// Скин web-отображения.	
        /// </summary>	
        WebViewSkin = 111,

        #endregion

        #region Names the pages use for the skins above

        DictionaryPage3 = DictionaryPageSkin,

        NavigationControl = RootPageSkin,

        SettingsPage = SettingsPageSKin,

        // UCSettingsPage asks with this name for the same skin manager (its own ASkinManager).
        PurchasePage = SettingsPageSKin,

        SkinManager = CabinetPageSkin,

        SKINMANAGER_SKINPAGE1 = QuestionPageSkin,

        UCAuthenticationPageSkinManager = AuthenticationPageSkin,

        DialogBox = MessageBoxSkin,

        ABackgroundSkinInstance = Background,

        BackgroundComponent = Background,

        BackgroundSkin = Background,

        PRIMARYCOMPONENT_QUESTION_BACKGROUND = Background,

        UCAuthenticationPageBackgroundSkin = Background,

        APageCaptionSkinInstance = PageCaption,

        PageCaptionComponent = PageCaption,

        PageCaptionSkin = PageCaption,

        PRIMARYCOMPONENT_QUESTION_PAGECAPTION = PageCaption,

        UCAuthenticationPagePageCaptionSkin = PageCaption,

        AToolbarSkin = Toolbar,

        ToolbarComponent = Toolbar,

        ToolbarSkin = Toolbar,

        PRIMARYCOMPONENT_QUESTION_TOOLBAR = Toolbar,

        UCAuthenticationPageLeftToolbarSkin = Toolbar,

        UCAuthenticationPageActivityIndicatorSkin = ActivityIndicatorSkin,

        XAWebView = WebViewSkin,

        #endregion

    }

}
