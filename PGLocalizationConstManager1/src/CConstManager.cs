using GalroRio;

namespace PGLocalizationConstManager1
{
    // значения этого типа можно обрабатывать в CConstAdaptor
    public enum LocalizationConstApplicationTypesEnum
    {
        /// <summary>
        /// None = 0 is the default value of an unassigned field of this type.
        /// </summary>
        None = 0,
        En16ru = 1,
        En16ua = 2,
        En16sp = 3,
        En32ru = 4,
        // Application types of the notification app (CNotificationApp) that have no texts of their own.
        Player = 5,
        PlayerLocationService = 6,
        PolyglotPlayerService = 7,
        PolyglotProcessingService = 8,
        // Name the notification app uses for the general set.
        LocalizationConst = None
    }
    
    // статический класс, управляющий всеми текстами на всех языках
    public static class CConstManager
    {
        /// <summary>
        /// Records the language last passed to Init, so it always matches the groups built in that
        /// call.
        /// </summary>
        public static LanguagesEnum Language;

        public static SCommonConst Common;                              // общие тексты
        public static SPolyglotCommonLogicConst PolyglotCommonLogic;    // тексты ресурсов (справки и т.д.)
        public static SPolyglotLogicConst PolyglotLogic;                // тексты отчетов
        public static SMessageboxConst Messagebox;                      // сообщения
        public static SDictionaryPageConst DictionaryPage;              // тексты словаря
        public static SExamPageConst ExamPage;                          // тексты экзаменов
        public static SLessonPageConst LessonPage;                      // тексты уроков
        public static SCabinetPageConst CabinetPage;                     // тексты кабинета
        public static SLessonVideoListPageConst LessonVideoListPage;    // тексты видео справочника
        public static SMainPageConst MainPage;                          // тексты главной страницы
        public static SQuestionPageConst QuestionPage;                  // тексты вопросов
        public static SSettingsPageConst SettingsPage;                  // тексты настроек
        public static SExamPageSkinConst ExamPageSkin;                  // тексты скина экзаменов
        public static SLessonPageSkinConst LessonPageSkin;              // тексты скина уроков
        public static SLessonVideoListPageSkinConst LessonVideoListPageSkin; // тексты скина видео справочника
        public static SQuestionPageSkinConst QuestionPageSkin;                // тексты скина вопросов
        public static SSettingsPageSkinConst SettingsPageSkin;                // тексты скина настроек
        public static SDevicesSyncPageConst DevicesSyncPage;                  // тексты скина синхронизации
        public static SDevicesSyncPageSkinConst DevicesSyncPageSkin;          // тексты скина синхронизации
        public static SNavigatorSkinConst NavigatorSkin;                // тексты скина подсказок навигатора
        public static SStartupPageSkinConst StartupPageSkin;            // тексты скина подсказок заставки
        public static SPurchasePageConst PurchasePageConst;            // тексты страницы покупок
        public static SAuthenticationPageConst AuthenticationPageConst; // тексты страницы аутентификации
        public static SStatisticsPageConst StatisticsPageConst; // тексты страницы статистики
        public static SManualPageConst ManualPageConst; // тексты страницы информационных ресурсов
        public static SNotificationConst NotificationConst; // тексты уведомлений

        // инициализация
        public static void Init(LanguagesEnum iLanguage, RuntimeTypesEnum iRuntimeType, LocalizationConstApplicationTypesEnum iApplicationType)
        {
            // Error handling for the method body is set up before any group is built, since each
            // constructor can throw on an unsupported language.
            CException lclsException = null;
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.TryCatch, (IExceptionHandle)null, typeof(CConstManager),
                "Init(PGLocalizationConstManager1.LanguagesEnum, GalroRio.RuntimeTypesEnum, PGLocalizationConstManager1.LocalizationConstApplicationTypesEnum)", ref lclsException);
            // Language is set before the groups are built, so if a constructor throws, Language
            // already holds the new value while some groups still hold the old texts.
            Language = iLanguage;
            Common = new SCommonConst(iLanguage);
            PolyglotCommonLogic = new SPolyglotCommonLogicConst(iLanguage);
            PolyglotLogic = new SPolyglotLogicConst(iLanguage);
            // Messagebox takes the application type as well, so message texts can differ by
            // application as well as by language.
            Messagebox = new SMessageboxConst(iLanguage, iApplicationType);
            DictionaryPage = new SDictionaryPageConst(iLanguage);
            ExamPage = new SExamPageConst(iLanguage);
            LessonPage = new SLessonPageConst(iLanguage);
            CabinetPage = new SCabinetPageConst(iLanguage);
            LessonVideoListPage = new SLessonVideoListPageConst(iLanguage);
            // The main page texts also depend on the runtime type passed in at startup.
            MainPage = new SMainPageConst(iLanguage, iRuntimeType);
            QuestionPage = new SQuestionPageConst(iLanguage);
            SettingsPage = new SSettingsPageConst(iLanguage);
            DevicesSyncPage = new SDevicesSyncPageConst(iLanguage);
            PurchasePageConst = new SPurchasePageConst(iLanguage);
            ExamPageSkin = new SExamPageSkinConst(iLanguage);
            LessonPageSkin = new SLessonPageSkinConst(iLanguage);
            LessonVideoListPageSkin = new SLessonVideoListPageSkinConst(iLanguage);
            QuestionPageSkin = new SQuestionPageSkinConst(iLanguage);
            SettingsPageSkin = new SSettingsPageSkinConst(iLanguage);
            DevicesSyncPageSkin = new SDevicesSyncPageSkinConst(iLanguage);
            StartupPageSkin = new SStartupPageSkinConst(iLanguage);
            NavigatorSkin = new SNavigatorSkinConst(iLanguage);
            AuthenticationPageConst = new SAuthenticationPageConst(iLanguage);
            StatisticsPageConst = new SStatisticsPageConst(iLanguage);
            // Manual page texts also take the application type, like Messagebox.
            ManualPageConst = new SManualPageConst(iLanguage, iApplicationType);
            NotificationConst = new SNotificationConst(iLanguage);
        }
    }
}
