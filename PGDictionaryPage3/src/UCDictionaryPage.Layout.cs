/*
 * Lays out the dictionary page's child controls for a given size, tears them down, and reports the
 * current word for diagnostics. InternalResize first clamps the size to skin minimums. It then
 * places the background, caption and toolbars, derives a centered content area below them,
 * positions the progress control, and sizes the word card or test, both current and previous,
 * inside that area. Each method runs its body between CExceptionService.BeforeBodyProcess and
 * AfterBodyProcess, catching any exception into a local so AfterBodyProcess decides whether to log
 * or rethrow. ChildObjectsDispose nulls every field it disposes, so no layout may run after it.
 */
using System;
using System.Collections.Generic;

using AIPortableApplicationService1;
using GalroRio;
using GarviViaCommonLogicDecl1;
using GarviViaCommonLogic1;
using PGMainPageDecl1;
using PGUserDataDecl1;
using PGContentDataDecl1;
using PGQuestionPage1;
using AIPortableService2;
using System.Linq;
using AIPortableTextToSpeech1;
using PGSettingsLogic1;
using PGSettingsPage1;
using PGPurchasePageDecl1;
using PGSynopsisPage1;
using AIPortableTimer1;

using PGAdManagerCommonLogic1;

namespace PGDictionaryPage3
{
    public partial class UCDictionaryPage : APageContent, IChildObjectsDisposeMethod, IExceptionParametersProvider
    {
        private TimeSpan TEST_CHANGE_ANIMATION_DURATION = TimeSpan.FromMilliseconds(5);

        /// <summary>
        /// Fixed identifier parsed once when the type initializes; a malformed literal would make
        /// Guid.Parse throw and fail the whole type's initialization.
        /// </summary>
        private static Guid FIXED_TEST_WORDMEANINGID = Guid.Parse("df265cd8-7339-4968-b6cc-a6ca7ab9a753");

        private static Guid? FIXED_TEST_WORDFORMID = Guid.Parse("112e1a36-4003-4283-bc1d-6f2ddc559f3f");
                
        /// <summary>
        /// Every visible child reads the skin offsets from mclsSkinManager, so this must only run
        /// while the children and the skin manager are still alive, that is, before
        /// ChildObjectsDispose.
        /// </summary>
        private void InternalResize(SSize iSize, Boolean iWithLayoutUpdate)
        {
            IExceptionHandle clsExceptionHandle = (APageContent)this;

            // Passed to AfterBodyProcess so a failure report carries the requested size and flag.
            object[,] objParameters = new object[,] { { "iSize", iSize }, { "iWithLayoutUpdate", iWithLayoutUpdate } };

            Exception objException = null;

            CException objExcCurrObj = null;

            CException objThrowException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Exceptions, clsExceptionHandle, typeof(UCDictionaryPage), "InternalResize(AIPortableService2.SSize, System.Boolean)", ref objThrowException);

                Double dblContentTop = 0, dblContentBottom = 0, dblContentLeft = 0;

                var clsSkinOffsets = mclsSkinManager.OffsetsGet();

                Double dblMinWidth = InternalMinWidthGet(clsSkinOffsets);

                // The minimum height is computed from the requested width, not from the clamped
                // dblWidth.
                Double dblMinHeight = InternalMinHeightGet(iSize.Width, clsSkinOffsets);

                // A size below the skin minimum is raised to it, so the layout never shrinks past
                // the skin's limits; controls may then extend beyond the visible area.
                Double dblWidth = Math.Max(iSize.Width, dblMinWidth);

                Double dblHeight = Math.Max(iSize.Height, dblMinHeight);

                {
                    //Фон
                    dblContentBottom = dblHeight;

                    // dblContentTop is still 0 here, so the background covers the whole clamped
                    // page from the origin.
                    SRect objRect = CControlSizeLogic.ControlPositionGet(0, 0, dblWidth, dblContentBottom - dblContentTop, clsSkinOffsets.BackgroundOffsets, mclsBackground);

                    mclsBackground.SizeAndPositionSet(objRect);
                    
                    mclsBackground.Resize(objRect.Width, objRect.Height);
                }
                
                // Despite its name, dblProgressLeft holds the width of the content column, capped
                // by MaxContentWidth; with no cap it is the full width.
                var dblProgressLeft = Math.Min(dblWidth, clsSkinOffsets.MaxContentWidth ?? dblWidth);

                // dblProgressRight is the left offset that centers that column: with width 1000
                // and MaxContentWidth 600 the column is 600 wide at offset floor(400/2) = 200,
                // spanning 200 to 800.
                var dblProgressRight = Math.Floor((dblWidth - dblProgressLeft) / 2);

