/*
 * Builds and drives a Xamarin.Forms test screen: a question label, an answer label, a
 * transcription, a word-forms block, a result image, an answer-variant panel, a letter-variant
 * panel, and Speak and Next buttons. The constructor creates and appends these children once,
 * applies the fixed colors and wires their error and click events. DataRefresh copies an STestData
 * into the children, chooses the answer colors and decides which panels, image and buttons are
 * visible. Resize then lays out only the visible children from top to bottom, using current values
 * from the size, font and color providers. Clicks are forwarded to invoke methods of the base
 * class. ChildObjectsDispose releases and nulls every child, so the skin cannot be used after it.
 */
using GalroRio;
using AIPortableService2;
using SolneDex;
using PGContentDataDecl1;
using PGDictionaryPage3;
using PGLocalizationConstManager1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGPortableUISettingsProvider2;
using PGUserDataDecl1;
using PGXamarinCommonSkin1;
using System;
using System.Collections.Generic;
using XAButton1;
using XALabel1;
using XASvgView1;
using Xamarin.Forms;

namespace PGXamarinDictionaryPageSkin4
{
  // [AI:Class]
  public class UCTestSkin : ATestSkin, IChildObjectsDisposeMethod
  {
		// [AI:VarNSt]
		private UCLabel mclsQuestion;
		/// <summary>
		/// Answer label; it gets no color in the constructor, because DataRefresh picks its color
		/// from the answer state on each refresh.
		/// </summary>
		private UCLabel mclsAnswer;
		/// <summary>
		/// Transcription line, shown in square brackets only after a check. Resize still computes
		/// its rectangle when it is hidden, because the word forms and the image are placed
		/// relative to it.
		/// </summary>
		private UCLabel mclsTranscription;
		/// <summary>
		/// Word-forms block. Resize sizes it to its own text and centers the block, rather than
		/// stretching it to the full width.
		/// </summary>
		private UCLabel mclsWordForms;
		/// <summary>
		/// Result image. Its visibility is set by DataRefresh from CheckResultShow, and Resize
		/// positions it only while it is visible.
		/// </summary>
		UCSvgView mclsImage;
		/// <summary>
		/// The TestResultImage color that was last written into the image's color mapping. It is
		/// null until the first DataRefresh, and in that state Resize does not rebuild the image.
		/// </summary>
		uint? muintTestResultImageColor;
		/// <summary>
		/// After a refresh with VariantsNeedRefresh set and a known test type, at most one of these
		/// two panels is visible and enabled.
		/// </summary>
		private UCAnswerVariantsSkin mclsAnswerVariants;
		private UCLetterVariantsSkin mclsLetterVariants;
		/// <summary>
		/// The Speak and Next buttons are shown and hidden together. Resize checks only the Speak
		/// button and places both buttons in a single row.
		/// </summary>
		private UCButton mclsNextButton;
		private UCButton mclsSpeakButton;
		/// <summary>
		/// The last data passed to DataRefresh. Resize reads its PictureData when it has to
		/// re-color the image, so Resize relies on DataRefresh having run first.
		/// </summary>
		STestData mclsData;


