/*
 * Handles a click on an answer button on the question page, and the message boxes and purchase
 * events that follow from it. Each click appends a user answer element to mclsAnswerData and,
 * outside exam mode, checks it at once against the expected task element. The outcome updates the
 * error flags, the grade, the wrong-answer streak and the reward-video counters, and attempts are
 * recorded through mclsQuestionsLogic.UserAnswerAdd. A finished, error-free answer then leads to
 * speech, a delayed EvveVo message box or an auto-advance timer. When a message box closes, the
 * type of its user-data object decides whether to go to the next question, open another page or go
 * back.
 */
using AIPortableApplicationService1;
using GalroRio;
using static GalroRio.CExceptionService;
using AIPortableService2;
using GarviViaCommonLogic1;
using PGMainPageDecl1;
using System;
using PGSynopsisPage1;
using GarviViaCommonLogicDecl1;
using System.Collections.Generic;
using PGHelpPage1;
using System.Linq;
using PGSettingsPage1;
using PGContentDataDecl1;
using PGUserDataDecl1;
using AIPortableTextToSpeech1;
using PGPurchasePageDecl1;
using AIPortableTimer1;
using PGSettingsLogic1;
using AIThreadingManager1;
using PGLocalizationConstManager1;
using System.Diagnostics;

namespace PGQuestionPage1
{
    /// <summary>
    /// Представляет собой контент страницы вопросов.
    /// </summary>
    public partial class UCQuestionPage : APageContent, IChildObjectsDisposeMethod, IExceptionParametersProvider
    {

        #region Event handlers

