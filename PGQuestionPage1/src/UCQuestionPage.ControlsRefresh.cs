/*
 * Builds and refreshes the visible state of the question page from the page's current settings,
 * task, answer and user data. ControlsDataRefresh is the central routine and branches on
 * mblnAnswerCheckResultShow. In one branch it shows the answer result, cheer-up text, phonetics
 * and evvevo elements and hides the answer buttons. In the other it rebuilds the choice buttons
 * and the task-part label and hides the result elements. Both branches then set the caption,
 * refresh the three toolbars and set the progress bar. The answer buttons are built from
 * NextTaskElementGet, which finds the first task element still waiting for an answer.
 * DefaultAlgoritmAnswerButtonsDataGet also refills mdicAnswerElements, which maps each button to
 * its word form Guid for use elsewhere in the class.
 */
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using AIPortableTextToSpeech1;
using AIPortableTimer1;
using AIThreadingManager1;
using PGAdManagerCommonLogic1;
using PGContentDataDecl1;
using PGHelpPage1;
using PGLocalizationConstManager1;
using PGMainPageDecl1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGPurchasePageDecl1;
using PGSettingsLogic1;
using PGSettingsPage1;
using PGSynopsisPage1;
using PGUserDataDecl1;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PGQuestionPage1
{
///<summary>
/// Представляет класс страницы с вопросами.
///</summary>
    public partial class UCQuestionPage : APageContent, IChildObjectsDisposeMethod, IExceptionParametersProvider
    {
        ///<summary>
        /// Возвращает настройки страницы руководства.
        ///</summary>
        ///<param name="iTagID">Идентификатор тега.</param>
        ///<returns>Возвращает настройки страницы руководства.</returns>
        private SSynopsisPageSettings ManualPageSettingsGet(
            string iTagID)
        {
            #region Declaration
            // Every method here uses the same frame. BeforeBodyProcess runs first, any exception
            // from the body is caught into __propagateException, and AfterBodyProcess then
            // receives it along with these name/value pairs. If AfterBodyProcess returns normally,
            // the method returns whatever __returnValue held when the body stopped.
            IExceptionHandle __exceptionHandle = this; object[,] __exceptionParameters = new object[,] { { "iTagID", iTagID } };
            Type __type = typeof(UCQuestionPage);
            string __methodName = "ManualPageSettingsGet(System.String)";
            SSynopsisPageSettings __returnValue = null;
            Exception __propagateException = null;
            CException __linkedException = null;
            CException __methodLinkedException = null;
            #endregion Declaration

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsTransitive, __exceptionHandle, __type, __methodName, ref __methodLinkedException);

                // A fresh settings object is built on each call, so callers never share an
                // instance. Only the content part depends on iTagID; the caption is a fixed
                // constant.
                __returnValue = new SSynopsisPageSettings();
                __returnValue.PageCaption = CConstManager.ManualPageConst.PAGE_CAPTION;
                __returnValue.Content = CPolyglotCommonLogic.ManualPageSettingsGet(iTagID);
                // The skin manager is given as a dynamic reference that names an assembly and a
                // type, not as a ready instance, so this page does not create it here.
                __returnValue.SkinManager = new SDynamicReference("PGXamarinSynopsisPageSkin3", "PGXamarinSynopsisPageSkin3.CSkinManager", null);
            }
            catch (Exception exception)
            {
                // If the body throws, the exception is kept here and __returnValue stays null or
                // partly filled, depending on how far the body got.
                __propagateException = exception;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.AsTransitive, __exceptionHandle, __propagateException, __methodLinkedException, __exceptionParameters, __linkedException);
            return __returnValue;
        }

        ///<summary>
        /// Обновляет данные элементов страницы.
        ///</summary>
        ///<param name="iButtonsRefresh">True - требуется обновление значков-кнопок назначенных для их отображения элементов с AAnswerSkin.ButtonsRefresh,
        /// false - обновление не требуется.</param>
        ///<param name="iButtonsRefreshWithAnimation">True - требуется отображать анимацию при обновлении значков-кнопок назначенных для их отображения элементов с AAnswerSkin.ButtonsRefresh,
        /// если выше значение iButtonsRefresh true, false - обновление значков-кнопок выполняется без анимации.</param>
        private void ControlsDataRefresh(
            bool iButtonsRefresh,
            bool iButtonsRefreshWithAnimation)
        {
            #region Declaration
            IExceptionHandle __exceptionHandle = this; object[,] __exceptionParameters = new object[,] { { "iButtonsRefresh", iButtonsRefresh }, { "iButtonsRefreshWithAnimation", iButtonsRefreshWithAnimation } };
            Type __type = typeof(UCQuestionPage);
            string __methodName = "ControlsDataRefresh(System.Boolean, System.Boolean)";
            Exception __propagateException = null;
            CException __linkedException = null;
            CException __methodLinkedException = null;
            #endregion Declaration

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsTransitive, __exceptionHandle, __type, __methodName, ref __methodLinkedException);

                // Доступность функциональности для страницы вопросов
                var clsFunctionalityTypeCheckResult = InternalFunctionalityTypeCheckResultGet(mclsSettings.IsExam, mclsSettings.ContentData, mclsSettings.ContentShortID);

                // Формирование задания
                var strQuestionText = CPolyglotCommonLogic.QuestionTextGet(mclsSettings.IsExam, mclsSettings.ContentData.MainData.ID, mdicTranslationLogics, mclsTaskData, mclsAnswerData, mclsSettings.ApplicationData, mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID]);
                // The question text is rebuilt on every refresh from the task data and the current
                // answer, so it reflects the answer as it stands now.
                mclsTask.QuestionTextSet(strQuestionText, mclsSettings.ContentData.HasLongTasks);

                // Отображение опции ответа
                var clsAnswerSkinData = CPolyglotCommonLogic.UserAnswerDataGet(
                    mclsSettings.ApplicationData, mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID],
                    mclsSettings.IsExam, mclsSettings.ContentData.HasLongTasks,
                    mblnAnswerCheckResultShow,
                    mclsTaskData, mclsAnswerData);
                // The answer element is refreshed before the branch below. It is updated in both
                // modes, and mblnAnswerCheckResultShow has already been passed into its data.
                mclsAnswer.DataRefresh(clsAnswerSkinData);

                // This is only declared here and is assigned after the branch, because the
                // progress bar is set the same way in both modes.
                SProgressSkinData clsProgressSkinData;
                if (mblnAnswerCheckResultShow)
                {
                    // Показать результат ответа
                    var clsAnswerResultSkinData = new SAnswerResultSkinData();

                    // mclsCheerUpPreviousAnswerData remembers which answer the current text was
                    // picked for. Later refreshes of the same answer keep the same text and do not
                    // draw a new random one. The check compares IDs, so a new answer with a
                    // different ID always triggers a new choice.
                    if (mclsCheerUpPreviousAnswerData == null || mclsCheerUpPreviousAnswerData.ID != mclsAnswerData.ID)
                    {
                        if (mclsAnswerData.GrammaticError || mclsAnswerData.WordError)
                        {
                            // For an answer with an error, the text is cleared and the cached
                            // answer is not updated. Each later refresh of that answer comes back
                            // into this block and leaves the text null again.
                            mstrPreviousCheerUpText = null;
                        }
                        else
                        {
                            // The list is chosen by whether the current task had an error at any
                            // point. This is not the same as whether this particular answer is
                            // wrong, so a evvevo after an earlier mistake draws from the
                            // incorrect-answer list.
                            mstrPreviousCheerUpText = CheerUpTextGet(mclsSettings.ApplicationData, mclsRandomGenerator, mblnCurrentTaskHasError);
                            mclsCheerUpPreviousAnswerData = mclsAnswerData;
                        }
                    }

                    // The grade text is the cached text from above. It can be null if the answer
                    // had an error or if the chosen cheer-up list was empty.
                    clsAnswerResultSkinData.TextGrade = mstrPreviousCheerUpText;
                    clsAnswerResultSkinData.InternalCurrencyReward = mclsAnswerData.InternalCurrencyReward;
                    if (mclsUserExam == null)
                    {
                        // This branch runs only when no exam object is set.
                        // menmCurrentTaskGradeType must then hold a value, or reading Value throws
                        // InvalidOperationException. The answer history is copied into a new list
                        // taken from the values of the round's answer dictionary.
                        clsAnswerResultSkinData.GradeType = menmCurrentTaskGradeType.Value;
                        clsAnswerResultSkinData.AnswerHistory = mclsUserLessonRound.Answers.Values.ToList();
                    }

                    // When the user has turned on automatic move to the next task and the answer
                    // has neither a grammatical nor a word error, the next-task and say-answer
                    // buttons are hidden. In every other case both are shown.
                    if (mclsSettings.ApplicationData.CurrentUser.AutoGoToNextTask == true &&
                        mclsAnswerData.GrammaticError == false &&
                        mclsAnswerData.WordError == false)
                    {
                        clsAnswerResultSkinData.GoToNextTaskButtonVisible = false;
                        clsAnswerResultSkinData.SayAnswerButtonVisible = false;
                    }
                    else
                    {
                        clsAnswerResultSkinData.GoToNextTaskButtonVisible = true;
                        clsAnswerResultSkinData.SayAnswerButtonVisible = true;
                    }

                    mclsAnswerResult.DataRefresh(clsAnswerResultSkinData);
                    // Opacity is set to zero before Visible, so the element first appears
                    // transparent and AnimatedShow starts from that state. The same order is used
                    // for the phonetics and evvevo elements below.
                    mclsAnswerResult.Opacity = 0;
                    mclsAnswerResult.Visible = true;
                    mclsAnswerResult.AnimatedShow();

                    // Отображение фонетики
                    if (mclsPhonetics != null)
                    {
                        // This starts as null so that the exam case with an error leaves it unset,
                        // and the element is not touched.
                        string strPhoneticsText = null;
                        // In an exam, phonetics are shown only for a fully evvevo. In a
                        // lesson, they are shown after every answer. A null text leaves the
                        // phonetics element hidden as it was.
                        if (mclsSettings.IsExam)
                        {
                            if (mclsAnswerData.GrammaticError == false &&
                                mclsAnswerData.WordError == false)
                            {
                                strPhoneticsText = PhoneticsTextGet();
                            }
                        }
                        else
                        {
                            strPhoneticsText = PhoneticsTextGet();
                        }
                        if (strPhoneticsText != null)
                        {
                            mclsPhonetics.PhoneticsTextSet(strPhoneticsText, mclsSettings.ContentData.HasLongTasks);
                            mclsPhonetics.Opacity = 0;
                            mclsPhonetics.Visible = true;
                            mclsPhonetics.AnimatedShow();
                        }
                    }

                    // Отображение верного ответа
                    if (mclsEvveVo != null)
                    {
                        // The text is fetched from the task and the answer only inside the
                        // exam-with-error branch. In every other case the element keeps whatever
                        // visibility it already had.
                        string strEvveVoText = null;
                        // The evvevo is displayed only in an exam and only when the answer
                        // has a grammatical or word error. In a lesson this element is never shown
                        // from this method.
                        if (mclsSettings.IsExam)
                        {
                            if (mclsAnswerData.GrammaticError == true ||
                                mclsAnswerData.WordError == true)
                            {
                                strEvveVoText = EvveVoTextGet(mclsTaskData, mclsAnswerData);
                                mclsEvveVo.AnswerTextSet(strEvveVoText, mclsSettings.ContentData.HasLongTasks);
                                mclsEvveVo.Opacity = 0;
                                mclsEvveVo.Visible = true;
                                mclsEvveVo.AnimatedShow();
                            }
                        }
                    }

                    // The skin manager's offsets decide layout choices that differ between skins:
                    // where the task-type label sits and whether progress stays visible while the
                    // result is shown.
                    var clsOffsets = mclsSkinManager.OffsetsGet();
                    if (clsOffsets.TaskTypeLocation == QuestionPageTaskTypeLocationsEnum.UnderAnswer)
                    {
                        // When the task-type label sits under the answer, it is cleared and hidden
                        // while the result is shown, so it does not sit beside the result.
                        mclsTaskType.TaskElementSet(null);
                        mclsTaskType.Visible = false;
                    }

                    if (clsOffsets.ProgressShowWithAnswerResult == true)
                    {
                        mclsProgress.Visible = true;
                    }
                    else
                    {
                        mclsProgress.Visible = false;
                    }

                    // Clearing mblnAnswerButtonsPostponeEnabled cancels a deferred enable that
                    // AnswerButtonsShow may have scheduled in the browser runtime. When that
                    // scheduled action runs later, it sees false and leaves the buttons hidden and
                    // disabled.
                    mclsAnswerButtons.Enabled = false;
                    mblnAnswerButtonsPostponeEnabled = false;
                    mclsAnswerButtons.AnimatedHide();
                }
                else
                {
                    // Отображение значков-кнопок
                    if (iButtonsRefresh)
                    {
                        // The choice buttons are rebuilt only on request. Rebuilding also replaces
                        // mdicAnswerElements, so the old buttons no longer map to any word form.
                        var clsAnswerButtonsSkinData = DefaultAlgoritmAnswerButtonsDataGet(mclsSettings.ApplicationData.ChoiceButtonsMaxCount);
                        mclsAnswerButtons.DataRefresh(clsAnswerButtonsSkinData, iButtonsRefreshWithAnimation);
                    }

                    // Поиск элемента задания
                    var clsNextTaskElement = NextTaskElementGet(mclsTaskData, mclsAnswerData);

                    // Показ информации обо всём задании, к которому относится текущий элемент задания
                    mclsProgress.Visible = true;

                    // If no task part matches any element up to and including the current one,
                    // this stays null and the task-type element is given null.
                    STaskPartInfo clsCurrentTaskPartInfo = null;
                    // A task part applies from the element its tense tag names onward, so the loop
                    // keeps the last part found up to and including the element where the user
                    // stopped, then breaks there. If the next element is never matched, the last
                    // part in the list is used. clsNextTaskElement must not be null, or the ID
                    // comparison throws.
                    foreach (var clsTaskElement in mclsTaskData.TaskElements)
                    {
                        // Поиск соответствующей части задания
                        clsCurrentTaskPartInfo = mlstTaskParts.Find(item => item.TaskElementID == clsTaskElement.ID.Value) ?? clsCurrentTaskPartInfo;

                        // Это элемент задания, на котором в данный момент остановился пользователь?
                        if (clsTaskElement.ID == clsNextTaskElement.ID)
                        {
                            break;
                        }
                    }

                    // The label is set from the part found above. It is shown again here because
                    // the result branch may have hidden it.
                    mclsTaskType.TaskElementSet(clsCurrentTaskPartInfo);
                    mclsTaskType.Visible = true;

                    // Скрытие скинов верного ответа и фонетики
                    if (mclsPhonetics != null)
                    {
                        // The phonetics and evvevo elements are optional and checked for null. The
                        // result element is always present and is hidden and disabled without a
                        // check.
                        mclsPhonetics.Visible = false;
                    }
                    if (mclsEvveVo != null)
                    {
                        mclsEvveVo.Visible = false;
                    }

                    // Скрытие скина ответа
                    mclsAnswerResult.Visible = false;
                    mclsAnswerResult.Enabled = false;
                }

                // The caption is cleared when the functionality is unavailable or only watching an
                // ad is allowed. Otherwise an exam shows the fixed exam caption and a lesson shows
                // the content's own name.
                if (clsFunctionalityTypeCheckResult.Available == false || clsFunctionalityTypeCheckResult.OnlyViewAdAvailable == true)
                {
                    mclsPageCaption.CaptionSet(null);
                }
                else if (mclsSettings.IsExam)
                {
                    mclsPageCaption.CaptionSet(CConstManager.ExamPage.PAGE_CAPTION);
                }
                else
                {
                    mclsPageCaption.CaptionSet(mclsSettings.ContentData.MainData.Name);
                }

                // Отображение левого тулбара
                LeftToolbarRefresh();

                // Отображение центрального тулбара
                if (mclsCenterToolbar != null)
                {
                    // The centre toolbar is optional in the skin. Left and right toolbars are
                    // refreshed without a null check.
                    CenterToolbarRefresh();
                }

                // Отображение правого тулбара
                RightToolbarRefresh();

                // Отображение строки прогресса
                clsProgressSkinData = new SProgressSkinData();
                // The progress bar is set in both modes with the same line/metric/carousel
                // settings; only the value differs, coming from ProgressValueCalculate.
                clsProgressSkinData.Type = ProgressTypesEnum.Line;
                clsProgressSkinData.Mode = ProgressModesEnum.MetricValue;
                clsProgressSkinData.ProgressSkinType = ProgressSkinTypesEnum.CarouselBar;
                clsProgressSkinData.ProgressValue = ProgressValueCalculate();
                mclsProgress.ProgressValueSet(clsProgressSkinData);
            }
            catch (Exception exception)
            {
                __propagateException = exception;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.AsTransitive, __exceptionHandle, __propagateException, __methodLinkedException, __exceptionParameters, __linkedException);
        }

        ///<summary>
        /// Возвращает текст ободрения в подсказке для страницы с вопросами.
        ///</summary>
        ///<param name="iApplicationData">Данные приложения.</param>
        ///<param name="iRandomGenerator">Рандомизатор.</param>
        ///<param name="iCurrentTaskHasError">Влияет на то, из какого списка выбирается текст.</param>
        ///<returns>Возвращает текст ободрения в подсказке для страницы с вопросами.</returns>
        private static string CheerUpTextGet(
            SApplicationData iApplicationData,
            Random iRandomGenerator,
            bool iCurrentTaskHasError)
        {
            #region Declaration
            // The method is static, so it has no instance to pass as the exception handle and
            // passes null.
            IExceptionHandle __exceptionHandle = null; object[,] __exceptionParameters = new object[,] { { "iApplicationData", iApplicationData }, { "iRandomGenerator", iRandomGenerator }, { "iCurrentTaskHasError", iCurrentTaskHasError } };
            Type __type = typeof(UCQuestionPage);
            string __methodName = "CheerUpTextGet(GarviViaCommonLogicDecl1.SApplicationData, System.Random, System.Boolean)";
            string __returnValue = null;
            Exception __propagateException = null;
            CException __linkedException = null;
            CException __methodLinkedException = null;
            #endregion Declaration

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsTransitive, __exceptionHandle, __type, __methodName, ref __methodLinkedException);

                List<string> lstCheerUps;
                // iCurrentTaskHasError selects the list, not the correctness of the answer itself.
                // True picks InevveVoCheerUps and false picks EvveVoCheerUps.
                if (iCurrentTaskHasError == true)
                {
                    lstCheerUps = iApplicationData.InevveVoCheerUps;
                }
                else
                {
                    lstCheerUps = iApplicationData.EvveVoCheerUps;
                }

                // An empty list leaves the result null, with no error. Random.Next's upper bound
                // is exclusive, so for a list of 4 the index is 0 to 3 and every item can be
                // picked.
                if (lstCheerUps.Count > 0)
                {
                    int intRandomValue = iRandomGenerator.Next(0, lstCheerUps.Count);
                    __returnValue = lstCheerUps[intRandomValue];
                }
            }
            catch (Exception exception)
            {
                __propagateException = exception;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.AsTransitive, __exceptionHandle, __propagateException, __methodLinkedException, __exceptionParameters, __linkedException);
            return __returnValue;
        }

        ///<summary>
        /// Обновляет отображение центрального тулбара страницы с вопросами.
        ///</summary>
        private void CenterToolbarRefresh()
        {
            #region Declaration
            IExceptionHandle __exceptionHandle = this;
            Type __type = typeof(UCQuestionPage);
            string __methodName = "CenterToolbarRefresh()";
            Exception __propagateException = null;
            CException __linkedException = null;
            CException __methodLinkedException = null;
            #endregion Declaration

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsTransitive, __exceptionHandle, __type, __methodName, ref __methodLinkedException);

                // This checks the SetTails functionality for the current lesson with
                // iCheckItemsUser set to false. The result goes into the toolbar settings below
                // and is not stored on the page.
                GarviViaCommonLogicDecl1.SFunctionalityTypeCheckResult clsFunctionalityTypeCheckResult = CPurchaseLogic.Current.FunctionalityTypeCheck(
                    /* iType */
                    PurchaseFunctionalityTypesEnum.SetTails,
                    /* iLessonShortID */
                    mclsSettings.ContentShortID,
                    null,
                    /* iCheckItemsUser */
                    false
                );
                PageCaptionToolbarButtonTypesEnum enmPageCaptionToolbarButtonSkin;
                // Only the statistics button type differs between exam and lesson. The rest of the
                // toolbar settings come from CentralToolbarSettingsGet.
                if (mclsSettings.IsExam == true)
                {
                    enmPageCaptionToolbarButtonSkin = PageCaptionToolbarButtonTypesEnum.ShowStatisticsExam;
                }
                else
                {
                    enmPageCaptionToolbarButtonSkin = PageCaptionToolbarButtonTypesEnum.ShowStatisticsTasks;
                }
                SPageCaptionToolbarSkinSettings clsPageCaptionToolbarSkinSettings = CPolyglotCommonLogic.CentralToolbarSettingsGet(
                    /* iApplicationData */
                    mclsSettings.ApplicationData,
                    /* iLessonShortID */
                    mclsSettings.ContentShortID,
                    /* iFunctionalityTypeCheckResult */
                    clsFunctionalityTypeCheckResult,
                    /* iPageCaptionToolbarButtonSkin */
                    enmPageCaptionToolbarButtonSkin
                );

                // The toolbar is made visible before the settings are applied, so every refresh
                // brings it back even if it was hidden before.
                mclsCenterToolbar.Visible = true;
                mclsCenterToolbar.SettingsApply(clsPageCaptionToolbarSkinSettings);
            }
            catch (Exception exception)
            {
                __propagateException = exception;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.AsTransitive, __exceptionHandle, __propagateException, __methodLinkedException, null, __linkedException);
        }

        ///<summary>
        /// Обновляет отображение правого тулбара страницы с вопросами.
        ///</summary>
        private void RightToolbarRefresh()
        {
            #region Declaration
            IExceptionHandle __exceptionHandle = this;
            Type __type = typeof(UCQuestionPage);
            string __methodName = "RightToolbarRefresh()";
            Exception __propagateException = null;
            CException __linkedException = null;
            CException __methodLinkedException = null;
            #endregion Declaration

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsTransitive, __exceptionHandle, __type, __methodName, ref __methodLinkedException);

                // A new settings object is built on each refresh, so buttons from an earlier
                // refresh are never carried over.
                SPageCaptionToolbarSkinSettings clsPageCaptionToolbarSkinSettings = new SPageCaptionToolbarSkinSettings();

                // Доступность функциональности для страницы вопросов
                var clsFunctionalityTypeCheckResult = InternalFunctionalityTypeCheckResultGet(mclsSettings.IsExam, mclsSettings.ContentData, mclsSettings.ContentShortID);

                if (mclsSettings.IsExam == true)
                {
                    SPageCaptionToolbarButtonSkinSettings clsPageCaptionToolbarButtonSkinSettings = new SPageCaptionToolbarButtonSkinSettings();
                    // Position takes the number of buttons already in the list, so each added
                    // button goes after those already present.
                    clsPageCaptionToolbarButtonSkinSettings.Position = clsPageCaptionToolbarSkinSettings.Buttons.Count;
                    clsPageCaptionToolbarButtonSkinSettings.Type = PageCaptionToolbarButtonTypesEnum.ExamActionClipboard;

                    // The exam clipboard button is enabled only while the answer has no end date
                    // and at least one answer element has been given. An empty or finished answer
                    // disables it.
                    if (mclsAnswerData.EndDate == null && mclsAnswerData.AnswerElements.Count > 0)
                    {
                        clsPageCaptionToolbarButtonSkinSettings.IsDisabled = false;
                    }
                    else
                    {
                        clsPageCaptionToolbarButtonSkinSettings.IsDisabled = true;
                    }

                    clsPageCaptionToolbarSkinSettings.Buttons.Add(clsPageCaptionToolbarButtonSkinSettings);
                }
                else
                {
                    SPageCaptionToolbarButtonSkinSettings clsPageCaptionToolbarButtonSkinSettings = new SPageCaptionToolbarButtonSkinSettings();
                    clsPageCaptionToolbarButtonSkinSettings.Position = clsPageCaptionToolbarSkinSettings.Buttons.Count;
                    // In a lesson, the right toolbar holds only the help button.
                    clsPageCaptionToolbarButtonSkinSettings.Type = PageCaptionToolbarButtonTypesEnum.Help;
                    clsPageCaptionToolbarSkinSettings.Buttons.Add(clsPageCaptionToolbarButtonSkinSettings);
                }

                mclsRightToolbar.SettingsApply(clsPageCaptionToolbarSkinSettings);
            }
            catch (Exception exception)
            {
                __propagateException = exception;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.AsTransitive, __exceptionHandle, __propagateException, __methodLinkedException, null, __linkedException);
        }

        ///<summary>
        /// Обновляет отображение левого тулбара страницы с вопросами.
        ///</summary>
        private void LeftToolbarRefresh()
        {
            #region Declaration
            IExceptionHandle __exceptionHandle = this;
            Type __type = typeof(UCQuestionPage);
            string __methodName = "LeftToolbarRefresh()";
            Exception __propagateException = null;
            CException __linkedException = null;
            CException __methodLinkedException = null;
            #endregion Declaration

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsTransitive, __exceptionHandle, __type, __methodName, ref __methodLinkedException);

                SPageCaptionToolbarSkinSettings clsPageCaptionToolbarSkinSettings = new SPageCaptionToolbarSkinSettings();
                SPageCaptionToolbarButtonSkinSettings clsPageCaptionToolbarButtonSkinSettings = new SPageCaptionToolbarButtonSkinSettings();
                // The left toolbar always has exactly one back button, in both exam and lesson
                // mode.
                clsPageCaptionToolbarButtonSkinSettings.Position = clsPageCaptionToolbarSkinSettings.Buttons.Count;
                clsPageCaptionToolbarButtonSkinSettings.Type = PageCaptionToolbarButtonTypesEnum.Back;
                clsPageCaptionToolbarSkinSettings.Buttons.Add(clsPageCaptionToolbarButtonSkinSettings);

                mclsLeftToolbar.SettingsApply(clsPageCaptionToolbarSkinSettings);
            }
            catch (Exception exception)
            {
                __propagateException = exception;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.AsTransitive, __exceptionHandle, __propagateException, __methodLinkedException, null, __linkedException);
        }

        ///<summary>
        /// Выполняет отображение значков-кнопок выбора варианта ответа.
        ///</summary>
        ///<param name="iWithAnimation">True - отображать с анимацией, false - без анимации.</param>
        private void AnswerButtonsShow(
            bool iWithAnimation)
        {
            #region Declaration
            IExceptionHandle __exceptionHandle = this; object[,] __exceptionParameters = new object[,] { { "iWithAnimation", iWithAnimation } };
            Type __type = typeof(UCQuestionPage);
            string __methodName = "AnswerButtonsShow(System.Boolean)";
            Exception __propagateException = null;
            CException __linkedException = null;
            CException __methodLinkedException = null;
            #endregion Declaration

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsTransitive, __exceptionHandle, __type, __methodName, ref __methodLinkedException);

                // Without animation, the browser runtime does not show the buttons at once. It
                // sets the postpone flag and schedules the show and enable as a separate task.
                // Other runtimes show and enable them immediately.
                if (!iWithAnimation)
                {
                    if (CExceptionService.RuntimeType == RuntimeTypesEnum.Browser)
                    {
                        mblnAnswerButtonsPostponeEnabled = true;
                        CTask.NewTaskSchedule(() =>
                        {
                            // The flag is checked again when the task runs, because
                            // ControlsDataRefresh may have cleared it in the meantime while
                            // showing an answer result. In that case the buttons stay hidden.
                            if (mblnAnswerButtonsPostponeEnabled == true)
                            {
                                mclsAnswerButtons.Visible = true;
                                mclsAnswerButtons.Enabled = true;
                            }
                        });
                    }
                    else
                    {
                        mclsAnswerButtons.Visible = true;
                        mclsAnswerButtons.Enabled = true;
                    }
                }
                else
                {
                    // With animation, the buttons are made visible and enabled before
                    // DataRefreshAnimate runs, and the postpone flag is not touched.
                    mclsAnswerButtons.Visible = true;
                    mclsAnswerButtons.Enabled = true;

                    mclsAnswerButtons.DataRefreshAnimate();
                }
            }
            catch (Exception exception)
            {
                __propagateException = exception;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.AsTransitive, __exceptionHandle, __propagateException, __methodLinkedException, __exceptionParameters, __linkedException);
        }

        ///<summary>
        /// Рассчитывает значение прогресса в долях от 1 для отображения в скине строки прогресса.
        ///</summary>
        ///<returns>Возвращает значение прогресса в долях от 1 для отображения в скине строки прогресса.</returns>
        private double ProgressValueCalculate()
        {
            #region Declaration
            IExceptionHandle __exceptionHandle = this;
            Type __type = typeof(UCQuestionPage);
            string __methodName = "ProgressValueCalculate()";
            double __returnValue = 0;
            Exception __propagateException = null;
            CException __linkedException = null;
            CException __methodLinkedException = null;
            #endregion Declaration

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsTransitive, __exceptionHandle, __type, __methodName, ref __methodLinkedException);

                if (mclsSettings.IsExam)
                {
                    // In an exam, the task count is divided by 80. The cast to double avoids
                    // integer division: 20 tasks give 20 / 80 = 0.25, while int division would
                    // give 0. The result goes above 1 once the count passes 80.
                    __returnValue = (double)mclsUserExam.Statistics.TasksCount / 80;
                }
                else
                {
                    // In a lesson, the value comes from the current lesson round through the
                    // common logic.
                    __returnValue = CPolyglotCommonLogic.LessonProgressValueGet(mclsUserLessonRound);
                }
            }
            catch (Exception exception)
            {
                __propagateException = exception;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.AsTransitive, __exceptionHandle, __propagateException, __methodLinkedException, null, __linkedException);
            return __returnValue;
        }

        ///<summary>
        /// Выполняет поиск элемента задания, который будет актуальным при переходе на следующее задание.
        ///</summary>
        ///<param name="iTaskData">Опции задания.</param>
        ///<param name="iAnswerData">Ответ.</param>
        ///<returns>Возвращает элемент задания, который будет актуальным при переходе на следующее задание.</returns>
        private STaskElement NextTaskElementGet(
            STask iTaskData,
            SUserAnswerData iAnswerData)
        {
            #region Declaration
            IExceptionHandle __exceptionHandle = this; object[,] __exceptionParameters = new object[,] { { "iTaskData", iTaskData }, { "iAnswerData", iAnswerData } };
            Type __type = typeof(UCQuestionPage);
            string __methodName = "NextTaskElementGet(PGContentDataDecl1.STask, GarviViaCommonLogicDecl1.SUserAnswerData)";
            STaskElement __returnValue = null;
            Exception __propagateException = null;
            CException __linkedException = null;
            CException __methodLinkedException = null;
            #endregion Declaration

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsTransitive, __exceptionHandle, __type, __methodName, ref __methodLinkedException);

                // This counts down the answers already given across the answerable elements. The
                // first element that pushes the counter below zero is the next one to answer. With
                // 2 answer elements and elements A, skip, B, C, the counter goes A→1, B→0, C→-1,
                // so C is returned.
                var intAnswerElementsRemains = iAnswerData.AnswerElements.Count;
                for (int i = 0; i <= iTaskData.TaskElements.Count - 1; i++)
                {
                    var clsTaskElement = iTaskData.TaskElements[i];
                    // DoNotAnswer elements are skipped and do not use up an answer. If every
                    // answerable element is already answered, the loop ends and null is returned.
                    if (clsTaskElement.TaskElementAlgorithmType != TaskElementAlgorithmTypesEnum.DoNotAnswer) // Игнорируем элемент задания пропуска слова, так как он не требует ответа
                    {
                        intAnswerElementsRemains--;
                        if (intAnswerElementsRemains < 0)
                        {
                            __returnValue = clsTaskElement;
                            break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                __propagateException = exception;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.AsTransitive, __exceptionHandle, __propagateException, __methodLinkedException, __exceptionParameters, __linkedException);
            return __returnValue;
        }

        ///<summary>
        /// Получает данные для отображения значков-кнопок ответа по умолчанию алгоритмом OnlyWordError.
        ///</summary>
        ///<param name="iChoiceButtonsMaxCount">Максимальное количество вариантов ответа.</param>
        ///<returns>Возвращает данные для отображения значков-кнопок ответа по умолчанию алгоритмом OnlyWordError.</returns>
        private SAnswerButtonsData DefaultAlgoritmAnswerButtonsDataGet(
            int iChoiceButtonsMaxCount)
        {
            #region Declaration
            IExceptionHandle __exceptionHandle = this; object[,] __exceptionParameters = new object[,] { { "iChoiceButtonsMaxCount", iChoiceButtonsMaxCount } };
            Type __type = typeof(UCQuestionPage);
            string __methodName = "DefaultAlgoritmAnswerButtonsDataGet(System.Int32)";
            SAnswerButtonsData __returnValue = null;
            Exception __propagateException = null;
            CException __linkedException = null;
            CException __methodLinkedException = null;
            #endregion Declaration

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsTransitive, __exceptionHandle, __type, __methodName, ref __methodLinkedException);

                // The map is replaced on every call, so it holds only the buttons built by this
                // call. Each entry links a button to its word form Guid.
                mdicAnswerElements = new Dictionary<SAnswerButtonData, Guid>();

                // Формирование группы значков-кнопок
                __returnValue = new SAnswerButtonsData();
                // Both the groups and the buttons inside them are arranged at random, so the
                // evvevo's position does not give it away.
                __returnValue.IsRandomArrangeGroupButtons = true;

                // All buttons go into a single group at position 0.
                var clsAnswerButtonsGroupData = new SAnswerButtonsGroupData();
                clsAnswerButtonsGroupData.IsRandomArrangeButtons = true;
                clsAnswerButtonsGroupData.Position = 0;
                __returnValue.Groups.Add(clsAnswerButtonsGroupData);

                // Значения слов, уже добавленных в значки
                var hsetAlreadyAdded = new HashSet<String>();

                // Поиск элемента задания, относящегося к ответу, который в настоящий момент является актуальным
                var clsTaskElement = NextTaskElementGet(mclsTaskData, mclsAnswerData);
                // The correct word form is found here. It is later used to check which distractor
                // word forms agree with it. A null element from NextTaskElementGet would make the
                // WordFormID access throw.
                SWordForm clsTaskElementCorrectWordFormData;
                if (clsTaskElement.WordFormID != null)
                {
                    // Постоянный элемент задания, имеющий оригинальную словоформу
                    clsTaskElementCorrectWordFormData = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.WordForms[clsTaskElement.WordFormID];
                }
                else
                {
                    // Динамический элемент задания, получивший словоформу во время генерации задания
                    clsTaskElementCorrectWordFormData = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.WordForms[new SGuid(mclsAnswerData.TaskElements[clsTaskElement.ID].WordFormID)];
                }

                // Only the correct-word and etalon-word algorithms are supported.
                // ChoiceCorrectWord passes 5 to the helper, while ChoiceEtalonWord passes the full
                // button limit. Any other type raises a system exception, and the exception frame
                // handles it.
                if (clsTaskElement.TaskElementAlgorithmType == TaskElementAlgorithmTypesEnum.ChoiceCorrectWord)
                {
                    // Добавление значка с верным вариантом
                    ButtonsForTaskElementAdd(clsTaskElement, clsTaskElement, 5, clsAnswerButtonsGroupData, hsetAlreadyAdded);
                }
                else if (clsTaskElement.TaskElementAlgorithmType == TaskElementAlgorithmTypesEnum.ChoiceEtalonWord)
                {
                    // Добавление значка с верным вариантом
                    ButtonsForTaskElementAdd(clsTaskElement, clsTaskElement, iChoiceButtonsMaxCount, clsAnswerButtonsGroupData, hsetAlreadyAdded);
                }
                else
                {
                    CExceptionService.SystemExceptionThrow("Тип алгоритма выбора неправильных вариантов не поддерживается.", "Тип алгоритма", clsTaskElement.TaskElementAlgorithmType);
                }

                // Only the ChoiceCorrectWord algorithm adds distractors. For ChoiceEtalonWord the
                // group holds only what the call above added.
                if (clsTaskElement.TaskElementAlgorithmType == TaskElementAlgorithmTypesEnum.ChoiceCorrectWord)
                {
                    // Добавление значков с неверным вариантом
                    // - Сначала берутся два следующих элемента задания, требующих ответа
                    STaskElement clsAlternativeTaskElement = null;
                    STaskElement clsIgnoredAlternativeTaskElement = null;
                    // This finds the next two answerable elements after the current one by
                    // Position, not by list index. The loop stops once the second is found, and
                    // either element stays null if there are too few.
                    for (int i = 0; i <= mclsTaskData.TaskElements.Count - 1; i++)
                    {
                        var clsCurrentTaskElement = mclsTaskData.TaskElements[i];
                        // Учитываются только следующие элементы задания, требующие ответа
                        if (clsCurrentTaskElement.Position > clsTaskElement.Position &&
                            clsCurrentTaskElement.TaskElementAlgorithmType != TaskElementAlgorithmTypesEnum.DoNotAnswer)
                        {
                            if (clsAlternativeTaskElement == null)
                            {
                                clsAlternativeTaskElement = clsCurrentTaskElement;
                            }
                            else if (clsIgnoredAlternativeTaskElement == null)
                            {
                                clsIgnoredAlternativeTaskElement = clsCurrentTaskElement;
                                break;
                            }
                        }
                    }
                    // Buttons.Count is read again before each step, so the limits follow what the
                    // helper actually added. Example with a limit of 6 and 1 button so far: the
                    // first alternative may add min(5, 3) = 3. If it adds 3, the count is 4 and
                    // the second may add min(2, 2) = 2.
                    if (clsAnswerButtonsGroupData.Buttons.Count < iChoiceButtonsMaxCount && clsAlternativeTaskElement != null)
                    {
                        var intAlternativeCount = Math.Min(iChoiceButtonsMaxCount - clsAnswerButtonsGroupData.Buttons.Count, 3);
                        ButtonsForTaskElementAdd(clsAlternativeTaskElement, clsTaskElement, intAlternativeCount, clsAnswerButtonsGroupData, hsetAlreadyAdded);
                    }
                    if (clsAnswerButtonsGroupData.Buttons.Count < iChoiceButtonsMaxCount && clsIgnoredAlternativeTaskElement != null)
                    {
                        var intIgnoredAlternativeCount = Math.Min(iChoiceButtonsMaxCount - clsAnswerButtonsGroupData.Buttons.Count, 2);
                        ButtonsForTaskElementAdd(clsIgnoredAlternativeTaskElement, clsTaskElement, intIgnoredAlternativeCount, clsAnswerButtonsGroupData, hsetAlreadyAdded);
                    }

                    // Если пока недостаточное количество вариантов ответов - добавляем значки из множеств слов
                    if (clsAnswerButtonsGroupData.Buttons.Count < iChoiceButtonsMaxCount)
                    {
                        // Поиск всех уникальных слов из множеств для списков выбора в элементах задания
                        var dicUniqueWordForms = new Dictionary<SGuid, SWordWithErrorMark>();
                        var hsetWordValues = new HashSet<String>();
                        // Обработка элементов задания
                        foreach (var clsCurrentTaskElement in mclsTaskData.TaskElements)
                        {
                            // Обработка списков выбора
                            foreach (var clsChoiceList in clsCurrentTaskElement.ChoiceLists)
                            {
                                // Every task element's choice lists are scanned, not only the
                                // current element's. So words from other parts of the sentence can
                                // become distractors.
                                var clsWordSet = mclsSettings.ContentData.WordSets[clsChoiceList.WordSetID];

                                // Обработка множеств слов
                                foreach (var clsWordID in clsWordSet.Items.Keys)
                                {
                                    var clsWordFormData = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.WordForms[clsWordID];

                                    // Если слово с таким значением ещё не встречалось и словоформа согласуется с верной словоформой
                                    if (!hsetAlreadyAdded.Contains(clsWordFormData.Value) &&
                                        !hsetWordValues.Contains(clsWordFormData.Value) &&
                                        CorrectWordFormWithUncorrectWordFormCorrelateCheck(mclsTaskData, clsTaskElement, mclsAnswerData, clsTaskElementCorrectWordFormData, clsWordFormData))
                                    {
                                        SWordWithErrorMark clsWordWithErrorMark = new SWordWithErrorMark();
                                        clsWordWithErrorMark.WordFormID = clsWordID;

                                        // Определяем ошибку, в которой содержится слово
                                        if (clsCurrentTaskElement.ID == clsTaskElement.ID)
                                        {
                                            if (clsChoiceList.IsGrammaticError == true)
                                            {
                                                clsWordWithErrorMark.GrammaticError = true;
                                            }
                                            else
                                            {
                                                clsWordWithErrorMark.WordError = true;
                                            }
                                        }
                                        else
                                        {
                                            clsWordWithErrorMark.GrammaticError = true;
                                        }

                                        dicUniqueWordForms.Add(clsWordWithErrorMark.WordFormID, clsWordWithErrorMark);
                                        hsetWordValues.Add(clsWordFormData.Value);
                                    }
                                }
                            }
                        }

                        // Считывание слов в случайном порядке, пока не кончатся незаполненные варианты ответов
                        var lstWordIDs = CPolyglotCommonLogic.RandomArrangeElementsGet(mclsRandomGenerator, dicUniqueWordForms.Keys);
                        var intNecessaryWordForms = Math.Min(iChoiceButtonsMaxCount - clsAnswerButtonsGroupData.Buttons.Count, lstWordIDs.Count);
                        for (int i = 0; i <= intNecessaryWordForms - 1; i++)
                        {
                            var clsWordFormData = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.WordForms[lstWordIDs[i]];
                            var clsAnswerButtonData = new SAnswerButtonData();
                            clsAnswerButtonData.Enabled = true;
                            clsAnswerButtonData.Caption = clsWordFormData.Value;

                            // Определяем тип значка с неверным значением
                            var clsWordWithErrorMark = dicUniqueWordForms[clsWordFormData.ID];
                            // Outside an exam, the button type shows the error kind; grammatical
                            // is checked last and would win if both flags were set. In an exam,
                            // every distractor gets the plain ChoiceVariant type.
                            if (mclsUserExam == null)
                            {
                                if (clsWordWithErrorMark.WordError == true)
                                {
                                    clsAnswerButtonData.ButtonType = AnswerButtonTypesEnum.ChoiceVariantWordError;
                                }
                                if (clsWordWithErrorMark.GrammaticError == true)
                                {
                                    clsAnswerButtonData.ButtonType = AnswerButtonTypesEnum.ChoiceVariantGrammaticError;
                                }
                            }
                            else
                            {
                                clsAnswerButtonData.ButtonType = AnswerButtonTypesEnum.ChoiceVariant;
                            }

                            clsAnswerButtonsGroupData.Buttons.Add(clsAnswerButtonData);
                            // The map stores the raw Guid taken from the SGuid key. These buttons
                            // are added to the group directly and not through
                            // ButtonsForTaskElementAdd.
                            mdicAnswerElements.Add(clsAnswerButtonData, lstWordIDs[i].Value);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                __propagateException = exception;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.AsTransitive, __exceptionHandle, __propagateException, __methodLinkedException, __exceptionParameters, __linkedException);
            return __returnValue;
        }
    }
}
