/*
 * Moves the dictionary page from one word or test to the next and drives spoken answers around
 * those moves. OnNavigatedTo subscribes the speech and ad handlers, attaches speech output to the
 * page and shows the first step through GoToNextStep, while OnNavigatedFrom stops the auto-advance
 * timer and speech, removes the same handlers, saves dictionary progress and hides the controls,
 * so the two must stay paired. GoToNextStep picks the next word by work mode, with Watch walking
 * the position-sorted word list through NextWordGet. It then swaps the current and previous card
 * or test controls with RefferencesChange, refreshes them and starts a fade timer. AnswerSay
 * queues repeated utterances of the answer, and TextToSpeechFinishProcess may start the
 * auto-advance timer once speaking ends. Every method runs its body inside the same
 * CExceptionService pattern, catching any exception and handing it with the call's parameters to
 * AfterBodyProcess.
 */
using AIPortableApplicationService1;
using AIPortableService2;
using AIPortableTextToSpeech1;
using AIPortableTimer1;
using System;
using System.Collections.Generic;
using GalroRio;
using PGAdManagerCommonLogic1;
using PGContentDataDecl1;
using PGDictionaryPage3;
using PGLocalizationConstManager1;
using PGMainPageDecl1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGQuestionPage1;
using PGSettingsLogic1;
using PGSettingsPage1;
using PGSynopsisPage1;
using PGUserDataDecl1;

namespace PGDictionaryPage3
{
    public partial class UCDictionaryPage : APageContent, IChildObjectsDisposeMethod, IExceptionParametersProvider
    {
        /// <summary>
        /// Builds iRepeatCount utterances of the same answer text and speaks them as one request;
        /// for example iRepeatCount 3 gives Positions 0, 1 and 2, with a pause after 0 and 1 only,
        /// while zero or a negative count leaves the list empty and Speak still receives it.
        /// </summary>
        private void AnswerSay(long iRepeatCount) 
        {
            // These locals feed CExceptionService: LParameters and LMethodName describe the call
            // for error reporting, and lclsPrev is filled by BeforeBodyProcess and must be handed
            // back unchanged to AfterBodyProcess.
            IExceptionHandle LClientException = this;
            object[,] LParameters = new object[,] {{"iRepeatCount", iRepeatCount}};
            System.Type LSenderType = typeof(UCDictionaryPage);
            string LMethodName = "AnswerSay(System.Int64)";
            Exception lclsErrorWhileProcessException = null;
            CException lclsPrev = null;
            CException lclsInner = null;

            try
            {
                // BeforeBodyProcess runs first inside the try, so a failure there is captured like
                // any other and still reaches AfterBodyProcess.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Void, LClientException,LSenderType, LMethodName, ref lclsPrev); 

                // The voice is always female and the language comes from the fixed text-to-speech
                // constant, not from the word being spoken.
                GenderTypesEnum LGender = CPolyglotCommonLogic.GenderTypeConvert(TextToSpeechGenderTypesEnum.Female);
                LanguageTypesEnum LLanguage = CPolyglotCommonLogic.LanguageTypeConvert(CPolyglotConst.TEXTTOSPEECH_LANGUAGE);

                List<SSampleToSay> LSamplesToSay = new List<SSampleToSay>();

                // One sample per repetition; each sample gets the same text, voice, language and
                // rate, and differs only in Position and pause.
                for (int i = 0; i <= iRepeatCount - 1; i++)
                {
                    SSampleToSay LSampleToSay = new SSampleToSay();
                    LSampleToSay.Gender = LGender;
                    LSampleToSay.Language = LLanguage;

                    // Only samples before the last get the repeat interval, so there is no
                    // trailing pause after the final repetition.
                    if (i < iRepeatCount - 1)
                    {
                        LSampleToSay.PauseAfter = CPolyglotConst.TEXTTOSPEECH_REPEATINTERVAL;
                    }

                    LSampleToSay.Position = i;
                    // Speech is slowed to a fixed rate of 0.8 for every repetition.
                    LSampleToSay.Rate = 0.8;

                    // Card tests speak the word form currently shown on the card, looked up by
                    // WordCardCurrentWordFormID; if that ID is null, .Value throws and the
                    // exception is captured. Other tests speak the tested WordForm.
                    if (mclsCurrentWord.TestType == DictionaryTestTypesEnum.Card || mclsCurrentWord.TestType == DictionaryTestTypesEnum.Card2)
                    {
                        LSampleToSay.Text = mclsCurrentWord.WordMeaning.WordForms[new SGuid(mclsCurrentWord.WordCardCurrentWordFormID.Value)].OriginalValue;
                    }
                    else
                    {
                        LSampleToSay.Text = mclsCurrentWord.WordForm.OriginalValue;
                    }

                    LSamplesToSay.Add(LSampleToSay);
                }

                // All repetitions go out in one Speak call with the dictionary answer timeout; the
                // result comes back later through the speech events subscribed in OnNavigatedTo.
                CTextToSpeech.Speak(LSamplesToSay, CPolyglotConst.DICTIONARY_SAYANSWER_TIMEOUT);
            }
            catch (Exception LException)
            {
                lclsErrorWhileProcessException = LException;
            }
            
            // AfterBodyProcess sits outside the try so it runs whether or not the body failed,
            // receiving the captured exception or null.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Void, LClientException, lclsErrorWhileProcessException, lclsPrev, LParameters, lclsInner);
        } 
        /// <summary>
        /// Schedules the automatic move to the next task so that at least one second passes after
        /// speech started: iTimeSpent 300 ms gives a 700 ms timer, while 1500 ms gives 1 ms.
        /// </summary>
        private void TextToSpeechFinishProcess(TimeSpan iTimeSpent) 
        {
            IExceptionHandle LClientException = this;
            object[,] LParameters = new object[,] {{"iTimeSpent", iTimeSpent}};
            System.Type LSenderType = typeof(UCDictionaryPage);
            string LMethodName = "TextToSpeechFinishProcess(System.TimeSpan)";
            Exception lclsErrorWhileProcessException = null;
            CException lclsPrev = null;
            CException lclsInner = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Void, LClientException,LSenderType, LMethodName, ref lclsPrev); 

