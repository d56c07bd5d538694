/*
 * Runs the question page's navigation lifecycle and moves the user from one task to the next.
 * OnNavigatedTo subscribes to text-to-speech, purchase and ad events, then either resumes after a
 * child page or loads a fresh task through GoToNextQuestion. OnNavigatedFrom stops timers and
 * speech, removes the same subscriptions and saves lesson or exam progress. GoToNextQuestion
 * resets per-task state and takes the next task either from the questions logic or from a shuffled
 * pool of long-task variants built by LongQuestionTaskGet. The ad-closed and answer-result
 * handlers call back into GoToNextQuestion, and most methods publish their exceptions instead of
 * rethrowing.
 */
using System;
using System.Collections.Generic;
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using AIPortableTextToSpeech1;
using AIPortableTimer1;
using PGAdManagerCommonLogic1;
using PGContentDataDecl1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGPurchasePageDecl1;
using PGSettingsLogic1;
using PGUserDataDecl1;
using TextToSpeech = AIPortableTextToSpeech1.CTextToSpeech;

namespace PGQuestionPage1
{
    public partial class UCQuestionPage : APageContent, IChildObjectsDisposeMethod, IExceptionParametersProvider
    {
        #region Event subscription

        /// <summary>
        /// Handles the answer result's request to move on. Speech still playing is stopped first so
        /// the old answer is not read over the new task. The questions logic gets the ad counters
        /// and last-ad date by reference, so it may change them, and the page advances only when
        /// the check returns true.
        /// </summary>
        private void AnswerResult_OnGotoNextQuestionClick()
        {
            try
            {
                if (TextToSpeech.IsReady && TextToSpeech.IsSpeaking)
                {
                    TextToSpeech.Stop();
                }
                if (mclsQuestionsLogic.CheckBeforeGoToNextQuestion(mclsAnswerData, mblnCheckRewardVideoNMinus1Case, ref mlngFullScreenAdShowCount, ref mlngFromLastAdTasksCount, ref mdtmLastAdShowDate))
                {
                    GoToNextQuestion(true);
                }
            }
            catch (Exception exception)
            {
                this.PublishException((String)null, exception);
            }
        }

        /// <summary>
        /// Runs after navigation completes. If iUserData is a purchase page result marked Purchase,
        /// the purchase is executed with its product and promo code. Otherwise a pending
        /// interstitial ad, if one is flagged, is shown in its exam or lesson variant.
        /// </summary>
        public override void AfterNavigatedTo(Object iUserData)
        {
            try
            {
                SPurchasePageResult lclsPurchasePageResult = iUserData as SPurchasePageResult;

                if (lclsPurchasePageResult != null && lclsPurchasePageResult.Purchase)
                {
                    CPurchaseLogic.Current.PurchaseExecute(lclsPurchasePageResult.PurchaseOption.ProductID, lclsPurchasePageResult.PromoCodeID);
                }
                else if (mblnNeedAdShow)
                {
                    // The flag is cleared before the show call, so the ad is requested once per
                    // pending flag even if showing it throws.
                    mblnNeedAdShow = false;
                    if (mclsSettings.IsExam)
                    {
                        CPageCommonLogic.ContentLessonsExamInsterstitialAdShow(mclsSettings.ContentShortID);
                    }
                    else
                    {
                        CPageCommonLogic.ContentLessonsLessonInsterstitialAdShow(mclsSettings.ContentData, mclsSettings.ContentShortID);
                    }
                }
            }
            catch (Exception exception)
            {
                this.PublishException((String)null, exception, this.SpecificErrorMessageGet(
                    new Object[, ]
                    {
                        { "iUserData", iUserData}
                    }));
            }
        }

