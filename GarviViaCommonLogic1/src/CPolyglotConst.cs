/*
 * Holds the shared settings of the language-learning app variants: server address and request
 * timeout, the app's id and default content short id, ad unit ids per app and platform, and the
 * tuning numbers for the word quiz, lessons, exam and speech. Most values are plain consts or
 * static initializers. The rest are filled once by the static constructor from
 * CApplicationInfo.ApplicationType, CExceptionService.RuntimeType and CApplication.RuntimeMode.
 * Those three must therefore be settled before any code touches a static member of this class. The
 * URL and timeout properties instead read their inputs on every get.
 */
using System;
using GalroRio;
using AIPortableService2;
using GarviViaCommonLogicDecl1;


namespace GarviViaCommonLogic1
  {
  public static class CPolyglotConst
    {
    #region Отчет о тесте
    /// <summary>
    /// Assigned 50 by the static constructor; being a plain static, other code can still overwrite
    /// it afterwards.
    /// </summary>
    public static long LESSONROUND_FINISH_RATE;
    #endregion Отчет о тесте

    #region Идентификаторы приложений
    /// <summary>
    /// Filled by the static constructor from ApplicationType; a type with no case there leaves it
    /// at its default Guid. DefaultContentShortIDGet accepts the same set of ids.
    /// </summary>
    public static Guid APPLICATION_ID;
    #endregion Идентификаторы приложений

    #region Приложения и ссылки
    /// <summary>
    /// The server address the app's head sets at start; null keeps the addresses below.
    /// </summary>
    public static string ServerLogicURLSetting;

    /// <summary>
    /// Recomputed on every read, so an assignment to ServerLogicURLSetting made after startup takes
    /// effect at once. Any non-null value wins, including an empty string, which is returned as is.
    /// </summary>
    public static string ServerLogicURL
      {
      get  
        {
        if (ServerLogicURLSetting != null)
          return ServerLogicURLSetting;
        // RuntimeMode is read on each get here, not cached, unlike the values set in the static
        // constructor.
        if (CApplication.RuntimeMode == RuntimeModesEnum.Debug)
          return "https://polyglot.example/Polyglot/";
        else
          return "https://polyglot.example/Polyglot/";
        }
      }

    /// <summary>
    /// The name the older pages use for ServerLogicURL.
    /// </summary>
    public static string SERVERLOGIC_URL
      {
      get { return ServerLogicURL; }
      }

    /// <summary>
    /// Follows the same override rule as ServerLogicURL, so one assignment to ServerLogicURLSetting
    /// redirects both addresses.
    /// </summary>
    public static string AppleAuthenticationURL
      {
      get
        {
        if (ServerLogicURLSetting != null)
          return ServerLogicURLSetting;
        if (CApplication.RuntimeMode == RuntimeModesEnum.Debug)
          return "https://polyglot.example/Polyglot/";
        else
          return "https://polyglot.example/Polyglot/";
        }
      }

    /// <summary>
    /// Debug allows 100000 ms (100 s) per server request, release 10000 ms (10 s); the mode is
    /// checked on each read.
    /// </summary>
    public static TimeSpan ServerRequestTimeout
      {
      get
        {
        if (CApplication.RuntimeMode == RuntimeModesEnum.Debug)
          return TimeSpan.FromMilliseconds(100000);
        else
          return TimeSpan.FromMilliseconds(10000);
        }
      }

    /// <summary>
    /// The name the older pages use for ServerRequestTimeout.
    /// </summary>
    public static TimeSpan SERVERREQUEST_TIMEOUT
      {
      get { return ServerRequestTimeout; }
      }

    /// <summary>
    /// Maps an application id to its content short id by comparing it against each known id in
    /// turn; for example the Polyglot16Italian id yields CONTENT_SHORTID_POLYGLOT16_ITALIAN. EN1632
    /// is a known id whose answer is null, so a null result does not by itself mean the id was
    /// unknown.
    /// </summary>
    public static string DefaultContentShortIDGet( 
      Guid   iApplicationID 
      )
      {
      // The using block disposes the handle on every way out of the method, including when the
      // unknown-id branch raises an exception.
      using ( new CMethodHandle(null, null) )
        {
        string  vResult = null;

        if (iApplicationID == CPolyglotCommomLogicConst.APPLICATION_ID_EN1632)
          vResult = null;
        else if (iApplicationID == CPolyglotCommomLogicConst.APPLICATION_ID_POLYGLOT16_RUSSIAN)
          vResult = CPolyglotCommomLogicConst.CONTENT_SHORTID_POLYGLOT16_RUSSIAN;
        else if (iApplicationID == CPolyglotCommomLogicConst.APPLICATION_ID_POLYGLOT16_ITALIAN)
          vResult = CPolyglotCommomLogicConst.CONTENT_SHORTID_POLYGLOT16_ITALIAN;
        else if (iApplicationID == CPolyglotCommomLogicConst.APPLICATION_ID_POLYGLOT16_SPANISH)
          vResult = CPolyglotCommomLogicConst.CONTENT_SHORTID_POLYGLOT16_SPANISH;
        else if (iApplicationID == CPolyglotCommomLogicConst.APPLICATION_ID_POLYGLOT32_RUSSIAN)
          vResult = CPolyglotCommomLogicConst.CONTENT_SHORTID_POLYGLOT32_RUSSIAN;
        else if (iApplicationID == CPolyglotCommomLogicConst.APPLICATION_ID_POLYGLOT16_UKRAINIAN)
          vResult = CPolyglotCommomLogicConst.CONTENT_SHORTID_POLYGLOT16_UKRAINIAN;
        else if (iApplicationID == CPolyglotCommomLogicConst.APPLICATION_ID_RUGRAMMA)
          vResult = CPolyglotCommomLogicConst.CONTENT_SHORTID_RUGRAMMA;
        else if (iApplicationID == CPolyglotCommomLogicConst.APPLICATION_ID_RUSSIAN_AS_FOREIGN)
          vResult = CPolyglotCommomLogicConst.CONTENT_SHORTID_RUSSIAN_AS_FOREIGN;
        else
          {
          // Only ids matching none of the eight comparisons reach here; if this call returns
          // instead of throwing, the method returns null.
          CExceptionService.SystemExceptionThrow( "Неизвестный идентификатор приложения.", "Идентификатор приложения", iApplicationID );
          }

        return vResult;
        }
      }

    /// <summary>
    /// These three ids are set by the static constructor from the app type and platform, then
    /// replaced by test ids in debug. They stay null where no case matches, for example on UWP in
    /// release.
    /// </summary>
    public static string AD_APPLICATION_ID;
    public static string REWARD_VIDEO_ADUNITID;
    public static string INTERSTITIAL_ADUNITID;
    /// <summary>
    /// Banner of the word quiz page; it is shown only in the mode with a banner at the tasks.
    /// </summary>
    public static string DICTIONARY_PAGE_ADUNITID = "<DICTIONARY_PAGE_ADUNITID>";
    /// <summary>
    /// Full-screen ads of the word quiz page (with and without Wi-Fi). Set at the end of the static
    /// constructor to the interstitial unit, the one unit the ad manager registers for full-screen
    /// ads.
    /// </summary>
    public static string DICTIONARY_WITH_WIFI_FULLSCREEN_ADUNITID;
    public static string DICTIONARY_WITHOUT_WIFI_FULLSCREEN_ADUNITID;
    public static int AD_BANNER_HEIGHT = CPolyglotConst.DICTIONARY_EXAM_LASTTESTS_IGNORE;
    #endregion Приложения и ссылки

    #region Ответы на задания (общие для эскспорта в Json)
    /// <summary>
    /// Максимальная продолжительность ответа на задание.
    /// </summary>
    public static TimeSpan  TASKANSWER_MAXDURATION = TimeSpan.FromSeconds( 60);
    #endregion Ответы на задания

    #region Таймауты
    /// <summary>
    /// Values declared const are copied into each caller at compile time, so changing one needs the
    /// calling assemblies rebuilt; the static fields below are read at run time and can also be
    /// reassigned.
    /// </summary>
    public const   long     AUTOGOTONEXTTASK_INTERVAL = 1000;

    public const   long     EVVEVO_MESSAGEBOX_SHOW_INTERVAL = 1000;

    /// <summary>
    /// Static and not readonly, so code elsewhere may change this window while the app runs.
    /// </summary>
    public static TimeSpan  ACTIVE_WORK_TIMEOUT = TimeSpan.FromSeconds( 60);
    #endregion Таймауты
    
    #region Режим словаря
    /// <summary>
    /// Both counts are set only by the static constructor, which picks the first from the runtime
    /// mode.
    /// </summary>
    public static long DICTIONARY_EVVEVOSINAROW_COUNT;
    public static long NEW_DICTIONARY_EVVEVOSINAROW_COUNT;
    
    public const   int    DICTIONARY_CHOICELIST_DEFAULT_BUTTONSFROMCORRECTWORDSET = 4;
    public const   int    DICTIONARY_INCORRECT_WORDFORMS_COUNT = 1;

    public const   int    DICTIONARY_LASTTASKS_IGNORE = 5;

    public const   int    DICTIONARY_BUTTONHIGHLIGHT_INAROWERRORSCOUNT = 3;

    public static TimeSpan DICTIONARY_SAYANSWER_TIMEOUT = TimeSpan.FromSeconds( 10);

    /// <summary>
    /// A mutable static, unlike the const ignore counts around it, so the number of words to learn
    /// can be changed at run time.
    /// </summary>
    public static int DICTIONARY_LEARN_WORDS_COUNT = 5;
    public const   int DICTIONARY_LEARN_LASTTESTS_IGNORE = 4;

    public const   int DICTIONARY_EXAM_LASTTESTS_IGNORE = 50;

    /// <summary>
    /// Words answered on the word quiz page between two full-screen ads.
    /// </summary>
    public const   long AD_FREQUENCY_DICTIONARY_PAGE = 10;
    public const   int DICTIONARY_EXAM_MIN_WORDS_COUNT = 10;
    /// <summary>
    /// Starts at 50, taken from the const DICTIONARY_EXAM_LASTTESTS_IGNORE. A const is available
    /// whatever the field order, so this initializer always sees 50.
    /// </summary>
    public static int DICTIONARY_EXAM_TESTS_COUNT = DICTIONARY_EXAM_LASTTESTS_IGNORE;
    #endregion Режим словаря

    #region Режим урока
    /// <summary>
    /// Lessons up to this Position are free without a purchase check; later lessons go through the
    /// purchase check (which also frees lessons the content marks as trial).
    /// </summary>
    public const   long   TRIALVERSION_LESSONSCOUNT = 1;

    /// <summary>
    /// Lessons with a greater Position are not published yet (the longest course has 32 lessons).
    /// </summary>
    public const   long   AVAILABLE_LESSONSCOUNT = 32;

    public const   int    TASKS_BUTTONHIGHLIGHT_INAROWERRORSCOUNT = 3;

    /// <summary>
    /// The number of buttons taken from the correct word set shrinks as a lesson advances: 5 on
    /// step 1, 3 on step 2, 2 on step 3.
    /// </summary>
    public const   int    TASKS_CHOICELIST_DEFAULT_BUTTONSFROMCORRENTWORDSET_ONSTEP1 = 5;
    public const   int    TASKS_CHOICELIST_DEFAULT_BUTTONSFROMCORRENTWORDSET_ONSTEP2 = 3;
    public const   int    TASKS_CHOICELIST_DEFAULT_BUTTONSFROMCORRENTWORDSET_ONSTEP3 = 2;

    public static TimeSpan  TASKS_SAYANSWER_TIMEOUT = TimeSpan.FromSeconds( 15);
    #endregion Режим урока

    #region Режим экзамена
    public const   long  EXAM_FINISH_TASKSCOUNT = 80;
    #endregion Режим экзамена
    
    #region Перевод текста в речь
    /// <summary>
    /// 500 ms between repeats of spoken text; a static, so it can be tuned at run time.
    /// </summary>
    public static TimeSpan TEXTTOSPEECH_REPEATINTERVAL = TimeSpan.FromMilliseconds( 500);

    public const double  TEXTTOSPEECH_RATE = 0.8;    // Скороть речи
    /// <summary>
    /// The gender is one const for all apps, while the language below varies per app.
    /// </summary>
    public const TextToSpeechGenderTypesEnum TEXTTOSPEECH_GENDER = TextToSpeechGenderTypesEnum.Male;
    /// <summary>
    /// Set by the static constructor; an app type in neither of its lists keeps the enum's default
    /// value.
    /// </summary>
    public static TextToSpeechLanguageTypesEnum TEXTTOSPEECH_LANGUAGE;
    #endregion Перевод текста в речь

    /// <summary>
    /// Runs once, before the first use of any static member (the assignment to
    /// ServerLogicURLSetting counts), and after all static field initializers above. Later changes
    /// to the app type, platform or runtime mode do not re-run it, so the values chosen here stay
    /// fixed.
    /// </summary>
    static CPolyglotConst()
      {
      using ( new CMethodHandle(null, null) )
        {
        switch (CApplicationInfo.ApplicationType)
          {
          case ApplicationTypesEnum.Polyglot16Russian:
          case ApplicationTypesEnum.Polyglot16Ukrainian:
          case ApplicationTypesEnum.Polyglot32Russian:
          case ApplicationTypesEnum.EN1632:
          case ApplicationTypesEnum.Polyglot16Spanish: 
          case ApplicationTypesEnum.Polyglot16Italian: 
            // These apps say English answers: their "voice not found" message asks for English (United States).
            TEXTTOSPEECH_LANGUAGE = TextToSpeechLanguageTypesEnum.English;
            break;

          case ApplicationTypesEnum.RuGramma: 
          case ApplicationTypesEnum.RussianAsForeign: 
            TEXTTOSPEECH_LANGUAGE = TextToSpeechLanguageTypesEnum.Russian;
            break;

          default:
            break;
          }

        // This switch has no default, so any other app type leaves APPLICATION_ID unset.
        switch (CApplicationInfo.ApplicationType)
          {
          case ApplicationTypesEnum.Polyglot16Russian:
            APPLICATION_ID = CPolyglotCommomLogicConst.APPLICATION_ID_POLYGLOT16_RUSSIAN;
            break;

          case ApplicationTypesEnum.EN1632:
            APPLICATION_ID = CPolyglotCommomLogicConst.APPLICATION_ID_EN1632;
            break;

          case ApplicationTypesEnum.Polyglot32Russian:
            APPLICATION_ID = CPolyglotCommomLogicConst.APPLICATION_ID_POLYGLOT32_RUSSIAN;
            break;

          case ApplicationTypesEnum.Polyglot16Ukrainian:
            APPLICATION_ID = CPolyglotCommomLogicConst.APPLICATION_ID_POLYGLOT16_UKRAINIAN;
            break;

          case ApplicationTypesEnum.Polyglot16Italian:
            APPLICATION_ID = CPolyglotCommomLogicConst.APPLICATION_ID_POLYGLOT16_ITALIAN;
            break;

          case ApplicationTypesEnum.Polyglot16Spanish: 
            APPLICATION_ID = CPolyglotCommomLogicConst.APPLICATION_ID_POLYGLOT16_SPANISH;
            break;

          case ApplicationTypesEnum.RuGramma: 
            APPLICATION_ID = CPolyglotCommomLogicConst.APPLICATION_ID_RUGRAMMA;
            break;

          case ApplicationTypesEnum.RussianAsForeign: 
            APPLICATION_ID = CPolyglotCommomLogicConst.APPLICATION_ID_RUSSIAN_AS_FOREIGN;
            break;
          }

        // Each inner switch handles only Android and iOS, so on other platforms this step sets no
        // ad ids at all.
        switch (CApplicationInfo.ApplicationType)
          {
          case ApplicationTypesEnum.Polyglot16Russian:
            switch (CExceptionService.RuntimeType)
              {
              case RuntimeTypesEnum.Android:
                AD_APPLICATION_ID = "<AD_APPLICATION_ID_POLYGLOT16_RUSSIAN_ANDROID>";
                REWARD_VIDEO_ADUNITID = "<REWARD_VIDEO_ADUNITID_POLYGLOT16_RUSSIAN_ANDROID>";
                INTERSTITIAL_ADUNITID = "<INTERSTITIAL_ADUNITID_POLYGLOT16_RUSSIAN_ANDROID>";
                break;

              case RuntimeTypesEnum.iOS:
                AD_APPLICATION_ID = "<AD_APPLICATION_ID_POLYGLOT16_RUSSIAN_IOS>";
                REWARD_VIDEO_ADUNITID = "<REWARD_VIDEO_ADUNITID_POLYGLOT16_RUSSIAN_IOS>";
                INTERSTITIAL_ADUNITID = "<INTERSTITIAL_ADUNITID_POLYGLOT16_RUSSIAN_IOS>";
                break;
              }
            break;

          case ApplicationTypesEnum.Polyglot16Ukrainian:
            switch (CExceptionService.RuntimeType)
              {
              case RuntimeTypesEnum.Android:
                AD_APPLICATION_ID = "<AD_APPLICATION_ID_POLYGLOT16_UKRAINIAN_ANDROID>";
                REWARD_VIDEO_ADUNITID = "<REWARD_VIDEO_ADUNITID_POLYGLOT16_UKRAINIAN_ANDROID>";
                INTERSTITIAL_ADUNITID = "<INTERSTITIAL_ADUNITID_POLYGLOT16_UKRAINIAN_ANDROID>";
                break;

              case RuntimeTypesEnum.iOS:
                AD_APPLICATION_ID = "<AD_APPLICATION_ID_POLYGLOT16_UKRAINIAN_IOS>";
                REWARD_VIDEO_ADUNITID = "<REWARD_VIDEO_ADUNITID_POLYGLOT16_UKRAINIAN_IOS>";
                INTERSTITIAL_ADUNITID = "<INTERSTITIAL_ADUNITID_POLYGLOT16_UKRAINIAN_IOS>";
                break;
              }
            break;

          case ApplicationTypesEnum.Polyglot16Spanish: 
            switch (CExceptionService.RuntimeType)
              {
              case RuntimeTypesEnum.Android:
                AD_APPLICATION_ID = "<AD_APPLICATION_ID_POLYGLOT16_SPANISH_ANDROID>";
                REWARD_VIDEO_ADUNITID = "<REWARD_VIDEO_ADUNITID_POLYGLOT16_SPANISH_ANDROID>";
                INTERSTITIAL_ADUNITID = "<INTERSTITIAL_ADUNITID_POLYGLOT16_SPANISH_ANDROID>";
                break;

              case RuntimeTypesEnum.iOS:
                AD_APPLICATION_ID = "<AD_APPLICATION_ID_POLYGLOT16_SPANISH_IOS>";
                REWARD_VIDEO_ADUNITID = "<REWARD_VIDEO_ADUNITID_POLYGLOT16_SPANISH_IOS>";
                INTERSTITIAL_ADUNITID = "<INTERSTITIAL_ADUNITID_POLYGLOT16_SPANISH_IOS>";
                break;
              }
            break;

          case ApplicationTypesEnum.EN1632:
            switch (CExceptionService.RuntimeType)
              {
              case RuntimeTypesEnum.Android:
                AD_APPLICATION_ID = "<AD_APPLICATION_ID_EN1632_ANDROID>";
                REWARD_VIDEO_ADUNITID = "<REWARD_VIDEO_ADUNITID_EN1632_ANDROID>";
                INTERSTITIAL_ADUNITID = "<INTERSTITIAL_ADUNITID_EN1632_ANDROID>";
                break;

              case RuntimeTypesEnum.iOS:
                AD_APPLICATION_ID = "<AD_APPLICATION_ID_EN1632_IOS>";
                REWARD_VIDEO_ADUNITID = "<REWARD_VIDEO_ADUNITID_EN1632_IOS>";
                INTERSTITIAL_ADUNITID = "<INTERSTITIAL_ADUNITID_EN1632_IOS>";
                break;
              }
            break;

          case ApplicationTypesEnum.Polyglot32Russian:
            switch (CExceptionService.RuntimeType)
              {
              case RuntimeTypesEnum.Android:
                AD_APPLICATION_ID = "<AD_APPLICATION_ID_POLYGLOT32_RUSSIAN_ANDROID>";
                REWARD_VIDEO_ADUNITID = "<REWARD_VIDEO_ADUNITID_POLYGLOT32_RUSSIAN_ANDROID>";
                INTERSTITIAL_ADUNITID = "<INTERSTITIAL_ADUNITID_POLYGLOT32_RUSSIAN_ANDROID>";
                break;

              case RuntimeTypesEnum.iOS:
                AD_APPLICATION_ID = "<AD_APPLICATION_ID_POLYGLOT32_RUSSIAN_IOS>";
                REWARD_VIDEO_ADUNITID = "<REWARD_VIDEO_ADUNITID_POLYGLOT32_RUSSIAN_IOS>";
                INTERSTITIAL_ADUNITID = "<INTERSTITIAL_ADUNITID_POLYGLOT32_RUSSIAN_IOS>";
                break;
              }
            break;

          case ApplicationTypesEnum.RuGramma: 
            switch (CExceptionService.RuntimeType)
              {
              case RuntimeTypesEnum.Android:
                AD_APPLICATION_ID = "<AD_APPLICATION_ID_RUGRAMMA_ANDROID>";
                REWARD_VIDEO_ADUNITID = "<REWARD_VIDEO_ADUNITID_RUGRAMMA_ANDROID>";
                INTERSTITIAL_ADUNITID = "<INTERSTITIAL_ADUNITID_RUGRAMMA_ANDROID>";
                break;

              case RuntimeTypesEnum.iOS:
                AD_APPLICATION_ID = "<AD_APPLICATION_ID_RUGRAMMA_IOS>";
                REWARD_VIDEO_ADUNITID = "<REWARD_VIDEO_ADUNITID_RUGRAMMA_IOS>";
                INTERSTITIAL_ADUNITID = "<INTERSTITIAL_ADUNITID_RUGRAMMA_IOS>";
                break;
              }
            break;

          // No ad ids here, and RussianAsForeign has no case at all, so release
          // builds of these variants leave the ad fields null.
          case ApplicationTypesEnum.Polyglot16Italian: 
            break;
          }

        // Runs after the per-app switch, so in debug the test ids replace whatever that switch
        // chose. For UWP this is the only place the ad ids get values.
        if (CApplication.RuntimeMode == RuntimeModesEnum.Debug)
          {
          switch (CExceptionService.RuntimeType)
            {
            case RuntimeTypesEnum.Android:
              AD_APPLICATION_ID = "<TEST_AD_APPLICATION_ID_ANDROID>";
              REWARD_VIDEO_ADUNITID = "<TEST_REWARD_VIDEO_ADUNITID_ANDROID>";
              INTERSTITIAL_ADUNITID = "<TEST_INTERSTITIAL_ADUNITID_ANDROID>";
              break;

            case RuntimeTypesEnum.iOS:
              AD_APPLICATION_ID = "<TEST_AD_APPLICATION_ID_IOS>";
              REWARD_VIDEO_ADUNITID = "<TEST_REWARD_VIDEO_ADUNITID_IOS>";
              INTERSTITIAL_ADUNITID = "<TEST_INTERSTITIAL_ADUNITID_IOS>";
              break;

            case RuntimeTypesEnum.UWP:
              // Вот эти тестовые рекламы - Яндекс
              AD_APPLICATION_ID = "<TEST_AD_APPLICATION_ID_UWP>";
              REWARD_VIDEO_ADUNITID = "test";
              INTERSTITIAL_ADUNITID = "test";
              break;
            }
          }

        // Must come after the debug override so that both full-screen fields receive the test unit
        // in debug. The string is copied at this moment, so a later change to
        // INTERSTITIAL_ADUNITID does not reach these fields.
        DICTIONARY_WITH_WIFI_FULLSCREEN_ADUNITID = INTERSTITIAL_ADUNITID;
        DICTIONARY_WITHOUT_WIFI_FULLSCREEN_ADUNITID = INTERSTITIAL_ADUNITID;

        // Debug needs one evvevo in a row, release needs three.
        if (CApplication.RuntimeMode==RuntimeModesEnum.Debug)
          DICTIONARY_EVVEVOSINAROW_COUNT = 1;
        else
          DICTIONARY_EVVEVOSINAROW_COUNT = 3;
        // The new counter needs one evvevo in a row in both runtime modes.
        NEW_DICTIONARY_EVVEVOSINAROW_COUNT = 1;

        if (CApplication.RuntimeMode==RuntimeModesEnum.Debug)
          LESSONROUND_FINISH_RATE = 50;   // Количество правильных ответов для окончания цикла
        else
          LESSONROUND_FINISH_RATE = 50;   // Количество правильных ответов для окончания цикла
        }
      }
    }
}
