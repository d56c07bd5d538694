/*
 * Shows one dictionary word card: an image, a row of stars, labels for the original word, its
 * translation, transcription and word forms, a word-form indicator and two buttons whose meaning
 * depends on the data's work mode, SAY or REMEMBER. The constructor creates every child control
 * once. DataRefresh stores the card data, resets the current word form to the main form and fills
 * the controls. Resize stores the size and lays the controls out through InternalResize. In SAY
 * mode the right button steps through the word forms, and past the last one raises the next-card
 * event. Each method runs its body between CExceptionService.BeforeBodyProcess and an after-call
 * that receives any exception caught on the way.
 */
using GalroRio;
using AIPortableService2;
using SolneDex;
using PGDictionaryPage3;
using PGLocalizationConstManager1;
using GarviViaCommonLogic1;
using PGPortableUISettingsProvider2;
using PGXamarinCommonSkin1;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using XALabel1;
using XAButton1;
using XASvgView1;

namespace PGXamarinDictionaryPageSkin4
{
    /// <summary>
    /// Skin for a word card. Besides the AWordCardSkin overrides it implements
    /// IChildObjectsDisposeMethod, so its owner can release every child control the constructor
    /// created.
    /// </summary>
    public class UCWordCardSkin : AWordCardSkin, IChildObjectsDisposeMethod
    {
        #region fields

        /// <summary>
        /// Row of markers for the word forms. ControlsDataRefresh makes it visible only in SAY mode
        /// when the data has more than one word form, and InternalResize positions it only while it
        /// is visible.
        /// </summary>
        private UCWordFormIndicator2 mclsWordFormIndicator = null;

        /// <summary>
        /// Label for the current word form's OriginalValue, placed just below the translation slot.
        /// </summary>
        private UCLabel mclsOriginal = null;

        /// <summary>
        /// Label for the translation. It is visible in SAY mode and hidden in REMEMBER mode, and
        /// InternalResize reads that visibility to decide whether it lays out this label or the
        /// stars.
        /// </summary>
        private UCLabel mclsTranslation = null;

        /// <summary>
        /// Label for the transcription, shown in brackets, or empty when the word form has none.
        /// </summary>
        private UCLabel mclsTranscription = null;

        /// <summary>
        /// SVG picture of the card. It has no data until ControlsDataRefresh applies
        /// mclsData.PictureData with a color mapping.
        /// </summary>
        private UCSvgView mclsImage = null;

        /// <summary>
        /// Palette color the image was last recolored to. It stays null until ControlsDataRefresh
        /// runs. InternalResize compares it with the current palette value and re-applies the SVG
        /// only when the two differ.
        /// </summary>
        private uint? muintWordCardImageColor = null;

        //WorkMode = Remember
        private List<UCSvgView> mlstStars = null;

        /// <summary>
        /// Label listing the word forms built by CCommon.WordFormsStringGet. It is hidden when that
        /// text is empty, and InternalResize then skips it.
        /// </summary>
        private UCLabel mclsWordForms = null;

        //WorkMode = Remember; Say
        private UCButton mclsLeftButton = null;

        //WorkMode = Remember; Say
        private UCButton mclsRightButton = null;

        /// <summary>
        /// Card data set by DataRefresh. The button handlers, NextButtonClick and
        /// ControlsDataRefresh dereference it, so calling any of them before DataRefresh throws,
        /// and the wrapper catches that exception and reports it.
        /// </summary>
        private SWordCardData mclsData = null;

        /// <summary>
        /// Word form now on display. DataRefresh sets it to MainForm and NextButtonClick moves it
        /// to the next entry of WordForms by Position.
        /// </summary>
        private SWordCardWordFormData mclsCurrentWordForm = null;

        /// <summary>
        /// Last size given to Resize. It is null until the first Resize call, so NextButtonClick,
        /// which reads mclsSize.Value to relayout, throws before then.
        /// </summary>
        private SSize? mclsSize = null;
        #endregion;