        /// <summary>
        /// Resets per-task state, fetches the next task, orders its elements, derives up to three
        /// clause parts from its tags and then refreshes, optionally resizes and shows the answer
        /// controls. The order matters: the task and clause parts must be in place before
        /// ControlsDataRefresh runs.
        /// </summary>
        private void GoToNextQuestion(Boolean iWithResize)
        {
            try
            {
                mblnAnswerCheckResultShow = false;
                // The purchase-change flag is consumed here, so the functionality check is redone
                // at most once per task change after purchases change.
                if (mblnPurchaseInfoChange)
                {
                    mblnPurchaseInfoChange = false;
                    InternalFunctionalityTypeCheckResultGet(mclsSettings.IsExam, mclsSettings.ContentData, mclsSettings.ContentShortID);
                }
                mclsAnswerButtons.DataRefresh(null, false);
                muidLastSelectedIncorrectWordFormID = null;
                mblnCurrentTaskHasError = false;
                menmCurrentTaskGradeType = GradeTypesEnum.N1;
                // A null long-task list selects the normal questions logic. Any non-null list,
                // even an empty one, selects the long-task pool, which rebuilds itself when empty.
                if (mlstLongTasks == null)
                {
                    mclsQuestionsLogic.NewTaskGet(out mclsTaskData, out mclsAnswerData);
                }
                else
                {
                    LongQuestionTaskGet(out mclsTaskData, out mclsAnswerData);
                }
                // Sorts the task's own element list in place, so everything after this sees the
                // elements in ascending Position order.
                mclsTaskData.TaskElements.Sort(delegate (STaskElement iA, STaskElement iB) { return iA.Position.CompareTo(iB.Position); });
                mlstTaskParts = new List<STaskPartInfo>();
                // Each of the three tag pairs yields a part only if at least one of its two tags
                // exists, and missing parts are skipped. With tags only for clauses 1 and 3,
                // mlstTaskParts holds two entries and the second comes from clause 3.
                STaskPartInfo lclsTaskPart = TaskPartParse(mclsTaskData.Tags, TagTypesEnum.TaskClauseType, TagTypesEnum.TaskClauseTense);

                if (lclsTaskPart != null)
                {
                    mlstTaskParts.Add(lclsTaskPart);
                }
                lclsTaskPart = TaskPartParse(mclsTaskData.Tags, TagTypesEnum.TaskClauseType2, TagTypesEnum.TaskClauseTense2);
                if (lclsTaskPart != null)
                {
                    mlstTaskParts.Add(lclsTaskPart);
                }
                lclsTaskPart = TaskPartParse(mclsTaskData.Tags, TagTypesEnum.TaskClauseType3, TagTypesEnum.TaskClauseTense3);
                if (lclsTaskPart != null)
                {
                    mlstTaskParts.Add(lclsTaskPart);
                }
                ControlsDataRefresh(true, false);
                // mclsSize is cleared at the end of OnNavigatedTo, so the resize runs only while a
                // pending size is still stored.
                if (iWithResize && mclsSize != null)
                {
                    InternalResize((SSize)mclsSize, true);
                }
                AnswerButtonsShow(false);
            }
            catch (Exception exception)
            {
                this.PublishException((String)null, exception, this.SpecificErrorMessageGet(
                    new Object[, ]
                    {
                        { "iWithResize", iWithResize}
                    }));
            }
        }

        /// <summary>
        /// Builds one clause description from a type tag and a tense tag and returns null when
        /// neither tag exists. The tense value is split on spaces into element ID, tense and
        /// construction type, so a value of three tokens such as a GUID followed by two enum names
        /// fills all three fields. If parsing throws, the exception is published and the part
        /// already created is returned with only the fields set so far.
        /// </summary>
        private STaskPartInfo TaskPartParse(Dictionary<TagTypesEnum, STag> iTags, TagTypesEnum iClauseType, TagTypesEnum iClauseTense)
        {
            STaskPartInfo lclsTaskPart = null;

            try
            {
                TaskTypesEnum? lenmType = null;
                String lstrTense = null;

                if (iTags.TryGetValue(iClauseType, out STag lclsTag))
                {
                    // A clause with only a tense tag keeps a null TaskType.
                    lenmType = CConverter.StringValueConvert<TaskTypesEnum>(lclsTag.Value);
                }
                if (iTags.TryGetValue(iClauseTense, out lclsTag))
                {
                    lstrTense = lclsTag.Value;
                }
                if (lenmType != null || lstrTense != null)
                {
                    lclsTaskPart = new STaskPartInfo();
                    lclsTaskPart.TaskType = lenmType;
                    if (lstrTense != null)
                    {
                        // Indexes 0 to 2 are read without a length check, so a value with fewer
                        // than three tokens throws into the catch below.
                        String[] lstrParams = lstrTense.Split(' ');

                        lclsTaskPart.TaskElementID = Guid.Parse(lstrParams[0]);
                        lclsTaskPart.Tense = CConverter.StringValueConvert<TensesEnum>(lstrParams[1]);
                        lclsTaskPart.GrammaticConstructionType = CConverter.StringValueConvert<GrammaticConstructionTypesEnum>(lstrParams[2]);
                    }
                }
            }
            catch (Exception exception)
            {
                this.PublishException((String)null, exception, this.SpecificErrorMessageGet(
                    new Object[, ]
                    {
                        { "iTags", iTags},
                        { "iClauseType", iClauseType},
                        { "iClauseTense", iClauseTense}
                    }));
            }
            return lclsTaskPart;
        }