                //Заголовок
                SRect objPageCaptionRect = CControlSizeLogic.ControlPositionGet(dblContentLeft, dblContentTop, dblWidth, dblContentBottom - dblContentTop, clsSkinOffsets.PageCaptionOffsets, mclsPageCaption);

                // The caption and the toolbars all receive the full page area; their skin offsets
                // alone decide where each lands.
                mclsPageCaption.SizeAndPositionSet(objPageCaptionRect);

                mclsPageCaption.Resize(objPageCaptionRect.Width, objPageCaptionRect.Height);

                //Левая панель инструментов
                SRect objLeftToolbarRect = CControlSizeLogic.ControlPositionGet(dblContentLeft, dblContentTop, dblWidth, dblContentBottom - dblContentTop, clsSkinOffsets.LeftToolbarOffsets, mclsLeftToolbar);

                mclsLeftToolbar.SizeAndPositionSet(objLeftToolbarRect);

                mclsLeftToolbar.Resize(objLeftToolbarRect.Width, objLeftToolbarRect.Height);

                // Stays default-constructed when there is no center toolbar, so the Math.Max below
                // still has a value to compare.
                var objCenterToolbarRect = new SRect();

                if (mclsCenterToolbar != null)
                {
                    //Центральная панель инструментов
                    objCenterToolbarRect = CControlSizeLogic.ControlPositionGet(dblContentLeft, dblContentTop, dblWidth, dblContentBottom - dblContentTop, clsSkinOffsets.CenterToolbarOffsets, mclsCenterToolbar);

                    mclsCenterToolbar.SizeAndPositionSet(objCenterToolbarRect);

                    mclsCenterToolbar.Resize(objCenterToolbarRect.Width, objCenterToolbarRect.Height);
                }

                //Правая панель инструментов
                SRect objRightToolbarRect = CControlSizeLogic.ControlPositionGet(dblContentLeft, dblContentTop, dblWidth, dblContentBottom - dblContentTop, clsSkinOffsets.RightToolbarOffsets, mclsRightToolbar);

                mclsRightToolbar.SizeAndPositionSet(objRightToolbarRect);

                mclsRightToolbar.Resize(objRightToolbarRect.Width, objRightToolbarRect.Height);

                // Content starts below the lowest of the caption and toolbars.
                dblContentTop = Math.Max(objPageCaptionRect.Bottom, Math.Max(objLeftToolbarRect.Bottom, Math.Max(objCenterToolbarRect.Bottom, objRightToolbarRect.Bottom)));

                // The content height is capped by MaxContentHeight and then centered in the
                // remaining space: with height 900, top 100 and a cap of 600 the height is 600,
                // the top moves by floor((900-100-600)/2) = 100 to 200, and the bottom is 800.
                var dblContentHeight = Math.Min(dblHeight - dblContentTop, clsSkinOffsets.MaxContentHeight ?? (dblHeight - dblContentTop));

                dblContentTop += Math.Floor((dblHeight - dblContentTop - dblContentHeight) / 2);

                dblContentBottom = dblContentTop + dblContentHeight;

                SRect objProgressRect = new SRect();


                // The progress control is placed inside the centered content column in both
                // supported locations; only how it consumes content space differs.
                if (clsSkinOffsets.ProgressLocation == QuestionPageProgressLocationsEnum.InBottomToolbar)
                {
                    //Прогресс
                    objProgressRect = CControlSizeLogic.ControlPositionGet(dblProgressRight, dblContentTop, dblProgressLeft, dblContentBottom - dblContentTop, clsSkinOffsets.ProgressOffsets, mclsProgress);

                    //Сокращаем высоту контента для того, чтобы от нижнего перехода до прогресса он записался в панель инструментов
                    dblContentBottom -= objProgressRect.Height + (clsSkinOffsets.ProgressOffsets.Offsets.Bottom ?? 0) + (clsSkinOffsets.ProgressOffsets.Offsets.Top ?? 0);

                }
                else if (clsSkinOffsets.ProgressLocation == QuestionPageProgressLocationsEnum.AboveContent)
                {
                    //Прогресс
                    objProgressRect = CControlSizeLogic.ControlPositionGet(dblProgressRight, dblContentTop, dblProgressLeft, dblContentBottom - dblContentTop, clsSkinOffsets.ProgressOffsets, mclsProgress);

                    // Above-content progress pushes the content top down to the progress bar's
                    // bottom.
                    dblContentTop = objProgressRect.Bottom;
                }
                else
                {
                    // Any other location value is reported through CExceptionService with the
                    // value itself. The catch below captures it, and the remaining controls are
                    // then not resized.
                    CExceptionService.SystemExceptionThrow("Расположение прогресса не поддерживается", "Расположение прогресса", clsSkinOffsets.ProgressLocation);
                }