        #region constructor
        /// <summary>
        /// Builds the child controls and appends them in a fixed order: image, stars, original,
        /// translation, transcription, word forms, indicator, right button, left button. Button
        /// captions, label texts and the image data are left empty here and set later by
        /// ControlsDataRefresh.
        /// </summary>
        public UCWordCardSkin()
        {
            IExceptionHandle lclsExceptionHandle = this;
            // The constructor takes no arguments, so no parameter table is passed to the finalizer
            // call.
            object[,] larrParameters = null;
            Type lclsMethodType = typeof(UCWordCardSkin);
            string lstrMethodName = "UCWordCardSkin()";
            // Declared outside the loop so the finally block can still reach the star created last
            // if the body fails.
            UCSvgView lclsStar = null;
            Exception lclsFinallyException = null;
            CException lclsMethodException = null;
            CException lclsCompositeException = null;
            try
            {
                // Constructors use the INSTANCE_CONSTRUCTOR variant, and their error path ends in
                // AfterFinalizerProcess rather than AfterBodyProcess.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.INSTANCE_CONSTRUCTOR, lclsExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

                // A new card has no layout size until the first Resize call.
                mclsSize = null;

                // Palette, fonts and sizes are read once here for the initial styling of the
                // children.
                var lclsDictionaryPageColors = CColorProvider.DictionaryPageColors2Get();
                var lclsDictionaryPageFonts = CFontProvider.CommonFontsGet();
                var lclsCommonColors = CColorProvider.CommonColorsGet();                
                var lclsDictionaryPageSizes = CSizeProvider.DictionaryPageSkinSizes2Get();
                var lclsCommonSizes = CSizeProvider.CommonSkinSizesGet();

                // The image handler is wired before ChildAppend, so errors raised by the child at
                // any later point reach Handler_OnErrorOccurred.
                mclsImage = new UCSvgView();
                mclsImage.OnErrorOccurred += Handler_OnErrorOccurred;
                ChildAppend(mclsImage);

                // The number of stars comes from WordCardStarsCount in the size provider. A count
                // of zero leaves the list empty, and the star layout in InternalResize then places
                // nothing.
                mlstStars = new List<UCSvgView>();
                for (int lintCounter = 0; lintCounter < lclsDictionaryPageSizes.WordCardStarsCount; lintCounter++)
                {
                    lclsStar = new UCSvgView();
                    lclsStar.OnErrorOccurred += Handler_OnErrorOccurred;
                    ChildAppend(lclsStar);
                    mlstStars.Add(lclsStar);
                    var lclsStarSettings = new SSvgViewSettings();
                    // Every star starts with the EMPTY_STAR icon. Only the resource name from the
                    // graphic provider is copied into the view settings.
                    var lclsSvgSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.EMPTY_STAR);
                    lclsStarSettings.Name = lclsSvgSettings.ResourceName;
                    lclsStar.SettingsApply(lclsStarSettings);
                }

                // The text block from CUserInterface is cast to UCLabel, so the cast throws if the
                // factory returns another type. The catch block then turns that exception into the
                // method exception.
                mclsOriginal = (UCLabel)CUserInterface.TextBlockCreate();
                mclsOriginal.OnErrorOccurred += Handler_OnErrorOccurred;

                // Word wrap with centered text on both axes lets a long original word break over
                // lines within its fixed-height slot.
                mclsOriginal.LineBreakMode = LineBreakMode.WordWrap;
                mclsOriginal.HorizontalTextAlignment = TextAlignment.Center;
                mclsOriginal.VerticalTextAlignment = TextAlignment.Center;
                // The colors come from the dictionary page palette entry for this label. The
                // translation, transcription and word forms labels each get their own entry below.
                CColorManager.ColorSettingsApply(mclsOriginal, lclsDictionaryPageColors.WordCardOriginalColorSettings);
                ChildAppend(mclsOriginal);

                mclsTranslation = (UCLabel)CUserInterface.TextBlockCreate();
                mclsTranslation.OnErrorOccurred += Handler_OnErrorOccurred;

                mclsTranslation.LineBreakMode = LineBreakMode.WordWrap;
                mclsTranslation.HorizontalTextAlignment = TextAlignment.Center;
                mclsTranslation.VerticalTextAlignment = TextAlignment.Center;
                CColorManager.ColorSettingsApply(mclsTranslation, lclsDictionaryPageColors.WordCardTranslationColorSettings);
                ChildAppend(mclsTranslation);

                mclsTranscription = (UCLabel)CUserInterface.TextBlockCreate();
                mclsTranscription.OnErrorOccurred += Handler_OnErrorOccurred;

                mclsTranscription.LineBreakMode = LineBreakMode.WordWrap;
                mclsTranscription.HorizontalTextAlignment = TextAlignment.Center;
                mclsTranscription.VerticalTextAlignment = TextAlignment.Center;
                CColorManager.ColorSettingsApply(mclsTranscription, lclsDictionaryPageColors.WordCardTranscriptionColorSettings);
                ChildAppend(mclsTranscription);

                mclsWordForms = (UCLabel)CUserInterface.TextBlockCreate();
                mclsWordForms.OnErrorOccurred += Handler_OnErrorOccurred;

                mclsWordForms.LineBreakMode = LineBreakMode.WordWrap;
                // Unlike the other three labels, the word forms text is aligned to the start of
                // the line. InternalResize still centers the label box itself horizontally.
                mclsWordForms.HorizontalTextAlignment = TextAlignment.Start;
                mclsWordForms.VerticalTextAlignment = TextAlignment.Center;
                CColorManager.ColorSettingsApply(mclsWordForms, lclsDictionaryPageColors.WordCardWordFormsColorSettings);
                ChildAppend(mclsWordForms);

                // The indicator gets no data here. ControlsDataRefresh fills it in SAY mode.
                mclsWordFormIndicator = new UCWordFormIndicator2();
                mclsWordFormIndicator.OnErrorOccurred += Handler_OnErrorOccurred;
                ChildAppend(mclsWordFormIndicator);

                // In SAY mode the right button advances through the word forms, and in REMEMBER
                // mode it raises the remember event. See RightButton_OnButtonTap.
                mclsRightButton = new UCButton();
                mclsRightButton.OnErrorOccurred += Handler_OnErrorOccurred;
                mclsRightButton.OnButtonTap += RightButton_OnButtonTap;

                // These skin settings carry no caption. ControlsDataRefresh sets the caption for
                // the current work mode through ContentRefresh.
                var lclsRightButtonSkinSettings = new SCommonButtonSkinSettings();
                lclsRightButtonSkinSettings.ColorSettings = lclsDictionaryPageColors.ButtonsColorSettings;
                lclsRightButtonSkinSettings.FontSettings = lclsDictionaryPageFonts.ButtonsFont;
                lclsRightButtonSkinSettings.FixedHeight = lclsCommonSizes.ButtonsHeight;

                var lclsRightButtonSettings = new SButtonSettings();
                lclsRightButtonSettings.ButtonType = ButtonTypesEnum.STANDARD;
                lclsRightButtonSettings.IsEnabled = true;
                // The button skin is named by assembly and type name, and the skin settings above
                // travel with the reference as its payload.
                lclsRightButtonSettings.SkinManager = new SDynamicReference("PGXamarinCommonSkin1", "PGXamarinCommonSkin1.CCommonButtonSkinManager", lclsRightButtonSkinSettings);
                mclsRightButton.SettingsApply(lclsRightButtonSettings);
                // The button's Control is appended, not the UCButton wrapper itself.
                ChildAppend(mclsRightButton.Control);

                // In SAY mode the left button raises the say event, and in REMEMBER mode it raises
                // the not-remember event. See LeftButton_OnButtonTap.
                mclsLeftButton = new UCButton();
                mclsLeftButton.OnErrorOccurred += Handler_OnErrorOccurred;
                mclsLeftButton.OnButtonTap += LeftButton_OnButtonTap;

                var lclsLeftButtonSkinSettings = new SCommonButtonSkinSettings();
                lclsLeftButtonSkinSettings.ColorSettings = lclsDictionaryPageColors.ButtonsColorSettings;
                lclsLeftButtonSkinSettings.FontSettings = lclsDictionaryPageFonts.ButtonsFont;
                lclsLeftButtonSkinSettings.FixedHeight = lclsCommonSizes.ButtonsHeight;

                var lclsLeftButtonSettings = new SButtonSettings();
                lclsLeftButtonSettings.ButtonType = ButtonTypesEnum.STANDARD;
                lclsLeftButtonSettings.IsEnabled = true;
                lclsLeftButtonSettings.SkinManager = new SDynamicReference("PGXamarinCommonSkin1", "PGXamarinCommonSkin1.CCommonButtonSkinManager", lclsLeftButtonSkinSettings);
                mclsLeftButton.SettingsApply(lclsLeftButtonSettings);
                ChildAppend(mclsLeftButton.Control);
            }
            catch (Exception lclsException)
            {
                // The caught exception is wrapped once here. The finally block then decides on
                // cleanup from whether this wrapper exists.
                lclsMethodException = CExceptionService.MethodExceptionCreate(lclsExceptionHandle, lclsException);
            }
            finally
            {
                try
                {
                    // The composite exception is opened in the finally block, so failures during
                    // cleanup can be gathered alongside the method exception.
                    lclsCompositeException = CExceptionService.CompositeExceptionOpen();
                    // If the body failed, only the star held in lclsStar is disposed here. That is
                    // the one created last, and it is null if the failure came before the star
                    // loop.
                    if (lclsMethodException != null)
                    {
                        CExceptionService.ObjectDispose(lclsStar, true);
                    }
                }
                catch (Exception lclsLastException)
                {
                    // An exception thrown while cleaning up is kept aside and handed to
                    // AfterFinalizerProcess, so it does not replace the method exception.
                    lclsFinallyException = lclsLastException;
                }
                // Receives the method exception, the composite exception and any cleanup exception
                // together.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.INSTANCE_CONSTRUCTOR, lclsExceptionHandle, lclsMethodException, lclsCompositeException, lclsFinallyException, larrParameters);
            }
        }