        /// <summary>
        /// Serves one long-task answer variant per call from mlstLongTasks. When the pool is empty
        /// it is rebuilt from every task in the content, expanding each word-set element into one
        /// variant per word form, then shuffled. The chosen variant is stamped as a new answer and
        /// removed from the pool, so each variant is served once before the pool refills.
        /// </summary>
        private void LongQuestionTaskGet(out STask oTaskData, out SUserAnswerData oAnswerData)
        {
            oTaskData = null;
            oAnswerData = null;
            try
            {
                // Rebuild happens only when the pool is exhausted.
                if (mlstLongTasks.Count == 0)
                {
                    foreach (STask lclsTask in mclsSettings.ContentData.Tasks.Values)
                    {
                        // Each task starts from a single variant carrying only its TaskID, which
                        // is then multiplied by each element's word-form options.
                        List<SUserAnswerData> llstVariants = new List<SUserAnswerData>();
                        SUserAnswerData lclsAnswerData = new SUserAnswerData();

                        lclsAnswerData.TaskID = lclsTask.ID.Value;
                        llstVariants.Add(lclsAnswerData);
                        lclsTask.TaskElements.Sort(delegate (STaskElement iA, STaskElement iB) { return iA.Position.CompareTo(iB.Position); });
                        foreach (STaskElement lclsTaskElement in lclsTask.TaskElements)
                        {
                            List<Guid> llstWordFormIDs = new List<Guid>();

                            // An element with a fixed WordFormID contributes one option. Otherwise
                            // every word in its word set becomes an option.
                            if (lclsTaskElement.WordFormID == null)
                            {
                                foreach (SWordIns lclsWordIns in mclsSettings.ContentData.WordSets[lclsTaskElement.WordSetID].Items.Values)
                                {
                                    llstWordFormIDs.Add(lclsWordIns.WordFormID.Value);
                                }
                            }
                            else
                            {
                                llstWordFormIDs.Add(lclsTaskElement.WordFormID.Value);
                            }
                            List<SUserAnswerData> llstElementsAdd = new List<SUserAnswerData>();

                            // For each option, every existing variant is cloned except at the last
                            // option, where the original variant is extended in place. Cloning
                            // happens before the original changes, so the clones do not inherit
                            // earlier options. Example: 2 variants and 3 forms give 4 clones for
                            // forms 0 and 1 plus the 2 originals taking form 2, so 6 variants.
                            for (Int32 i = 0; i <= llstWordFormIDs.Count - 1; i++)
                            {
                                foreach (SUserAnswerData lclsAnswerDataVariant in llstVariants)
                                {
                                    SUserAnswerData lclsAnswerDataVariantF;

                                    // last elements takes from base variant to avoid data clonning
                                    if (i == llstWordFormIDs.Count - 1)
                                    {
                                        lclsAnswerDataVariantF = lclsAnswerDataVariant;
                                    }
                                    else
                                    {
                                        lclsAnswerDataVariantF = CSerializer.ObjectClone<SUserAnswerData>(lclsAnswerDataVariant);
                                        llstElementsAdd.Add(lclsAnswerDataVariantF);
                                    }
                                    SUserAnswerElementData lclsAnswerElementData = new SUserAnswerElementData();

                                    lclsAnswerElementData.WordFormID = llstWordFormIDs[i];
                                    // Position equals the current element count, so answer
                                    // elements are numbered 0, 1, 2 in element order.
                                    lclsAnswerElementData.Position = lclsAnswerDataVariantF.AnswerElements.Count;
                                    lclsAnswerDataVariantF.AnswerElements.Add(lclsAnswerElementData);
                                    // Only word-set elements record their choice in TaskElements,
                                    // keyed by element ID, because fixed elements have nothing to
                                    // choose.
                                    if (lclsTaskElement.WordSetID != null)
                                    {
                                        SUserAnswerTaskElementData lclsAnswerTaskElementData = new SUserAnswerTaskElementData();

                                        lclsAnswerTaskElementData.TaskElementID = lclsTaskElement.ID.Value;
                                        lclsAnswerTaskElementData.WordFormID = (Guid)llstWordFormIDs[i];
                                        lclsAnswerDataVariantF.TaskElements.Add(new SGuid(lclsAnswerTaskElementData.TaskElementID), lclsAnswerTaskElementData);
                                    }
                                }
                            }
                            // New clones are appended only after the loops finish, since adding to
                            // llstVariants while it is being enumerated would throw.
                            llstVariants.AddRange(llstElementsAdd);
                        }
                        mlstLongTasks.AddRange(llstVariants);
                    }
                    // Shuffles all tasks' variants together with the random-key comparer below.
                    mlstLongTasks.Sort((iA, iB) => ModelRandomize(iA, iB));
                }
                // Takes the last entry so RemoveAt at the end shifts no elements. The variant gets
                // a fresh ID, device, start time and empty AnswerElements for the user's answer.
                oAnswerData = mlstLongTasks[mlstLongTasks.Count - 1];
                oAnswerData.ID = Guid.NewGuid();
                oAnswerData.DeviceID = mclsSettings.ApplicationData.DeviceID;
                oAnswerData.SaveToStorage = false;
                oAnswerData.BeginDate = DateTime.UtcNow;
                oAnswerData.AnswerElements.Clear();
                // In exam mode the ExamLectionID tag must exist on the task, otherwise the lookup
                // throws and the exception is published.
                oTaskData = mclsSettings.ContentData.Tasks[new SGuid(oAnswerData.TaskID)];
                if (mclsSettings.IsExam)
                {
                    oAnswerData.ExamTaskLessonID = CConverter.StringValueConvert<Guid>(oTaskData.Tags[TagTypesEnum.ExamLectionID].Value);
                }
                mlstLongTasks.RemoveAt(mlstLongTasks.Count - 1);
            }
            catch (Exception exception)
            {
                this.PublishException((String)null, exception);
            }
        }