                // The progress control is positioned after the location switch, because both
                // branches only compute its rectangle.
                mclsProgress.SizeAndPositionSet(objProgressRect);

                mclsProgress.Resize(objProgressRect.Width, objProgressRect.Height);

                //Карточка со словом
                if (mclsCurrentWord.TestType == DictionaryTestTypesEnum.Card || mclsCurrentWord.TestType == DictionaryTestTypesEnum.RememberNotRemember)
                {
                    //Базовая карточка
                    var objRect = CControlSizeLogic.ControlPositionGet(dblProgressRight, dblContentTop, dblProgressLeft, dblContentBottom - dblContentTop, clsSkinOffsets.WordCardOffsets, mclsCurrentWordCard);

                    // The card is only laid out for the two card-style test types; for other types
                    // it keeps its previous geometry.
                    mclsCurrentWordCard.SizeAndPositionSet(objRect);

                    mclsCurrentWordCard.Resize(objRect.Width, objRect.Height);
                }

                //если идет анимация замены карточек 
                if (mclsPreviousWord != null)
                {
                    // While a previous word exists, its card gets the same content rectangle as
                    // the current one, so both overlap in the same area.
                    if (mclsPreviousWord.TestType == DictionaryTestTypesEnum.Card || mclsPreviousWord.TestType == DictionaryTestTypesEnum.RememberNotRemember)
                    {
                        //Базовая карточка
                        var objRect = CControlSizeLogic.ControlPositionGet(dblProgressRight, dblContentTop, dblProgressLeft, dblContentBottom - dblContentTop, clsSkinOffsets.WordCardOffsets, mclsPreviousWordCard);

                        mclsPreviousWordCard.SizeAndPositionSet(objRect);

                        mclsPreviousWordCard.Resize(objRect.Width, objRect.Height);
                    }

                }

                //Выбор слова или перевода, добавление слова в словарь
                if (mclsCurrentWord.TestType == DictionaryTestTypesEnum.InputWord || mclsCurrentWord.TestType == DictionaryTestTypesEnum.SelectingWord || mclsCurrentWord.TestType == DictionaryTestTypesEnum.SelectingMeaning)
                {
                    //Тест
                    var objRect = CControlSizeLogic.ControlPositionGet(dblProgressRight, dblContentTop, dblProgressLeft, dblContentBottom - dblContentTop, clsSkinOffsets.TestOffsets, mclsCurrentTest);

                    // Test-style types use TestOffsets instead of WordCardOffsets, but the same
                    // content column and vertical span.
                    mclsCurrentTest.SizeAndPositionSet(objRect);

                    mclsCurrentTest.Resize(objRect.Width, objRect.Height);
                }

                //если идет анимация замены карточек 
                if (mclsPreviousWord != null)
                {
                    //Выбор слова или перевода, добавление слова в словарь
                    if (mclsPreviousWord.TestType == DictionaryTestTypesEnum.InputWord || mclsPreviousWord.TestType == DictionaryTestTypesEnum.SelectingWord || mclsPreviousWord.TestType == DictionaryTestTypesEnum.SelectingMeaning)
                    {
                        //Тест
                        var objRect = CControlSizeLogic.ControlPositionGet(dblProgressRight, dblContentTop, dblProgressLeft, dblContentBottom - dblContentTop, clsSkinOffsets.TestOffsets, mclsPreviousTest);

                        // The outgoing test shares the current test's rectangle for as long as
                        // mclsPreviousWord is set.
                        mclsPreviousTest.SizeAndPositionSet(objRect);

                        mclsPreviousTest.Resize(objRect.Width, objRect.Height);
                    }
                }


                //Обновление расположения элементов страницы
                if (iWithLayoutUpdate)
                {
                    // Runs only after every child has its new size, so the layout update sees
                    // final geometry.
                    LayoutUpdate(true);
                }
            }
            catch (Exception ex)
            {
                objException = ex;
            }