        /// <summary>
        /// Handles taps on the right button according to mclsData.WorkMode. SAY advances the word
        /// form and REMEMBER raises the remember event. Any other mode does nothing.
        /// </summary>
        private void RightButton_OnButtonTap(UCButton iSender)
        {
            IExceptionHandle lclsExceptionHandle = this;
            // The sender is recorded with the method name, so AfterBodyProcess can include it when
            // reporting a caught exception.
            object[,] larrParameters = new object[,] { { "iSender", iSender } };
            Type lclsMethodType = typeof(UCWordCardSkin);
            string lstrMethodName = "RightButton_OnButtonTap(XAButton1.UCButton)";
            Exception lclsBodyException = null;
            CException lclsAdditionalException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EVENT_HANDLER, lclsExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

                // mclsData is null until DataRefresh has run. A tap before that throws here, and
                // the exception goes to AfterBodyProcess.
                if (mclsData.WorkMode == WordCardWorkModesEnum.SAY)
                {
                    NextButtonClick();
                }
                else if (mclsData.WorkMode == WordCardWorkModesEnum.REMEMBER)
                {
                    OnRememberButtonClickInvoke();
                }
            }
            catch (Exception lclsException)
            {
                lclsBodyException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EVENT_HANDLER, lclsExceptionHandle, lclsBodyException, lclsCompositeException, larrParameters, lclsAdditionalException);
        }

        /// <summary>
        /// Moves to the word form after the current one, ordered by Position. If there is none, it
        /// raises the next-button event instead. The whole method runs only from the right button
        /// in SAY mode.
        /// </summary>
        private void NextButtonClick()
        {
            IExceptionHandle lclsExceptionHandle = this;
            object[,] larrParameters = null;
            Type lclsMethodType = typeof(UCWordCardSkin);
            string lstrMethodName = "NextButtonClick()";
            Exception lclsBodyException = null;
            CException lclsAdditionalException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.INTERNAL_METHOD, lclsExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

                // The sort runs in place on the list the card data owns, so the indicator and the
                // word forms label, which read the same list, see it in Position order from now
                // on.
                mclsData.WordForms.Sort((iFirstValue, iSecondValue) => { return iFirstValue.Position.CompareTo(iSecondValue.Position); });
                SWordCardWordFormData lclsNewWordForm = null;
                // Finds the current form by == and takes its successor. For positions 1, 2, 3 with
                // the current form at index 0, the result is index 1. The current form at the last
                // index, or a current form not found in the list, leaves the result null.
                for (int lintCounter = 0; lintCounter <= mclsData.WordForms.Count - 1; lintCounter++)
                {
                    if (mclsData.WordForms[lintCounter] == mclsCurrentWordForm && (lintCounter < mclsData.WordForms.Count - 1))
                    {
                        lclsNewWordForm = mclsData.WordForms[lintCounter + 1];
                        break;
                    }
                }

                // No successor means the card has shown its last word form, so control passes to
                // the owner through the next-button event.
                if (lclsNewWordForm == null)
                {
                    OnNextButtonClickInvoke();
                }
                else
                {
                    // The old form is kept so the change event can report both the previous form
                    // and the new one.
                    var lclsOldWordForm = mclsCurrentWordForm;
                    mclsCurrentWordForm = lclsNewWordForm;
                    // The controls are refreshed before the layout, because InternalResize reads
                    // the indicator, translation and word forms visibility and the word forms text
                    // that ControlsDataRefresh sets.
                    ControlsDataRefresh();
                    // mclsSize.Value throws if Resize has never run. The catch block below then
                    // reports the exception, after mclsCurrentWordForm has already changed.
                    InternalResize(mclsSize.Value);
                    OnWordFormChangeInvoke(lclsOldWordForm, mclsCurrentWordForm);
                }
            }
            catch (Exception lclsException)
            {
                lclsBodyException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.INTERNAL_METHOD, lclsExceptionHandle, lclsBodyException, lclsCompositeException, larrParameters, lclsAdditionalException);
        }

        /// <summary>
        /// Handles taps on the left button according to mclsData.WorkMode. SAY raises the say event
        /// and REMEMBER raises the not-remember event. Any other mode does nothing.
        /// </summary>
        private void LeftButton_OnButtonTap(UCButton iSender)
        {
            IExceptionHandle lclsExceptionHandle = this;
            object[,] larrParameters = new object[,] { { "iSender", iSender } };
            Type lclsMethodType = typeof(UCWordCardSkin);
            string lstrMethodName = "LeftButton_OnButtonTap(XAButton1.UCButton)";
            Exception lclsBodyException = null;
            CException lclsAdditionalException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EVENT_HANDLER, lclsExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

                if (mclsData.WorkMode == WordCardWorkModesEnum.SAY)
                {
                    OnSayClickInvoke();
                }
                else if (mclsData.WorkMode == WordCardWorkModesEnum.REMEMBER)
                {
                    OnNotRememberButtonClickInvoke();
                }
            }
            catch (Exception lclsException)
            {
                lclsBodyException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EVENT_HANDLER, lclsExceptionHandle, lclsBodyException, lclsCompositeException, larrParameters, lclsAdditionalException);
        }

        //WorkMode = Say,Remember
        private void ControlsDataRefresh()
        {
            // Copies mclsData and mclsCurrentWordForm into the child controls. It sets button
            // captions, image data, the indicator, label texts and the visibility that
            // InternalResize relies on. It does not position anything, so a layout call must
            // follow for size changes to show.
            IExceptionHandle lclsExceptionHandle = this;
            object[,] larrParameters = null;
            Type lclsMethodType = typeof(UCWordCardSkin);
            string lstrMethodName = "ControlsDataRefresh()";
            Exception lclsBodyException = null;
            CException lclsAdditionalException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.INTERNAL_METHOD, lclsExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

                var lclsDictionaryPageColors = CColorProvider.DictionaryPageColors2Get();
                var lclsCommonColors = CColorProvider.CommonColorsGet();                
                var lclsCommonSizes = CSizeProvider.CommonSkinSizesGet();
                var lclsDictionaryPageFonts = CFontProvider.CommonFontsGet();

                //WorkMode = Say,Remember
                var lclsLeftButtonSkinSettings = new SCommonButtonSkinSettings();
                // The left button caption follows the work mode, speak in SAY and not-remember in
                // REMEMBER. A mode outside these two leaves the caption unset.
                if (mclsData.WorkMode == WordCardWorkModesEnum.SAY)
                {
                    lclsLeftButtonSkinSettings.Caption = CConstManager.DictionaryPage.SPEAK_BUTTON_CAPTION;
                }
                else if (mclsData.WorkMode == WordCardWorkModesEnum.REMEMBER)
                {
                    lclsLeftButtonSkinSettings.Caption = CConstManager.DictionaryPage.NOT_REMEMBER_BUTTON_CAPTION;
                }
                lclsLeftButtonSkinSettings.ColorSettings = lclsDictionaryPageColors.ButtonsColorSettings;
                lclsLeftButtonSkinSettings.FontSettings = lclsDictionaryPageFonts.ButtonsFont;
                lclsLeftButtonSkinSettings.FixedHeight = lclsCommonSizes.ButtonsHeight;
                // ContentRefresh receives the whole skin settings, so colors, font and height are
                // re-sent together with the caption.
                mclsLeftButton.ContentRefresh(lclsLeftButtonSkinSettings);

                //WorkMode = Say,Remember
                var lclsRightButtonSkinSettings = new SCommonButtonSkinSettings();
                // The right button caption is next in SAY and remember in REMEMBER, matching the
                // actions in RightButton_OnButtonTap.
                if (mclsData.WorkMode == WordCardWorkModesEnum.SAY)
                {
                    lclsRightButtonSkinSettings.Caption = CConstManager.DictionaryPage.NEXT_BUTTON_CAPTION;
                }
                else if (mclsData.WorkMode == WordCardWorkModesEnum.REMEMBER)
                {
                    lclsRightButtonSkinSettings.Caption = CConstManager.DictionaryPage.REMEMBER_BUTTON_CAPTION;
                }
                lclsRightButtonSkinSettings.ColorSettings = lclsDictionaryPageColors.ButtonsColorSettings;
                lclsRightButtonSkinSettings.FontSettings = lclsDictionaryPageFonts.ButtonsFont;
                lclsRightButtonSkinSettings.FixedHeight = lclsCommonSizes.ButtonsHeight;
                mclsRightButton.ContentRefresh(lclsRightButtonSkinSettings);
                
                // The picture is recolored by mapping the palette's Image color to its
                // WordCardImage color.
                var lclsSvgSettings = new SSvgViewSettings();
                lclsSvgSettings.Data = mclsData.PictureData;
                lclsSvgSettings.ColorMapping = new Dictionary<uint, uint>();
                lclsSvgSettings.ColorMapping.Add(lclsDictionaryPageColors.Image, lclsDictionaryPageColors.WordCardImage);
                mclsImage.SettingsApply(lclsSvgSettings);

                // The color just applied is recorded, so InternalResize can tell whether the
                // palette has changed since.
                muintWordCardImageColor = lclsDictionaryPageColors.WordCardImage;
                
                //WorkMode = Say
                if (mclsData.WorkMode == WordCardWorkModesEnum.SAY && mclsData.WordForms.Count > 1)
                {
                    // The indicator gets the full word form list and the current form, so it can
                    // mark where the card stands in the sequence.
                    mclsWordFormIndicator.DataRefresh(mclsData.WordForms, mclsCurrentWordForm);
                    mclsWordFormIndicator.Visible = true;
                }
                else
                {
                    // With one word form or none, or outside SAY mode, the indicator is hidden,
                    // and InternalResize leaves it unpositioned.
                    mclsWordFormIndicator.Visible = false;
                }
                
                // The original label always shows the current word form, so it changes as
                // NextButtonClick moves through the forms.
                mclsOriginal.Text = mclsCurrentWordForm.OriginalValue;

                // In SAY mode the translation replaces the stars in the same slot. InternalResize
                // positions whichever of the two is shown.
                if (mclsData.WorkMode == WordCardWorkModesEnum.SAY)
                {
                    mclsTranslation.Text = mclsCurrentWordForm.Translation;
                    mclsTranslation.IsVisible = true;

                    foreach (var lclsStar in mlstStars)
                    {
                        lclsStar.IsVisible = false;
                    }
                }
                else if (mclsData.WorkMode == WordCardWorkModesEnum.REMEMBER)
                {
                    // In REMEMBER mode the translation is hidden and the stars take its place. In
                    // any other mode the visibility of both stays as it was.
                    mclsTranslation.IsVisible = false;

                    //WorkMode = Remember
                    foreach (var lclsStar in mlstStars)
                    {
                        lclsStar.IsVisible = true;
                    }
                }
                
                // A null transcription gives an empty label, while a transcription such as abc is
                // shown as "[ abc ]".
                if (mclsCurrentWordForm.Transcription == null)
                {
                    mclsTranscription.Text = string.Empty;
                }
                else
                {
                    mclsTranscription.Text = "[ " + mclsCurrentWordForm.Transcription + " ]";
                }

                // The word forms text is built from both the main form and the full list. It does
                // not depend on which form is current.
                mclsWordForms.Text = CCommon.WordFormsStringGet(mclsData.MainForm, mclsData.WordForms);
                // An empty text hides the label, and InternalResize then skips sizing it.
                if (mclsWordForms.Text.Length == 0)
                {
                    mclsWordForms.IsVisible = false;
                }
                else
                {
                    mclsWordForms.IsVisible = true;
                }
            }
            catch (Exception lclsException)
            {
                lclsBodyException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.INTERNAL_METHOD, lclsExceptionHandle, lclsBodyException, lclsCompositeException, larrParameters, lclsAdditionalException);
        }
        #endregion;

        #region AWordCardSkin
        /// <summary>
        /// Entry point for new card data. It stores the data, starts from the main form and fills
        /// the controls. It does not relayout, so the owner must call Resize to position the new
        /// content, and that call is also what sets mclsSize for NextButtonClick.
        /// </summary>
        public override void DataRefresh(SWordCardData iData)
        {
            IExceptionHandle lclsExceptionHandle = this;
            object[,] larrParameters = new object[,] { { "iData", iData } };
            Type lclsMethodType = typeof(UCWordCardSkin);
            string lstrMethodName = "DataRefresh(PGDictionaryPage3.SWordCardData)";
            Exception lclsBodyException = null;
            CException lclsAdditionalException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.METHOD, lclsExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

                mclsData = iData;
                // Each refresh restarts at MainForm, even when the same data object is passed
                // again.
                mclsCurrentWordForm = mclsData.MainForm;
                ControlsDataRefresh();

                //WorkMode = Say
                if (iData.WorkMode == WordCardWorkModesEnum.SAY)
                {
                    // In SAY mode the owner is told which form is shown first. A null previous
                    // form marks this as the start of the card rather than a step.
                    OnWordFormChangeInvoke(null, mclsCurrentWordForm);
                }
            }
            catch (Exception lclsException)
            {
                lclsBodyException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.METHOD, lclsExceptionHandle, lclsBodyException, lclsCompositeException, larrParameters, lclsAdditionalException);
        }
        #endregion;

        #region AUIElement
        /// <summary>
        /// Receives errors raised by any child control and passes them on through
        /// OnErrorOccurredNotIsolationHandle, with this skin as the reporting object.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            IExceptionHandle lclsExceptionHandle = this;
            object[,] larrParameters = new object[,] { { "iSender", iSender }, { "iException", iException } };
            Type lclsMethodType = typeof(UCWordCardSkin);
            string lstrMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
            Exception lclsBodyException = null;
            CException lclsAdditionalException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EVENT_HANDLER, lclsExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception lclsException)
            {
                lclsBodyException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EVENT_HANDLER, lclsExceptionHandle, lclsBodyException, lclsCompositeException, larrParameters, lclsAdditionalException);
        }

        /// <summary>
        /// The height is not fixed, as IsFixedHeight returns false, so this returns 0 for any
        /// width.
        /// </summary>
        public override double FixedHeightGet(double iWidth)
        {
            IExceptionHandle lclsExceptionHandle = this;
            object[,] larrParameters = new object[,] { { "iWidth", iWidth } };
            Type lclsMethodType = typeof(UCWordCardSkin);
            string lstrMethodName = "FixedHeightGet(System.Double)";
            double ldblResult = 0;
            Exception lclsBodyException = null;
            CException lclsAdditionalException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.METHOD, lclsExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);
            }
            catch (Exception lclsException)
            {
                lclsBodyException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.METHOD, lclsExceptionHandle, lclsBodyException, lclsCompositeException, larrParameters, lclsAdditionalException);
            
            return ldblResult;
        }

        /// <summary>
        /// The width is not fixed, as IsFixedWidth returns false, so this returns 0.
        /// </summary>
        public override double FixedWidthGet()
        {
            IExceptionHandle lclsExceptionHandle = this;
            object[,] larrParameters = null;
            Type lclsMethodType = typeof(UCWordCardSkin);
            string lstrMethodName = "FixedWidthGet()";
            double ldblResult = 0;
            Exception lclsBodyException = null;
            CException lclsAdditionalException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.METHOD, lclsExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);
            }
            catch (Exception lclsException)
            {
                lclsBodyException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.METHOD, lclsExceptionHandle, lclsBodyException, lclsCompositeException, larrParameters, lclsAdditionalException);

            return ldblResult;
        }

        /// <summary>
        /// The card reports a flexible height. The lower bound comes from MinHeightGet.
        /// </summary>
        public override bool IsFixedHeight()
        {
            IExceptionHandle lclsExceptionHandle = this;
            object[,] larrParameters = null;
            Type lclsMethodType = typeof(UCWordCardSkin);
            string lstrMethodName = "IsFixedHeight()";
            bool lblnResult = false;
            Exception lclsBodyException = null;
            CException lclsAdditionalException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.METHOD, lclsExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);
                lblnResult = false;
            }
            catch (Exception lclsException)
            {
                lclsBodyException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.METHOD, lclsExceptionHandle, lclsBodyException, lclsCompositeException, larrParameters, lclsAdditionalException);

            return lblnResult;
        }

        /// <summary>
        /// The card reports a flexible width. The lower bound comes from MinWidthGet.
        /// </summary>
        public override bool IsFixedWidth()
        {
            IExceptionHandle lclsExceptionHandle = this;
            object[,] larrParameters = null;
            Type lclsMethodType = typeof(UCWordCardSkin);
            string lstrMethodName = "IsFixedWidth()";
            bool lblnResult = false;
            Exception lclsBodyException = null;
            CException lclsAdditionalException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.METHOD, lclsExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);
                lblnResult = false;
            }
            catch (Exception lclsException)
            {
                lclsBodyException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.METHOD, lclsExceptionHandle, lclsBodyException, lclsCompositeException, larrParameters, lclsAdditionalException);

            return lblnResult;
        }

        /// <summary>
        /// Reads the current size tables and delegates to InternalMinHeightGet. It returns 0 if
        /// that call throws, because the result starts at 0.
        /// </summary>
        public override double MinHeightGet(double iWidth)
        {
            IExceptionHandle lclsExceptionHandle = this;
            object[,] larrParameters = new object[,] { { "iWidth", iWidth } };
            Type lclsMethodType = typeof(UCWordCardSkin);
            string lstrMethodName = "MinHeightGet(System.Double)";
            double ldblResult = 0;
            Exception lclsBodyException = null;
            CException lclsAdditionalException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.METHOD, lclsExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

                var lclsSizes = CSizeProvider.DictionaryPageSkinSizes2Get();
                var lclsCommonSizes = CSizeProvider.CommonSkinSizesGet();
                ldblResult = InternalMinHeightGet(lclsSizes, lclsCommonSizes, iWidth);
            }
            catch (Exception lclsException)
            {
                lclsBodyException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.METHOD, lclsExceptionHandle, lclsBodyException, lclsCompositeException, larrParameters, lclsAdditionalException);
            
            return ldblResult;
        }

        /// <summary>
        /// The minimum width is the largest of three needs: the two buttons side by side with their
        /// offsets and the separator, the word forms box at its maximum width, and the image. For
        /// example, button terms of 100 and 110 with an 8 wide separator give 218. A word forms
        /// term of 250 and an image term of 200 then make the result 250.
        /// </summary>
        private double InternalMinWidthGet(SDictionaryPageSkinSizes iSizes, SCommonSkinSizes iCommonSizes)
        {
            IExceptionHandle lclsExceptionHandle = this;
            object[,] larrParameters = new object[,] { { "iSizes", iSizes }, { "iCommonSizes", iCommonSizes } };
            Type lclsMethodType = typeof(UCWordCardSkin);
            string lstrMethodName = "InternalMinWidthGet(PGPortableUISettingsProvider2.SDictionaryPageSkinSizes, PGPortableUISettingsProvider2.SCommonSkinSizes)";
            double ldblResult = 0;
            Exception lclsBodyException = null;
            CException lclsAdditionalException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.INTERNAL_METHOD, lclsExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

                //WorkMode = Say,Remember
                var lclsWidth = CPolyglotCommonLogic.ControlMinWidthGet(mclsRightButton.MinWidthGet(), iCommonSizes.SpeakButtonOffset) + CPolyglotCommonLogic.ControlMinWidthGet(mclsLeftButton.MinWidthGet(), iCommonSizes.NextButtonOffset) + iCommonSizes.ButtonsSeparatorWidth;
                
                double lclsControlWidth = CPolyglotCommonLogic.ControlMinWidthGet(iSizes.WordCardWordFormsMaxSize.Width, iSizes.WordCardWordFormsOffset);
                lclsWidth = Math.Max(lclsWidth, lclsControlWidth);

                double lclsControlWidth2 = CPolyglotCommonLogic.ControlMinWidthGet(iSizes.WordCardImageSize.Width, iSizes.WordCardImageOffset);
                lclsWidth = Math.Max(lclsWidth, lclsControlWidth2);

                ldblResult = lclsWidth;
            }
            catch (Exception lclsException)
            {
                lclsBodyException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.INTERNAL_METHOD, lclsExceptionHandle, lclsBodyException, lclsCompositeException, larrParameters, lclsAdditionalException);

            return ldblResult;
        }

        //WorkMode = Say,Remember
        private double InternalMinHeightGet(SDictionaryPageSkinSizes iSizes, SCommonSkinSizes iCommonSizes, double iWidth)
        {
            // The minimum height stacks the fixed rows from top to bottom: original, translation
            // and transcription heights with their offsets, the two word forms offsets with zero
            // content height, and the button height with NextButtonOffset. The word forms text
            // height is not included, since it is only known at layout time.
            IExceptionHandle lclsExceptionHandle = this;
            object[,] larrParameters = new object[,] { { "iSizes", iSizes }, { "iCommonSizes", iCommonSizes }, { "iWidth", iWidth } };
            Type lclsMethodType = typeof(UCWordCardSkin);
            string lstrMethodName = "InternalMinHeightGet(PGPortableUISettingsProvider2.SDictionaryPageSkinSizes, PGPortableUISettingsProvider2.SCommonSkinSizes, System.Double)";
            double ldblResult = 0;
            Exception lclsBodyException = null;
            CException lclsAdditionalException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.INTERNAL_METHOD, lclsExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);
                ldblResult = CPolyglotCommonLogic.ControlMinHeightGet(iSizes.WordCardOriginalHeight, iSizes.WordCardOriginalOffset) +
                       CPolyglotCommonLogic.ControlMinHeightGet(iSizes.WordCardTranslationHeight, iSizes.WordCardTranslationOffset) +
                       CPolyglotCommonLogic.ControlMinHeightGet(iSizes.WordCardTranscriptionHeight, iSizes.WordCardTranscriptionOffset) +
                       CPolyglotCommonLogic.ControlMinHeightGet(0, iSizes.WordCardWordFormsOffset) +
                       CPolyglotCommonLogic.ControlMinHeightGet(0, iSizes.WordCardWordFormsTextOffset) +
                       CPolyglotCommonLogic.ControlMinHeightGet(iCommonSizes.ButtonsHeight, iCommonSizes.NextButtonOffset);
            }
            catch (Exception lclsException)
            {
                lclsBodyException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.INTERNAL_METHOD, lclsExceptionHandle, lclsBodyException, lclsCompositeException, larrParameters, lclsAdditionalException);

            return ldblResult;
        }

        /// <summary>
        /// Reads the current size tables and delegates to InternalMinWidthGet, which InternalResize
        /// also uses to clamp the layout width.
        /// </summary>
        public override double MinWidthGet()
        {
            IExceptionHandle lclsExceptionHandle = this;
            object[,] larrParameters = null;
            Type lclsMethodType = typeof(UCWordCardSkin);
            string lstrMethodName = "MinWidthGet()";
            double ldblResult = 0;
            Exception lclsBodyException = null;
            CException lclsAdditionalException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.METHOD, lclsExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

                var lclsSizes = CSizeProvider.DictionaryPageSkinSizes2Get();
                var lclsCommonSizes = CSizeProvider.CommonSkinSizesGet();
                ldblResult = InternalMinWidthGet(lclsSizes, lclsCommonSizes);
            }
            catch (Exception lclsException)
            {
                lclsBodyException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.METHOD, lclsExceptionHandle, lclsBodyException, lclsCompositeException, larrParameters, lclsAdditionalException);

            return ldblResult;
        }

        /// <summary>
        /// Lays out every visible child inside the given size, clamped up to the minimum size. It
        /// re-applies fonts, recolors the image if the palette changed, then places the indicator,
        /// image, translation or stars, original, transcription, word forms and both buttons. It
        /// reads control visibility, so it must run after ControlsDataRefresh.
        /// </summary>
        private void InternalResize(SSize iSize)
        {
            IExceptionHandle lclsExceptionHandle = this;
            object[,] larrParameters = new object[,] { { "iSize", iSize } };
            Type lclsMethodType = typeof(UCWordCardSkin);
            string lstrMethodName = "InternalResize(AIPortableService2.SSize)";
            Exception lclsBodyException = null;
            CException lclsAdditionalException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.INTERNAL_METHOD, lclsExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

                // Fonts are re-applied on every layout pass, so changes in the font provider show
                // at the next resize.
                var lclsDictionaryPageFonts = CFontProvider.DictionaryPageFontsGet();
                CFontManager.FontSettingsApply(mclsOriginal, lclsDictionaryPageFonts.WordCardOriginalFont);
                CFontManager.FontSettingsApply(mclsTranslation, lclsDictionaryPageFonts.WordCardTranslationFont);
                CFontManager.FontSettingsApply(mclsTranscription, lclsDictionaryPageFonts.WordCardTranscriptionFont);
                CFontManager.FontSettingsApply(mclsWordForms, lclsDictionaryPageFonts.WordCardWordFormsFont);

                var lclsDictionaryPageSkinSizes = CSizeProvider.DictionaryPageSkinSizes2Get();
                var lclsCommonSkinSizes = CSizeProvider.CommonSkinSizesGet();
                var lclsDictionaryPageColors = CColorProvider.DictionaryPageColors2Get();
                // The width is clamped first, because the minimum height is computed from the
                // actual width. A request 200 wide with a minimum of 250 is laid out at 250.
                var lclsMinWidth = InternalMinWidthGet(lclsDictionaryPageSkinSizes, lclsCommonSkinSizes);
                double lclsActualWidth = Math.Max(iSize.Width, lclsMinWidth);
                var lclsMinHeight = InternalMinHeightGet(lclsDictionaryPageSkinSizes, lclsCommonSkinSizes, lclsActualWidth);
                // The height never drops below the stacked minimum rows. A taller request keeps
                // its extra space, and that space sits above the bottom-anchored image and
                // buttons.
                double lclsActualHeight = Math.Max(iSize.Height, lclsMinHeight);

                // The indicator is placed within the whole card rectangle using its own offset,
                // and is then told its new size.
                if (mclsWordFormIndicator.Visible)
                {
                    var lclsIndicatorPosition = CPolyglotCommonLogic.ControlPositionGet(0, 0, lclsActualWidth, lclsActualHeight, lclsDictionaryPageSkinSizes.WordCardIndicator2Offset, mclsWordFormIndicator);
                    mclsWordFormIndicator.SizeAndPositionSet(lclsIndicatorPosition);
                    mclsWordFormIndicator.Resize(lclsIndicatorPosition.Width, lclsIndicatorPosition.Height);
                }

                var lclsImagePosition = new SRect();
                // Recoloring happens only when a color was recorded and the palette value now
                // differs. Before the first ControlsDataRefresh the field is null and this step is
                // skipped.
                if (muintWordCardImageColor.HasValue && muintWordCardImageColor.Value != lclsDictionaryPageColors.WordCardImage)
                {
                    var lclsSvgViewSettings = new SSvgViewSettings();
                    lclsSvgViewSettings.Data = mclsData.PictureData;
                    lclsSvgViewSettings.ColorMapping = new Dictionary<uint, uint>();
                    lclsSvgViewSettings.ColorMapping.Add(lclsDictionaryPageColors.Image, lclsDictionaryPageColors.WordCardImage);
                    mclsImage.SettingsApply(lclsSvgViewSettings);
                    muintWordCardImageColor = lclsDictionaryPageColors.WordCardImage;
                }
                lclsImagePosition.Width = lclsDictionaryPageSkinSizes.WordCardImageSize.Width;
                lclsImagePosition.Height = lclsDictionaryPageSkinSizes.WordCardImageSize.Height;
                // The image is centered horizontally and anchored to the bottom. On a 300 by 500
                // card with a 100 by 100 image and a bottom offset of 70, Left is ceil(200/2) =
                // 100 and Top is 500 - 70 - 100 = 330.
                lclsImagePosition.Left = Math.Ceiling((lclsActualWidth - lclsImagePosition.Width) / 2);
                lclsImagePosition.Top = lclsActualHeight - (double)lclsDictionaryPageSkinSizes.WordCardImageOffset.Offsets.Bottom - lclsImagePosition.Height;
                mclsImage.SizeAndPositionSet(lclsImagePosition);


                // The translation rectangle is computed even when the label is hidden, because the
                // stars and the original label are positioned from it.
                var TranslationControlPosition = new SRect();
                TranslationControlPosition.Width = lclsActualWidth - lclsDictionaryPageSkinSizes.WordCardTranslationOffset.Offsets.Left.Value - lclsDictionaryPageSkinSizes.WordCardTranslationOffset.Offsets.Right.Value;
                TranslationControlPosition.Height = lclsDictionaryPageSkinSizes.WordCardTranslationHeight;
                TranslationControlPosition.Left = lclsDictionaryPageSkinSizes.WordCardTranslationOffset.Offsets.Left.Value;
                TranslationControlPosition.Top = lclsDictionaryPageSkinSizes.WordCardTranslationOffset.Offsets.Top.Value;
                if (mclsTranslation.IsVisible)
                {
                    mclsTranslation.SizeAndPositionSet(TranslationControlPosition);
                }
                // The stars replace the translation in its slot, as one row centered inside it.
                // For 5 stars 20 wide with 4 between them, the row is 5*20 + 4*4 = 116 wide. In a
                // slot 280 wide it starts floor(164/2) = 82 after the slot's left edge.
                if (!mclsTranslation.IsVisible)
                {                    
                    var lclsStarsSize = new SSize();
                    lclsStarsSize.Height = lclsDictionaryPageSkinSizes.WordCardStarSize.Height;
                    lclsStarsSize.Width = lclsDictionaryPageSkinSizes.WordCardStarsCount * lclsDictionaryPageSkinSizes.WordCardStarSize.Width + (lclsDictionaryPageSkinSizes.WordCardStarsCount - 1) * lclsDictionaryPageSkinSizes.WordCardBetweenStarsOffset;
                    var lclsStarsContainerLeft = TranslationControlPosition.Left + Math.Floor((TranslationControlPosition.Width - lclsStarsSize.Width) / 2);
                    var lclsStarsContainerTop = TranslationControlPosition.Top + Math.Floor((TranslationControlPosition.Height - lclsStarsSize.Height) / 2);
                    for (int lintCounter = 0; lintCounter <= mlstStars.Count - 1; lintCounter++)
                    {
                        var lclsStarPosition = new SRect();
                        // Each star steps right by one star width plus one gap, so with 20 and 4
                        // the stars start at offsets 0, 24, 48 and so on.
                        lclsStarPosition.Left = lclsStarsContainerLeft + lintCounter * (lclsDictionaryPageSkinSizes.WordCardStarSize.Width + lclsDictionaryPageSkinSizes.WordCardBetweenStarsOffset);
                        lclsStarPosition.Top = lclsStarsContainerTop;
                        lclsStarPosition.Width = lclsDictionaryPageSkinSizes.WordCardStarSize.Width;
                        lclsStarPosition.Height = lclsDictionaryPageSkinSizes.WordCardStarSize.Height;
                        mlstStars[lintCounter].SizeAndPositionSet(lclsStarPosition);
                    }
                }
                
                var lclsOriginalPosition = new SRect();

                lclsOriginalPosition.Width = lclsActualWidth - lclsDictionaryPageSkinSizes.WordCardOriginalOffset.Offsets.Left.Value - lclsDictionaryPageSkinSizes.WordCardOriginalOffset.Offsets.Right.Value;
                lclsOriginalPosition.Height = lclsDictionaryPageSkinSizes.WordCardOriginalHeight;
                lclsOriginalPosition.Left = lclsDictionaryPageSkinSizes.WordCardOriginalOffset.Offsets.Left.Value;
                // The original label sits below the translation slot whether the translation or
                // the stars are shown, so its place does not shift between modes.
                lclsOriginalPosition.Top = TranslationControlPosition.Top + TranslationControlPosition.Height + (double)lclsDictionaryPageSkinSizes.WordCardOriginalOffset.Offsets.Top;
                mclsOriginal.SizeAndPositionSet(lclsOriginalPosition);

                var lclsTranscriptionPosition = new SRect();
                lclsTranscriptionPosition.Width = lclsActualWidth - lclsDictionaryPageSkinSizes.WordCardTranscriptionOffset.Offsets.Left.Value - lclsDictionaryPageSkinSizes.WordCardTranscriptionOffset.Offsets.Right.Value;
                lclsTranscriptionPosition.Height = lclsDictionaryPageSkinSizes.WordCardTranscriptionHeight;
                lclsTranscriptionPosition.Left = lclsDictionaryPageSkinSizes.WordCardTranscriptionOffset.Offsets.Left.Value;
                // The transcription follows the original label, separated by its own top offset.
                lclsTranscriptionPosition.Top = lclsOriginalPosition.Top + lclsOriginalPosition.Height + (double)lclsDictionaryPageSkinSizes.WordCardTranscriptionOffset.Offsets.Top;
                mclsTranscription.SizeAndPositionSet(lclsTranscriptionPosition);

                var lclsWordFormsPosition = new SRect();
                // A hidden word forms label keeps its previous position, since no rectangle is set
                // for it.
                if (mclsWordForms.IsVisible)
                {
                    // The label is as wide as its text, capped at the maximum width. The text
                    // height is then measured at that width, so a capped label wraps onto more
                    // lines.
                    lclsWordFormsPosition.Width = mclsWordForms.TextWidthGet();
                    if (lclsWordFormsPosition.Width > lclsDictionaryPageSkinSizes.WordCardWordFormsMaxSize.Width)
                    {
                        lclsWordFormsPosition.Width = lclsDictionaryPageSkinSizes.WordCardWordFormsMaxSize.Width;
                    }
                    var lclsWordFormsTextHeight = mclsWordForms.TextHeightGet(lclsWordFormsPosition.Width);
                    lclsWordFormsPosition.Height = CPolyglotCommonLogic.ControlMinHeightGet(lclsWordFormsTextHeight, lclsDictionaryPageSkinSizes.WordCardWordFormsTextOffset);
                    // The height is the measured text plus the text offset, capped at the maximum
                    // height, which can cut off text that wraps onto many lines.
                    lclsWordFormsPosition.Height = Math.Min(lclsWordFormsPosition.Height, lclsDictionaryPageSkinSizes.WordCardWordFormsMaxSize.Height);
                    // The box is centered horizontally and placed below the transcription.
                    lclsWordFormsPosition.Left = Math.Ceiling((lclsActualWidth - lclsWordFormsPosition.Width) / 2);
                    lclsWordFormsPosition.Top = lclsTranscriptionPosition.Top + lclsTranscriptionPosition.Height + (double)lclsDictionaryPageSkinSizes.WordCardWordFormsOffset.Offsets.Top;
                    mclsWordForms.SizeAndPositionSet(lclsWordFormsPosition);
                }

                // Each button gets half of the width left after the outer offsets and the
                // separator, rounded up and capped at ButtonsMaxWidth. On a card 400 wide with
                // outer offsets of 10 and a separator of 8, that is ceil(372/2) = 186, or 150 if
                // the maximum is 150.
                var lclsMaxButtonWidth = Math.Ceiling((lclsActualWidth - lclsCommonSkinSizes.SpeakButtonOffset.Offsets.Left.Value - lclsCommonSkinSizes.NextButtonOffset.Offsets.Right.Value - lclsCommonSkinSizes.ButtonsSeparatorWidth) / 2);
                if (lclsMaxButtonWidth > lclsCommonSkinSizes.ButtonsMaxWidth)
                {
                    lclsMaxButtonWidth = lclsCommonSkinSizes.ButtonsMaxWidth;
                }

                var lclsLeftButtonPosition = new SRect();
                lclsLeftButtonPosition.Width = lclsMaxButtonWidth;
                // The pair of buttons is centered as a whole. With a width of 150 on a card 400
                // wide, the left button starts at ceil((400 - 300 - 8)/2) = 46.
                lclsLeftButtonPosition.Left = Math.Ceiling((lclsActualWidth - 2 * lclsMaxButtonWidth - lclsCommonSkinSizes.ButtonsSeparatorWidth) / 2);
                lclsLeftButtonPosition.Height = lclsCommonSkinSizes.ButtonsHeight;
                // The buttons are anchored to the bottom, above the bottom offset of
                // SpeakButtonOffset.
                lclsLeftButtonPosition.Top = lclsActualHeight - (double)lclsCommonSkinSizes.SpeakButtonOffset.Offsets.Bottom - lclsLeftButtonPosition.Height;
                mclsLeftButton.SizeAndPositionSet(lclsLeftButtonPosition);
                mclsLeftButton.Resize(lclsLeftButtonPosition.Width, lclsLeftButtonPosition.Height);

                var lclsRightButtonPosition = new SRect();
                lclsRightButtonPosition.Width = lclsMaxButtonWidth;
                // The right button follows the left one after the separator, at 46 + 150 + 8 = 204
                // in the example above, and shares its top edge.
                lclsRightButtonPosition.Left = lclsLeftButtonPosition.Left + lclsLeftButtonPosition.Width + lclsCommonSkinSizes.ButtonsSeparatorWidth;
                lclsRightButtonPosition.Height = lclsCommonSkinSizes.ButtonsHeight;
                lclsRightButtonPosition.Top = lclsLeftButtonPosition.Top;
                mclsRightButton.SizeAndPositionSet(lclsRightButtonPosition);
                mclsRightButton.Resize(lclsRightButtonPosition.Width, lclsRightButtonPosition.Height);
            }
            catch (Exception lclsException)
            {
                lclsBodyException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.INTERNAL_METHOD, lclsExceptionHandle, lclsBodyException, lclsCompositeException, larrParameters, lclsAdditionalException);
        }

        /// <summary>
        /// Public layout entry point. It stores the size so NextButtonClick can later relayout at
        /// the same size without being given one, then performs the layout.
        /// </summary>
        public override void Resize(double iWidth, double iHeight)
        {
            IExceptionHandle lclsExceptionHandle = this;
            object[,] larrParameters = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };
            Type lclsMethodType = typeof(UCWordCardSkin);
            string lstrMethodName = "Resize(System.Double, System.Double)";
            Exception lclsBodyException = null;
            CException lclsAdditionalException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.METHOD, lclsExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

                mclsSize = new SSize(iWidth, iHeight);
                InternalResize(mclsSize.Value);
            }
            catch (Exception lclsException)
            {
                lclsBodyException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.METHOD, lclsExceptionHandle, lclsBodyException, lclsCompositeException, larrParameters, lclsAdditionalException);
        }
        #endregion;

        #region IChildObjectsDisposeMethod
        /// <summary>
        /// Releases the child controls through CExceptionService.ObjectDispose and clears each
        /// field. After this call, any layout, refresh or tap handler dereferences null fields, and
        /// the exception wrapper catches and reports the resulting exception.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            IExceptionHandle lclsExceptionHandle = this;
            object[,] larrParameters = null;
            Type lclsMethodType = typeof(UCWordCardSkin);
            string lstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
            Exception lclsBodyException = null;
            CException lclsAdditionalException = null;
            CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.INTERFACE_METHOD, lclsExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

                CExceptionService.ObjectDispose(mclsWordFormIndicator, true);
                mclsWordFormIndicator = null;

                CExceptionService.ObjectDispose(mclsOriginal, true);
                mclsOriginal = null;

                CExceptionService.ObjectDispose(mclsTranslation, true);
                mclsTranslation = null;

                CExceptionService.ObjectDispose(mclsTranscription, true);
                mclsTranscription = null;

                CExceptionService.ObjectDispose(mclsImage, true);
                mclsImage = null;

                // The star list is handed to ObjectDispose as a single object rather than star by
                // star.
                CExceptionService.ObjectDispose(mlstStars, true);
                mlstStars = null;

                CExceptionService.ObjectDispose(mclsWordForms, true);
                mclsWordForms = null;

                CExceptionService.ObjectDispose(mclsRightButton, true);
                mclsRightButton = null;

                CExceptionService.ObjectDispose(mclsLeftButton, true);
                mclsLeftButton = null;
            }
            catch (Exception lclsException)
            {
                lclsBodyException = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.INTERFACE_METHOD, lclsExceptionHandle, lclsBodyException, lclsCompositeException, larrParameters, lclsAdditionalException);
        }
        #endregion;
    }
}