        /// <summary>
        /// Sort comparer that shuffles the long-task pool. Each answer draws one random key from the
        /// page's generator the first time it is compared, so the order is random but consistent,
        /// as List.Sort requires.
        /// </summary>
        private Int32 ModelRandomize(SUserAnswerData iA, SUserAnswerData iB)
        {
            Int32 lintA = (Int32)mclsLongTaskRandomKeys.GetValue(iA, iKey => mclsRandomGenerator.Next());
            Int32 lintB = (Int32)mclsLongTaskRandomKeys.GetValue(iB, iKey => mclsRandomGenerator.Next());

            // Equal random keys compare as 0, and List.Sort leaves their relative order
            // unspecified.
            return lintA.CompareTo(lintB);
        }

        /// <summary>
        /// Measures an answer's display length as the longer of its question text and its answer
        /// text. A 40-character question with a 55-character answer gives 55, and any failure
        /// returns 0.
        /// </summary>
        private Int32 TaskLengthGet(SUserAnswerData iAnswer)
        {
            Int32 llngLength = 0;

            try
            {
                STask lclsTask = mclsSettings.ContentData.Tasks[new SGuid(iAnswer.TaskID)];
                String lstrQuestion = CPolyglotCommonLogic.QuestionTextGet(mclsSettings.IsExam, mclsSettings.ContentData.MainData.ID, mdicTranslationLogics, lclsTask, iAnswer, mclsSettings.ApplicationData, mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID]);
                SAnswerSkinData lclsUserAnswerData = CPolyglotCommonLogic.UserAnswerDataGet(mclsSettings.ApplicationData, mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID], mclsSettings.IsExam,
                    mclsSettings.ContentData.HasLongTasks, mblnAnswerCheckResultShow, lclsTask, iAnswer);

