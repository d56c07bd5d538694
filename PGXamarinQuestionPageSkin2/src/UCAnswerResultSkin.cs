/*
 * Builds the answer-result panel: four grade-star SVG views, a speak button and a next button,
 * plus an animation that fades the panel in. DataRefresh decides how many stars show and in which
 * colour, and which buttons are visible. Resize then lays out only what DataRefresh left visible,
 * so it must follow each refresh. Button taps and the end of the fade are forwarded to the base
 * class's invoke methods. Every child reports errors through Handler_OnErrorOccurred.
 * ChildObjectsDispose releases and nulls all children.
 */
using System;
using System.Collections.Generic;

using GalroRio;
using AIPortableService2;
using SolneDex;

using GarviViaCommonLogic1;

using GarviViaCommonLogicDecl1;

using PGPortableUISettingsProvider2;

using PGXamarinCommonSkin1;

using PGLocalizationConstManager1;

using XAButton1;

using XASvgView1;

using Xamarin.Forms;

//-----------------------------------------------------------------------------------------

namespace PGXamarinQuestionPageSkin2
  {
  /// <summary>
  /// Report answer result user control skin.
  /// </summary>
  public class UCAnswerResultSkin : AAnswerResultSkin, IChildObjectsDisposeMethod
    {
    //
    // PRIVATE
    //

    private List <UCSvgView> mlstStars;
    /// <summary>
    /// Created once in the constructor. Its Visible flag, set by DataRefresh, decides whether
    /// Resize lays out the button row and how much height the stars may use.
    /// </summary>
    private UCButton mclsSpeakButton;
    /// <summary>
    /// Resize positions this button only inside the branch taken when the speak button is visible.
    /// </summary>
    private UCButton mclsNextButton;

    /// <summary>
    /// Holds the last data given to DataRefresh; only DataRefresh reads it.
    /// </summary>
    private SAnswerResultSkinData mclsData;

    /// <summary>
    /// Drives the fade-in: each progress step sets Opacity, and finishing raises the show-finish
    /// event. AnimatedShow stops and restarts it.
    /// </summary>
    private CAnimation mclsShowAnimation;

    //
    // PUBLIC
    //

    /// <summary>
    /// Constructor.
    /// </summary>
    public UCAnswerResultSkin ()
      {
      // Every method here follows the same frame: handle, recorded parameters, type and signature
      // name, then BeforeBodyProcess, the body, and AfterBodyProcess with the caught exception.
      // Exceptions are not rethrown directly; they are handed to CExceptionService.
      IExceptionHandle lclsMethodExceptionHandle = this;
      object [ , ] llstMethodParameters = null;
      Type lclsMethodType = typeof (UCAnswerResultSkin);
      const string lstrMethodName = "UCAnswerResultSkin()";

      Exception lclsMethodException = null;
      CException lclsAuxiliaryException = null;
      CException lclsCompositeException = null;

      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Constructor, lclsMethodExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

        // Colours, fonts and sizes are fetched once and shared by both button setups below.
        SCommonColors lsturctCommonColors = CColorProvider.CommonColorsGet();
        SCommonFonts lsturctCommonFonts = CFontProvider.CommonFontsGet();
        SCommonSkinSizes lsturctCommonSkinSizes = CSizeProvider.CommonSkinSizesGet();

        mlstStars = new List <UCSvgView> ();

        // The bounds 0..3 inclusive create exactly four stars, which matches the largest count
        // (Excellent = 4) that DataRefresh can show.
        for (Int32 llngIndex = 0; llngIndex <= 3; llngIndex++)
          {
          UCSvgView lclsStar = new UCSvgView ();
          lclsStar.OnErrorOccurred += Handler_OnErrorOccurred;

          // All four stars are attached to the panel up front. DataRefresh later only toggles
          // their visibility and icon settings.
          this.ChildAppend (lclsStar);
          mlstStars.Add (lclsStar);
          }

        SCommonButtonSkinSettings lsturctSpeakButtonSkinSettings = new SCommonButtonSkinSettings ();
        lsturctSpeakButtonSkinSettings.Caption = CConstManager.DictionaryPage.SPEAK_BUTTON_CAPTION;
        lsturctSpeakButtonSkinSettings.ColorSettings = lsturctCommonColors.ButtonsColorSettings;
        lsturctSpeakButtonSkinSettings.FontSettings = lsturctCommonFonts.ButtonsFont;
        lsturctSpeakButtonSkinSettings.FixedHeight = lsturctCommonSkinSizes.ButtonsHeight;

        SButtonSettings lsturctSpeakButtonSettings = new SButtonSettings ();
        lsturctSpeakButtonSettings.ButtonType = AIPortableService2.ButtonTypesEnum.Secondary;
        lsturctSpeakButtonSettings.IsEnabled = true;
        // The skin manager is given by assembly name and type name strings, with the speak
        // button's caption, colours, font and height attached as the third argument.
        lsturctSpeakButtonSettings.SkinManager = new SDynamicReference ("PGXamarinCommonSkin1", "PGXamarinCommonSkin1.CCommonButtonSkinManager", lsturctSpeakButtonSkinSettings);

        mclsSpeakButton = new UCButton ();
        mclsSpeakButton.OnErrorOccurred += Handler_OnErrorOccurred;
        mclsSpeakButton.OnButtonTap += SpeakButton_OnButtonTap;
        mclsSpeakButton.SettingsApply (lsturctSpeakButtonSettings);
        // The button's Control view is appended, not the UCButton object itself.
        this.ChildAppend (mclsSpeakButton.Control);

        SCommonButtonSkinSettings lsturctNextButtonSkinSettings = new SCommonButtonSkinSettings ();
        lsturctNextButtonSkinSettings.Caption = CConstManager.DictionaryPage.NEXT_BUTTON_CAPTION;
        lsturctNextButtonSkinSettings.ColorSettings = lsturctCommonColors.ButtonsColorSettings;
        lsturctNextButtonSkinSettings.FontSettings = lsturctCommonFonts.ButtonsFont;
        lsturctNextButtonSkinSettings.FixedHeight = lsturctCommonSkinSizes.ButtonsHeight;

        SButtonSettings lsturctNextButtonSettings = new SButtonSettings ();
        lsturctNextButtonSettings.ButtonType = AIPortableService2.ButtonTypesEnum.Secondary;
        lsturctNextButtonSettings.IsEnabled = true;
        // The next button uses the same common skin manager reference, carrying its own caption.
        lsturctNextButtonSettings.SkinManager = new SDynamicReference ("PGXamarinCommonSkin1", "PGXamarinCommonSkin1.CCommonButtonSkinManager", lsturctNextButtonSkinSettings);

        mclsNextButton = new UCButton ();
        mclsNextButton.OnErrorOccurred += Handler_OnErrorOccurred;
        mclsNextButton.OnButtonTap += NextButton_OnButtonTap;
        mclsNextButton.SettingsApply (lsturctNextButtonSettings);
        // This mirrors the speak button. The two differ only in caption and tap handler.
        this.ChildAppend (mclsNextButton.Control);

        // The animation exists from construction, so AnimatedShow can use it without a null check
        // until ChildObjectsDispose runs.
        mclsShowAnimation = new CAnimation ();
        mclsShowAnimation.OnErrorOccurred += Handler_OnErrorOccurred;
        mclsShowAnimation.OnAnimationProcess += ShowAnimation_OnAnimationProcess;
        mclsShowAnimation.OnAnimationFinish += ShowAnimation_OnAnimationFinish;
        }
      catch (Exception lclsException)
        {
        // Kept only to hand to AfterBodyProcess. Any steps after the failing one are skipped, so
        // later children may stay unset.
        lclsMethodException = lclsException;
        }

      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.Constructor, lclsMethodExceptionHandle, lclsMethodException, lclsCompositeException, llstMethodParameters, lclsAuxiliaryException);
      }

    private void ShowAnimation_OnAnimationFinish (CAnimation iSender, IAnimatable iOwner)
      {
      IExceptionHandle lclsMethodExceptionHandle = this;
      // Parameters are recorded as name/value pairs so the exception pipeline can report them.
      object [ , ] llstMethodParameters = new object [ , ] { { nameof(iSender), iSender }, { nameof(iOwner), iOwner } };
      Type lclsMethodType = typeof (UCAnswerResultSkin);
      const string lstrMethodName = "ShowAnimation_OnAnimationFinish(SolneDex.CAnimation, Xamarin.Forms.IAnimatable)";

      Exception lclsMethodException = null;
      CException lclsAuxiliaryException = null;
      CException lclsCompositeException = null;

      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.EventHandler, lclsMethodExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

        // Raised once the fade-in completes, after the last opacity step.
        OnShowAnimationFinishInvoke ();
        }
      catch (Exception lclsException)
        {
        lclsMethodException = lclsException;
        }

      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.EventHandler, lclsMethodExceptionHandle, lclsMethodException, lclsCompositeException, llstMethodParameters, lclsAuxiliaryException);
      }

    /// <summary>
    /// Each progress step of the show animation lands here.
    /// </summary>
    private void ShowAnimation_OnAnimationProcess (CAnimation iSender, IAnimatable iOwner, double iPercentValue, TimeSpan iElapsedTime, bool iIsReverse, long iCurrentRepeatCount)
      {
      IExceptionHandle lclsMethodExceptionHandle = this;
      object [ , ] llstMethodParameters = new object [ , ] { { nameof(iSender), iSender }, { nameof(iOwner), iOwner }, { nameof(iPercentValue), iPercentValue }, { nameof(iElapsedTime), iElapsedTime }, { nameof(iIsReverse), iIsReverse }, { nameof(iCurrentRepeatCount), iCurrentRepeatCount } };
      Type lclsMethodType = typeof (UCAnswerResultSkin);
      const string lstrMethodName = "ShowAnimation_OnAnimationProcess(SolneDex.CAnimation, Xamarin.Forms.IAnimatable, System.Double, System.TimeSpan, System.Boolean, System.Int64)";

      Exception lclsMethodException = null;
      CException lclsAuxiliaryException = null;
      CException lclsCompositeException = null;

      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.EventHandler, lclsMethodExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

        // The progress value becomes Opacity unchanged, with no clamping or scaling. A value of
        // 0.5 leaves the panel half transparent. AnimatedShow starts the run with 0.0 and 1.0.
        Opacity = iPercentValue;
        }
      catch (Exception lclsException)
        {
        lclsMethodException = lclsException;
        }

      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.EventHandler, lclsMethodExceptionHandle, lclsMethodException, lclsCompositeException, llstMethodParameters, lclsAuxiliaryException);
      }

    private void NextButton_OnButtonTap (UCButton iSender)
      {
      IExceptionHandle lclsMethodExceptionHandle = this;
      object [ , ] llstMethodParameters = new object [ , ] { { nameof(iSender), iSender } };
      Type lclsMethodType = typeof (UCAnswerResultSkin);
      const string lstrMethodName = "NextButton_OnButtonTap(XAButton1.UCButton)";

      Exception lclsMethodException = null;
      CException lclsAuxiliaryException = null;
      CException lclsCompositeException = null;

      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.EventHandler, lclsMethodExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

        // A tap on the next button becomes the base class's go-to-next-question event.
        OnGotoNextQuestionClickInvoke ();
        }
      catch (Exception lclsException)
        {
        lclsMethodException = lclsException;
        }

      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.EventHandler, lclsMethodExceptionHandle, lclsMethodException, lclsCompositeException, llstMethodParameters, lclsAuxiliaryException);
      }

    private void SpeakButton_OnButtonTap (UCButton iSender)
      {
      IExceptionHandle lclsMethodExceptionHandle = this;
      object [ , ] llstMethodParameters = new object [ , ] { { nameof(iSender), iSender } };
      Type lclsMethodType = typeof (UCAnswerResultSkin);
      const string lstrMethodName = "SpeakButton_OnButtonTap(XAButton1.UCButton)";

      Exception lclsMethodException = null;
      CException lclsAuxiliaryException = null;
      CException lclsCompositeException = null;

      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.EventHandler, lclsMethodExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

        // A tap on the speak button becomes the base class's say-answer event.
        OnSayAnswerClickInvoke ();
        }
      catch (Exception lclsException)
        {
        lclsMethodException = lclsException;
        }

      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.EventHandler, lclsMethodExceptionHandle, lclsMethodException, lclsCompositeException, llstMethodParameters, lclsAuxiliaryException);
      }

    /// <summary>
    /// Refresh skin data. Override it to provide UI modifications.
    /// </summary>
    /// <param name="iData">Skin data.</param>
    public override void DataRefresh (SAnswerResultSkinData iData)
      {
      IExceptionHandle lclsMethodExceptionHandle = this;
      object [ , ] llstMethodParameters = new object [ , ] { { nameof(iData), iData } };
      Type lclsMethodType = typeof (UCAnswerResultSkin);
      const string lstrMethodName = "DataRefresh(GarviViaCommonLogicDecl1.SAnswerResultSkinData)";

      Exception lclsMethodException = null;
      CException lclsAuxiliaryException = null;
      CException lclsCompositeException = null;

      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, lclsMethodExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

        // The data is stored first; the grade checks below read it through the field.
        mclsData = iData;

        SQuestionPageColors lsturctQuestionPageColors = CColorProvider.QuestionPageColorsGet ();

        // Stays 0 when GradeType is null, so every star is hidden. It also stays 0 for any grade
        // other than Excellent, Middle or Bad.
        Int32 llngCount = 0;

        if (mclsData.GradeType.HasValue)
          {
          // Grade to star count: Excellent gives 4, Middle gives 3, Bad gives 2.
          if (mclsData.GradeType.Value == GradeTypesEnum.Excellent)
            llngCount = 4;
          else if (mclsData.GradeType.Value == GradeTypesEnum.Middle)
            llngCount = 3;

          // This is a separate if, not an else-if. The three grade values are distinct, so at most
          // one branch assigns.
          if (mclsData.GradeType.Value == GradeTypesEnum.Bad)
            llngCount = 2;
          }

        // Walks all four stars. The first llngCount are shown and the rest hidden. For example,
        // Middle shows stars 0 to 2 and hides star 3.
        for (Int32 llngIndex = 0; llngIndex <= mlstStars.Count - 1; llngIndex++)
          {
          UCSvgView lclsStar = mlstStars [llngIndex];

          // GradeType.Value is read inside only when llngCount > 0. That needs HasValue, so a null
          // grade never reaches .Value.
          if (llngIndex < llngCount)
            {
            SSvgViewSettings lsturctSvgViewSettings = new SSvgViewSettings ();

            // Every shown star uses the same Star icon resource; only its colour mapping differs
            // by grade.
            SSvgSettings lsturctSettings = CGraphicProvider.SvgSettingsGet (IconTypesEnum.Star);
            lsturctSvgViewSettings.Name = lsturctSettings.ResourceName;

            // A fresh mapping per star replaces the icon's DefaultGradeStar colour with the
            // grade's colour: ExcellentGradeStar, MiddleGradeStar or BadGradeStar.
            lsturctSvgViewSettings.ColorMapping = new Dictionary <uint, uint> ();

            if (mclsData.GradeType.Value == GradeTypesEnum.Excellent)
              lsturctSvgViewSettings.ColorMapping.Add (lsturctQuestionPageColors.DefaultGradeStar, lsturctQuestionPageColors.ExcellentGradeStar);
            else if (mclsData.GradeType.Value == GradeTypesEnum.Middle)
              lsturctSvgViewSettings.ColorMapping.Add (lsturctQuestionPageColors.DefaultGradeStar, lsturctQuestionPageColors.MiddleGradeStar);
            else if (mclsData.GradeType.Value == GradeTypesEnum.Bad)
              lsturctSvgViewSettings.ColorMapping.Add (lsturctQuestionPageColors.DefaultGradeStar, lsturctQuestionPageColors.BadGradeStar);

            // Settings are applied before the star is made visible.
            lclsStar.SettingsApply (lsturctSvgViewSettings);
            lclsStar.IsVisible = true;
            }

          else
            lclsStar.IsVisible = false;
          }

        // Button visibility comes straight from the data. Resize reads these flags, so it must be
        // called after this to relayout.
        mclsSpeakButton.Visible = iData.SayAnswerButtonVisible;
        mclsNextButton.Visible = iData.GoToNextTaskButtonVisible;
        }
      catch (Exception lclsException)
        {
        lclsMethodException = lclsException;
        }

      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, lclsMethodExceptionHandle, lclsMethodException, lclsCompositeException, llstMethodParameters, lclsAuxiliaryException);
      }

    /// <summary>
    /// Resize skin. Override it to provide UI modifications with element sizes.
    /// </summary>
    /// <param name="iWidth">Width.</param>
    /// <param name="iHeight">Height.</param>
    public override void Resize (double iWidth, double iHeight)
      {
      IExceptionHandle lclsMethodExceptionHandle = this;
      object [ , ] llstMethodParameters = new object [ , ] { { nameof(iWidth), iWidth }, { nameof(iHeight), iHeight } };
      Type lclsMethodType = typeof (UCAnswerResultSkin);
      const string lstrMethodName = "Resize(System.Double, System.Double)";

      Exception lclsMethodException = null;
      CException lclsAuxiliaryException = null;
      CException lclsCompositeException = null;

      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, lclsMethodExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

        // Both size sets are fetched fresh on each resize.
        SCommonSkinSizes lsturctCommonSkinSizes = CSizeProvider.CommonSkinSizesGet ();
        SQuestionPageSkinSizes lsturctQuestionPageSkinSizes = CSizeProvider.QuestionPageSkinSizesGet ();

        SRect lsturctSpeakButtonRect = new SRect ();
        SRect lsturctNextButtonRect = new SRect ();

        // This is the top of the button row: height minus the speak button's bottom offset minus
        // the button height. For example, 300 − 20 − 50 = 230.
        double ldblElementsY = iHeight - lsturctCommonSkinSizes.SpeakButtonOffset.Offsets.Bottom.Value - lsturctCommonSkinSizes.ButtonsHeight;

        // When the speak button is hidden, neither button is repositioned here.
        if (mclsSpeakButton.Visible)
          {
          // Each button gets half of the width left after the speak button's left offset, the next
          // button's right offset and the separator, rounded up. For example, ceil(0.5 × (400 − 16
          // − 16 − 8)) = 180.
          double ldblWidth = Math.Ceiling (0.5 * (iWidth - lsturctCommonSkinSizes.SpeakButtonOffset.Offsets.Left.Value - lsturctCommonSkinSizes.NextButtonOffset.Offsets.Right.Value - lsturctCommonSkinSizes.ButtonsSeparatorWidth));

          // The width is capped per button. With ButtonsMaxWidth 150, the 180 above becomes 150.
          if (ldblWidth > lsturctCommonSkinSizes.ButtonsMaxWidth)
            ldblWidth = lsturctCommonSkinSizes.ButtonsMaxWidth;

          lsturctSpeakButtonRect.Width = ldblWidth;
          // Centres the pair with the separator in the total width; the side offsets are not used
          // here. For example, ceil(0.5 × (400 − 300 − 8)) = 46.
          lsturctSpeakButtonRect.Left = Math.Ceiling (0.5 * (iWidth - 2 * ldblWidth - lsturctCommonSkinSizes.ButtonsSeparatorWidth));
          lsturctSpeakButtonRect.Height = lsturctCommonSkinSizes.ButtonsHeight;
          lsturctSpeakButtonRect.Top = ldblElementsY;

          mclsSpeakButton.SizeAndPositionSet (lsturctSpeakButtonRect);
          // The frame is set first, then the button is told its new size. Both calls use the same
          // rectangle.
          mclsSpeakButton.Resize (lsturctSpeakButtonRect.Width, lsturctSpeakButtonRect.Height);

          lsturctNextButtonRect.Width = ldblWidth;
          // Placed right after the speak button plus the separator. For example, 46 + 150 + 8 =
          // 204, so the right edge is at 354.
          lsturctNextButtonRect.Left = lsturctSpeakButtonRect.Left + lsturctSpeakButtonRect.Width + lsturctCommonSkinSizes.ButtonsSeparatorWidth;
          lsturctNextButtonRect.Height = lsturctCommonSkinSizes.ButtonsHeight;
          lsturctNextButtonRect.Top = lsturctSpeakButtonRect.Top;

          mclsNextButton.SizeAndPositionSet (lsturctNextButtonRect);
          mclsNextButton.Resize (lsturctNextButtonRect.Width, lsturctNextButtonRect.Height);
          }

        // Only stars left visible by DataRefresh are laid out. Hidden ones keep their old frames.
        List <UCSvgView> llstVisibleStars = new List <UCSvgView> ();

        foreach (UCSvgView lclsStar in mlstStars)
          {
          if (lclsStar.IsVisible)
            llstVisibleStars.Add (lclsStar);
          }

        // Every star shares the size registered for the Star icon.
        SSize lsturctStarSize = lsturctQuestionPageSkinSizes.IconSizes [IconTypesEnum.Star];

        // Centres the row of n stars with gaps between them. For example, n=3, width 40, gap 10,
        // width 400: floor(0.5 × (400 − 120 − 20)) = 130. With n=0 the value is unused, since the
        // loop below does not run.
        double ldblStarsAreaLeft = Math.Floor (0.5 * (iWidth - llstVisibleStars.Count * lsturctStarSize.Width - (llstVisibleStars.Count - 1) * lsturctQuestionPageSkinSizes.AnswerResultGradeStarsInterval));

        double ldblStarsAreaHeight = 0;

        // The stars centre above the button row when the speak button shows, otherwise in the full
        // height.
        if (mclsSpeakButton.Visible)
          ldblStarsAreaHeight = ldblElementsY;
        else
          ldblStarsAreaHeight = iHeight;

        // Vertical centring, rounded down. For example, floor(0.5 × (230 − 40)) = 95.
        double ldblStarsTop = Math.Floor (0.5 * (ldblStarsAreaHeight - lsturctStarSize.Height));

        for (Int32 llngIndex = 0; llngIndex <= llstVisibleStars.Count - 1; llngIndex++)
          {
          // Star i starts at the area's left edge plus i steps of width plus gap. With the numbers
          // above that gives 130, 180 and 230.
          SRect lsturctRect = new SRect { Left = ldblStarsAreaLeft + llngIndex * (lsturctStarSize.Width + lsturctQuestionPageSkinSizes.AnswerResultGradeStarsInterval), Top = ldblStarsTop, Width = lsturctStarSize.Width, Height = lsturctStarSize.Height };

          // Stars only get a frame; unlike the buttons, no Resize call follows.
          llstVisibleStars [llngIndex].SizeAndPositionSet (lsturctRect);
          }
        }
      catch (Exception lclsException)
        {
        lclsMethodException = lclsException;
        }

      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, lclsMethodExceptionHandle, lclsMethodException, lclsCompositeException, llstMethodParameters, lclsAuxiliaryException);
      }

    private void Handler_OnErrorOccurred (IExceptionHandle iSender, CException iException)
      {
      IExceptionHandle lclsMethodExceptionHandle = this;
      object [ , ] llstMethodParameters = new object [ , ] { { nameof(iSender), iSender }, { nameof(iException), iException } };
      Type lclsMethodType = typeof (UCAnswerResultSkin);
      const string lstrMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";

      Exception lclsMethodException = null;
      CException lclsAuxiliaryException = null;
      CException lclsCompositeException = null;

      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.EventHandler, lclsMethodExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

        // Passes the child's exception on with this panel as the sender. iSender is only recorded
        // among the parameters.
        CExceptionService.OnErrorOccurredNotIsolationHandle (this, iException);
        }
      catch (Exception lclsException)
        {
        lclsMethodException = lclsException;
        }

      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.EventHandler, lclsMethodExceptionHandle, lclsMethodException, lclsCompositeException, llstMethodParameters, lclsAuxiliaryException);
      }

    /// <summary>
    /// Releases children in order: animation, star list, next button, speak button. Each field is
    /// nulled after disposal. After this, DataRefresh, Resize and AnimatedShow would dereference
    /// null fields, so none of them may follow.
    /// </summary>
    void IChildObjectsDisposeMethod.ChildObjectsDispose ()
      {
      IExceptionHandle lclsMethodExceptionHandle = this;
      object [ , ] llstMethodParameters = null;
      Type lclsMethodType = typeof (UCAnswerResultSkin);
      const string lstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";

      Exception lclsMethodException = null;
      CException lclsAuxiliaryException = null;
      CException lclsCompositeException = null;

      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Dispose, lclsMethodExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

        CExceptionService.ObjectDispose (mclsShowAnimation, true);
        mclsShowAnimation = null;

        CExceptionService.ObjectDispose (mlstStars, true);
        mlstStars = null;

        CExceptionService.ObjectDispose (mclsNextButton, true);
        mclsNextButton = null;

        CExceptionService.ObjectDispose (mclsSpeakButton, true);
        mclsSpeakButton = null;
        }
      catch (Exception lclsException)
        {
        lclsMethodException = lclsException;
        }

      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.Dispose, lclsMethodExceptionHandle, lclsMethodException, lclsCompositeException, llstMethodParameters, lclsAuxiliaryException);
      }

    /// <summary>
    /// Show animated control.
    /// </summary>
    public override void AnimatedShow ()
      {
      IExceptionHandle lclsMethodExceptionHandle = this;
      object [ , ] llstMethodParameters = null;
      Type lclsMethodType = typeof (UCAnswerResultSkin);
      const string lstrMethodName = "AnimatedShow()";

      Exception lclsMethodException = null;
      CException lclsAuxiliaryException = null;
      CException lclsCompositeException = null;

      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, lclsMethodExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

        // A running fade is stopped first so that a repeated call starts a new fade.
        if (mclsShowAnimation.IsStarted)
          mclsShowAnimation.Stop ();

        // Fades the panel's Control from 0.0 to 1.0 over ANSWER_BUTTONS_CHANGE_ANIMATION_DURATION.
        // If Control does not implement IAnimatable, the cast throws. That exception is caught
        // below and passed to AfterBodyProcess.
        mclsShowAnimation.Start ((IAnimatable) Control, CConst.ANSWER_BUTTONS_CHANGE_ANIMATION_DURATION, 0.0, 1.0, false, 1);
        }
      catch (Exception lclsException)
        {
        lclsMethodException = lclsException;
        }

      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, lclsMethodExceptionHandle, lclsMethodException, lclsCompositeException, llstMethodParameters, lclsAuxiliaryException);
      }

    /// <summary>
    /// Gets value indicating whether skin has fixed width or not.
    /// </summary>
    /// <returns>Value indicating whether skin has fixed width or not.</returns>
    public override bool IsFixedWidth ()
      {
      IExceptionHandle lclsMethodExceptionHandle = this;
      object [ , ] llstMethodParameters = null;
      Type lclsMethodType = typeof (UCAnswerResultSkin);
      const string lstrMethodName = "IsFixedWidth()";
      bool lblnResult = false;

      Exception lclsMethodException = null;
      CException lclsAuxiliaryException = null;
      CException lclsCompositeException = null;

      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, lclsMethodExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

        // Width is never fixed; this always returns false.
        lblnResult = false;
        }
      catch (Exception lclsException)
        {
        lclsMethodException = lclsException;
        }

      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, lclsMethodExceptionHandle, lclsMethodException, lclsCompositeException, llstMethodParameters, lclsAuxiliaryException);

      return (lblnResult);
      }

    /// <summary>
    /// Gets value indicating whether skin has fixed height or not.
    /// </summary>
    /// <returns>Value indicating whether skin has fixed height or not.</returns>
    public override bool IsFixedHeight ()
      {
      IExceptionHandle lclsMethodExceptionHandle = this;
      object [ , ] llstMethodParameters = null;
      Type lclsMethodType = typeof (UCAnswerResultSkin);
      const string lstrMethodName = "IsFixedHeight()";
      bool lblnResult = false;

      Exception lclsMethodException = null;
      CException lclsAuxiliaryException = null;
      CException lclsCompositeException = null;

      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, lclsMethodExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

        // Height is never fixed either, so this also always returns false.
        lblnResult = false;
        }
      catch (Exception lclsException)
        {
        lclsMethodException = lclsException;
        }

      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, lclsMethodExceptionHandle, lclsMethodException, lclsCompositeException, llstMethodParameters, lclsAuxiliaryException);

      return (lblnResult);
      }

    /// <summary>
    /// Gets fixed width if skin has fixed width.
    /// </summary>
    /// <returns>Fixed width or 0 if skin does't have fixed width.</returns>
    public override double FixedWidthGet ()
      {
      IExceptionHandle lclsMethodExceptionHandle = this;
      object [ , ] llstMethodParameters = null;
      Type lclsMethodType = typeof (UCAnswerResultSkin);
      const string lstrMethodName = "FixedWidthGet()";
      double ldblResult = 0;

      Exception lclsMethodException = null;
      CException lclsAuxiliaryException = null;
      CException lclsCompositeException = null;

      try
        {
        // The body sets nothing, so the result stays 0, which fits IsFixedWidth returning false.
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, lclsMethodExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);
        }
      catch (Exception lclsException)
        {
        lclsMethodException = lclsException;
        }

      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, lclsMethodExceptionHandle, lclsMethodException, lclsCompositeException, llstMethodParameters, lclsAuxiliaryException);

      return (ldblResult);
      }

    /// <summary>
    /// Gets fixed height if skin has fixed height.
    /// </summary>
    /// <param name="iWidth">Available width.</param>
    /// <returns>Fixed height or 0 if skin does't have fixed height.</returns>
    public override double FixedHeightGet (double iWidth)
      {
      IExceptionHandle lclsMethodExceptionHandle = this;
      object [ , ] llstMethodParameters = new object [ , ] { { nameof(iWidth), iWidth } };
      Type lclsMethodType = typeof (UCAnswerResultSkin);
      const string lstrMethodName = "FixedHeightGet(System.Double)";
      double ldblResult = 0;

      Exception lclsMethodException = null;
      CException lclsAuxiliaryException = null;
      CException lclsCompositeException = null;

      try
        {
        // iWidth is only recorded. The result stays 0, which fits IsFixedHeight returning false.
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, lclsMethodExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);
        }
      catch (Exception lclsException)
        {
        lclsMethodException = lclsException;
        }

      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, lclsMethodExceptionHandle, lclsMethodException, lclsCompositeException, llstMethodParameters, lclsAuxiliaryException);

      return (ldblResult);
      }

    /// <summary>
    /// Gets minimum width.
    /// </summary>
    /// <returns>Minimum width.</returns>
    public override double MinWidthGet ()
      {
      IExceptionHandle lclsMethodExceptionHandle = this;
      object [ , ] llstMethodParameters = null;
      Type lclsMethodType = typeof (UCAnswerResultSkin);
      const string lstrMethodName = "MinWidthGet()";
      double ldblResult = 0;

      Exception lclsMethodException = null;
      CException lclsAuxiliaryException = null;
      CException lclsCompositeException = null;

      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, lclsMethodExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

        // No minimum width is imposed; this always returns 0.
        ldblResult = 0;
        }
      catch (Exception lclsException)
        {
        lclsMethodException = lclsException;
        }

      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, lclsMethodExceptionHandle, lclsMethodException, lclsCompositeException, llstMethodParameters, lclsAuxiliaryException);

      return (ldblResult);
      }

    /// <summary>
    /// Gets minimum height.
    /// </summary>
    /// <param name="iWidth">Available width.</param>
    /// <returns>Minimum height.</returns>
    public override double MinHeightGet (double iWidth)
      {
      IExceptionHandle lclsMethodExceptionHandle = this;
      object [ , ] llstMethodParameters = new object [ , ] { { nameof(iWidth), iWidth } };
      Type lclsMethodType = typeof (UCAnswerResultSkin);
      const string lstrMethodName = "MinHeightGet(System.Double)";
      double ldblResult = 0;

      Exception lclsMethodException = null;
      CException lclsAuxiliaryException = null;
      CException lclsCompositeException = null;

      try
        {
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, lclsMethodExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

        // The minimum height is 0 whatever width is given.
        ldblResult = 0;
        }
      catch (Exception lclsException)
        {
        lclsMethodException = lclsException;
        }

      CExceptionService.AfterBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, lclsMethodExceptionHandle, lclsMethodException, lclsCompositeException, llstMethodParameters, lclsAuxiliaryException);

      return (ldblResult);
      }
    }
  }