            // Called outside the try so it runs on both success and failure; objException is null
            // on success.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Exceptions, clsExceptionHandle, objException, objThrowException, objParameters, objExcCurrObj);
        }

        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            IExceptionHandle clsExceptionHandle = (APageContent)this;

            Exception objException = null;

            CException objExcCurrObj = null;

            CException objThrowException = null;

            try
            {
                // Logging plus Throws means a disposal failure is logged and then surfaced to the
                // caller.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Logging | MethodErrorHandleTypesEnum.Throws, clsExceptionHandle, typeof(UCDictionaryPage), "IChildObjectsDisposeMethod.ChildObjectsDispose()", ref objThrowException);

                // The timers are disposed before the controls, so a pending tick cannot act on
                // half-disposed children.
                CExceptionService.ObjectDispose(mclsAutoGoToNextTaskTimer, true);

                // Each field is nulled right after disposal, which leaves any later access to the
                // page's children meeting null instead of a disposed object.
                mclsAutoGoToNextTaskTimer = null;

                CExceptionService.ObjectDispose(mclsTestChangeAnimationTimer, true);

                mclsTestChangeAnimationTimer = null;

                CExceptionService.ObjectDispose(mclsBackground, true);

                mclsBackground = null;

                CExceptionService.ObjectDispose(mclsPageCaption, true);

                mclsPageCaption = null;

                CExceptionService.ObjectDispose(mclsLeftToolbar, true);

                mclsLeftToolbar = null;

                CExceptionService.ObjectDispose(mclsCenterToolbar, true);

                mclsCenterToolbar = null;

                CExceptionService.ObjectDispose(mclsRightToolbar, true);

                mclsRightToolbar = null;

                CExceptionService.ObjectDispose(mclsCurrentWordCard, true);

                mclsCurrentWordCard = null;

                CExceptionService.ObjectDispose(mclsPreviousWordCard, true);

                mclsPreviousWordCard = null;

                CExceptionService.ObjectDispose(mclsCurrentTest, true);

                mclsCurrentTest = null;

                CExceptionService.ObjectDispose(mclsPreviousTest, true);

                mclsPreviousTest = null;

                CExceptionService.ObjectDispose(mclsProgress, true);

                mclsProgress = null;

                // The skin manager goes last, after every control that may use its offsets.
                CExceptionService.ObjectDispose(mclsSkinManager, true);

                mclsSkinManager = null;

                // Unsubscribing from these static events drops the references the static
                // publishers hold to this page. A failure is added as a composite element instead
                // of aborting, so the ad-event unsubscription below still runs.
                try
                {
                    CTextToSpeech.OnSpeechEnded -= CTextToSpeech_OnSpeechEnded;

                    CTextToSpeech.OnTimeoutElapsed -= CTextToSpeech_OnTimeoutElapsed;

                    CTextToSpeech.OnSpeechFailed -= CTextToSpeech_OnSpeechFailed;
                }
                catch (Exception ex)
                {
                    // objThrowException was prepared by BeforeBodyProcess; AfterBodyProcess
                    // receives the collected elements.
                    CExceptionService.CompositeExceptionElementAdd(objThrowException, ex);
                }
                try
                {
                    CAdManagerCommonLogic.OnAdClosedEvent -= AdManager_OnAdClosedEvent;

                    CAdManagerCommonLogic.OnAdVideoRewardedEvent -= AdManager_OnAdVideoRewardedEvent;
                }
                catch (Exception ex)
                {
                    // Same pattern as the speech events: the error is recorded and disposal
                    // completes.
                    CExceptionService.CompositeExceptionElementAdd(objThrowException, ex);
                }
            }
            catch (Exception ex)
            {
                objException = ex;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Logging | MethodErrorHandleTypesEnum.Throws, clsExceptionHandle, objException, objThrowException, null, objExcCurrObj);
        }

        /// <summary>
        /// Supplies the current word to exception reports raised for this page.
        /// </summary>
        List<SExceptionParameter> IExceptionParametersProvider.ParametersGet()
        {
            IExceptionHandle clsExceptionHandle = (APageContent)this;

            Exception objException = null;

            CException objExcCurrObj = null;

            CException objThrowException = null;

            List<SExceptionParameter> clsResult = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Logging, clsExceptionHandle, typeof(UCDictionaryPage), "IExceptionParametersProvider.ParametersGet()", ref objThrowException);

                // If anything fails before this assignment, clsResult stays null and null is
                // returned.
                clsResult = new List<SExceptionParameter>();

                clsResult.Add(new SExceptionParameter("mclsCurrentWord", mclsCurrentWord));
            }
            catch (Exception ex)
            {
                objException = ex;
            }

            // Logging only, so a failure here is recorded but the caller still receives clsResult.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Logging, clsExceptionHandle, objException, objThrowException, null, objExcCurrObj);

            return clsResult;
        }
    }
}