                llngLength = Math.Max(lstrQuestion.Length, lclsUserAnswerData.AnswerText.Length);
            }
            catch (Exception exception)
            {
                this.PublishException((String)null, exception, this.SpecificErrorMessageGet(
                    new Object[, ]
                    {
                        { "iAnswer", iAnswer}
                    }));
            }
            return llngLength;
        }

        /// <summary>
        /// Undoes OnNavigatedTo. It stops the auto-advance and message-box timers and speech,
        /// detaches speech from this page, removes the six event handlers so the shared sources
        /// stop calling this page, and saves lesson or exam progress.
        /// </summary>
        public override void OnNavigatedFrom(Object iUserData)
        {
            try
            {
                DebugEventAdd("Before OnNavigatedFrom");
                if (mclsAutoGoToNextTaskTimer != null)
                {
                    mclsAutoGoToNextTaskTimer.Stop();
                }
                if (mclsEvveVoMessageBoxTimer != null)
                {
                    mclsEvveVoMessageBoxTimer.Stop();
                }
                if (TextToSpeech.IsReady)
                {
                    TextToSpeech.Stop();
                }
                TextToSpeech.ParentContainerSet(null);
                TextToSpeech.OnSpeechEnded -= TextToSpeech_OnSpeechEnded;
                TextToSpeech.OnTimeoutElapsed -= TextToSpeech_OnTimeoutElapsed;
                TextToSpeech.OnSpeechFailed -= TextToSpeech_OnSpeechFailed;
                CPurchaseLogic.Current.OnPurchasesChange -= PurchaseLogic_OnPurchasesChange;
                CAdManagerCommonLogic.OnAdClosedEvent -= AdManager_OnAdClosedEvent; ;
                CAdManagerCommonLogic.OnAdVideoRewardedEvent -= AdManager_OnAdVideoRewardedEvent;
                if (mclsSettings.IsExam)
                {
                    CSettingsLogic.Current.ContentLessonsExamsDataSave(mclsSettings.ApplicationData, mclsSettings.ContentShortID);
                }
                else
                {
                    CSettingsLogic.Current.ContentLessonsLessonDataSave(mclsSettings.ApplicationData, mclsSettings.ContentShortID, mclsSettings.ContentData.MainData.ID.Value);
                }
                // When leaving for a child page, controls are kept as they are so OnNavigatedTo
                // can resume the current task. Otherwise answer buttons, task type and answer
                // result are hidden or cleared.
                if (!mblnChildPageShow)
                {
                    mclsAnswerButtons.Visible = false;
                    mclsTaskType.TaskElementSet(null);
                    mclsAnswerResult.Visible = false;
                    mclsAnswerResult.Enabled = false;
                }
                DebugEventAdd("After OnNavigatedFrom");
            }
            catch (Exception exception)
            {
                this.PublishException((String)null, exception, this.SpecificErrorMessageGet(
                    new Object[, ]
                    {
                        { "iUserData", iUserData}
                    }));
            }
        }

        /// <summary>
        /// Closes any open message box after an ad. For the reward-video unit it sets the N-1 flag
        /// that the next-question check receives, and offers a lesson whose price can be covered by
        /// the rewarded currency. The page then advances if the current answer is finished, meaning
        /// it has an EndDate, or otherwise just refreshes its controls.
        /// </summary>
        private void AdManager_OnAdClosedEvent(String iAdUnitID)
        {
            try
            {
                CApplicationService.Current.MessageBoxClose();
                if (iAdUnitID == GarviViaCommonLogic1.CPolyglotConst.REWARD_VIDEO_ADUNITID)
                {
                    mblnCheckRewardVideoNMinus1Case = true; // for case N-1
                    Int64 llngVideoCurrency = CPolyglotCommonLogic.TotalRewardVideoCurrencyGet(mclsSettings.ApplicationData);
                    SLessonMainPageData lclsLessonCurrent = CPolyglotCommonLogic.StrongAvailableLessonCheck(mclsSettings.ApplicationData, mclsSettings.ContentShortID, llngVideoCurrency);

                    if (lclsLessonCurrent != null)
                    {
                        CMessageBoxProvider.RewardVideoNMessageShow(null, (Int64)lclsLessonCurrent.InternalCurrencyPrice);
                    }
                }
                if (mclsAnswerData.EndDate != null)
                {
                    GoToNextQuestion(true);
                }
                else
                {
                    ControlsDataRefresh(false, false);
                }
            }
            catch (Exception exception)
            {
                this.PublishException((String)null, exception, this.SpecificErrorMessageGet(
                    new Object[, ]
                    {
                        { "iAdUnitID", iAdUnitID}
                    }));
            }
        }
        #endregion
        #region Event overridding declaration

        /// <summary>
        /// Subscribes handlers, then chooses how to continue. A fresh navigation loads a new task.
        /// A return from a child page clears the child flag and, if the answer is finished and
        /// auto-advance is on, speaks the answer first when a say-answer mode applies and a voice
        /// is ready, otherwise advancing directly. An unfinished answer, or auto-advance off, only
        /// refreshes the controls.
        /// </summary>
        public override void OnNavigatedTo(Object iUserData)
        {
            try
            {
                DebugEventAdd("Before OnNavigatedTo");
                // to fast load page we subscribe this event proccessing after event fire
                TextToSpeech.OnSpeechEnded += TextToSpeech_OnSpeechEnded;
                TextToSpeech.OnTimeoutElapsed += TextToSpeech_OnTimeoutElapsed;
                TextToSpeech.OnSpeechFailed += TextToSpeech_OnSpeechFailed;
                TextToSpeech.ParentContainerSet(this);
                CPurchaseLogic.Current.OnPurchasesChange += PurchaseLogic_OnPurchasesChange;
                CAdManagerCommonLogic.OnAdClosedEvent += AdManager_OnAdClosedEvent;
                CAdManagerCommonLogic.OnAdVideoRewardedEvent += AdManager_OnAdVideoRewardedEvent;
                if (mblnChildPageShow)
                {
                    mblnChildPageShow = false;

                    // AutoGoToNextTask is compared with true, so a null value counts as off.
                    if (mclsAnswerData.EndDate != null && mclsSettings.ApplicationData.CurrentUser.AutoGoToNextTask == true)
                    {
                        if (mclsSettings.ApplicationData.CurrentUser.SayAnswerMode == SayAnswerModesEnum.OnlyAutotasksSayAnswer
                            || mclsSettings.ApplicationData.CurrentUser.SayAnswerMode == SayAnswerModesEnum.AllTasksSayAnswer)
                        {
                            if (TextToSpeech.IsReady && TextToSpeech.IsVoiceAvailable) // speaking off or still not prepared
                            {
                                // Speech is given a timeout, so advancing does not depend on
                                // speech ever finishing.
                                TextToSpeechFinishProcess(CPolyglotConst.TASKS_SAYANSWER_TIMEOUT);
                            }
                            else
                            {
                                GoToNextQuestion(true);
                            }
                        }
                        else
                        {
                            GoToNextQuestion(true);
                        }
                    }
                    else
                    {
                        ControlsDataRefresh(false, false);
                    }
                }
                else
                {
                    GoToNextQuestion(true);
                }
                // Clearing the size after the first layout means later GoToNextQuestion calls skip
                // the resize until a new size is stored.
                mclsSize = null; // after page fully navigated with controls resized, set size to need
                DebugEventAdd("After OnNavigatedTo");
            }
            catch (Exception exception)
            {
                this.PublishException((String)null, exception, this.SpecificErrorMessageGet(
                    new Object[, ]
                    {
                        { "iUserData", iUserData}
                    }));
            }
        }

        /// <summary>
        /// A rewarded video resets the error, question and since-last-ad counters to zero for any
        /// ad unit ID.
        /// </summary>
        private void AdManager_OnAdVideoRewardedEvent(String iAdUnitID)
        {
            try
            {
                mlngErrorsCount = 0;
                mlngQuestionsCount = 0;
                mlngFromLastAdTasksCount = 0;
            }
            catch (Exception exception)
            {
                this.PublishException((String)null, exception, this.SpecificErrorMessageGet(
                    new Object[, ]
                    {
                        { "iAdUnitID", iAdUnitID}
                    }));
            }
        }

        private void TextToSpeech_OnSpeechFailed(IPlatformSpecificTextToSpeech iSender, String iText, TimeSpan iTimeSpent, String iMessage)
        {
            try
            {
                // Switching the user to NoSayAnswer makes later auto-advance paths in
                // OnNavigatedTo skip speech.
                mclsSettings.ApplicationData.CurrentUser.SayAnswerMode = SayAnswerModesEnum.NoSayAnswer;
                if (!mblnTextToSpeechUnavailableMessabeShow)
                {
                    CMessageBoxProvider.TextToSpeechNotWorkMessageShow(new STextToSpeechFinish());
                }
            }
            catch (Exception exception)
            {
                this.PublishException((String)null, exception, this.SpecificErrorMessageGet(
                    new Object[, ]
                    {
                        { "iSender", iSender},
                        { "iText", iText},
                        { "iTimeSpent", iTimeSpent},
                        { "iMessage", iMessage}
                    }));
            }
        }
    }
    #endregion 
}
