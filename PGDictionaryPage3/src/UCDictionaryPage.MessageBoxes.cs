/*
 * Decides between questions on the dictionary page whether the learn round or exam has finished,
 * which finish message box to show, and whether a reward-video prompt or an ad check holds back
 * the next question. It also routes message box closings and content presses to going back, the
 * purchase page, the manual page, a rewarded video or the next step. Message boxes carry a marker
 * object as user data, and OnMessageBoxClosed dispatches on that marker's type. The methods share
 * mclsSettings and the ad counters, which are passed by ref. The file also sums child control
 * sizes into the page's minimum width and height, and only re-lays out on Resize when the size has
 * changed. Every method runs its body inside try/catch between CExceptionService.BeforeBodyProcess
 * and AfterBodyProcess, and hands any caught exception to AfterBodyProcess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using PGContentDataDecl1;
using PGLocalizationConstManager1;
using PGMainPageDecl1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGPurchasePageDecl1;
using PGQuestionPage1;
using PGSettingsPage1;
using PGSynopsisPage1;
using PGUserDataDecl1;
using AIPortableTextToSpeech1;
using PGSettingsLogic1;
using AIPortableTimer1;
using PGAdManagerCommonLogic1;
using System.Globalization;

namespace PGDictionaryPage3
{
  public partial class UCDictionaryPage : APageContent,
                                          IChildObjectsDisposeMethod,
                                          IExceptionParametersProvider
  {
    /// <summary>
    /// Returns true when the page may go on to the next question. It returns false when a learn or
    /// exam finish box was shown, when the reward-video prompt was shown, or when the ad check
    /// returns false. A blocked step resumes through OnMessageBoxClosed.
    /// </summary>
    private Boolean BeforeNextQuestionCheck()
    {
      IExceptionHandle? lclsHandle = this;
      // No parameters are recorded because this method takes none.
      object[,]? lclsParameters = null;

      Boolean lblnResult = false;
      Exception? lclsException = null;
      CException? lclsInExceptionHandle = null;
      CException? lclsOutExceptionHandle = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandledMethodCallCheck, lclsHandle, GetType(), "BeforeNextQuestionCheck()", out lclsOutExceptionHandle);
        // Starts by allowing the next question; each later branch can only turn it to false.
        lblnResult = true;

        if (mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Learn)
        {
          // The learn state is recomputed on every call from the dictionary data and the per-word
          // meaning statistics, and is stored back into the user data.
          mclsSettings.UserDictionaryData.LearnState = CPolyglotCommonLogic.DictionaryLearnStateCalculate(mclsSettings.DictionaryData, mdicUserWordMeaningStatistics);
          // The finish handling runs only on the transition to Completed. If the state was already
          // Completed when the settings were applied (menmLearnStateOnSettingsApply), no finish
          // box is shown and the questions go on.
          if (mclsSettings.UserDictionaryData.LearnState == LessonStatesEnum.Completed &&
              menmLearnStateOnSettingsApply != LessonStatesEnum.Completed)
          {
            if (mclsUserDictionaryLearnRoundData != null)
            {
              // Stamps the end of the current round in UTC, if a round object exists.
              mclsUserDictionaryLearnRoundData.EndDate = DateTime.UtcNow;
            }

            // Grades the current round from mdicUserAnswers. The one-decimal invariant format
            // always uses a dot, e.g. 4.67 becomes "4.7" in every culture.
            double ldblGrade = RoundGradeCalculate(mdicUserAnswers);
            string lstrGrade = ldblGrade.ToString("F1",
                                                  CultureInfo.InvariantCulture);
            // Keeps only finished rounds (EndDate set), oldest first, so the last element is the
            // latest round and index Count - 2 is the round before it.
            List<SUserDictionaryLearnRoundData> lclsRounds=(from llclsUserDictionaryLearnRoundData in mclsSettings.UserDictionaryData.DetailsData.LearnRounds.Values where llclsUserDictionaryLearnRoundData.EndDate!=null orderby llclsUserDictionaryLearnRoundData.EndDate select llclsUserDictionaryLearnRoundData).ToList();
            string? lstrDictionaryName;
            // Outside a lesson the caption is the dictionary name in upper case; inside a lesson
            // it is the lesson caption for that lesson number.
            if (mclsSettings.DictionaryLessonData == null)
            {
              lstrDictionaryName = mclsSettings.DictionaryData.MainData.Name.ToUpper();
            }
            else
            {
              lstrDictionaryName = CPolyglotCommonLogic.LessonPageCaptionGet(mclsSettings.DictionaryLessonData.MainData.Number.Value);
              // Capitalizes only the first letter of the lesson caption; this needs a caption of
              // at least one character.
              lstrDictionaryName = lstrDictionaryName.Substring(0,1).ToUpper()+lstrDictionaryName.Substring(1);
            }

            // Treated as a first attempt when exactly one finished round exists, or when no
            // finished round exists but answers are already recorded.
            if (lclsRounds.Count == 1 ||
                (lclsRounds.Count == 0 && mclsSettings.UserDictionaryData.DetailsData.Answers.Count > 0))
            {
              // Thresholds are strict: a grade above 4.5 is good, above 3.5 is middle, else bad.
              // So exactly 4.5 gets the middle box and exactly 3.5 the bad box.
              if (ldblGrade>4.5)
              {
                CMessageBoxProvider.DictionaryLearnFinishFirstGoodMessageShow(lstrDictionaryName, lstrGrade, new SDictionaryLearnFinishMessage());
              }
              else if (ldblGrade > 3.5)
              {
                CMessageBoxProvider.DictionaryLearnFinishFirstMiddleMessageShow(lstrDictionaryName, lstrGrade, new SDictionaryLearnFinishMessage());
              }
              else
              {
                CMessageBoxProvider.DictionaryLearnFinishFirstBadMessageShow(lstrDictionaryName, lstrGrade, new SDictionaryLearnFinishMessage());
              }
            }
            else
            {
              // Grades the previous finished round from its own answers. With rounds [r1, r2, r3]
              // this reads r2, the one just before the latest.
              double ldblGrade2 = RoundGradeCalculate(lclsRounds[lclsRounds.Count - 2].Answers);
              string lstrGrade2 = ldblGrade2.ToString("F1",
                                                      CultureInfo.InvariantCulture);

              // Only a strictly higher grade counts as better; an equal grade, e.g. 4.0 after 4.0,
              // takes the worse branch.
              if (ldblGrade > ldblGrade2)
              {
                if (ldblGrade > 4.5)
                {
                  CMessageBoxProvider.DictionaryLearnFinishSecondBetterGoodMessageShow(lstrDictionaryName, lstrGrade, lstrGrade2, new SDictionaryLearnFinishMessage());
                }
                else if (ldblGrade > 3.5)
                {
                  CMessageBoxProvider.DictionaryLearnFinishSecondBetterMiddleMessageShow(lstrDictionaryName, lstrGrade, lstrGrade2, new SDictionaryLearnFinishMessage());
                }
                else
                {
                  CMessageBoxProvider.DictionaryLearnFinishSecondBetterBadMessageShow(lstrDictionaryName, lstrGrade, lstrGrade2, new SDictionaryLearnFinishMessage());
                }
              }
              else
              {
                // The worse box receives only the current grade, not the previous one.
                CMessageBoxProvider.DictionaryLearnFinishSecondWorseMessageShow(lstrDictionaryName, lstrGrade, new SDictionaryLearnFinishMessage());
              }
            }

            // Blocks the next question; closing the finish box leads to Callbacks.Back in
            // OnMessageBoxClosed.
            lblnResult = false;
          }
        }
        else if (mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Exam)
        {
          if (DictionaryExamStateCalculate() == LessonStatesEnum.Completed)
          {
            // Exam completion stamps the exam end time in UTC before the finish box opens.
            mclsUserDictionaryExamData.EndDate = DateTime.UtcNow;
            CMessageBoxProvider.DictionaryExamFinishMessageShow(new SDictionaryExamFinishMessage());
            lblnResult = false;
          }
        }

        // Counts this step for the ad logic on every call, whatever the mode or outcome, before
        // the ad checks read and may update the counter by ref.
        mlngFromLastAdTasksCount++;
        if (lblnResult == true)
        {
          // Asks the purchase logic about the ShowAd functionality for this content. The lesson ID
          // is passed only when lesson data exists; otherwise null goes through the ?. operator.
          SFunctionalityTypeCheckResult lenmTypeCheckResult = CPurchaseLogic.Current.FunctionalityTypeCheck(PurchaseFunctionalityTypesEnum.ShowAd, mclsSettings.ContentShortID, mclsSettings.DictionaryLessonData?.MainData.ID.Value, false);
          // A shown reward-video prompt blocks the step, so a true return becomes false here. The
          // prompt's close handler later calls GoToNextStep(true), and
          // mblnCheckRewardVideoNMinus1Case selects whether the N-minus-1 case is checked.
          lblnResult = !CPageCommonLogic.RewardVideoEnableMessageBoxShow(mclsSettings.ApplicationData, mclsSettings.ContentShortID,  lenmTypeCheckResult, mblnCheckRewardVideoNMinus1Case);
          if (lblnResult)
          {
            // Dictionary pages and lesson pages use separate ad checks. Both take the same ad
            // settings and share the three counters by ref, so either may reset or advance them.
            if (mclsSettings.DictionaryLessonData == null)
            {
              lblnResult = CPageCommonLogic.ContentDictionaryAdShowCheck(mclsSettings.ContentShortID,
                                                                         mclsSettings.ApplicationData.ApplicationVersionData.AdSettings.FullScreenBannerMinDictionaryTasksCount,
                                                                         mclsSettings.ApplicationData.ApplicationVersionData.AdSettings.FullScreenBannerTimeInterval,
                                                                         mclsSettings.ApplicationData.ApplicationVersionData.AdSettings.BuyMessageShowAfterAdsShowCount,
                                                                         lenmTypeCheckResult,
                                                                         ref mlngFromLastAdTasksCount,
                                                                         ref mdtmLastAdShowDate,
                                                                         ref mlngFullScreenAdShowCount);
            }
            else
            {
              lblnResult = CPageCommonLogic.ContentLessonsLessonAdShowCheck(mclsSettings.DictionaryLessonData,
                                                                         mclsSettings.ContentShortID,
                                                                         mclsSettings.ApplicationData.ApplicationVersionData.AdSettings.FullScreenBannerMinDictionaryTasksCount,
                                                                         mclsSettings.ApplicationData.ApplicationVersionData.AdSettings.FullScreenBannerTimeInterval,
                                                                         mclsSettings.ApplicationData.ApplicationVersionData.AdSettings.BuyMessageShowAfterAdsShowCount,
                                                                         lenmTypeCheckResult,
                                                                         ref mlngFromLastAdTasksCount,
                                                                         ref mdtmLastAdShowDate,
                                                                         ref mlngFullScreenAdShowCount);
            }
          }
        }
      }
      catch (Exception ex)
      {
        lclsException = ex;
      }
      // Runs after the try/catch with whatever exception was caught, so this method's own body
      // never throws past this point. The value of lblnResult set so far is then returned.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandledMethodCallCheck, lclsHandle, lclsException, lclsOutExceptionHandle, lclsParameters, lclsInExceptionHandle);

      return lblnResult;
    }

    /// <summary>
    /// Dispatches on the marker type carried as user data by the box that was closed; a marker of
    /// any other type does nothing except clear the flag below.
    /// </summary>
    public override void OnMessageBoxClosed(SMessageBoxButtonSettings iButton,
                                            Object? iUserData)
    {
      IExceptionHandle? lclsHandle = this;
      var lclsParameters = new object[,] { { "iButton", iButton }, { "iUserData", iUserData } };

      Exception? lclsException = null;
      CException? lclsInExceptionHandle = null;
      CException? lclsOutExceptionHandle = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CheckPublicMethodsParameters, lclsHandle, GetType(), "OnMessageBoxClosed(AIPortableApplicationService1.SMessageBoxButtonSettings, System.Object)", out lclsOutExceptionHandle);

        // Cleared on every box close, whichever box it was.
        mblnTextToSpeechUnavailableMessabeShow = false;
        if (iUserData is STextToSpeechFinish)
        {
          // Closing the text-to-speech box continues as if speech had ended, using the fixed
          // timeout constant instead of the real speaking time.
          TextToSpeechFinishProcess(CPolyglotConst.DICTIONARY_SAYANSWER_TIMEOUT);
        }
        else if (iUserData is SAdRemoveMessage)
        {
          // On the ad-removal box, Button3 opens the purchase page; any other button continues
          // with the next step.
          if (iButton.ButtonType == MessageBoxButtonsEnum.Button3)
          {
            PurchasePageShow(mclsSettings.ApplicationData, mclsSettings.MainStoreProductList, mclsSettings.ContentShortID, Callbacks);
          }
          else
          {
            GoToNextStep(true);
          }
        }
        else if ((iUserData is SDictionaryLearnFinishMessage))
        {
          // Both finish boxes leave the page, passing SNeedAdShow to the back navigation.
          Callbacks.Back(new SNeedAdShow());
        }
        else if ((iUserData is SDictionaryExamFinishMessage))
        {
          Callbacks.Back(new SNeedAdShow());
        }
        else if (iUserData is SRewardVideoEnableMessageBox)
        {
          // On the reward-video box with a manual, Button1 opens the manual page for the free-tag
          // section; other buttons continue.
          if (iButton.ButtonType == MessageBoxButtonsEnum.Button1)
          {
            ManualPageShow(CConstManager.Messagebox.KNOW_MANUAL_MESSAGE_FREE_TAG);
          }
          else
          {
            GoToNextStep(true);
          }
        }
        else if (iUserData is SRewardVideoEnableWithoutManualMessageBox)
        {
          GoToNextStep(true);
        }
        else if (iUserData is SRewardVideoNMinus1MessageBox)
        {
          // After continuing, the flag is cleared so later calls to BeforeNextQuestionCheck pass
          // false for the N-minus-1 case.
          GoToNextStep(true);
          mblnCheckRewardVideoNMinus1Case = false;
        }
      }
      catch (Exception ex)
      {
        lclsException = ex;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CheckPublicMethodsParameters, lclsHandle, lclsException, lclsOutExceptionHandle, lclsParameters, lclsInExceptionHandle);
    }

    /// <summary>
    /// Reacts only to the reward-video button tag inside one of the three reward-video boxes; every
    /// other element or box is ignored.
    /// </summary>
    public override void OnMessageBoxContentElementPressed(string iElementID,
                                                           Object? iUserData)
    {
      IExceptionHandle? lclsHandle = this;
      var lclsParameters = new object[,] { { "iElementID", iElementID }, { "iUserData", iUserData } };

      Exception? lclsException = null;
      CException? lclsInExceptionHandle = null;
      CException? lclsOutExceptionHandle = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CheckPublicMethodsParameters, lclsHandle, GetType(), "OnMessageBoxContentElementPressed(System.String, System.Object)", out lclsOutExceptionHandle);

        if (iUserData is SRewardVideoEnableMessageBox || iUserData is SRewardVideoEnableWithoutManualMessageBox ||  iUserData is SRewardVideoNMinus1MessageBox)
        {
          if (iElementID == CConstManager.Messagebox.REWARD_VIDEO_MESSAGE_BUTTON_TAGID)
          {
            CPolyglotCommonLogic.RewardedVideoShow(mclsSettings.ApplicationData, CPolyglotConst.REWARD_VIDEO_ADUNITID);
          }
        }
      }
      catch (Exception ex)
      {
        lclsException = ex;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CheckPublicMethodsParameters, lclsHandle, lclsException, lclsOutExceptionHandle, lclsParameters, lclsInExceptionHandle);
    }

    /// <summary>
    /// Builds the manual page settings for the given tag and navigates to the synopsis page, named
    /// by assembly and type in a dynamic reference.
    /// </summary>
    private void ManualPageShow(String iTagID)
    {
      IExceptionHandle? lclsHandle = this;
      var lclsParameters = new object[,] { { "iTagID", iTagID } };

      Exception? lclsException = null;
      CException? lclsInExceptionHandle = null;
      CException? lclsOutExceptionHandle = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandledMethodCallCheck, lclsHandle, GetType(), "ManualPageShow(System.String)", out lclsOutExceptionHandle);

        SSynopsisPageSettings lclsSettings = ManualPageSettingsGet(iTagID);
        SDynamicReference lclsNextPageReference = new SDynamicReference("PGSynopsisPage1", "PGSynopsisPage1.UCSynopsisPage", lclsSettings);
        Callbacks.Navigate(lclsNextPageReference, true);
      }
      catch (Exception ex)
      {
        lclsException = ex;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandledMethodCallCheck, lclsHandle, lclsException, lclsOutExceptionHandle, lclsParameters, lclsInExceptionHandle);
    }

    /// <summary>
    /// Fills synopsis settings with the manual caption, the content for the tag and the skin
    /// manager reference.
    /// </summary>
    private SSynopsisPageSettings ManualPageSettingsGet(String iTagID)
    {
      IExceptionHandle? lclsHandle = this;
      var lclsParameters = new object[,] { { "iTagID", iTagID } };

      SSynopsisPageSettings? lResult = null;
      Exception? lclsException = null;
      CException? lclsInExceptionHandle = null;
      CException? lclsOutExceptionHandle = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandledMethodCallCheck, lclsHandle, GetType(), "ManualPageSettingsGet(System.String)", out lclsOutExceptionHandle);

        lResult = new SSynopsisPageSettings();
        lResult.PageCaption = CConstManager.ManualPageConst.PAGE_CAPTION;
        lResult.Content = CPolyglotCommonLogic.ManualPageSettingsGet(iTagID);
        // The synopsis page takes its skin manager from its settings.
        lResult.SkinManager = new SDynamicReference("PGXamarinSynopsisPageSkin3", "PGXamarinSynopsisPageSkin3.CSkinManager", null);
      }
      catch (Exception ex)
      {
        lclsException = ex;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandledMethodCallCheck, lclsHandle, lclsException, lclsOutExceptionHandle, lclsParameters, lclsInExceptionHandle);

      return lResult!;
    }

    /// <summary>
    /// Static, so there is no instance handle, and typeof(UCDictionaryPage) stands in for
    /// GetType(). The settings are updated from the application data before the purchase page
    /// settings are built from it.
    /// </summary>
    private static void PurchasePageShow(SApplicationData iApplicationData, SClientStoreProductsListData iStoreProductList, String iContentShortID, IContentManagerCallbacks iContentManagerCallbacks)
    {
      IExceptionHandle? lclsHandle = null;
      var lclsParameters = new object[,] { { "iApplicationData", iApplicationData }, { "iStoreProductList", iStoreProductList }, { "iContentShortID", iContentShortID }, { "iContentManagerCallbacks", iContentManagerCallbacks } };

      Exception? lclsException = null;
      CException? lclsInExceptionHandle = null;
      CException? lclsOutExceptionHandle = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandledMethodCallCheck, lclsHandle, typeof(UCDictionaryPage), "PurchasePageShow(GarviViaCommonLogicDecl1.SApplicationData, PGContentDataDecl1.SClientStoreProductsListData, System.String, AIPortableApplicationService1.IContentManagerCallbacks)", out lclsOutExceptionHandle);

        CSettingsLogic.Current.SettingsUpdate(iApplicationData);

        SPurchasePageSettings lclsPageSettings = CPolyglotCommonLogic.PurchasePageSettingsGet(iApplicationData, iContentShortID, iStoreProductList);
        // The purchase page takes its skin manager from its settings.
        lclsPageSettings.SkinManager = new SDynamicReference("PGXamarinPurchasePageSkin4", "PGXamarinPurchasePageSkin4.CSkinManager", null);
        SDynamicReference lclsNextPageReference = new SDynamicReference("PGPurchasePage1", "PGPurchasePage1.UCPurchasePage", lclsPageSettings);
        iContentManagerCallbacks.Navigate(lclsNextPageReference, true);
      }
      catch (Exception ex)
      {
        lclsException = ex;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandledMethodCallCheck, lclsHandle, lclsException, lclsOutExceptionHandle, lclsParameters, lclsInExceptionHandle);
    }

    /// <summary>
    /// Handler for the speech-ended event; passes the real time spent speaking to the same finish
    /// step that the text-to-speech box uses.
    /// </summary>
    private void CTextToSpeech_OnSpeechEnded(IPlatformSpecificTextToSpeech iSender,
                                             string iText, TimeSpan iTimeSpent)
    {
      IExceptionHandle? lclsHandle = this;
      var lclsParameters = new object[,] { { "iSender", iSender }, { "iText", iText }, { "iTimeSpent", iTimeSpent } };

      Exception? lclsException = null;
      CException? lclsInExceptionHandle = null;
      CException? lclsOutExceptionHandle = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandlerMethodCheck, lclsHandle, GetType(), "CTextToSpeech_OnSpeechEnded(AIPortableTextToSpeech1.IPlatformSpecificTextToSpeech, System.String, System.TimeSpan)", out lclsOutExceptionHandle);

        TextToSpeechFinishProcess(iTimeSpent);
      }
      catch (Exception ex)
      {
        lclsException = ex;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandlerMethodCheck, lclsHandle, lclsException, lclsOutExceptionHandle, lclsParameters, lclsInExceptionHandle);
    }

    /// <summary>
    /// The minimum page width is the largest of the children's minimum widths, each widened by its
    /// offsets. The three toolbars sit in one row, so their widths are added. Example: background
    /// 300, caption 200, toolbars 100 + 80 + 120 = 300, word card 250, test 280, progress 150 gives
    /// 300.
    /// </summary>
    private double InternalMinWidthGet(SOffsets iOffsets)
    {
      IExceptionHandle? lclsHandle = this;
      var lclsParameters = new object[,] { { "iOffsets", iOffsets } };

      double ldblResult = 0;
      Exception? lclsException = null;
      CException? lclsInExceptionHandle = null;
      CException? lclsOutExceptionHandle = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandledMethodCallCheck, lclsHandle, GetType(), "InternalMinWidthGet(PGDictionaryPage3.SOffsets)", out lclsOutExceptionHandle);

        double ldblBackgroundMinWidth=mclsBackground.MinWidthGet();

        double ldblPageCationMinWidth=0;
        // A missing page caption or center toolbar adds 0 to the width.
        if (mclsPageCaption!=null)
        {
          ldblPageCationMinWidth = CControlSizeLogic.ControlMinWidthGet(mclsPageCaption.MinWidthGet(), iOffsets.PageCaptionOffsets);
        }

        double ldblLeftToolbarMinWidth = CControlSizeLogic.ControlMinWidthGet(mclsLeftToolbar.MinWidthGet(), iOffsets.LeftToolbarOffsets);
        double ldblCenterToolbarMinWidth=0;
        if (mclsCenterToolbar != null)
        {
          ldblCenterToolbarMinWidth = CControlSizeLogic.ControlMinWidthGet(mclsCenterToolbar.MinWidthGet(), iOffsets.CenterToolbarOffsets);
        }
        double ldblRightToolbarMinWidth = CControlSizeLogic.ControlMinWidthGet(mclsRightToolbar.MinWidthGet(), iOffsets.RightToolbarOffsets);
        double ldblWordCardMinWidth = CControlSizeLogic.ControlMinWidthGet(mclsCurrentWordCard.MinWidthGet(), iOffsets.WordCardOffsets);
        double ldblTestMinWidth=CControlSizeLogic.ControlMinWidthGet(mclsCurrentTest.MinWidthGet(), iOffsets.TestOffsets);
        double ldblProgressMinWidth = CControlSizeLogic.ControlMinWidthGet(mclsProgress.MinWidthGet(), iOffsets.ProgressOffsets);

        ldblResult=Math.Max(ldblResult, ldblBackgroundMinWidth);
        ldblResult=Math.Max(ldblResult, ldblPageCationMinWidth);
        // The toolbars are summed because they share one row; the other children are compared one
        // by one.
        ldblResult=Math.Max(ldblResult, ldblLeftToolbarMinWidth+ldblCenterToolbarMinWidth+ldblRightToolbarMinWidth);
        ldblResult=Math.Max(ldblResult, ldblWordCardMinWidth);
        ldblResult=Math.Max(ldblResult, ldblTestMinWidth);
        ldblResult=Math.Max(ldblResult, ldblProgressMinWidth);
      }
      catch (Exception ex)
      {
        lclsException = ex;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandledMethodCallCheck, lclsHandle, lclsException, lclsOutExceptionHandle, lclsParameters, lclsInExceptionHandle);

      return ldblResult;
    }

    /// <summary>
    /// Stacks three rows for width iWidth. The top row is the tallest of the caption and the
    /// toolbars. The middle row is the taller of the word card and the test, which share one slot.
    /// The bottom is the progress fixed height plus the progress top and bottom offset values. The
    /// total is then raised to at least the background height.
    /// </summary>
    private double InternalMinHeightGet(double iWidth,
                                        SOffsets iOffsets)
    {
      IExceptionHandle? lclsHandle = this;
      var lclsParameters = new object[,] { { "iWidth", iWidth }, { "iOffsets", iOffsets } };

      double ldblResult = 0;
      Exception? lclsException = null;
      CException? lclsInExceptionHandle = null;
      CException? lclsOutExceptionHandle = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandledMethodCallCheck, lclsHandle, GetType(), "InternalMinHeightGet(System.Double, PGDictionaryPage3.SOffsets)", out lclsOutExceptionHandle);

        double ldblBackgroundMinHeight=mclsBackground.MinHeightGet(iWidth);

        double ldblPageCationMinHeight=0;
        if (mclsPageCaption!=null)
        {
          ldblPageCationMinHeight = CControlSizeLogic.ControlMinHeightGet(mclsPageCaption.MinHeightGet(iWidth), iOffsets.PageCaptionOffsets);
        }

        double ldblLeftToolbarMinHeight=CControlSizeLogic.ControlMinHeightGet(mclsLeftToolbar.MinHeightGet(iWidth), iOffsets.LeftToolbarOffsets);
        double ldblRightToolbarMinHeight=CControlSizeLogic.ControlMinHeightGet(mclsRightToolbar.MinHeightGet(iWidth), iOffsets.RightToolbarOffsets);
        double ldblCenterToolbarMinHeight=0;
        if (mclsCenterToolbar!=null)
        {
          ldblCenterToolbarMinHeight = CControlSizeLogic.ControlMinHeightGet(mclsCenterToolbar.MinHeightGet(iWidth), iOffsets.CenterToolbarOffsets);
        }
        double ldblWordCardMinHeight=CControlSizeLogic.ControlMinHeightGet(mclsCurrentWordCard.MinHeightGet(iWidth), iOffsets.WordCardOffsets);
        double ldblTestMinHeight=CControlSizeLogic.ControlMinHeightGet(mclsCurrentTest.MinHeightGet(iWidth), iOffsets.TestOffsets);
        double ldblProgressFixedHeight = CControlSizeLogic.ControlMinHeightGet(mclsProgress.FixedHeightGet(iWidth), iOffsets.ProgressOffsets);
        // Example: caption 40, toolbars 50/0/45 give 50; card 300 vs test 280 gives 300; progress
        // 20 with offsets 5 + 5 adds 30; total 380, then raised to the background height if that
        // is larger. The progress Top and Bottom offsets must have values.
        ldblResult=Math.Max(ldblPageCationMinHeight, Math.Max(ldblLeftToolbarMinHeight,Math.Max(ldblCenterToolbarMinHeight, ldblRightToolbarMinHeight)))+Math.Max(ldblWordCardMinHeight,ldblTestMinHeight)
                   +ldblProgressFixedHeight+ iOffsets.ProgressOffsets.Offsets.Bottom.Value+iOffsets.ProgressOffsets.Offsets.Top.Value;
        ldblResult=Math.Max(ldblResult, ldblBackgroundMinHeight);
      }
      catch (Exception ex)
      {
        lclsException = ex;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandledMethodCallCheck, lclsHandle, lclsException, lclsOutExceptionHandle, lclsParameters, lclsInExceptionHandle);

      return ldblResult;
    }

    /// <summary>
    /// Lays out again only on the first call or when the size differs from the stored one, so
    /// repeated calls with the same size do no work.
    /// </summary>
    public override void Resize(double iWidth,
                                double iHeight)
    {
      IExceptionHandle? lclsHandle = this;
      var lclsParameters = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };

      Exception? lclsException = null;
      CException? lclsInExceptionHandle = null;
      CException? lclsOutExceptionHandle = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CheckPublicMethodsParameters, lclsHandle, GetType(), "Resize(System.Double, System.Double)", out lclsOutExceptionHandle);

        SSize lclsNewSize = new SSize(iWidth, iHeight);
        if (!mclsSize.HasValue || mclsSize.Value != lclsNewSize)
        {
          // The size is stored before InternalResize so that a nested Resize with the same size is
          // skipped.
          mclsSize = lclsNewSize;
          InternalResize(mclsSize.Value, false);
        }
      }
      catch (Exception ex)
      {
        lclsException = ex;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CheckPublicMethodsParameters, lclsHandle, lclsException, lclsOutExceptionHandle, lclsParameters, lclsInExceptionHandle);
    }
  }
}