		// [AI:Constructor]
		public UCTestSkin()
		  : base()
		{
		  try
		  {
			// Any exception raised while the children are built goes to AfterBodyProcess in
			// CatchOnly mode. Children after the failing step are not created, and their fields
			// stay null.
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CatchOnly, this, typeof(UCTestSkin), "UCTestSkin()");

			// Colors, fonts and sizes are read once here. Fonts are applied later by Resize, which
			// reads the providers again each time it runs.
			SDictionaryPageColors lsttDictionaryPageColors = CColorProvider.DictionaryPageColors2Get();
			SCommonFonts lsttCommonFonts = CFontProvider.CommonFontsGet();
			SDictionaryPageColors lsttColorSettings = CColorProvider.DictionaryPageColors2Get();
			SDictionaryPageSkinSizes lsttDictionaryPageSkinSizes = CSizeProvider.DictionaryPageSkinSizes2Get();
			SCommonSkinSizes lsttCommonSkinSizes = CSizeProvider.CommonSkinSizesGet();

		    // The image is the first child appended, before any of the labels.
		    mclsImage = new UCSvgView();
		    mclsImage.OnErrorOccurred += this.Handler_OnErrorOccurred;
		    this.ChildAppend(mclsImage);

		    // The result of TextBlockCreate is cast to UCLabel, so the factory must return a
		    // UCLabel or the constructor stops here.
		    mclsQuestion = (UCLabel)CUserInterface.TextBlockCreate();
			mclsQuestion.OnErrorOccurred += this.Handler_OnErrorOccurred;
			mclsQuestion.LineBreakMode = LineBreakMode.WordWrap;
			mclsQuestion.HorizontalTextAlignment = TextAlignment.Center;
			mclsQuestion.VerticalTextAlignment = TextAlignment.Center;
			// The question color is fixed at construction, whereas the answer color changes with
			// each DataRefresh.
			CColorManager.ColorSettingsApply(mclsQuestion, lsttColorSettings.TestQuestionColorSettings);
			this.ChildAppend(mclsQuestion);

			mclsAnswer = (UCLabel)CUserInterface.TextBlockCreate();
			mclsAnswer.OnErrorOccurred += this.Handler_OnErrorOccurred;
			mclsAnswer.LineBreakMode = LineBreakMode.WordWrap;
			mclsAnswer.HorizontalTextAlignment = TextAlignment.Center;
			mclsAnswer.VerticalTextAlignment = TextAlignment.Center;
			this.ChildAppend(mclsAnswer);

			mclsTranscription = (UCLabel)CUserInterface.TextBlockCreate();
			mclsTranscription.OnErrorOccurred += this.Handler_OnErrorOccurred;
			mclsTranscription.LineBreakMode = LineBreakMode.WordWrap;
			mclsTranscription.HorizontalTextAlignment = TextAlignment.Center;
			mclsTranscription.VerticalTextAlignment = TextAlignment.Center;
			CColorManager.ColorSettingsApply(mclsTranscription, lsttColorSettings.TestTranscriptionColorSettings);
			this.ChildAppend(mclsTranscription);

			mclsWordForms = (UCLabel)CUserInterface.TextBlockCreate();
			mclsWordForms.OnErrorOccurred += this.Handler_OnErrorOccurred;
			mclsWordForms.LineBreakMode = LineBreakMode.WordWrap;
			// The word forms are start-aligned, unlike the centered labels. Resize centers the
			// block as a whole.
			mclsWordForms.HorizontalTextAlignment = TextAlignment.Start;
			mclsWordForms.VerticalTextAlignment = TextAlignment.Center;
			CColorManager.ColorSettingsApply(mclsWordForms, lsttDictionaryPageColors.TestWordFormsColorSettings);
			this.ChildAppend(mclsWordForms);

			mclsAnswerVariants = new UCAnswerVariantsSkin();
			mclsAnswerVariants.OnErrorOccurred += this.Handler_OnErrorOccurred;
			// Selections in the answer-variant panel reach AnswerVariants_OnVariantClick, which
			// passes them up to the base class.
			mclsAnswerVariants.OnVariantClick += this.AnswerVariants_OnVariantClick;
			this.ChildAppend(mclsAnswerVariants);

			mclsLetterVariants = new UCLetterVariantsSkin();
			mclsLetterVariants.OnErrorOccurred += this.Handler_OnErrorOccurred;
			mclsLetterVariants.OnVariantClick += this.LetterVariants_OnVariantClick;
			this.ChildAppend(mclsLetterVariants);

			// The button skin is described by a caption, colors, a font and a fixed height. Its
			// skin manager is named by assembly and type through SDynamicReference and passed in
			// by SettingsApply.
			SCommonButtonSkinSettings lsttSpeakButtonSkinSettings = new SCommonButtonSkinSettings();
			lsttSpeakButtonSkinSettings.Caption = CConstManager.DictionaryPage.SPEAK_BUTTON_CAPTION;
			lsttSpeakButtonSkinSettings.ColorSettings = lsttDictionaryPageColors.ButtonsColorSettings;
			lsttSpeakButtonSkinSettings.FontSettings = lsttCommonFonts.ButtonsFont;
			lsttSpeakButtonSkinSettings.FixedHeight = lsttCommonSkinSizes.ButtonsHeight;
			SButtonSettings lsttSpeakButtonSettings = new SButtonSettings();
			lsttSpeakButtonSettings.ButtonType = ButtonTypesEnum.Normal;
			lsttSpeakButtonSettings.IsEnabled = true;
			lsttSpeakButtonSettings.SkinManager = new SDynamicReference("PGXamarinCommonSkin1", "PGXamarinCommonSkin1.CCommonButtonSkinManager", lsttSpeakButtonSkinSettings);
			mclsSpeakButton = new UCButton();
			mclsSpeakButton.OnErrorOccurred += this.Handler_OnErrorOccurred;
			mclsSpeakButton.OnButtonTap += new UCButton.OnButtonTapDelegate(this.SpeakButton_OnButtonTap);
			mclsSpeakButton.SettingsApply(lsttSpeakButtonSettings);
			// The button's Control is appended, not the UCButton object itself.
			this.ChildAppend(mclsSpeakButton.Control);

			// The Next button is built the same way as the Speak button; only the caption and the
			// tap handler differ.
			SCommonButtonSkinSettings lsttNextButtonSkinSettings = new SCommonButtonSkinSettings();
			lsttNextButtonSkinSettings.Caption = CConstManager.DictionaryPage.NEXT_BUTTON_CAPTION;
			lsttNextButtonSkinSettings.ColorSettings = lsttDictionaryPageColors.ButtonsColorSettings;
			lsttNextButtonSkinSettings.FontSettings = lsttCommonFonts.ButtonsFont;
			lsttNextButtonSkinSettings.FixedHeight = lsttCommonSkinSizes.ButtonsHeight;
			SButtonSettings lsttNextButtonSettings = new SButtonSettings();
			lsttNextButtonSettings.ButtonType = ButtonTypesEnum.Normal;
			lsttNextButtonSettings.IsEnabled = true;
			lsttNextButtonSettings.SkinManager = new SDynamicReference("PGXamarinCommonSkin1", "PGXamarinCommonSkin1.CCommonButtonSkinManager", lsttNextButtonSkinSettings);
			mclsNextButton = new UCButton();
			mclsNextButton.OnErrorOccurred += this.Handler_OnErrorOccurred;
			mclsNextButton.OnButtonTap += new UCButton.OnButtonTapDelegate(this.NextButton_OnButtonTap);
			mclsNextButton.SettingsApply(lsttNextButtonSettings);
			this.ChildAppend(mclsNextButton.Control);
		  }
		  catch (Exception e)
		  {
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CatchOnly, this, e, null);
		  }
		}


		private void AnswerVariants_OnVariantClick(SAnswerVariant iVariant)
		{
		  try
		  {
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ActionHandler, this, typeof(UCTestSkin), "AnswerVariants_OnVariantClick(PGDictionaryPage3.SAnswerVariant)", new object[,] { { "iVariant", iVariant } });

			// The choice is only passed upward here. Any highlighting of the chosen variant
			// happens when VariantHighlight is called.
			this.OnAnswerButtonClickInvoke(iVariant);
		  }
		  catch (Exception e)
		  {
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ActionHandler, this, e, null, new object[,] { { "iVariant", iVariant } });
		  }
		}

		private void LetterVariants_OnVariantClick(SLetterVariant iVariant)
		{
		  try
		  {
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ActionHandler, this, typeof(UCTestSkin), "LetterVariants_OnVariantClick(PGDictionaryPage3.SLetterVariant)", new object[,] { { "iVariant", iVariant } });

			// Letter choices are forwarded the same way, through a separate invoke method of the
			// base class.
			this.OnLetterButtonClickInvoke(iVariant);
		  }
		  catch (Exception e)
		  {
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ActionHandler, this, e, null, new object[,] { { "iVariant", iVariant } });
		  }
		}

		public override void VariantHighlight(SAnswerVariant iVariant)
		{
		  try
		  {
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicInstance, this, typeof(UCTestSkin), "VariantHighlight(PGDictionaryPage3.SAnswerVariant)", new object[,] { { "iVariant", iVariant } });

		    // The overload is picked by the variant's type, and each overload delegates to the
		    // matching panel.
		    mclsAnswerVariants.VariantHighlight(iVariant);
		  }
		  catch (Exception e)
		  {
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicInstance, this, e, null, new object[,] { { "iVariant", iVariant } });
		  }
		}

		public override void VariantHighlight(SLetterVariant iVariant)
		{
		  try
		  {
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicInstance, this, typeof(UCTestSkin), "VariantHighlight(PGDictionaryPage3.SLetterVariant)", new object[,] { { "iVariant", iVariant } });

		    // Letter variants are highlighted by the letter panel, whether or not that panel is
		    // currently visible.
		    mclsLetterVariants.VariantHighlight(iVariant);
		  }
		  catch (Exception e)
		  {
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicInstance, this, e, null, new object[,] { { "iVariant", iVariant } });
		  }
		}

		private void NextButton_OnButtonTap(UCButton iSender)
		{
		  try
		  {
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ActionHandler, this, typeof(UCTestSkin), "NextButton_OnButtonTap(XAButton1.UCButton)", new object[,] { { "iSender", iSender } });

			// The skin does not advance to the next item itself; it only raises the base-class
			// event.
			OnNextButtonClickInvoke();
		  }
		  catch (Exception e)
		  {
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ActionHandler, this, e, null, new object[,] { { "iSender", iSender } });
		  }
		}

		private void SpeakButton_OnButtonTap(UCButton iSender)
		{
		  try
		  {
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ActionHandler, this, typeof(UCTestSkin), "SpeakButton_OnButtonTap(XAButton1.UCButton)", new object[,] { { "iSender", iSender } });

			// The Speak tap is reported through OnSayClickInvoke, and no speech happens inside
			// this skin.
			OnSayClickInvoke();
		  }
		  catch (Exception e)
		  {
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ActionHandler, this, e, null, new object[,] { { "iSender", iSender } });
		  }
		}

		private String LastSpaceMarkTextGet(String iText)
		{
		  String lsresult = null;
		  try
		  {
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateInstance, this, typeof(UCTestSkin), "LastSpaceMarkTextGet(System.String)", new object[,] { { "iText", iText } });

			// Null or empty text returns null, not an empty string, so the answer label text
			// becomes null.
			if ((iText == null) || (iText.Length == 0))
			{
			  lsresult = null;
			}
			else if (iText.EndsWith(" "))
			{
			  // Only the final character is replaced. For example, "cat " becomes "cat_", "a  "
			  // becomes "a _", and "cat" is returned unchanged.
			  lsresult = iText.Substring(0, iText.Length - 1) + "_";
			}
			else
			{
			  lsresult = iText;
			}

		  }
		  catch (Exception e)
		  {
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateInstance, this, e, null, new object[,] { { "iText", iText } });
		  }
		  return lsresult;
		}


		public override void DataRefresh(STestData iData)
		{
		  try
		  {
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicInstance, this, typeof(UCTestSkin), "DataRefresh(PGDictionaryPage3.STestData)", new object[,] { { "iData", iData } });

			// The data is kept so that a later Resize can rebuild the image's color mapping.
			mclsData = iData;

			mclsQuestion.Text = mclsData.QuestionText;

			SDictionaryPageColors lsttColorSettings = CColorProvider.DictionaryPageColors2Get();
			// The answer color is chosen by AnswerState. A state other than the three listed
			// leaves whatever color the answer label already had.
			if (mclsData.AnswerState == AnswerStatesEnum.UnknownWord)
			{
			  CColorManager.ColorSettingsApply(mclsAnswer, lsttColorSettings.TestUnknownAnswerColorSettings);
			}
			else if (mclsData.AnswerState == AnswerStatesEnum.EvveVo)
			{
			  CColorManager.ColorSettingsApply(mclsAnswer, lsttColorSettings.TestEvveVoColorSettings);
			}
			else if (mclsData.AnswerState == AnswerStatesEnum.InevveVo)
			{
			  CColorManager.ColorSettingsApply(mclsAnswer, lsttColorSettings.TestInevveVoColorSettings);
			}

			String lstrOldText = mclsData.AnswerText;
			mclsAnswer.Text = LastSpaceMarkTextGet(lstrOldText);

			// The transcription appears only when the check result is shown and it is non-null.
			// For example, "abc" becomes "[ abc ]"; otherwise the text is cleared.
			if ((mclsData.CheckResultShow == true) && (mclsData.Transcription != null))
			{
			  mclsTranscription.Text = "[ " + mclsData.Transcription + " ]";
			}
			else
			{
			  mclsTranscription.Text = String.Empty;
			}
			if (mclsData.CheckResultShow == true)
			{
			  mclsWordForms.Text = CCommon.WordFormsStringGet(mclsData.MainForm, mclsData.WordForms);
			}
			else
			{
			  mclsWordForms.Text = String.Empty;
			}
			// Visibility follows the text length. Resize lays out the word forms only while they
			// are visible.
			if (mclsWordForms.Text.Length == 0)
			{
			  mclsWordForms.IsVisible = false;
			}
			else
			{
			  mclsWordForms.IsVisible = true;
			}

			Boolean lblVisible;
			
			// The color mapping swaps the provider's Image color for TestResultImage when the SVG
			// is drawn.
			SSvgViewSettings lsttSvgViewSettings = new SSvgViewSettings();
			lsttSvgViewSettings.ColorMapping = new Dictionary<uint, uint>();
			lsttSvgViewSettings.ColorMapping.Add(lsttColorSettings.Image, lsttColorSettings.TestResultImage);
			if (mclsData.CheckResultShow == true)
			{
			  lblVisible = true;
			}
			else
			{
			  lblVisible = false;
			}
			// PictureData is applied even when the image is hidden, so the image is ready once
			// CheckResultShow becomes true.
			lsttSvgViewSettings.Data = mclsData.PictureData;
			mclsImage.SettingsApply(lsttSvgViewSettings);
			mclsImage.IsVisible = lblVisible;
			// Recording the applied color lets Resize detect a later change in the provider's
			// TestResultImage value.
			muintTestResultImageColor = lsttColorSettings.TestResultImage;
			
			// The panels change only when VariantsNeedRefresh is true; otherwise they keep their
			// earlier data and visibility. AnswerListening and AnswerTyping use the answer panel,
			// and WordTyping uses the letter panel. An empty list hides the panel, and any other
			// test type leaves both panels unchanged.
			if (mclsData.VariantsNeedRefresh == true)
			{
			  if ((mclsData.TestType == DictionaryTestTypesEnum.AnswerListening) || (mclsData.TestType == DictionaryTestTypesEnum.AnswerTyping))
			  {
				if (mclsData.AnswerVariants.Count == 0)
				{
				  mclsAnswerVariants.Visible = false;
				  mclsAnswerVariants.Enabled = false;
				}
				else
				{
				  mclsAnswerVariants.DataRefresh(mclsData.AnswerVariants);
				  mclsAnswerVariants.Visible = true;
				  mclsAnswerVariants.Enabled = true;
				}
				mclsLetterVariants.Visible = false;
				mclsLetterVariants.Enabled = false;
			  }
			  else if (mclsData.TestType == DictionaryTestTypesEnum.WordTyping)
			  {
				if (mclsData.LetterVariants.Count == 0)
				{
				  mclsLetterVariants.Visible = false;
				  mclsLetterVariants.Enabled = false;
				}
				else
				{
				  // The letter panel also receives a color mark and a flag that controls clearing
				  // of the previous letters.
				  mclsLetterVariants.DataRefresh(mclsData.LetterVariants, mclsData.LetterVariantsColorMark, mclsData.ClearPreviousLetterVariants);
				  mclsLetterVariants.Visible = true;
				  mclsLetterVariants.Enabled = true;
				}
				mclsAnswerVariants.Visible = false;
				mclsAnswerVariants.Enabled = false;
			  }
			}

			// Visibility is changed here without any layout. Because Resize positions only visible
			// children, a newly shown control has no position until the next Resize.
			if (mclsData.ButtonsShow == true)
			{
			  mclsSpeakButton.Visible = true;
			  mclsNextButton.Visible = true;
			}
			else
			{
			  mclsSpeakButton.Visible = false;
			  mclsNextButton.Visible = false;
			}
		  }
		  catch (Exception e)
		  {
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicInstance, this, e, null, new object[,] { { "iData", iData } });
		  }
		}


		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		{
		  try
		  {
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ActionHandler, this, typeof(UCTestSkin), "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)", new object[,] { { "iSender", iSender }, { "iException", iException } });

			// Errors raised by any child are passed on with this skin as the source.
			CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
		  }
		  catch (Exception e)
		  {
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ActionHandler, this, e, null, new object[,] { { "iSender", iSender }, { "iException", iException } });
		  }
		}


		public override Double FixedHeightGet(Double iWidth)
		{
		  Double ldbResult = 0;
		  try
		  {
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicInstance, this, typeof(UCTestSkin), "FixedHeightGet(System.Double)", new object[,] { { "iWidth", iWidth } });


		  }
		  catch (Exception e)
		  {
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicInstance, this, e, null, new object[,] { { "iWidth", iWidth } });
		  }
		  return ldbResult;
		}


		public override Double FixedWidthGet()
		{
		  Double ldbResult = 0;
		  try
		  {
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicInstance, this, typeof(UCTestSkin), "FixedWidthGet()");


		  }
		  catch (Exception e)
		  {
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicInstance, this, e, null);
		  }
		  return ldbResult;
		}


		/// <summary>
		/// The skin reports that its height is not fixed. Its lower bound comes from MinHeightGet.
		/// </summary>
		public override Boolean IsFixedHeight()
		{
		  Boolean lblResult = false;
		  try
		  {
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicInstance, this, typeof(UCTestSkin), "IsFixedHeight()");

			lblResult = false;
		  }
		  catch (Exception e)
		  {
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicInstance, this, e, null);
		  }
		  return lblResult;
		}


		/// <summary>
		/// The width is likewise not fixed. MinWidthGet supplies the lower bound.
		/// </summary>
		public override Boolean IsFixedWidth()
		{
		  bool lblResult = false;
		  try
		  {
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicInstance, this, typeof(UCTestSkin), "IsFixedWidth()");

			lblResult = false;
		  }
		  catch (Exception e)
		  {
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicInstance, this, e, null);
		  }
		  return lblResult;
		}


		public override Double MinHeightGet(Double iWidth)
		{
		  Double ldbResult = 0;
		  try
		  {
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicInstance, this, typeof(UCTestSkin), "MinHeightGet(System.Double)", new object[,] { { "iWidth", iWidth } });

			// The sizes are read again on every call, so the result follows the current provider
			// values.
			SDictionaryPageSkinSizes lsttDictionaryPageSkinSizes = CSizeProvider.DictionaryPageSkinSizes2Get();
			SCommonSkinSizes lsttCommonSkinSizes = CSizeProvider.CommonSkinSizesGet();

			ldbResult = InternalMinHeightGet(lsttDictionaryPageSkinSizes, lsttCommonSkinSizes, iWidth);
		  }
		  catch (Exception e)
		  {
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicInstance, this, e, null, new object[,] { { "iWidth", iWidth } });
		  }
		  return ldbResult;
		}


		private Double InternalMinWidthGet(SDictionaryPageSkinSizes iSizes, SCommonSkinSizes iCommonSizes)
		{
		  Double ldbResult = 0;
		  try
		  {
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateInstance, this, typeof(UCTestSkin), "InternalMinWidthGet(PGPortableUISettingsProvider2.SDictionaryPageSkinSizes, PGPortableUISettingsProvider2.SCommonSkinSizes)", new object[,] { { "iSizes", iSizes }, { "iCommonSizes", iCommonSizes } });

			// The button row needs both buttons with their offsets plus the separator. The result
			// is the largest of this row, the image, and the two variant panels. For example, a
			// row of 250, an image of 200 and panels of 180 and 300 give 300.
			ldbResult = 0 + CPolyglotCommonLogic.ControlMinWidthGet(mclsSpeakButton.MinWidthGet(), iCommonSizes.SpeakButtonOffset) + CPolyglotCommonLogic.ControlMinWidthGet(mclsNextButton.MinWidthGet(), iCommonSizes.NextButtonOffset) + iCommonSizes.ButtonsSeparatorWidth;

			Double ldbTemp;
			ldbTemp = CPolyglotCommonLogic.ControlMinWidthGet(iSizes.TestImageSize.Width, iSizes.TestImageOffset);
			ldbResult = Math.Max(ldbResult, ldbTemp);

			ldbTemp = CPolyglotCommonLogic.ControlMinWidthGet(mclsAnswerVariants, iSizes.TestAnswerVariantsOffset);
			ldbResult = Math.Max(ldbResult, ldbTemp);

			ldbTemp = CPolyglotCommonLogic.ControlMinWidthGet(mclsLetterVariants, iSizes.TestLetterVariantsOffset);
			ldbResult = Math.Max(ldbResult, ldbTemp);
		  }
		  catch (Exception e)
		  {
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateInstance, this, e, null, new object[,] { { "iSizes", iSizes }, { "iCommonSizes", iCommonSizes } });
		  }
		  return ldbResult;
		}


		private Double InternalMinHeightGet(SDictionaryPageSkinSizes iSizes, SCommonSkinSizes iCommonSizes, Double iWidth)
		{
		  Double ldbResult = 0;
		  try
		  {
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateInstance, this, typeof(UCTestSkin), "InternalMinHeightGet(PGPortableUISettingsProvider2.SDictionaryPageSkinSizes, PGPortableUISettingsProvider2.SCommonSkinSizes, System.Double)", new object[,] { { "iSizes", iSizes }, { "iCommonSizes", iCommonSizes }, { "iWidth", iWidth } });
			
			// The minimum height is the sum of the question, answer and transcription heights and
			// one button row, each combined with its offset by ControlMinHeightGet. The image, the
			// word forms and the variant panels add nothing to it.
			ldbResult = 0 + CPolyglotCommonLogic.ControlMinHeightGet(iSizes.TestQuestionHeight, iSizes.TestQuestionOffset) + CPolyglotCommonLogic.ControlMinHeightGet(iSizes.TestAnswerHeight, iSizes.TestAnswerOffset) + CPolyglotCommonLogic.ControlMinHeightGet(iSizes.TestTranscriptionHeight, iSizes.TestTranscriptionOffset)
				+ CPolyglotCommonLogic.ControlMinHeightGet(iCommonSizes.ButtonsHeight, iCommonSizes.NextButtonOffset);
		  }
		  catch (Exception e)
		  {
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateInstance, this, e, null, new object[,] { { "iSizes", iSizes }, { "iCommonSizes", iCommonSizes }, { "iWidth", iWidth } });
		  }
		  return ldbResult;
		}


		public override Double MinWidthGet()
		{
		  Double ldbResult = 0;
		  try
		  {
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicInstance, this, typeof(UCTestSkin), "MinWidthGet()");

			SDictionaryPageSkinSizes lsttDictionaryPageSkinSizes = CSizeProvider.DictionaryPageSkinSizes2Get();
			SCommonSkinSizes lsttCommonSkinSizes = CSizeProvider.CommonSkinSizesGet();

			ldbResult = InternalMinWidthGet(lsttDictionaryPageSkinSizes, lsttCommonSkinSizes);
		  }
		  catch (Exception e)
		  {
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicInstance, this, e, null);
		  }
		  return ldbResult;
		}


		public override void Resize(Double iWidth, Double iHeight)
		{
		  try
		  {
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicInstance, this, typeof(UCTestSkin), "Resize(System.Double, System.Double)", new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } });

			// Fonts are reapplied on every Resize, so font changes in the provider take effect at
			// the next layout.
			SDictionaryPageFonts lsttFonts = CFontProvider.DictionaryPageFontsGet();
			CFontManager.FontSettingsApply(mclsQuestion, lsttFonts.TestQuestionFont);
			CFontManager.FontSettingsApply(mclsAnswer, lsttFonts.TestAnswerFont);
			CFontManager.FontSettingsApply(mclsTranscription, lsttFonts.TestTranscriptionFont);
			CFontManager.FontSettingsApply(mclsWordForms, lsttFonts.WordCardWordFormsFont);
			SDictionaryPageSkinSizes lsttSizes = CSizeProvider.DictionaryPageSkinSizes2Get();
			SCommonSkinSizes lsttCommonSizes = CSizeProvider.CommonSkinSizesGet();
			SDictionaryPageColors lsttColorSettings = CColorProvider.DictionaryPageColors2Get();
			// Requests below the minimum are raised to it. For example, a width of 280 with a
			// minimum of 300 lays the children out at 300.
			Double ldbMinWidth = InternalMinWidthGet(lsttSizes, lsttCommonSizes);
			Double ldbThisWidth = Math.Max(iWidth, ldbMinWidth);
			Double ldbMinHeight = InternalMinHeightGet(lsttSizes, lsttCommonSizes, ldbThisWidth);
			Double ldbThisHeight = Math.Max(iHeight, ldbMinHeight);

			// The question spans the width minus its left and right offsets, and sits at its top
			// offset.
			SRect lsttQuestionPosition = new SRect();
			lsttQuestionPosition.Width = ldbThisWidth - lsttSizes.TestQuestionOffset.Offsets.Left.Value - lsttSizes.TestQuestionOffset.Offsets.Right.Value;
			lsttQuestionPosition.Height = lsttSizes.TestQuestionHeight;
			lsttQuestionPosition.Left = lsttSizes.TestQuestionOffset.Offsets.Left.Value;
			lsttQuestionPosition.Top = lsttSizes.TestQuestionOffset.Offsets.Top.Value;
			mclsQuestion.SizeAndPositionSet(lsttQuestionPosition);
			
			SRect lsttAnswerPosition = new SRect();
			lsttAnswerPosition.Width = ldbThisWidth - lsttSizes.TestAnswerOffset.Offsets.Left.Value - lsttSizes.TestAnswerOffset.Offsets.Right.Value;
			lsttAnswerPosition.Height = lsttSizes.TestAnswerHeight;
			lsttAnswerPosition.Left = lsttSizes.TestAnswerOffset.Offsets.Left.Value;
			// Each label is stacked under the previous one. For example, a question with top 10
			// and height 40, plus an answer top offset of 5, gives the answer a top of 55.
			lsttAnswerPosition.Top = lsttQuestionPosition.Top + lsttQuestionPosition.Height + lsttSizes.TestAnswerOffset.Offsets.Top.Value;
			mclsAnswer.SizeAndPositionSet(lsttAnswerPosition);
			
			SRect lsttTranscriptionPosition = new SRect();
			lsttTranscriptionPosition.Width = ldbThisWidth - lsttSizes.WordCardTranscriptionOffset.Offsets.Left.Value - lsttSizes.WordCardTranscriptionOffset.Offsets.Right.Value;
			lsttTranscriptionPosition.Height = lsttSizes.TestTranscriptionHeight;
			lsttTranscriptionPosition.Left = lsttSizes.TestTranscriptionOffset.Offsets.Left.Value;
			lsttTranscriptionPosition.Top = lsttAnswerPosition.Top + lsttAnswerPosition.Height + lsttSizes.TestTranscriptionOffset.Offsets.Top.Value;
			// Only visible children are positioned, but this rectangle is still used below by the
			// word forms and the image.
			if (mclsTranscription.IsVisible == true)
			{
			  mclsTranscription.SizeAndPositionSet(lsttTranscriptionPosition);
			}
			
			SRect lsttWordFormsPosition = new SRect();
			if (mclsWordForms.IsVisible == true)
			{
			  // The width is the measured text width, capped at the maximum. For example, text 500
			  // wide with a maximum of 240 and a skin 320 wide gives a width of 240 and a left of
			  // ceil(0.5*80) = 40.
			  lsttWordFormsPosition.Width = mclsWordForms.TextWidthGet();
			  if (lsttWordFormsPosition.Width > lsttSizes.WordCardWordFormsMaxSize.Width)
			  {
				lsttWordFormsPosition.Width = lsttSizes.WordCardWordFormsMaxSize.Width;
			  }
			  Double ldbHeight = mclsWordForms.TextHeightGet(lsttWordFormsPosition.Width);
			  // The height comes from the text height at the chosen width plus the text offsets,
			  // and is then capped at the maximum height.
			  lsttWordFormsPosition.Height = CPolyglotCommonLogic.ControlMinHeightGet(ldbHeight, lsttSizes.WordCardWordFormsTextOffset);
			  lsttWordFormsPosition.Height = Math.Min(lsttWordFormsPosition.Height, lsttSizes.WordCardWordFormsMaxSize.Height);
			  lsttWordFormsPosition.Left = Math.Ceiling(0.5 * (ldbThisWidth - lsttWordFormsPosition.Width));
			  lsttWordFormsPosition.Top = lsttTranscriptionPosition.Top + lsttTranscriptionPosition.Height + lsttSizes.TestWordFormsOffset.Offsets.Top.Value;
			  mclsWordForms.SizeAndPositionSet(lsttWordFormsPosition);
			}
			
			if (mclsAnswerVariants.Visible == true)
			{
			  // The panel gets the whole area from the bottom of the answer down to the bottom of
			  // the skin, adjusted by its offset. Resize is then called so the panel lays out its
			  // own contents.
			  SRect lsttSizeAndPosition = CPolyglotCommonLogic.ControlPositionGet(0, lsttAnswerPosition.Top + lsttAnswerPosition.Height, ldbThisWidth, ldbThisHeight - lsttAnswerPosition.Top - lsttAnswerPosition.Height, lsttSizes.TestAnswerVariantsOffset, mclsAnswerVariants);
			  mclsAnswerVariants.SizeAndPositionSet(lsttSizeAndPosition);
			  mclsAnswerVariants.Resize(lsttSizeAndPosition.Width, lsttSizeAndPosition.Height);
			}
			
			if (mclsLetterVariants.Visible == true)
			{
			  SRect lsttSizeAndPosition = CPolyglotCommonLogic.ControlPositionGet(0, lsttAnswerPosition.Top + lsttAnswerPosition.Height, ldbThisWidth, ldbThisHeight - lsttAnswerPosition.Top - lsttAnswerPosition.Height, lsttSizes.TestLetterVariantsOffset, mclsLetterVariants);
			  mclsLetterVariants.SizeAndPositionSet(lsttSizeAndPosition);
			  mclsLetterVariants.Resize(lsttSizeAndPosition.Width, lsttSizeAndPosition.Height);
			}
			
			SRect lsttSpeakButtonPosition = new SRect();
			SRect lsttNextButtonPosition = new SRect();
			// The buttons sit at the bottom: their top is the height minus the bottom offset minus
			// the button height.
			Double ldbTopPos = ldbThisHeight - lsttCommonSizes.SpeakButtonOffset.Offsets.Bottom.Value - lsttCommonSizes.ButtonsHeight;
			if (mclsSpeakButton.Visible == true)
			{
			  // Each button takes half of the width left after the outer offsets and the
			  // separator, rounded up and capped. For example, a width of 320, offsets of 10 and
			  // 10 and a separator of 8 give ceil(0.5*292) = 146 per button.
			  Double lfltWidth = Math.Ceiling(0.5 * (ldbThisWidth - lsttCommonSizes.SpeakButtonOffset.Offsets.Left.Value - lsttCommonSizes.NextButtonOffset.Offsets.Right.Value - lsttCommonSizes.ButtonsSeparatorWidth));
			  if (lfltWidth > lsttCommonSizes.ButtonsMaxWidth)
			  {
				lfltWidth = lsttCommonSizes.ButtonsMaxWidth;
			  }
			  lsttSpeakButtonPosition.Width = lfltWidth;
			  // This centers the pair. Continuing the example, the left edge is
			  // ceil(0.5*(320-292-8)) = 10, and the Next button starts at 10+146+8 = 164.
			  lsttSpeakButtonPosition.Left = Math.Ceiling(0.5 * (ldbThisWidth - 2 * lfltWidth - lsttCommonSizes.ButtonsSeparatorWidth));
			  lsttSpeakButtonPosition.Height = lsttCommonSizes.ButtonsHeight;
			  lsttSpeakButtonPosition.Top = ldbTopPos;
			  mclsSpeakButton.SizeAndPositionSet(lsttSpeakButtonPosition);
			  mclsSpeakButton.Resize(lsttSpeakButtonPosition.Width, lsttSpeakButtonPosition.Height);
			  lsttNextButtonPosition.Width = lfltWidth;
			  lsttNextButtonPosition.Left = lsttSpeakButtonPosition.Left + lsttSpeakButtonPosition.Width + lsttCommonSizes.ButtonsSeparatorWidth;
			  lsttNextButtonPosition.Height = lsttCommonSizes.ButtonsHeight;
			  lsttNextButtonPosition.Top = lsttSpeakButtonPosition.Top;
			  mclsNextButton.SizeAndPositionSet(lsttNextButtonPosition);
			  mclsNextButton.Resize(lsttNextButtonPosition.Width, lsttNextButtonPosition.Height);
			}
			
			SRect lsttImagePosition = new SRect();
			if (mclsImage.IsVisible == true)
			{
			  // The SVG settings are rebuilt only when the provider's TestResultImage value
			  // differs from the one last applied. This reads mclsData.PictureData.
			  if ((muintTestResultImageColor != null) && (muintTestResultImageColor.Value != lsttColorSettings.TestResultImage))
			  {
				SSvgViewSettings lsttSvgViewSettings = new SSvgViewSettings();
				lsttSvgViewSettings.ColorMapping = new Dictionary<uint, uint>();
				lsttSvgViewSettings.ColorMapping.Add(lsttColorSettings.Image, lsttColorSettings.TestResultImage);
				lsttSvgViewSettings.Data = mclsData.PictureData;
				mclsImage.SettingsApply(lsttSvgViewSettings);
				muintTestResultImageColor = lsttColorSettings.TestResultImage;
			  }
			  lsttImagePosition.Width = lsttSizes.TestImageSize.Width;
			  SDeviceInformation lsttDeviceInformation = CDeviceInformation.DeviceInformation;
			  // In PortraitUpsideDown, in LandscapeRight, or when the page is taller than it is
			  // wide, the image height is limited to the space below the transcription text. In
			  // other cases the full configured height is used.
			  if ((lsttDeviceInformation.CurrentOrientation == DisplayOrientationEnum.PortraitUpsideDown) || (lsttDeviceInformation.CurrentOrientation == DisplayOrientationEnum.LandscapeRight) || (lsttDeviceInformation.PageRectLogicalPixels.Width < lsttDeviceInformation.PageRectLogicalPixels.Height))
			  {
				Double ldbTranscriptionTextHeight = mclsTranscription.TextHeightGet(lsttTranscriptionPosition.Width);
				// The text is vertically centered in its rectangle, so its bottom is top +
				// floor(half of the unused height) + text height. For example, 100 +
				// floor(0.5*(40-20)) + 20 = 130.
				Double ldbTranscriptionBottom = lsttTranscriptionPosition.Top + Math.Floor(0.5 * (lsttTranscriptionPosition.Height - ldbTranscriptionTextHeight)) + ldbTranscriptionTextHeight;
				// Continuing the example, with a height of 600 and a bottom offset of 20, the
				// image may be at most 600-20-130 = 450 tall.
				Double ldbBottomMax = ldbThisHeight - lsttSizes.TestImageOffset.Offsets.Bottom.Value - ldbTranscriptionBottom;
				lsttImagePosition.Height = Math.Min(lsttSizes.TestImageSize.Height, ldbBottomMax);
			  }
			  else
			  {
				lsttImagePosition.Height = lsttSizes.TestImageSize.Height;
			  }
			  lsttImagePosition.Left = Math.Ceiling(0.5 * (ldbThisWidth - lsttImagePosition.Width));
			  // The image is anchored to the bottom offset and centered horizontally, rounded up.
			  lsttImagePosition.Top = ldbThisHeight - lsttSizes.TestImageOffset.Offsets.Bottom.Value - lsttImagePosition.Height;
			  mclsImage.SizeAndPositionSet(lsttImagePosition);
			}
		  }
		  catch (Exception e)
		  {
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicInstance, this, e, null, new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } });
		  }
		}


		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
		  try
		  {
			CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ObjectInterfaceChildObjectsDispose, this, typeof(UCTestSkin), "IChildObjectsDisposeMethod.ChildObjectsDispose()");

			// Each child is released through ObjectDispose and then set to null.
			CExceptionService.ObjectDispose(mclsQuestion);
			mclsQuestion = null;

			CExceptionService.ObjectDispose(mclsAnswer);
			mclsAnswer = null;

			CExceptionService.ObjectDispose(mclsTranscription);
			mclsTranscription = null;

			CExceptionService.ObjectDispose(mclsWordForms);
			mclsWordForms = null;

			CExceptionService.ObjectDispose(mclsAnswerVariants);
			mclsAnswerVariants = null;

			CExceptionService.ObjectDispose(mclsLetterVariants);
			mclsLetterVariants = null;

			CExceptionService.ObjectDispose(mclsImage);
		    mclsImage = null;

			CExceptionService.ObjectDispose(mclsSpeakButton);
			mclsSpeakButton = null;

			CExceptionService.ObjectDispose(mclsNextButton);
			mclsNextButton = null;
		  }
		  catch (Exception e)
		  {
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ObjectInterfaceChildObjectsDispose, this, e, null);
		  }
		}
  }
}