        /// <summary>
        /// Обрабатывает событие нажатия на кнопку.
        /// </summary>
        /// <param name="iButton">Нажатая кнопка.</param>
        private void AnswerButtons_OnButtonClick(SAnswerButtonData iButton)
        {
            this.Process(MethodErrorHandleTypesEnum.Event, () =>
            {
                // Logs the caption and the enabled state of the button panel; the matching entry
                // after the work lets the two log lines bracket one click.
                this.DebugEventAdd("Before AnswerButtons_OnButtonClick " + iButton.Caption + " " + this.mclsAnswerButtons.Enabled);
                // Gets the element the answer still expects; null means nothing is left to fill,
                // so the click changes nothing apart from the two log entries.
                STaskElement clsTaskElement = this.NextTaskElementGet(this.mclsTaskData, this.mclsAnswerData);
                if (clsTaskElement != null)
                {
                    SUserAnswerElementData clsUserAnswerElement = new SUserAnswerElementData();
                    // The word form comes from the map of buttons to word forms, whose keys are
                    // the buttons shown for the current task.
                    clsUserAnswerElement.WordFormID = this.mdicAnswerElements[iButton];
                    // Position is the zero-based index the element gets when it is appended: with
                    // two elements already present, the new one gets 2.
                    clsUserAnswerElement.Position = this.mclsAnswerData.AnswerElements.Count;
                    this.mclsAnswerData.AnswerElements.Add(clsUserAnswerElement);
                    // Asked again after the append; null now means this click filled the last slot
                    // of the answer.
                    STaskElement clsNextTaskElement = this.NextTaskElementGet(this.mclsTaskData, this.mclsAnswerData);
                    // Set only when the answer reaches a final state, which lets the reward-video
                    // and completion logic below run; blnAnswerButtonsShow is cleared only when a
                    // wrong element must be redone.
                    bool blnAnswerAvalableToReceivement = false;
                    bool blnAnswerButtonsShow = true;
                    // In exam mode no element is checked on its own; only the click that completes
                    // the answer calls AnswerCheck, once.
                    if (this.mclsUserExam != null)
                    {
                        if (clsNextTaskElement == null)
                        {
                            this.AnswerCheck();
                            blnAnswerAvalableToReceivement = true;
                        }
                    }
                    else if (this.mclsTaskData.AnswerCheckType == QuestionAnswerCheckTypesEnum.OnlyComplete)
                    {
                        // The expected word form comes from the task element itself or, failing
                        // that, from the answer's own task element data.
                        Guid uidCorrenctWordFormID = this.TaskElementWordFormIDGet(clsTaskElement);
                        if (clsUserAnswerElement.WordFormID == uidCorrenctWordFormID)
                        {
                            // A correct element breaks the wrong-answer streak, so three wrong
                            // clicks count only when they come in a row.
                            this.mlngInARowWrongAnswersCount = 0;
                            if (clsNextTaskElement == null)
                            {
                                // If this task already had an error, the faulty attempt was
                                // recorded when it happened, so only the end date is set here; a
                                // clean run is recorded now with UserAnswerAdd.
                                if (this.mblnCurrentTaskHasError)
                                {
                                    this.mclsAnswerData.EndDate = DateTime.UtcNow;
                                }
                                else
                                {
                                    this.mclsQuestionsLogic.UserAnswerAdd(this.mclsAnswerData);
                                }
                                this.mblnAnswerCheckResultShow = true;
                                blnAnswerAvalableToReceivement = true;
                            }
                            // Forgetting the last wrong choice means a later wrong click, even on
                            // the same form, is treated as a new mistake.
                            this.muidLastSelectedIncorrectWordFormID = null;
                        }
                        else
                        {
                            // With RepeatTaskAfterError the user stays on the same task after a
                            // mistake; otherwise one wrong element ends the task below.
                            if (this.mclsSettings.RepeatTaskAfterError)
                            {
                                // Clicking the same wrong form twice in a row just drops the
                                // element again; nothing is recorded and the grade is left as it
                                // was.
                                if (this.muidLastSelectedIncorrectWordFormID != null && this.muidLastSelectedIncorrectWordFormID == clsUserAnswerElement.WordFormID)
                                {
                                    this.mclsAnswerData.AnswerElements.Remove(clsUserAnswerElement);
                                    blnAnswerAvalableToReceivement = false;
                                }
                                else
                                {
                                    this.muidLastSelectedIncorrectWordFormID = clsUserAnswerElement.WordFormID;
                                    // After the first recorded error, later wrong elements are
                                    // only dropped, so each task records at most one faulty
                                    // attempt in this mode.
                                    if (this.mblnCurrentTaskHasError)
                                    {
                                        this.mclsAnswerData.AnswerElements.Remove(clsUserAnswerElement);
                                    }
                                    else
                                    {
                                        // The current answer, wrong element included, is cloned
                                        // before any error flag is set, so the recorded copy
                                        // carries the flag and the clone does not.
                                        SUserAnswerData clsOldUserAnswerData = CSerializer.ObjectClone<SUserAnswerData>(this.mclsAnswerData, null);
                                        clsOldUserAnswerData.ID = Guid.NewGuid();
                                        clsOldUserAnswerData.BeginDate = DateTime.UtcNow;
                                        // Glag and Nabor buttons mark a GrammaticError; every
                                        // other button type marks a WordError.
                                        if (iButton.ButtonType == AnswerButtonTypesEnum.Glag || iButton.ButtonType == AnswerButtonTypesEnum.Nabor)
                                        {
                                            this.mclsAnswerData.GrammaticError = true;
                                        }
                                        else
                                        {
                                            this.mclsAnswerData.WordError = true;
                                        }
                                        this.mclsQuestionsLogic.UserAnswerAdd(this.mclsAnswerData);
                                        // The clone's last element is the wrong one just appended;
                                        // removing it leaves the correct prefix, and the clone,
                                        // with a new ID and begin date, becomes the answer the
                                        // user goes on with.
                                        clsOldUserAnswerData.AnswerElements.RemoveAt(clsOldUserAnswerData.AnswerElements.Count - 1);
                                        this.mclsAnswerData = clsOldUserAnswerData;
                                    }
                                }
                                // The grade only drops from N1 to N2 here; a grade already at N2
                                // or N3 is left alone.
                                this.mblnCurrentTaskHasError = true;
                                if (this.menmCurrentTaskGradeType == GradeTypesEnum.N1)
                                {
                                    this.menmCurrentTaskGradeType = GradeTypesEnum.N2;
                                }
                                // The answer buttons stay hidden after the refresh below, while
                                // the answer check result flag stays unset.
                                blnAnswerButtonsShow = false;
                            }
                            else
                            {
                                // Without repeat mode the wrong element ends the task: the error
                                // is flagged, the answer is recorded and the check result is
                                // shown.
                                if (iButton.ButtonType == AnswerButtonTypesEnum.Glag || iButton.ButtonType == AnswerButtonTypesEnum.Nabor)
                                {
                                    this.mclsAnswerData.GrammaticError = true;
                                }
                                else
                                {
                                    this.mclsAnswerData.WordError = true;
                                }
                                this.mclsQuestionsLogic.UserAnswerAdd(this.mclsAnswerData);
                                this.mblnAnswerCheckResultShow = true;
                                blnAnswerAvalableToReceivement = true;
                            }
                            // The streak also grows when the same wrong form is clicked twice and
                            // its element is dropped.
                            this.mlngInARowWrongAnswersCount += 1;
                            if (this.mlngInARowWrongAnswersCount >= 3)
                            {
                                // From the third wrong click in a row on, the first button marked
                                // IsRequired is highlighted and the background masked; if no
                                // button is marked, ButtonHighlight receives null.
                                SAnswerButtonData clsRightButton = null;
                                foreach (SAnswerButtonData clsItem in this.mdicAnswerElements.Keys)
                                {
                                    if (clsItem.IsRequired)
                                    {
                                        clsRightButton = clsItem;
                                        break;
                                    }
                                }
                                this.mclsAnswerButtons.ButtonHighlight(clsRightButton);
                                this.mclsBackground.Highlight(BackgroundHighlightStatesEnum.Masked);
                                // A task that needed the highlight gets grade N3, whatever its
                                // grade was before.
                                this.menmCurrentTaskGradeType = GradeTypesEnum.N3;
                            }
                        }
                    }
                    else
                    {
                        // Only exam mode and the OnlyComplete check type are handled; any other
                        // check type raises a system exception.
                        CExceptionService.SystemExceptionThrow("Значение типа проверки ответа не поддерживается", "Значение типа", this.mclsTaskData.AnswerCheckType);
                    }
                    if (blnAnswerAvalableToReceivement)
                    {
                        // An answer with any mistake outside exam mode feeds the error counter; an
                        // exam answer or an N1 answer feeds the question counter.
                        if (!this.mclsSettings.IsExam && this.menmCurrentTaskGradeType != GradeTypesEnum.N1)
                        {
                            this.mlngErrorsCount += 1;
                            // Random.Next has an exclusive upper bound, hence the +1: with Min 3
                            // and Max 5 the threshold is 3, 4 or 5, drawn anew on each call.
                            if (this.mclsSettings.ApplicationData.CurrentUser.IsRewardedVideoAllowed || this.mlngErrorsCount >= this.mclsRandomGenerator.Next(this.mclsSettings.ApplicationData.ApplicationVersionData.RewardVideoRules.MinErrorsForRewardedVideo, this.mclsSettings.ApplicationData.ApplicationVersionData.RewardVideoRules.MaxErrorsForRewardedVideo + 1))
                            {
                                this.mclsSettings.ApplicationData.CurrentUser.IsRewardedVideoAllowed = true;
                            }
                        }
                        else
                        {
                            this.mlngQuestionsCount += 1;
                            // Here the threshold is only tested while the reward video is not yet
                            // allowed; both branches only ever set the permission, never clear it.
                            if (!this.mclsSettings.ApplicationData.CurrentUser.IsRewardedVideoAllowed && this.mlngQuestionsCount >= this.mclsRandomGenerator.Next(this.mclsSettings.ApplicationData.ApplicationVersionData.RewardVideoRules.MinQuestionsForRewardedVideo, this.mclsSettings.ApplicationData.ApplicationVersionData.RewardVideoRules.MaxQuestionsForRewardedVideo + 1))
                            {
                                this.mclsSettings.ApplicationData.CurrentUser.IsRewardedVideoAllowed = true;
                            }
                        }
                        // Runs only for an answer that has ended without an error flag; after a
                        // repeat-mode error the answer in use is the flag-free clone, so finishing
                        // it still gets here.
                        if (this.mclsAnswerData.EndDate != null && !this.mclsAnswerData.GrammaticError && !this.mclsAnswerData.WordError)
                        {
                            // WayToRight maps to 1 and WayToLeft to 2; any other mode leaves null,
                            // which skips speaking the answer.
                            long? lngSayAnswerModeType = null;
                            if (this.mclsSettings.ApplicationData.CurrentUser.SayAnswerMode == SayAnswerModesEnum.WayToRight)
                            {
                                lngSayAnswerModeType = 1;
                            }
                            else if (this.mclsSettings.ApplicationData.CurrentUser.SayAnswerMode == SayAnswerModesEnum.WayToLeft)
                            {
                                lngSayAnswerModeType = 2;
                            }
                            if (!this.mclsSettings.IsExam)
                            {
                                // Outside exam mode, decides whether an EvveVo message is due,
                                // using the lesson data stored under the current content short ID
                                // and content ID.
                                this.menmEvveVoMessageBoxType = UCQuestionPage.EvveVoMessageBoxShowCheck(this.mclsSettings.ApplicationData, this.mclsSettings.ApplicationData.CurrentUser.ContentLessons[this.mclsSettings.ContentShortID].Lessons[this.mclsSettings.ContentData.MainData.ID], this.mclsUserLessonRound, this.mclsAnswerData);
                            }
                            // Speaking the answer takes priority; a pending message box comes
                            // next, and auto-advance comes last, so at most one of the three
                            // starts per click.
                            if (lngSayAnswerModeType != null && CTextToSpeech.IsReady && CTextToSpeech.IsVoiceAvailable && !CTextToSpeech.IsSpeaking)
                            {
                                this.AnswerSay((long)lngSayAnswerModeType);
                            }
                            else if (this.menmEvveVoMessageBoxType != null)
                            {
                                // The message box is not opened here; the timer starts it after
                                // one second.
                                this.mclsEvveVoMessageBoxTimer.IntervalSet(TimeSpan.FromMilliseconds(1000));
                                this.mclsEvveVoMessageBoxTimer.Start();
                            }
                            else if (this.mclsSettings.ApplicationData.CurrentUser.AutoGoToNextTask)
                            {
                                // The ad counters and last ad date go in by reference so this
                                // check can update them; the next task starts after one second
                                // only if it returns true.
                                if (this.mclsQuestionsLogic.CheckBeforeGoToNextQuestion(this.mclsAnswerData, this.mblnCheckRewardVideoNMinus1Case, ref this.mlngFullScreenAdShowCount, ref this.mlngFromLastAdTasksCount, ref this.mdtmLastAdShowDate))
                                {
                                    this.mclsAutoGoToNextTaskTimer.IntervalSet(TimeSpan.FromMilliseconds(1000));
                                    this.mclsAutoGoToNextTaskTimer.Start();
                                }
                            }
                        }
                    }
                    // Refreshes and resizes on every handled click, so the layout matches
                    // whichever state the branches above left behind.
                    this.ControlsDataRefresh(blnAnswerButtonsShow, true);
                    this.InternalResize(this.mclsSize.Value, true);
                    // While the answer check result is shown, the answer buttons are left as they
                    // are.
                    if (!this.mblnAnswerCheckResultShow)
                    {
                        this.AnswerButtonsShow(blnAnswerButtonsShow);
                    }
                }
                this.DebugEventAdd("After AnswerButtons_OnButtonClick " + iButton.Caption + " " + this.mclsAnswerButtons.Enabled);
            });
        }

