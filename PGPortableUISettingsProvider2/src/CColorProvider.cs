/*
 * Builds fixed colour sets for the portable UI pages. Each public static method creates one
 * settings object, fills it with constant colour values and returns it. Every method uses the same
 * frame: BeforeBodyProcess runs first inside a try, the body fills Result, a catch only records
 * the exception, and AfterBodyProcess runs after the try on both paths before Result is returned.
 * The methods share no state and can be called in any order, and each successful call returns a
 * fresh object. Apart from the exception service, only the two dictionary methods read anything
 * outside the class: the current device information. Methods ending in 2Get return alternative
 * palettes for the same result types.
 */
using System;
using GalroRio;
using GarviViaCommonLogicDecl1;
using AIPortableApplicationService1;
using AIPortableService2;

namespace PGPortableUISettingsProvider2
  {
  public static partial class CColorProvider
    {
    /// <summary>
    /// Returns a new SBackgroundPageColors with only Background set. Its other members keep
    /// whatever values they have after construction.
    /// </summary>
    public static SBackgroundPageColors BackgroundPageColorsGet()
      {
      // These locals are the frame that every method in this class repeats. MExceptionHandle,
      // ExceptionParameters and TargetException stay null the whole time and are passed to
      // AfterBodyProcess unchanged.
      IExceptionHandle MExceptionHandle = null;
      Object[,] ExceptionParameters = null;
      // LType and MethodName are the only values that tell BeforeBodyProcess which method is
      // running.
      Type LType = typeof(CColorProvider);
      // The text copies this method's own name and signature. Keep it in step when a method here
      // is copied or renamed, because nothing checks it.
      String MethodName = "BackgroundPageColorsGet()";
      // Stays null if anything fails before the constructor below runs. In that case the method
      // returns null.
      SBackgroundPageColors Result = null;
      Exception SourceException = null;
      CException TargetException = null;
      // Passed by ref to BeforeBodyProcess, so that call may set it. Whatever it then holds is
      // passed on to AfterBodyProcess.
      CException InnerException = null;

      try
        {
        // Called inside the try, so an exception it throws is recorded like one from the body, and
        // AfterBodyProcess below still runs.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, LType, MethodName, ref InnerException);

        // Constructed before any value is set. A failure after this point leaves a partly filled
        // object in Result.
        Result = new SBackgroundPageColors();

        Result.Background = 0xFFFFFFFF;
        }

      catch(Exception Exception)
        {
        // The exception is only recorded here, not rethrown. Handling it is left to
        // AfterBodyProcess, and if that call returns, the caller gets Result as it stood at the
        // failure: null, or a partly filled object.
        SourceException = Exception;
        }

      // Placed after the try so it runs on the success path and the failure path alike.
      // SourceException is null on success, and that is the only argument that differs between the
      // two paths.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, SourceException, InnerException, ExceptionParameters, TargetException);

      return Result;
      }

    /// <summary>
    /// Uses the same frame as BackgroundPageColorsGet. It sets only Background, to the same value
    /// that BackgroundPageColorsGet uses.
    /// </summary>
    public static SStatisticsPageColors StatisticsPageColorsGet()
      {
      IExceptionHandle MExceptionHandle = null;
      Object[,] ExceptionParameters = null;
      Type LType = typeof(CColorProvider);
      String MethodName = "StatisticsPageColorsGet()";
      SStatisticsPageColors Result = null;
      Exception SourceException = null;
      CException TargetException = null;
      CException InnerException = null;

      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, LType, MethodName, ref InnerException);

        Result = new SStatisticsPageColors();

        Result.Background = 0xFFFFFFFF;
        }

      catch(Exception Exception)
        {
        // Same recording as in BackgroundPageColorsGet; the result is left to AfterBodyProcess
        // below.
        SourceException = Exception;
        }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, SourceException, InnerException, ExceptionParameters, TargetException);

      return Result;
      }

    /// <summary>
    /// Startup page palette. Besides Background it sets the progress ring colour and both caption
    /// colours.
    /// </summary>
    public static SStartupPageColors StartupPageColorsGet()
      {
      IExceptionHandle MExceptionHandle = null;
      Object[,] ExceptionParameters = null;
      Type LType = typeof(CColorProvider);
      String MethodName = "StartupPageColorsGet()";
      SStartupPageColors Result = null;
      Exception SourceException = null;
      CException TargetException = null;
      CException InnerException = null;

      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, LType, MethodName, ref InnerException);

        Result = new SStartupPageColors();

        // This background differs from the 0xFFFFFFFF that the background and statistics pages
        // use.
        Result.Background = 0xFF0038B7;
        Result.ProgressRing = 0xFFFFFFFF;
        // Caption is written in place and not created here, so SStartupPageColors must already
        // provide it after construction. Otherwise this assignment throws, the catch records it,
        // and Result comes back partly filled.
        Result.Caption.Foreground = 0xFFFFFFFF;
        // The top byte of this value is 0x00, unlike the 0xFF of the other values set here. The
        // same 0x00FFFFFF is used for several backgrounds elsewhere in this class.
        Result.Caption.Background = 0x00FFFFFF;
        }

      catch(Exception Exception)
        {
        SourceException = Exception;
        }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, SourceException, InnerException, ExceptionParameters, TargetException);

      return Result;
      }

    /// <summary>
    /// Question page palette. It fills nested settings that the constructor must already provide,
    /// because none are created here. It then fills the per-state button settings through
    /// ButtonStatesEnum indexers.
    /// </summary>
    public static SQuestionPageColors QuestionPageColorsGet()
      {
      IExceptionHandle MExceptionHandle = null;
      Object[,] ExceptionParameters = null;
      Type LType = typeof(CColorProvider);
      String MethodName = "QuestionPageColorsGet()";
      SQuestionPageColors Result = null;
      Exception SourceException = null;
      CException TargetException = null;
      CException InnerException = null;

      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, LType, MethodName, ref InnerException);

        Result = new SQuestionPageColors();

        // Like Caption in StartupPageColorsGet, this member and the other nested members below are
        // written without being created. A missing member throws and ends the body early.
        Result.QuestionColorSettings.Background = 0xFFFFFFFF;
        Result.QuestionColorSettings.Foreground = 0xFF202020;

        Result.UncheckedAnswerColorSettings.Background = 0xFF407CD8;
        Result.UncheckedAnswerColorSettings.Foreground = 0xFFFFFFFF;

        // Uses the same values as the unchecked answer on lines 128-129, so in this variant a
        // evvevo looks the same as an unchecked one.
        Result.EvveVoColorSettings.Background = 0xFF407CD8;
        Result.EvveVoColorSettings.Foreground = 0xFFFFFFFF;

        // EvveVoExamColorSettings, PhoneticsColorSettings and AnswerButtonColorSettings use the
        // 0x00FFFFFF background, so only their foregrounds differ.
        Result.EvveVoExamColorSettings.Background = 0x00FFFFFF;
        Result.EvveVoExamColorSettings.Foreground = 0xFF4CAF50;

        Result.InevveVoColorSettings.Background = 0xFFBE1E2D;
        Result.InevveVoColorSettings.Foreground = 0xFFFFFFFF;

        Result.PhoneticsColorSettings.Background = 0x00FFFFFF;
        Result.PhoneticsColorSettings.Foreground = 0xFF407CD8;

        // ProgressColorSettings and PercentColorSettings are set only in this variant.
        // QuestionPageColors2Get leaves them as construction provides them.
        Result.ProgressColorSettings.Selection = 0xFF4CAF50;
        Result.ProgressColorSettings.Foreground = 0xFFDEDEDE;
        Result.ProgressColorSettings.Background = 0xFFFFFFFF;

        Result.PercentColorSettings.Foreground = 0xFF969696;
        Result.PercentColorSettings.Background = 0xFFFFFFFF;

        Result.AnswerButtonColorSettings.Background = 0x00FFFFFF;
        Result.AnswerButtonColorSettings.Foreground = 0xFF003366;

        // These border values for EvveVo, lexic error, grammar error and unknown answers are
        // identical in both question variants.
        Result.EvveVoButtonBorder = 0xFF33CC33;
        Result.LexicErrorAnswerButtonBorder = 0xFF0099FF;
        Result.GrammarErrorAnswerButtonBorder = 0xFFED1C24;
        Result.UnknownAnswerButtonBorder = 0xFF969696;

        // DefaultGradeStar and ExcellentGradeStar get the same value, so these two grades cannot
        // be told apart by colour. QuestionPageColors2Get sets no grade stars.
        Result.DefaultGradeStar = 0xFF00AB00;
        Result.ExcellentGradeStar = 0xFF00AB00;

        Result.MiddleGradeStar = 0xFFF26522;
        Result.BadGradeStar = 0xFFED1C24;

        // Each of the four ButtonStatesEnum states is written separately, all with the same value,
        // so this button has the same background in every state. To make one state differ, change
        // only its line. The indexer must accept all four states, or the first one it rejects
        // throws.
        Result.NextQuestionButtonColorSettings[ButtonStatesEnum.NORMAL].Background = 0x00FFFFFF;
        Result.NextQuestionButtonColorSettings[ButtonStatesEnum.PRESSED].Background = 0x00FFFFFF;
        Result.NextQuestionButtonColorSettings[ButtonStatesEnum.HOT].Background = 0x00FFFFFF;
        Result.NextQuestionButtonColorSettings[ButtonStatesEnum.DISABLED].Background = 0x00FFFFFF;

        // The foreground follows the same pattern: one value repeated over all four states.
        Result.NextQuestionButtonColorSettings[ButtonStatesEnum.NORMAL].Foreground = 0xFF969696;
        Result.NextQuestionButtonColorSettings[ButtonStatesEnum.PRESSED].Foreground = 0xFF969696;
        Result.NextQuestionButtonColorSettings[ButtonStatesEnum.HOT].Foreground = 0xFF969696;
        Result.NextQuestionButtonColorSettings[ButtonStatesEnum.DISABLED].Foreground = 0xFF969696;

        // The speak button repeats the same per-state pattern, with 0x00FFFFFF as the background
        // for all four states.
        Result.SpeakButtonColorSettings[ButtonStatesEnum.NORMAL].Background = 0x00FFFFFF;
        Result.SpeakButtonColorSettings[ButtonStatesEnum.PRESSED].Background = 0x00FFFFFF;
        Result.SpeakButtonColorSettings[ButtonStatesEnum.HOT].Background = 0x00FFFFFF;
        Result.SpeakButtonColorSettings[ButtonStatesEnum.DISABLED].Background = 0x00FFFFFF;

        // The speak foreground matches PhoneticsColorSettings.Foreground and
        // UncheckedAnswerColorSettings.Background above.
        Result.SpeakButtonColorSettings[ButtonStatesEnum.NORMAL].Foreground = 0xFF407CD8;
        Result.SpeakButtonColorSettings[ButtonStatesEnum.PRESSED].Foreground = 0xFF407CD8;
        Result.SpeakButtonColorSettings[ButtonStatesEnum.HOT].Foreground = 0xFF407CD8;
        Result.SpeakButtonColorSettings[ButtonStatesEnum.DISABLED].Foreground = 0xFF407CD8;
        }

      catch(Exception Exception)
        {
        // Same recording as in BackgroundPageColorsGet. Fields set before the failure stay set in
        // the returned object.
        SourceException = Exception;
        }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, SourceException, InnerException, ExceptionParameters, TargetException);

      return Result;
      }

    /// <summary>
    /// Alternative question page palette for the same SQuestionPageColors type. It repeats the
    /// question, answer, EvveVo, phonetics, answer-button and border colours of
    /// QuestionPageColorsGet. It gives the next-question and speak buttons backgrounds with top
    /// byte 0xFF instead of 0x00FFFFFF. It also adds task type, hint, reward and graph colours that
    /// QuestionPageColorsGet never sets.
    /// </summary>
    public static SQuestionPageColors QuestionPageColors2Get()
      {
      IExceptionHandle MExceptionHandle = null;
      Object[,] ExceptionParameters = null;
      Type LType = typeof(CColorProvider);
      String MethodName = "QuestionPageColors2Get()";
      SQuestionPageColors Result = null;
      Exception SourceException = null;
      CException TargetException = null;
      CException InnerException = null;

      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, LType, MethodName, ref InnerException);

        Result = new SQuestionPageColors();

        // Nested members are again written in place, so the same requirement holds: construction
        // must already provide them.
        Result.QuestionColorSettings.Background = 0xFFFFFFFF;
        Result.QuestionColorSettings.Foreground = 0xFF202020;

        Result.UncheckedAnswerColorSettings.Background = 0xFF407CD8;
        Result.UncheckedAnswerColorSettings.Foreground = 0xFFFFFFFF;

        // Same values as UncheckedAnswerColorSettings above, exactly as in QuestionPageColorsGet.
        Result.EvveVoColorSettings.Background = 0xFF407CD8;
        Result.EvveVoColorSettings.Foreground = 0xFFFFFFFF;

        Result.EvveVoExamColorSettings.Background = 0x00FFFFFF;
        Result.EvveVoExamColorSettings.Foreground = 0xFF4CAF50;

        Result.InevveVoColorSettings.Background = 0xFFBE1E2D;
        Result.InevveVoColorSettings.Foreground = 0xFFFFFFFF;

        Result.PhoneticsColorSettings.Background = 0x00FFFFFF;
        Result.PhoneticsColorSettings.Foreground = 0xFF407CD8;

        Result.AnswerButtonColorSettings.Background = 0x00FFFFFF;
        Result.AnswerButtonColorSettings.Foreground = 0xFF003366;

        Result.EvveVoButtonBorder = 0xFF33CC33;
        Result.LexicErrorAnswerButtonBorder = 0xFF0099FF;
        Result.GrammarErrorAnswerButtonBorder = 0xFFED1C24;
        Result.UnknownAnswerButtonBorder = 0xFF969696;

        // The next-question background here equals SelectedTaskType, HintInterrogative and
        // GraphBarColor below. It is the same in all four states.
        Result.NextQuestionButtonColorSettings[ButtonStatesEnum.NORMAL].Background = 0xFF0078D3;
        Result.NextQuestionButtonColorSettings[ButtonStatesEnum.PRESSED].Background = 0xFF0078D3;
        Result.NextQuestionButtonColorSettings[ButtonStatesEnum.HOT].Background = 0xFF0078D3;
        Result.NextQuestionButtonColorSettings[ButtonStatesEnum.DISABLED].Background = 0xFF0078D3;

        // The foreground is unchanged from QuestionPageColorsGet and also does not vary by state.
        Result.NextQuestionButtonColorSettings[ButtonStatesEnum.NORMAL].Foreground = 0xFF969696;
        Result.NextQuestionButtonColorSettings[ButtonStatesEnum.PRESSED].Foreground = 0xFF969696;
        Result.NextQuestionButtonColorSettings[ButtonStatesEnum.HOT].Foreground = 0xFF969696;
        Result.NextQuestionButtonColorSettings[ButtonStatesEnum.DISABLED].Foreground = 0xFF969696;

        // The speak button background reuses the value that HintAffirmative and Reward get below.
        // Together with the foreground it is repeated over all four states.
        Result.SpeakButtonColorSettings[ButtonStatesEnum.NORMAL].Background = 0xFF04A863;
        Result.SpeakButtonColorSettings[ButtonStatesEnum.PRESSED].Background = 0xFF04A863;
        Result.SpeakButtonColorSettings[ButtonStatesEnum.HOT].Background = 0xFF04A863;
        Result.SpeakButtonColorSettings[ButtonStatesEnum.DISABLED].Background = 0xFF04A863;

        Result.SpeakButtonColorSettings[ButtonStatesEnum.NORMAL].Foreground = 0xFF407CD8;
        Result.SpeakButtonColorSettings[ButtonStatesEnum.PRESSED].Foreground = 0xFF407CD8;
        Result.SpeakButtonColorSettings[ButtonStatesEnum.HOT].Foreground = 0xFF407CD8;
        Result.SpeakButtonColorSettings[ButtonStatesEnum.DISABLED].Foreground = 0xFF407CD8;

        // SelectedTaskType reuses the next-question background, while DefaultTaskType has a value
        // found nowhere else in this method.
        Result.DefaultTaskType = 0xFFAAAAAA;
        Result.SelectedTaskType = 0xFF0078D3;

        // The three hint kinds each get a distinct value. Only HintNegative uses a value not
        // shared with another member here.
        Result.HintAffirmative = 0xFF04A863;
        Result.HintInterrogative = 0xFF0078D3;
        Result.HintNegative = 0xFFEE433F;

        Result.Reward = 0xFF04A863;

        // GraphLastBarColor and GraphErrorBarColor each differ from GraphBarColor, so the three
        // kinds of bar get three distinct values.
        Result.GraphBarColor = 0xFF0078D3;
        Result.GraphLastBarColor = 0xFFF68727;
        Result.GraphErrorBarColor = 0xFFCECECE;
        }

      catch(Exception Exception)
        {
        // Same recording as in BackgroundPageColorsGet.
        SourceException = Exception;
        }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, SourceException, InnerException, ExceptionParameters, TargetException);

      return Result;
      }

    /// <summary>
    /// Progress bar palette. Unlike the page methods above, each nested SColorSettings is created
    /// here before its one field is set. The active and inactive bars get a background, and the
    /// text gets a foreground.
    /// </summary>
    public static SProgressColors ProgressColorsGet()
      {
      IExceptionHandle MExceptionHandle = null;
      Object[,] ExceptionParameters = null;
      Type LType = typeof(CColorProvider);
      String MethodName = "ProgressColorsGet()";
      SProgressColors Result = null;
      Exception SourceException = null;
      CException TargetException = null;
      CException InnerException = null;

      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, LType, MethodName, ref InnerException);

        Result = new SProgressColors();

        // Creating the member here means its other fields start from a fresh SColorSettings, not
        // from whatever construction of SProgressColors left in it.
        Result.ProgressActiveBarColorSettings = new SColorSettings();

        // Same value as ProgressColorSettings.Selection and EvveVoExamColorSettings.Foreground on
        // the question page.
        Result.ProgressActiveBarColorSettings.Background = 0xFF4CAF50;

        Result.ProgressInactiveBarColorSettings = new SColorSettings();

        // Same value as ProgressColorSettings.Foreground in QuestionPageColorsGet, and the text
        // foreground below matches its PercentColorSettings.Foreground.
        Result.ProgressInactiveBarColorSettings.Background = 0xFFDEDEDE;

        Result.ProgressTextColorSettings = new SColorSettings();

        Result.ProgressTextColorSettings.Foreground = 0xFF969696;
        }

      catch(Exception Exception)
        {
        SourceException = Exception;
        }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, SourceException, InnerException, ExceptionParameters, TargetException);

      return Result;
      }

    /// <summary>
    /// Second progress palette. It sets exactly the same members to the same values as
    /// ProgressColorsGet, but the two are separate code, so changing one leaves the other as it is.
    /// </summary>
    public static SProgressColors ProgressColors2Get()
      {
      IExceptionHandle MExceptionHandle = null;
      Object[,] ExceptionParameters = null;
      Type LType = typeof(CColorProvider);
      String MethodName = "ProgressColors2Get()";
      SProgressColors Result = null;
      Exception SourceException = null;
      CException TargetException = null;
      CException InnerException = null;

      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, LType, MethodName, ref InnerException);

        Result = new SProgressColors();

        Result.ProgressActiveBarColorSettings = new SColorSettings();

        Result.ProgressActiveBarColorSettings.Background = 0xFF4CAF50;

        Result.ProgressInactiveBarColorSettings = new SColorSettings();

        Result.ProgressInactiveBarColorSettings.Background = 0xFFDEDEDE;

        Result.ProgressTextColorSettings = new SColorSettings();

        Result.ProgressTextColorSettings.Foreground = 0xFF969696;
        }

      catch(Exception Exception)
        {
        SourceException = Exception;
        }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, SourceException, InnerException, ExceptionParameters, TargetException);

      return Result;
      }

    /// <summary>
    /// Shared button colours. It builds one SStateColors, fills its Normal settings, and then
    /// assigns Normal to the other four states.
    /// </summary>
    public static SCommonColors CommonColorsGet()
      {
      IExceptionHandle MExceptionHandle = null;
      Object[,] ExceptionParameters = null;
      Type LType = typeof(CColorProvider);
      String MethodName = "CommonColorsGet()";
      SCommonColors Result = null;
      Exception SourceException = null;
      CException TargetException = null;
      CException InnerException = null;

      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, LType, MethodName, ref InnerException);

        Result = new SCommonColors();

        Result.ButtonsColorSettings = new SStateColors();

        // Normal is created before its fields are set. The four other states get no settings
        // object of their own.
        Result.ButtonsColorSettings.Normal = new SColorSettings();

        Result.ButtonsColorSettings.Normal.Background = 0xFF00AB00;
        Result.ButtonsColorSettings.Normal.Foreground = 0xFFFFFFFF;

        // The other states are assigned only after Normal's two fields are set, so each carries
        // Normal's values. Keep that order if these values are edited.
        Result.ButtonsColorSettings.Disabled = Result.ButtonsColorSettings.Normal;
        Result.ButtonsColorSettings.Hot = Result.ButtonsColorSettings.Normal;
        Result.ButtonsColorSettings.HotPressed = Result.ButtonsColorSettings.Normal;
        Result.ButtonsColorSettings.Pressed = Result.ButtonsColorSettings.Normal;
        }

      catch(Exception Exception)
        {
        SourceException = Exception;
        }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, SourceException, InnerException, ExceptionParameters, TargetException);

      return Result;
      }

    /// <summary>
    /// Dictionary page palette. Most values are constants, as elsewhere, but WordCardImage and
    /// TestResultImage depend on the display at the moment of the call. Every other nested settings
    /// object is created fresh before its fields are set.
    /// </summary>
    public static SDictionaryPageColors DictionaryPageColorsGet()
      {
      IExceptionHandle MExceptionHandle = null;
      Object[,] ExceptionParameters = null;
      Type LType = typeof(CColorProvider);
      String MethodName = "DictionaryPageColorsGet()";
      SDictionaryPageColors Result = null;
      Exception SourceException = null;
      CException TargetException = null;
      CException InnerException = null;

      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, LType, MethodName, ref InnerException);

        Result = new SDictionaryPageColors();

        Result.Image = 0xFF808080;

        // Read once per call, so the returned colours do not follow later orientation or size
        // changes. Callers need a new call to see them.
        SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

        // The first branch runs when the orientation is LANDSCAPE or LANDSCAPE2, or when the page
        // is narrower than it is tall, whatever the orientation. For example, a page 600 wide and
        // 900 high takes it even with no landscape value reported. A page 1024 wide and 768 high
        // takes it only with a landscape orientation.
        if(DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LANDSCAPE || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LANDSCAPE2 || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
          {
          // The same value as WordCardOriginalColorSettings.Foreground below, used for both
          // images.
          Result.WordCardImage = 0xFF0078D7;
          Result.TestResultImage = 0xFF0078D7;
          }

        else
          {
          // Reached only when neither landscape value is reported and the width is at least the
          // height. For example, an 800 by 800 page in any other orientation ends up here.
          Result.WordCardImage = 0xFFF2F2F2;
          Result.TestResultImage = 0xFFF2F2F2;
          }

        // Fields not set on these fresh objects keep the defaults of a new SColorSettings, for
        // example Background on the foreground-only members.
        Result.WordCardWordFormIndicatorElementColorSettings = new SColorSettings();
        Result.WordCardWordFormIndicatorElementColorSettings.Foreground = 0xFF808080;

        Result.WordCardWordFormIndicatorLineColorSettings = new SColorSettings();
        Result.WordCardWordFormIndicatorLineColorSettings.Background = 0xFFF77B2C;

        Result.WordCardOriginalColorSettings = new SColorSettings();
        Result.WordCardOriginalColorSettings.Foreground = 0xFF0078D7;

        Result.WordCardTranscriptionColorSettings = new SColorSettings();
        // The transcription foreground is shared with TestTranscriptionColorSettings below and
        // with the button background in CommonColorsGet.
        Result.WordCardTranscriptionColorSettings.Foreground = 0xFF00AB00;

        Result.WordCardTranslationColorSettings = new SColorSettings();
        Result.WordCardTranslationColorSettings.Foreground = 0xFF000000;

        Result.WordCardWordFormsColorSettings = new SColorSettings();
        Result.WordCardWordFormsColorSettings.Foreground = 0x00000000;

        Result.TestUnknownAnswerColorSettings = new SColorSettings();
        Result.TestUnknownAnswerColorSettings.Background = 0xCCAAAAAA;
        Result.TestUnknownAnswerColorSettings.Foreground = 0xFFFFFFFF;

        Result.TestEvveVoColorSettings = new SColorSettings();
        // This background and the button Normal background below share 0xCC00AB00, which differs
        // from the transcription value only in the top byte.
        Result.TestEvveVoColorSettings.Background = 0xCC00AB00;
        Result.TestEvveVoColorSettings.Foreground = 0xFFFFFFFF;

        Result.TestInevveVoColorSettings = new SColorSettings();
        Result.TestInevveVoColorSettings.Background = 0xFFBE1E2D;
        Result.TestInevveVoColorSettings.Foreground = 0xFFFFFFFF;

        Result.TestQuestionColorSettings = new SColorSettings();
        Result.TestQuestionColorSettings.Foreground = 0xFF000000;

        Result.TestTranscriptionColorSettings = new SColorSettings();
        Result.TestTranscriptionColorSettings.Foreground = 0xFF00AB00;

        Result.TestWordFormsColorSettings = new SColorSettings();
        Result.TestWordFormsColorSettings.Foreground = 0x00000000;

        // The button settings follow the CommonColorsGet pattern: only Normal is created, and the
        // other states take its values.
        Result.ButtonsColorSettings = new SStateColors();

        Result.ButtonsColorSettings.Normal = new SColorSettings();

        Result.ButtonsColorSettings.Normal.Background = 0xCC00AB00;
        Result.ButtonsColorSettings.Normal.Foreground = 0xFFFFFFFF;

        // The states are assigned after Normal's fields, as in CommonColorsGet, so all five show
        // Normal's values.
        Result.ButtonsColorSettings.Disabled = Result.ButtonsColorSettings.Normal;
        Result.ButtonsColorSettings.Hot = Result.ButtonsColorSettings.Normal;
        Result.ButtonsColorSettings.HotPressed = Result.ButtonsColorSettings.Normal;
        Result.ButtonsColorSettings.Pressed = Result.ButtonsColorSettings.Normal;

        Result.TestAnswerVariantColorSettings = new SColorSettings();
        Result.TestAnswerVariantColorSettings.Foreground = 0xFF003264;

        // The answer-variant borders reuse the three border values of the question page and the
        // same unknown value.
        Result.TestEvveVoVariantBorder = 0xFF33CC33;
        Result.TestGrammarErrorAnswerVariantBorder = 0xFF0099FF;
        Result.TestLexicErrorAnswerVariantBorder = 0xFFED1C24;
        Result.TestUnknownAnswerVariantBorder = 0xFF969696;

        // TestLetterVariantColorSettings is the only settings object in this method that has a
        // Border set.
        Result.TestLetterVariantColorSettings = new SColorSettings();
        Result.TestLetterVariantColorSettings.Foreground = 0xFFF3352F;
        Result.TestLetterVariantColorSettings.Border = 0xFF808080;

        // The correct, error and unknown letter borders reuse values already set for the
        // answer-variant borders above.
        Result.TestCorrectLetterVariantBorder = 0xFF33CC33;
        Result.TestErrorLetterVariantBorder = 0xFFED1C24;
        Result.TestUnknownLetterVariantBorder = 0xFF969696;
        }

      catch(Exception Exception)
        {
        // Same recording as in BackgroundPageColorsGet. A failure partway through returns a partly
        // filled object.
        SourceException = Exception;
        }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, SourceException, InnerException, ExceptionParameters, TargetException);

      return Result;
      }

    /// <summary>
    /// Second variant of the dictionary page colours. It uses the same orientation rule and
    /// structure as DictionaryPageColorsGet but a slightly different blue, light grey and green.
    /// The green is also used for the transcription, the evvevo background and the buttons.
    /// </summary>
    public static SDictionaryPageColors DictionaryPageColors2Get()
      {
      IExceptionHandle MExceptionHandle = null;
      Object[,] ExceptionParameters = null;
      Type LType = typeof(CColorProvider);
      String MethodName = "DictionaryPageColors2Get()";
      SDictionaryPageColors Result = null;
      Exception SourceException = null;
      CException TargetException = null;
      CException InnerException = null;

      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, LType, MethodName, ref InnerException);

        Result = new SDictionaryPageColors();

        Result.Image = 0xFF808080;

        // The device information is read fresh for each call, as in DictionaryPageColorsGet.
        SDeviceInformation DeviceInformation = CDeviceInformation.DeviceInformation;

        // Only WordCardImage and TestResultImage depend on this branch. Every other member below
        // is set the same way in both cases.
        if(DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LANDSCAPE || DeviceInformation.CurrentOrientation == DisplayOrientationEnum.LANDSCAPE2 || DeviceInformation.PageRectLogicalPixels.Width < DeviceInformation.PageRectLogicalPixels.Height)
          {
          // Matches WordCardOriginalColorSettings.Foreground below, and the next-question button
          // background of QuestionPageColors2Get.
          Result.WordCardImage = 0xFF0078D3;
          Result.TestResultImage = 0xFF0078D3;
          }

        else
          {
          Result.WordCardImage = 0xFFF0F0F0;
          Result.TestResultImage = 0xFFF0F0F0;
          }

        // As in DictionaryPageColorsGet, each nested settings object is created fresh before its
        // fields are set.
        Result.WordCardWordFormIndicatorElementColorSettings = new SColorSettings();
        Result.WordCardWordFormIndicatorElementColorSettings.Foreground = 0xFF808080;

        Result.WordCardWordFormIndicatorLineColorSettings = new SColorSettings();
        Result.WordCardWordFormIndicatorLineColorSettings.Background = 0xFFF77B2C;

        Result.WordCardOriginalColorSettings = new SColorSettings();
        Result.WordCardOriginalColorSettings.Foreground = 0xFF0078D3;

        Result.WordCardTranscriptionColorSettings = new SColorSettings();
        Result.WordCardTranscriptionColorSettings.Foreground = 0xFF04A863;

        Result.WordCardTranslationColorSettings = new SColorSettings();
        Result.WordCardTranslationColorSettings.Foreground = 0xFF000000;

        Result.WordCardWordFormsColorSettings = new SColorSettings();
        Result.WordCardWordFormsColorSettings.Foreground = 0x00000000;

        Result.TestUnknownAnswerColorSettings = new SColorSettings();
        Result.TestUnknownAnswerColorSettings.Background = 0xCCAAAAAA;
        Result.TestUnknownAnswerColorSettings.Foreground = 0xFFFFFFFF;

        Result.TestEvveVoColorSettings = new SColorSettings();
        Result.TestEvveVoColorSettings.Background = 0xCC04A863;
        Result.TestEvveVoColorSettings.Foreground = 0xFFFFFFFF;

        Result.TestInevveVoColorSettings = new SColorSettings();
        Result.TestInevveVoColorSettings.Background = 0xFFBE1E2D;
        Result.TestInevveVoColorSettings.Foreground = 0xFFFFFFFF;

        Result.TestQuestionColorSettings = new SColorSettings();
        Result.TestQuestionColorSettings.Foreground = 0xFF000000;

        Result.TestTranscriptionColorSettings = new SColorSettings();
        Result.TestTranscriptionColorSettings.Foreground = 0xFF04A863;

        Result.TestWordFormsColorSettings = new SColorSettings();
        Result.TestWordFormsColorSettings.Foreground = 0x00000000;

        Result.ButtonsColorSettings = new SStateColors();

        Result.ButtonsColorSettings.Normal = new SColorSettings();

        Result.ButtonsColorSettings.Normal.Background = 0xCC04A863;
        Result.ButtonsColorSettings.Normal.Foreground = 0xFFFFFFFF;

        // The other states take Normal's values only after both of its fields are set.
        Result.ButtonsColorSettings.Disabled = Result.ButtonsColorSettings.Normal;
        Result.ButtonsColorSettings.Hot = Result.ButtonsColorSettings.Normal;
        Result.ButtonsColorSettings.HotPressed = Result.ButtonsColorSettings.Normal;
        Result.ButtonsColorSettings.Pressed = Result.ButtonsColorSettings.Normal;

        Result.TestAnswerVariantColorSettings = new SColorSettings();
        Result.TestAnswerVariantColorSettings.Foreground = 0xFF003264;

        // Border values are identical to those of DictionaryPageColorsGet. Only blue, grey and
        // green members differ between the two variants.
        Result.TestEvveVoVariantBorder = 0xFF33CC33;
        Result.TestGrammarErrorAnswerVariantBorder = 0xFF0099FF;
        Result.TestLexicErrorAnswerVariantBorder = 0xFFED1C24;
        Result.TestUnknownAnswerVariantBorder = 0xFF969696;

        Result.TestLetterVariantColorSettings = new SColorSettings();
        Result.TestLetterVariantColorSettings.Foreground = 0xFFF3352F;
        Result.TestLetterVariantColorSettings.Border = 0xFF808080;

        Result.TestCorrectLetterVariantBorder = 0xFF33CC33;
        Result.TestErrorLetterVariantBorder = 0xFFED1C24;
        Result.TestUnknownLetterVariantBorder = 0xFF969696;
        }

      catch(Exception Exception)
        {
        SourceException = Exception;
        }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, SourceException, InnerException, ExceptionParameters, TargetException);

      return Result;
      }

    /// <summary>
    /// Lesson page palette. It sets only the two lesson description colours, writing the nested
    /// member in place without creating it.
    /// </summary>
    public static SLessonPageColors LessonPageColorsGet()
      {
      IExceptionHandle MExceptionHandle = null;
      Object[,] ExceptionParameters = null;
      Type LType = typeof(CColorProvider);
      String MethodName = "LessonPageColorsGet()";
      SLessonPageColors Result = null;
      Exception SourceException = null;
      CException TargetException = null;
      CException InnerException = null;

      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, LType, MethodName, ref InnerException);

        Result = new SLessonPageColors();

        // Uses the same 0x00FFFFFF background as the other description-style members in this
        // class.
        Result.LessonDescriptionColorSettings.Background = 0x00FFFFFF;
        Result.LessonDescriptionColorSettings.Foreground = 0xFF003366;
        }

      catch(Exception Exception)
        {
        SourceException = Exception;
        }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, SourceException, InnerException, ExceptionParameters, TargetException);

      return Result;
      }

    /// <summary>
    /// Differs from LessonPageColorsGet only in the description foreground value. The background
    /// and the frame are the same.
    /// </summary>
    public static SLessonPageColors LessonPageColors2Get()
      {
      IExceptionHandle MExceptionHandle = null;
      Object[,] ExceptionParameters = null;
      Type LType = typeof(CColorProvider);
      String MethodName = "LessonPageColors2Get()";
      SLessonPageColors Result = null;
      Exception SourceException = null;
      CException TargetException = null;
      CException InnerException = null;

      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, LType, MethodName, ref InnerException);

        Result = new SLessonPageColors();

        Result.LessonDescriptionColorSettings.Background = 0x00FFFFFF;
        Result.LessonDescriptionColorSettings.Foreground = 0xFF1C3664;
        }

      catch(Exception Exception)
        {
        SourceException = Exception;
        }

      // Same frame as every method here. A failure before the constructor returns null, and a
      // later one returns the partly filled object.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SPOSTANDARD, MExceptionHandle, SourceException, InnerException, ExceptionParameters, TargetException);

      return Result;
      }
    }
  }