                // All conditions must hold: the user enabled AutoGoToNextTask, the current step is
                // not a Card or Card2, and BeforeNextQuestionCheck agrees; because of
                // short-circuit evaluation that check is only called when the first three pass.
                if (mclsSettings.ApplicationData.CurrentUser.AutoGoToNextTask && mclsCurrentWord.TestType != DictionaryTestTypesEnum.Card && mclsCurrentWord.TestType != DictionaryTestTypesEnum.Card2 && BeforeNextQuestionCheck())
                {
                    TimeSpan LTimerInterval;

                    if (iTimeSpent.TotalMilliseconds < 1000)
                    {
                        LTimerInterval = TimeSpan.FromMilliseconds(1000).Subtract(iTimeSpent);
                    }
                    else
                    {
                        // Speech that already took a second or more gets a 1 ms interval instead
                        // of a zero or negative one from the subtraction.
                        LTimerInterval = TimeSpan.FromMilliseconds(1);
                    }

                    // The interval is set before Start, so the timer runs with the newly computed
                    // delay.
                    mclsAutoGoToNextTaskTimer.IntervalSet(LTimerInterval);
                    mclsAutoGoToNextTaskTimer.Start();
                }
            }
            catch (Exception LException)
            {
                lclsErrorWhileProcessException = LException;
            }
            
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Void, LClientException, lclsErrorWhileProcessException, lclsPrev, LParameters, lclsInner);
        } 
        /// <summary>
        /// Undoes OnNavigatedTo: stops pending work, removes handlers, saves progress and hides the
        /// shown controls.
        /// </summary>
        public override void OnNavigatedFrom(object iUserData) 
        {
            IExceptionHandle LClientException = this;
            object[,] LParameters = new object[,] {{"iUserData", iUserData}};
            System.Type LSenderType = typeof(UCDictionaryPage);
            string LMethodName = "OnNavigatedFrom(System.Object)";
            Exception lclsErrorWhileProcessException = null;
            CException lclsPrev = null;
            CException lclsInner = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnEvent, LClientException,LSenderType, LMethodName, ref lclsPrev); 

                // Stopping the auto-advance timer first keeps it from moving to a next task after
                // the page is left.
                if (mclsAutoGoToNextTaskTimer != null)
                {
                    mclsAutoGoToNextTaskTimer.Stop();
                }

                // Speech is only stopped when the engine reports ready.
                if (CTextToSpeech.IsReady)
                {
                    CTextToSpeech.Stop();
                }

                // Detaches speech output from the page and removes exactly the handlers
                // OnNavigatedTo adds, so a page navigated to again is not subscribed twice and its
                // handlers do not fire after leaving.
                CTextToSpeech.ParentContainerSet(null);
                CTextToSpeech.OnSpeechEnded -= CTextToSpeech_OnSpeechEnded;
                CTextToSpeech.OnTimeoutElapsed -= CTextToSpeech_OnTimeoutElapsed;
                CTextToSpeech.OnSpeechFailed -= CTextToSpeech_OnSpeechFailed;
                CAdManagerCommonLogic.OnAdClosedEvent -= AdManager_OnAdClosedEvent;
                CAdManagerCommonLogic.OnAdVideoRewardedEvent -= AdManager_OnAdVideoRewardedEvent;

                // Without lesson data, progress is saved as standalone content dictionary data;
                // with lesson data it is saved under the lesson dictionary's main data ID.
                if (mclsSettings.DictionaryLessonData == null)
                {
                    CSettingsLogic.Current.ContentDictionaryDataSave(mclsSettings.ApplicationData, mclsSettings.ContentShortID);
                }
                else
                {
                    CSettingsLogic.Current.ContentLessonsDictionaryDataSave(mclsSettings.ApplicationData, mclsSettings.ContentShortID, mclsSettings.DictionaryData.MainData.ID.Value);
                }
                
                // Both current controls are hidden and disabled, and the caption is cleared, so
                // nothing from this visit shows on the next one.
                mclsCurrentWordCard.Visible = false;
                mclsCurrentWordCard.Enabled = false;

                mclsCurrentTest.Visible = false;
                mclsCurrentTest.Enabled = false;

                mclsPageCaption.CaptionSet(null);
            }
            catch (Exception LException)
            {
                lclsErrorWhileProcessException = LException;
            }
            
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnEvent, LClientException, lclsErrorWhileProcessException, lclsPrev, LParameters, lclsInner);
        } 
        /// <summary>
        /// Mirrors OnNavigatedFrom by subscribing the speech and ad handlers and attaching speech
        /// to this page before showing the first step.
        /// </summary>
        public override void OnNavigatedTo(object iUserData) 
        {
            IExceptionHandle LClientException = this;
            object[,] LParameters = new object[,] {{"iUserData", iUserData}};
            System.Type LSenderType = typeof(UCDictionaryPage);
            string LMethodName = "OnNavigatedTo(System.Object)";
            Exception lclsErrorWhileProcessException = null;
            CException lclsPrev = null;
            CException lclsInner = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnEvent, LClientException,LSenderType, LMethodName, ref lclsPrev); 

                CTextToSpeech.OnSpeechEnded += CTextToSpeech_OnSpeechEnded;
                CTextToSpeech.OnTimeoutElapsed += CTextToSpeech_OnTimeoutElapsed;
                CTextToSpeech.OnSpeechFailed += CTextToSpeech_OnSpeechFailed;
                CTextToSpeech.ParentContainerSet(this);
                CAdManagerCommonLogic.OnAdClosedEvent += AdManager_OnAdClosedEvent;
                CAdManagerCommonLogic.OnAdVideoRewardedEvent += AdManager_OnAdVideoRewardedEvent;

                // The first step is shown without a resize, because InternalResize in GoToNextStep
                // only runs for a true argument.
                GoToNextStep(false);

                // Clearing the stored size after the step means later GoToNextStep(true) calls
                // resize only once a new size has been stored.
                mclsSize = null;
            }
            catch (Exception LException)
            {
                lclsErrorWhileProcessException = LException;
            }
            
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnEvent, LClientException, lclsErrorWhileProcessException, lclsPrev, LParameters, lclsInner);
        } 
        /// <summary>
        /// Shows a pending interstitial ad once the page is on screen, depending on whether the
        /// dictionary belongs to a lesson.
        /// </summary>
        public override void AfterNavigatedTo(object iUserData) 
        {
            IExceptionHandle LClientException = this;
            object[,] LParameters = new object[,] {{"iUserData", iUserData}};
            System.Type LSenderType = typeof(UCDictionaryPage);
            string LMethodName = "AfterNavigatedTo(System.Object)";
            Exception lclsErrorWhileProcessException = null;
            CException lclsPrev = null;
            CException lclsInner = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnEvent, LClientException,LSenderType, LMethodName, ref lclsPrev); 

                if (mblnNeedAdShow)
                {
                    // The flag is cleared before showing, so the ad is not requested again on a
                    // later visit even if showing it throws.
                    mblnNeedAdShow = false;

                    if (mclsSettings.DictionaryLessonData == null)
                    {
                        CPageCommonLogic.ContentDictionaryInsterstitialAdShow(mclsSettings.ContentShortID);
                    }
                    else
                    {
                        CPageCommonLogic.ContentLessonsLessonInsterstitialAdShow(mclsSettings.DictionaryLessonData, mclsSettings.ContentShortID);
                    }
                }
            }
            catch (Exception LException)
            {
                lclsErrorWhileProcessException = LException;
            }
            
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnEvent, LClientException, lclsErrorWhileProcessException, lclsPrev, LParameters, lclsInner);
        } 
        /// <summary>
        /// On a speech failure, saying answers is switched off for the current user, so later steps
        /// do not try to speak again.
        /// </summary>
        private void CTextToSpeech_OnSpeechFailed(IPlatformSpecificTextToSpeech iSender, string iText, TimeSpan iTimeSpent, string iMessage) 
        {
            IExceptionHandle LClientException = this;
            object[,] LParameters = new object[,] {{"iSender", iSender}, {"iText", iText}, {"iTimeSpent", iTimeSpent}, {"iMessage", iMessage}};
            System.Type LSenderType = typeof(UCDictionaryPage);
            string LMethodName = "CTextToSpeech_OnSpeechFailed(AIPortableTextToSpeech1.IPlatformSpecificTextToSpeech, System.String, System.TimeSpan, System.String)";
            Exception lclsErrorWhileProcessException = null;
            CException lclsPrev = null;
            CException lclsInner = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, LClientException,LSenderType, LMethodName, ref lclsPrev); 

                mclsSettings.ApplicationData.CurrentUser.SayAnswerMode = SayAnswerModesEnum.Disable;

                // The not-working message is only shown while the unavailable-message flag is
                // false.
                if (mblnTextToSpeechUnavailableMessabeShow == false)
                {
                    CMessageBoxProvider.TextToSpeechNotWorkMessageShow(new STextToSpeechFinish());
                }
            }
            catch (Exception LException)
            {
                lclsErrorWhileProcessException = LException;
            }
            
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, LClientException, lclsErrorWhileProcessException, lclsPrev, LParameters, lclsInner);
        }
        /// <summary>
        /// Returns the word meaning next to iPreviousWordID in Position order, one step in
        /// iWordCardMoveDirection; for sorted A, B, C with previous B, Back gives A and Forward
        /// gives C, while previous C with Forward, an unknown ID or a failure gives null.
        /// </summary>
        private SDictionaryWordMeaningIns NextWordGet(Dictionary<SGuid, SDictionaryWordMeaningIns> iDictionaryWords, Guid iPreviousWordID, WordCardMoveDirectionsEnum iWordCardMoveDirection) 
        {
            IExceptionHandle LClientException = this;
            object[,] LParameters = new object[,] {{"iDictionaryWords", iDictionaryWords}, {"iPreviousWordID", iPreviousWordID}, {"iWordCardMoveDirection", iWordCardMoveDirection}};
            System.Type LSenderType = typeof(UCDictionaryPage);
            string LMethodName = "NextWordGet(System.Collections.Generic.Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SDictionaryWordMeaningIns>, System.Guid, PGDictionaryPage3.WordCardMoveDirectionsEnum)";
            SDictionaryWordMeaningIns lclsReturn = null;
            Exception lclsErrorWhileProcessException = null;
            CException lclsPrev = null;
            CException lclsInner = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Void, LClientException,LSenderType, LMethodName, ref lclsPrev); 

                // The values are copied into a list and sorted by Position because a Dictionary's
                // enumeration order is not defined; the input dictionary itself is not changed.
                List<SDictionaryWordMeaningIns> LWordMeanings = new List<SDictionaryWordMeaningIns>(iDictionaryWords.Values);
                LWordMeanings.Sort((iFirstValue, iSecondValue) =>
                {
                    return iFirstValue.Position.CompareTo(iSecondValue.Position);
                });

                for (int i = 0; i <= LWordMeanings.Count - 1; i++)
                {
                    if (LWordMeanings[i].WordMeaningID == iPreviousWordID)
                    {
                        if (iWordCardMoveDirection == WordCardMoveDirectionsEnum.Back && i > 0)
                        {
                            lclsReturn = LWordMeanings[i - 1];
                            break;
                        }

                        // The list holds every value of iDictionaryWords, so both counts are equal
                        // and this bound stops Forward at the last word.
                        if (iWordCardMoveDirection == WordCardMoveDirectionsEnum.Forward && i < iDictionaryWords.Count - 1)
                        {
                            lclsReturn = LWordMeanings[i + 1];
                            break;
                        }

                        // A match without a usable neighbour, at either end or with another
                        // direction, ends the search and leaves the result null.
                        break;
                    }
                }
            }
            catch (Exception LException)
            {
                lclsErrorWhileProcessException = LException;
            }
            
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Void, LClientException, lclsErrorWhileProcessException, lclsPrev, LParameters, lclsInner);
            // The result is returned after AfterBodyProcess, so a caught failure yields the
            // initial null.
            return lclsReturn;
        } 
        /// <summary>
        /// Selects the next word for the current work mode, swaps the control pairs so the outgoing
        /// view stays on screen, refreshes the new control and starts the fade between them.
        /// </summary>
        private void GoToNextStep(bool iWithResize) 
        {
            IExceptionHandle LClientException = this;
            object[,] LParameters = new object[,] {{"iWithResize", iWithResize}};
            System.Type LSenderType = typeof(UCDictionaryPage);
            string LMethodName = "GoToNextStep(System.Boolean)";
            Exception lclsErrorWhileProcessException = null;
            CException lclsPrev = null;
            CException lclsInner = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Void, LClientException,LSenderType, LMethodName, ref lclsPrev); 

                // A transition still running from a previous step is stopped and finished at once,
                // so its controls reach their final state before any references are swapped.
                if (mclsTestChangeAnimationTimer.IsStarted)
                {
                    mclsTestChangeAnimationTimer.Stop();
                    TestChangeAnimationFinish();
                }

                // The outgoing word is kept to decide which control pair to swap and, in Learn
                // mode, whether to repeat it as a card.
                mclsPreviousWord = mclsCurrentWord;

                // In Watch mode the first step starts at the settings' selected word, and each
                // later step moves from the current word in its stored direction; LPreviousWord
                // holds the word that will be shown.
                if (mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Watch)
                {
                    SDictionaryWordMeaningIns LPreviousWord;

                    if (mclsCurrentWord == null)
                    {
                        LPreviousWord = mclsSettings.DictionaryWordMeaningIns;
                    }
                    else
                    {
                        LPreviousWord = NextWordGet(mclsSettings.DictionaryData.WordMeanings, mclsCurrentWord.DictionaryWordMeaningIns.WordMeaningID.Value, mclsCurrentWord.WordCardMoveDirection.Value);

                        if (LPreviousWord == null)
                        {
                            LPreviousWord = mclsCurrentWord.DictionaryWordMeaningIns;
                        }
                    }

                    mclsCurrentWord = new SDictionaryWordInfo();
                    mclsCurrentWord.DictionaryWordMeaningIns = LPreviousWord;
                    // When NextWordGet returns null at either end of the list, the card stays on
                    // the current word.
                    mclsCurrentWord.WordMeaning = mclsSettings.DictionaryWordMeanings[mclsCurrentWord.DictionaryWordMeaningIns.WordMeaningID];
                    // Watch mode always shows a plain Card opened on the main form, with the
                    // direction reset to Forward and no test form or statistics.
                    mclsCurrentWord.TestType = DictionaryTestTypesEnum.Card;
                    mclsCurrentWord.WordForm = null;
                    mclsCurrentWord.WordFormStatistics = null;
                    mclsCurrentWord.WordMeaningStatistics = null;
                    mclsCurrentWord.WordCardMoveDirection = WordCardMoveDirectionsEnum.Forward;
                    mclsCurrentWord.WordCardCurrentWordFormID = mclsCurrentWord.WordMeaning.MainForm.ID.Value;
                }
                else if (mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Learn)
                {
                    // After a Card2 answer whose statistics are in Test work mode, the same
                    // meaning is shown again as a plain Card with a new answer record that is not
                    // saved to storage; otherwise LearnModeNextTestGet picks the next test.
                    if (mclsPreviousWord != null && mclsPreviousWord.Answer != null && mclsPreviousWord.Answer.TestType == DictionaryTestTypesEnum.Card2 && mclsPreviousWord.WordMeaningStatistics.WorkMode.HasValue && mclsPreviousWord.WordMeaningStatistics.WorkMode.Value == DictionaryWordMeaningWorkModesEnum.Test)
                    {
                        mclsCurrentWord = new SDictionaryWordInfo();
                        mclsCurrentWord.Answer = new SUserDictionaryAnswerData();
                        // The repeated card gets its own answer ID and a UTC begin time, and
                        // reuses the previous test's word meaning ID and statistics.
                        mclsCurrentWord.Answer.BeginDate = DateTime.UtcNow;
                        mclsCurrentWord.Answer.DeviceID = mclsSettings.ApplicationData.DeviceID;
                        mclsCurrentWord.Answer.ID = Guid.NewGuid();
                        mclsCurrentWord.Answer.SaveToStorage = false;
                        mclsCurrentWord.Answer.TestType = DictionaryTestTypesEnum.Card;
                        mclsCurrentWord.Answer.TestWordMeaningID = mclsPreviousWord.Answer.TestWordMeaningID;
                        mclsCurrentWord.DictionaryWordMeaningIns = mclsPreviousWord.DictionaryWordMeaningIns;
                        mclsCurrentWord.TestType = DictionaryTestTypesEnum.Card;
                        mclsCurrentWord.WordMeaning = mclsPreviousWord.WordMeaning;
                        mclsCurrentWord.WordMeaningStatistics = mclsPreviousWord.WordMeaningStatistics;
                        mclsCurrentWord.WordCardCurrentWordFormID = mclsCurrentWord.WordMeaning.MainForm.ID.Value;
                    }
                    else
                    {
                        mclsCurrentWord = LearnModeNextTestGet();
                    }
                } 
                else if (mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Exam)
                {
                    mclsCurrentWord = ExamModeNextTestGet();
                }

                // Swapping by reference turns the control that showed the previous word into
                // mclsPrevious*, and the spare one into mclsCurrent* for new data; after a card
                // only the card pair is swapped, after a test only the test pair.
                if (mclsPreviousWord != null)
                {
                    if (mclsPreviousWord.TestType == DictionaryTestTypesEnum.Card || mclsPreviousWord.TestType == DictionaryTestTypesEnum.Card2)
                    {
                        RefferencesChange(ref mclsPreviousWordCard, ref mclsCurrentWordCard);

                    }
                    else if (mclsPreviousWord.TestType == DictionaryTestTypesEnum.TextTest || mclsPreviousWord.TestType == DictionaryTestTypesEnum.PictureTest || mclsPreviousWord.TestType == DictionaryTestTypesEnum.SoundTest)
                    {
                        RefferencesChange(ref mclsPreviousTest, ref mclsCurrentTest);
                    }
                }

                // Data is refreshed after the swap so the new word goes into the now-current
                // control, not the one still on screen.
                ControlsDataRefresh(true);

                // The outgoing control is disabled so it takes no input while it fades.
                if (mclsPreviousWord != null)
                {
                    if (mclsPreviousWord.TestType == DictionaryTestTypesEnum.Card || mclsPreviousWord.TestType == DictionaryTestTypesEnum.Card2)
                    {
                        mclsPreviousWordCard.Enabled = false;

                    }
                    else if (mclsPreviousWord.TestType == DictionaryTestTypesEnum.TextTest || mclsPreviousWord.TestType == DictionaryTestTypesEnum.PictureTest || mclsPreviousWord.TestType == DictionaryTestTypesEnum.SoundTest)
                    {
                        mclsPreviousTest.Enabled = false;
                    }
                }

                // The incoming control starts visible at opacity 0 and disabled, and the animation
                // timer started below runs from 0 to 1.
                if (mclsCurrentWord.TestType == DictionaryTestTypesEnum.Card || mclsCurrentWord.TestType == DictionaryTestTypesEnum.Card2)
                {
                    mclsCurrentWordCard.Visible = true;
                    mclsCurrentWordCard.Opacity = 0;
                    mclsCurrentWordCard.Enabled = false;

                }
                else if (mclsCurrentWord.TestType == DictionaryTestTypesEnum.TextTest || mclsCurrentWord.TestType == DictionaryTestTypesEnum.PictureTest || mclsCurrentWord.TestType == DictionaryTestTypesEnum.SoundTest)
                {
                    mclsCurrentTest.Visible = true;
                    mclsCurrentTest.Opacity = 0;
                    mclsCurrentTest.Enabled = false;
                }

                // Resizing happens only when the caller asks for it and a size has been stored.
                if (iWithResize && mclsSize != null)
                {
                    InternalResize(mclsSize.Value, true);
                }

                mclsTestChangeAnimationTimer.Start(TEST_CHANGE_ANIMATION_DURATION, 0, 1);
            }
            catch (Exception LException)
            {
                lclsErrorWhileProcessException = LException;
            }
            
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Void, LClientException, lclsErrorWhileProcessException, lclsPrev, LParameters, lclsInner);
        } 
        /// <summary>
        /// Swaps the two variables in place; for reference types this changes which object each
        /// field points to, leaving the objects themselves unchanged.
        /// </summary>
        private void RefferencesChange<T>(ref T ioFirstValue, ref T ioSecondValue) 
        {
            IExceptionHandle LClientException = this;
            object[,] LParameters = new object[,] {{"ioFirstValue", ioFirstValue}, {"ioSecondValue", ioSecondValue}};
            System.Type LSenderType = typeof(UCDictionaryPage);
            string LMethodName = "RefferencesChange(T, T)";
            Exception lclsErrorWhileProcessException = null;
            CException lclsPrev = null;
            CException lclsInner = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Void, LClientException,LSenderType, LMethodName, ref lclsPrev); 

                T LTempReferenece = ioFirstValue;
                ioFirstValue = ioSecondValue;
                ioSecondValue = LTempReferenece;
            }
            catch (Exception LException)
            {
                lclsErrorWhileProcessException = LException;
            }
            
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Void, LClientException, lclsErrorWhileProcessException, lclsPrev, LParameters, lclsInner);
        }
    }
}