        #endregion

        #region Private static methods

        /// <summary>
        /// Определяет, нужно ли показать сообщение о правильности одного/двух/трех правильных ответов.
        /// </summary>
        /// <param name="iApplicationData">Содержит данные приложения в памяти.</param>
        /// <param name="iUserLesson">Данные о попытках пользователя по пройденным урокам.</param>
        /// <param name="iUserLessonRound">Данные о попытке пользователя по изучению урока.</param>
        /// <param name="iLastUserAnswer">Последний ответ пользователя.</param>
        private static SystemMessageTypesEnum? EvveVoMessageBoxShowCheck(SApplicationData iApplicationData, SUserLessonData iUserLesson, SUserLessonRoundData iUserLessonRound, SUserAnswerData iLastUserAnswer)
        {
            return Process <SystemMessageTypesEnum?>(MethodErrorHandleTypesEnum.Simple, () =>
            {
                // Returns null unless the last answer has no error and the EvveVo count is exactly
                // 1, 2 or 3.
                SystemMessageTypesEnum? enmResult = null;
                if (!iLastUserAnswer.GrammaticError && !iLastUserAnswer.WordError)
                {
                    long lngEvveVosCount = CPolyglotCommonLogic.EvveVosCountGet(iUserLesson, iUserLessonRound);
                    if (lngEvveVosCount == 1)
                    {
                        // A message type is offered only if the user has no record of it: with a
                        // count of 2 and no TwoEvveVo record the result is TwoEvveVo, while a
                        // count of 4 gives null.
                        if (iApplicationData.CurrentUser.SystemMessageShows.FirstOrDefault(clsMessage => clsMessage.MessageType == SystemMessageTypesEnum.OneEvveVo) == null)
                        {
                            enmResult = SystemMessageTypesEnum.OneEvveVo;
                        }
                    }
                    else if (lngEvveVosCount == 2)
                    {
                        if (iApplicationData.CurrentUser.SystemMessageShows.FirstOrDefault(clsMessage => clsMessage.MessageType == SystemMessageTypesEnum.TwoEvveVo) == null)
                        {
                            enmResult = SystemMessageTypesEnum.TwoEvveVo;
                        }
                    }
                    else if (lngEvveVosCount == 3)
                    {
                        if (iApplicationData.CurrentUser.SystemMessageShows.FirstOrDefault(clsMessage => clsMessage.MessageType == SystemMessageTypesEnum.ThreeEvveVo) == null)
                        {
                            enmResult = SystemMessageTypesEnum.ThreeEvveVo;
                        }
                    }
                }
                return enmResult;
            });
        }

        /// <summary>
        /// Отображает сообщение о правильности заданного количества правильных ответов.
        /// </summary>
        /// <param name="iApplicationData">Содержит данные приложения в памяти.</param>
        /// <param name="iMessageType">Содержит тип сообщения, которое следует показать.</param>
        private static void EvveVoMessageBoxShow(SApplicationData iApplicationData, SystemMessageTypesEnum iMessageType)
        {
            Process(MethodErrorHandleTypesEnum.Simple, () =>
            {
                // Each of the three message types shows its box and then adds a show record dated
                // in UTC, which stops EvveVoMessageBoxShowCheck from offering that type again; any
                // other type does nothing.
                if (iMessageType == SystemMessageTypesEnum.OneEvveVo)
                {
                    // The SEvveVoMessageBox user data is what OnMessageBoxClosed later uses to
                    // tell this box apart.
                    CMessageBoxProvider.OneEvveVoMessageShow(new SEvveVoMessageBox());
                    SClientUserSystemMessageShow clsUserAnswerShow = new SClientUserSystemMessageShow();
                    clsUserAnswerShow.MessageType = SystemMessageTypesEnum.OneEvveVo;
                    clsUserAnswerShow.Date = DateTime.UtcNow;
                    iApplicationData.CurrentUser.SystemMessageShows.Add(clsUserAnswerShow);
                }
                else if (iMessageType == SystemMessageTypesEnum.TwoEvveVo)
                {
                    CMessageBoxProvider.TwoEvveVoMessageShow(new SEvveVoMessageBox());
                    SClientUserSystemMessageShow clsUserAnswerShow = new SClientUserSystemMessageShow();
                    clsUserAnswerShow.MessageType = SystemMessageTypesEnum.TwoEvveVo;
                    clsUserAnswerShow.Date = DateTime.UtcNow;
                    iApplicationData.CurrentUser.SystemMessageShows.Add(clsUserAnswerShow);
                }
                else if (iMessageType == SystemMessageTypesEnum.ThreeEvveVo)
                {
                    CMessageBoxProvider.ThreeEvveVoMessageShow(new SEvveVoMessageBox());
                    SClientUserSystemMessageShow clsUserAnswerShow = new SClientUserSystemMessageShow();
                    clsUserAnswerShow.MessageType = SystemMessageTypesEnum.ThreeEvveVo;
                    clsUserAnswerShow.Date = DateTime.UtcNow;
                    iApplicationData.CurrentUser.SystemMessageShows.Add(clsUserAnswerShow);
                }
            });
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Определяет идентификатор соответствия кусочка задания кусочку перевода.
        /// </summary>
        /// <param name="iTaskElement">Кусочек задания.</param>
        private Guid TaskElementWordFormIDGet(STaskElement iTaskElement)
        {
            return this.Process(MethodErrorHandleTypesEnum.Simple, () =>
            {
                Guid uidResult = default;
                // The element's own word form wins; otherwise it is looked up in the answer's task
                // elements by the element ID.
                if (iTaskElement.WordFormID != null)
                {
                    uidResult = iTaskElement.WordFormID.Value;
                }
                else
                {
                    uidResult = this.mclsAnswerData.TaskElements[iTaskElement.ID].WordFormID;
                }
                return uidResult;
            });
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Обрабатывает событие об изменении промо-акций пользователя.
        /// </summary>
        /// <param name="iSender">Неиспользуемый параметр.</param>
        /// <param name="iPurchaseState">Неиспользуемый параметр.</param>
        private void PurchaseLogic_OnPurchasesChange(CPurchaseLogic iSender, PurchaseStatesEnum? iPurchaseState)
        {
            this.Process(MethodErrorHandleTypesEnum.Event, () =>
            {
                // Only raises a flag; the sender and purchase state are ignored.
                this.mblnPurchaseInfoChange = true;
            });
        }

        #endregion

        #region Private static methods

        /// <summary>
        /// Осуществляет переход на страницу промо-акций.
        /// </summary>
        /// <param name="iApplicationData">Содержит данные приложения в памяти.</param>
        /// <param name="iStoreProductList">Предоставляет список акций приложения в магазине.</param>
        /// <param name="iContentShortID">Идентификатор сокращенного урока.</param>
        /// <param name="iContentManagerCallbacks">Предоставляет интерфейс обратного вызова для управляющего интерфейса отображения контента.</param>
        private static void PurchasePageShow(SApplicationData iApplicationData, SClientStoreProductsListData iStoreProductList, string iContentShortID, IContentManagerCallbacks iContentManagerCallbacks)
        {
            Process(MethodErrorHandleTypesEnum.Simple, () =>
            {
                // The settings are saved before the purchase page settings are built from the
                // application data.
                CSettingsLogic.Current.SettingsUpdate(iApplicationData);
                SPurchasePageSettings clsPurchasePageSettings = CPolyglotCommonLogic.PurchasePageSettingsGet(iApplicationData, iContentShortID, iStoreProductList);
                // The purchase page takes its skin manager from its settings.
                clsPurchasePageSettings.SkinManager = new SDynamicReference("PGXamarinPurchasePageSkin4", "PGXamarinPurchasePageSkin4.CSkinManager", null);
                // The page is named by assembly and type strings and gets the settings prepared
                // above.
                SDynamicReference clsDynamicReference = new SDynamicReference("PGPurchasePage1", "PGPurchasePage1.UCPurchasePage", clsPurchasePageSettings);
                iContentManagerCallbacks.Navigate(clsDynamicReference, true);
            });
        }

        #endregion

        /// <summary>
        /// Обрабатывает событие о событии в окне логики вывода сообщений.
        /// </summary>
        /// <param name="iElementID">Хранит ID элемента, в котором произошло событие.</param>
        /// <param name="iUserData">Хранит пользовательские данные.</param>
        public override void OnMessageBoxContentElementPressed(string iElementID, object iUserData)
        {
            this.Process(MethodErrorHandleTypesEnum.Public, () =>
            {
                // Only the three reward-video boxes react, and only to their reward button; every
                // other element or box is ignored.
                if (iUserData is SRewardVideoEnableMessageBox || iUserData is SRewardVideoEnableWithoutManualMessageBox || iUserData is SRewardVideoNMinus1MessageBox)
                {
                    if (iElementID == CConstManager.Messagebox.REWARD_VIDEO_MESSAGE_BUTTON_TAGID)
                    {
                        CPolyglotCommonLogic.RewardedVideoShow(this.mclsSettings.ApplicationData, CPolyglotConst.REWARD_VIDEO_ADUNITID);
                    }
                }
            });
        }

        /// <summary>
        /// Обрабатывает событие о закрытии окна логики вывода сообщений.
        /// </summary>
        /// <param name="iButton">Хранит сведения о кнопке, посредством которой был закрыт диалог.</param>
        /// <param name="iUserData">Хранит пользовательские данные.</param>
        public override void OnMessageBoxClosed(SMessageBoxButtonSettings iButton, object iUserData)
        {
            this.Process(MethodErrorHandleTypesEnum.Public, () =>
            {
                this.DebugEventAdd("Before OnMessageBoxClosed " + (iUserData == null ? "NULL" : iUserData.ToString()));
                // The text-to-speech-unavailable flag is cleared whichever box closed.
                this.mblnTextToSpeechUnavailableMessabeShow = false;
                // Boxes are told apart by the type of their user data; each type is handled in its
                // own branch and only one branch runs.
                if (iUserData is STextToSpeechFinish)
                {
                    this.TextToSpeechFinishProcess(CPolyglotConst.TASKS_SAYANSWER_TIMEOUT);
                }
                else if (iUserData is SAdRemoveMessage)
                {
                    // Yes opens the purchase page; any other button goes on to the next question.
                    if (iButton.ButtonType == MessageBoxButtonsEnum.Yes)
                    {
                        PurchasePageShow(this.mclsSettings.ApplicationData, this.mclsSettings.MainStoreProductList, this.mclsSettings.ContentShortID, this.Callbacks);
                    }
                    else
                    {
                        this.GoToNextQuestion(true);
                    }
                }
                else if (iUserData is SEvveVoMessageBox)
                {
                    // The left button opens the manual page at the rating tag; otherwise the next
                    // question comes only when auto-advance is on, and the page stays put
                    // otherwise.
                    if (iButton.ButtonType == MessageBoxButtonsEnum.LeftButton)
                    {
                        this.ManualPageShow(CConstManager.Messagebox.KNOW_MANUAL_MESSAGE_RATING_TAG);
                    }
                    else if (this.mclsSettings.ApplicationData.CurrentUser.AutoGoToNextTask)
                    {
                        this.GoToNextQuestion(true);
                    }
                }
                else if (iUserData is SRewardVideoEnableMessageBox)
                {
                    // The left button opens the manual page at the free tag; any other button goes
                    // on to the next question.
                    if (iButton.ButtonType == MessageBoxButtonsEnum.LeftButton)
                    {
                        this.ManualPageShow(CConstManager.Messagebox.KNOW_MANUAL_MESSAGE_FREE_TAG);
                    }
                    else
                    {
                        this.GoToNextQuestion(true);
                    }
                }
                else if (iUserData is SRewardVideoEnableWithoutManualMessageBox)
                {
                    this.GoToNextQuestion(true);
                }
                else if (iUserData is SRewardVideoNMinus1MessageBox)
                {
                    // The next question starts while the N-1 reward-video flag is still set, and
                    // the flag is cleared afterwards.
                    this.GoToNextQuestion(true);
                    this.mblnCheckRewardVideoNMinus1Case = false;
                }
                else if (iUserData is SWriteReviewMessageBox)
                {
                    // The left button opens the store page in download mode and stops further
                    // review requests; either way the page goes back with an ad-show request.
                    if (iButton.ButtonType == MessageBoxButtonsEnum.LeftButton)
                    {
                        CApplicationService.Current.Store.StorePageShow(CApplicationService.Current.Application.StoreAppIDGet(), StorePageModesEnum.Download);
                        this.mclsSettings.ApplicationData.CurrentUser.WriteReviewDoNotAskMe = true;
                    }
                    this.Callbacks.Back(new SNeedAdShow());
                }
                else if (iUserData is SLessonFinishMessageBox)
                {
                    this.Callbacks.Back(new SNeedAdShow());
                }
                else if (!this.mblnAnswerCheckResultShow)
                {
                    this.GoToNextQuestion(true);
                }
                this.DebugEventAdd("After OnMessageBoxClosed " + (iUserData == null ? "NULL" : iUserData.ToString()));
            });
        }

        #region Private methods

        /// <summary>
        /// Выполняет переход на страницу Инструкция.
        /// </summary>
        /// <param name="iTagID">Идентификтаор метки раскрывающегося списка.</param>
        private void ManualPageShow(string iTagID)
        {
            this.Process(MethodErrorHandleTypesEnum.Simple, () =>
            {
                // The child-page flag is set before navigation starts.
                this.mblnChildPageShow = true;
                SSynopsisPageSettings settings = this.ManualPageSettingsGet(iTagID);
                SDynamicReference clsDynamicReference = new SDynamicReference("PGSynopsisPage1", "PGSynopsisPage1.UCSynopsisPage", settings);
                this.Callbacks.Navigate(clsDynamicReference, true);
            });
        }

        #endregion
    }
}
