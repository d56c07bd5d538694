/*
 * Lays out and colours one row of a lesson list: a container holding a word-wrapped caption and a
 * navigator indicator, plus a bottom divider line. DataSet and SettingsApply both pass lesson data
 * to InternalDataSet, which builds the caption text and configures the indicator from the lesson's
 * state, grade and percent. Resize places the children in the columns that MinWidthGet sums, and
 * FixedHeightGet gives the row height. StateSet either applies the colours of a button state at
 * once or starts a fade. Animation_OnAnimationProcess then blends from the stored colours toward
 * the NormalNotSelected colours, and the indicator is animated with the same value.
 */
using GalroRio;
using AIPortableService2;
using SolneDex;
using PGMainPage1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGPortableUISettingsProvider2;
using PGXamarinNavigatorIndicatorSkin1;
using System;
using System.Collections.Generic;
using XAActivityIndicator1;
using XALabel1;
using XAListView1;
using Xamarin.Forms;

namespace PGXamarinLessonListPageSkin3
{
  /// <summary>
  /// Every method below wraps its body the same way: BeforeBodyProcess, then a try whose caught
  /// exception is kept in lclsError and handed to AfterBodyProcess with the method's parameters. A
  /// failure part-way through a body therefore skips the remaining steps of that method, and any
  /// later assignment, such as menmState in StateSet, does not happen.
  /// </summary>
  public class UCListItemSkin : AListItemSkin, IChildObjectsDisposeMethod
  {
    /// <summary>
    /// Word-wrapped caption; its height is measured in Resize for the width left between the number
    /// and state columns.
    /// </summary>
    private UCLabel mclsCaption;
    private UCNavigatorIndicatorSkin mclsIndicator;
    private BoxView mclsBottomBorder;
    private CContainer mclsContainer;
    /// <summary>
    /// Drives the highlight fade; its OnAnimationProcess handler reads the three colour fields
    /// below as the starting colours.
    /// </summary>
    private CAnimation mclsAnimation;
    /// <summary>
    /// State most recently passed to StateSet; StateSet compares the incoming state with it to
    /// choose between an immediate colour change and a fade.
    /// </summary>
    private ButtonStatesEnum  menmState;
    /// <summary>
    /// Packed colour values of the last state applied at once. They are used with Color.FromUint
    /// and as the starting colours of the fade, and stay 0 until StateSet first assigns them.
    /// </summary>
    private uint              mintCaptionColor;
    private uint              mintContainerBackground;
    private uint              mintBottomBorderColor;
    /// <summary>
    /// Result of the last "as SLessonSkinData" cast in InternalDataSet; null when the data passed
    /// was of another type.
    /// </summary>
    private SLessonSkinData   mclsData;

    public UCListItemSkin()
    {
      IExceptionHandle lclsException    = (IExceptionHandle) this;
      object[,]        larrParameters   = null;
      Type             lclsType         = typeof(UCListItemSkin);
      string           lstrMethodName   = "UCListItemSkin()";
      Exception        lclsError        = null;
      CException       lclsResult       = null;
      CException       lclsBeforeResult = null;

      try
      { 
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InconstructorMethod, lclsException, lclsType, lstrMethodName, ref lclsBeforeResult);

        mclsContainer = new CContainer();
        // The container is the item's first child and later fills the whole row, so the caption
        // and indicator are positioned in its coordinates.
        base.ChildAppend(mclsContainer);

        this.mclsCaption = (UCLabel) CUserInterface.TextBlockCreate();
        mclsCaption.OnErrorOccurred += this.Handler_OnErrorOccurred;
				// Word wrap lets TextHeightGet in Resize return the height of several lines when
				// the caption is longer than its column.
				mclsCaption.LineBreakMode = LineBreakMode.WordWrap;
				mclsContainer.ChildAppend(mclsCaption);

        this.mclsIndicator = new UCNavigatorIndicatorSkin();
        this.mclsIndicator.OnErrorOccurred += this.Handler_OnErrorOccurred;

				mclsContainer.ChildAppend(mclsIndicator);
				
				// The indicator gets a default settings object at once; InternalDataSet later
				// reads this back with SettingsGet and edits it.
				SNavigatorIndicatorSkinSettings lclsIndicatorSettings = new SNavigatorIndicatorSkinSettings();
				
				mclsIndicator.SettingsApply(lclsIndicatorSettings);
				
        this.mclsBottomBorder = new BoxView();
        // The divider is a child of the item itself, not of the container, and Resize places it
        // across the full width at the bottom.
        this.ChildAppend(mclsBottomBorder);
        
        mclsAnimation = new CAnimation();
				this.mclsAnimation.OnErrorOccurred    += this.Handler_OnErrorOccurred;
				this.mclsAnimation.OnAnimationProcess += this.Animation_OnAnimationProcess;
				
				// Starting in NormalNotSelected means a first StateSet(NormalNotSelected) matches
				// the stored state and applies its colours directly instead of fading.
				this.menmState = ButtonStatesEnum.NormalNotSelected;
      }
      catch(Exception lclsThrown)
      { 
        lclsError = lclsThrown;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InconstructorMethod, lclsException, lclsError, lclsBeforeResult, larrParameters, lclsResult);
    }
    #region Animation Gandlers

		/// <summary>
		/// Обработка анимации.
		/// </summary>
		/// <param name="iSender">Объект анимации, вызвавший событие.</param>
		/// <param name="iOwner">Анимируемый объект.</param>
		/// <param name="iValue">Текущее значение промежутка, котрое возращается в методе указанном в делегате AnimationProcessDelegate.</param>
		/// <param name="iElapsedTime">Продолжительность анимации в текущую секунду в формате TimeSpan.</param>
		/// <param name="iIsReverse">Признак, указывающий обратна-реверсивный цикл. Нельзя использовать с функцией декселирации.</param>
		/// <param name="iCurrentRepeatCount">Номер текущего повторения.</param>
    private void Animation_OnAnimationProcess(
      CAnimation          iSender,
      IAnimatable         iOwner,
      double              iValue,
      TimeSpan            iElapsedTime,
      bool                iIsReverse,
      long                iCurrentRepeatCount)
    {
      IExceptionHandle lclsException    = this;
      object[,]        larrParameters   = new object[,] { { "iSender", iSender }, { "iOwner", iOwner }, { "iValue", iValue }, { "iElapsedTime", iElapsedTime }, { "iIsReverse", iIsReverse }, { "iCurrentRepeatCount", iCurrentRepeatCount } };
      Type             lclsType         = typeof(UCListItemSkin);
      string           lstrMethodName   = "Animation_OnAnimationProcess(SolneDex.CAnimation, Xamarin.Forms.IAnimatable, System.Double, System.TimeSpan, System.Boolean, System.Int64)";
      Exception        lclsError        = null;
      CException       lclsResult       = null;
      CException       lclsBeforeResult = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandleProcess, lclsException, lclsType, lstrMethodName, ref lclsBeforeResult);

        // Each blend goes from the colour stored by the last immediate StateSet toward the
        // NormalNotSelected colour for the same element, driven by the animation value iValue,
        // which AnimationStart sets to run over 0.0 to 1.0.
        SLessonListPageColors2 lclsSettings = CColorProvider.LessonListPageColors2Get();

        mclsCaption.TextColor         = CColorManager.IntermediateColorGet(iValue, mintCaptionColor,         lclsSettings.Caption[ButtonStatesEnum.NormalNotSelected].Foreground.Value);
        mclsContainer.Background      = CColorManager.IntermediateColorValueGet(iValue,   mintContainerBackground, lclsSettings.Caption[ButtonStatesEnum.NormalNotSelected].Background.Value);
        
        if (mclsBottomBorder != null)
        {
          mclsBottomBorder.BackgroundColor = CColorManager.IntermediateColorGet(iValue,   mintBottomBorderColor,  lclsSettings.Border[ButtonStatesEnum.NormalNotSelected].Value);
        }
        
        // The indicator receives the same value so its own colours move in step with the row's.
        mclsIndicator.Animate(iValue);
      }
      catch(Exception lclsThrown)
      { 
        lclsError = lclsThrown;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandleProcess, lclsException, lclsError, lclsBeforeResult, larrParameters, lclsResult);
    }
    #endregion Animation Gandlers


    public override double MinWidthGet()
    {
      IExceptionHandle lclsException    = (IExceptionHandle) this;
      object[,]        larrParameters   = null;
      Type             lclsType         = typeof(UCListItemSkin);
      string           lstrMethodName   = "MinWidthGet()";
      double           ldblResult       = 0.0d;
      Exception        lclsError        = null;
      CException       lclsResult       = null;
      CException       lclsBeforeResult = null;

      try
      { 
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ServiceMethod, lclsException, lclsType, lstrMethodName, ref lclsBeforeResult);

				SLessonListPageSkinSizes lclsLessonListPageSkinSizes = CSizeProvider.LessonListPageSkinSizes2Get();

        // Sums every fixed column of the row that Resize uses, so at exactly this width Resize
        // computes a caption width of 0. For example, with NumberFieldWidth 40, StateFieldWidth
        // 50, CommonOffset 10, state margins 5 and 5, and text margin 8, the result is
        // 40+50+20+5+5+8 = 128. ItemTextMargins.Left counts as 0 when it has no value; if an
        // exception is caught, the method returns 0.
        ldblResult = lclsLessonListPageSkinSizes.NumberFieldWidth + 
                     lclsLessonListPageSkinSizes.StateFieldWidth +
                     lclsLessonListPageSkinSizes.CommonOffset * 2.0d +
                     lclsLessonListPageSkinSizes.StateFieldMargins.Left.Value +
                     lclsLessonListPageSkinSizes.StateFieldMargins.Right.Value +
                     lclsLessonListPageSkinSizes.ItemTextMargins.Left.GetValueOrDefault();
      }
      catch(Exception lclsThrown)
      { 
        lclsError = lclsThrown;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ServiceMethod, lclsException, lclsError, lclsBeforeResult, larrParameters, lclsResult);
      return ldblResult;
    }
    
    public override double FixedHeightGet()
    {
      IExceptionHandle lclsException    = (IExceptionHandle)this;
      object[,]        larrParameters   = null;
      Type             lclsType         = typeof(UCListItemSkin);
      string           lstrMethodName   = "FixedHeightGet()";
      double           ldblResult       = 0.0d;
      Exception        lclsError        = null;
      CException       lclsResult       = null;
      CException       lclsBeforeResult = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ServiceMethod, lclsException, lclsType, lstrMethodName, ref lclsBeforeResult);

        // Every row has the same height, taken from the size provider; it is 0 if the call fails
        // and the exception is caught.
        ldblResult = CSizeProvider.LessonListPageSkinSizes2Get().RowHeight;
      }
      catch(Exception lclsThrown)
      { 
        lclsError = lclsThrown;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ServiceMethod, lclsException, lclsError, lclsBeforeResult, larrParameters, lclsResult);
      return ldblResult;
    }
    
    public override void Resize(double iWidth, double iHeight)
    {
      IExceptionHandle lclsException    = (IExceptionHandle) this;
      object[,]        larrParameters   = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };
      Type             lclsType         = typeof(UCListItemSkin);
      string           lstrMethodName   = "Resize(System.Double, System.Double)";
      Exception        lclsError        = null;
      CException       lclsResult       = null;
      CException       lclsBeforeResult = null;

      try
      { 
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ServiceMethod, lclsException, lclsType, lstrMethodName, ref lclsBeforeResult);

				SLessonListPageSkinSizes lclsLessonListPageSkinSizes = CSizeProvider.LessonListPageSkinSizes2Get();

        // The row in the columns MinWidthGet counts: the common offset, the number field, the caption
        // after its left text margin, the state field (the indicator) within its margins, the
        // common offset; the divider along the bottom.
        mclsContainer.SizeAndPositionSet(0, 0, iWidth, iHeight);

        // The font must be applied before TextHeightGet below, or the caption would be measured
        // with its previous font.
        mclsCaption.FontSettingsApply(CFontProvider.LessonListPageFonts2Get().ItemCaption);

        // The state column is measured from the right edge. For example, with width 320,
        // CommonOffset 10, right margin 5 and StateFieldWidth 50, ldblStateLeft is 320-10-5-50 =
        // 255.
        double ldblStateLeft = iWidth - lclsLessonListPageSkinSizes.CommonOffset - lclsLessonListPageSkinSizes.StateFieldMargins.Right.Value - lclsLessonListPageSkinSizes.StateFieldWidth;
        double ldblCaptionLeft = lclsLessonListPageSkinSizes.CommonOffset + lclsLessonListPageSkinSizes.NumberFieldWidth + lclsLessonListPageSkinSizes.ItemTextMargins.Left.GetValueOrDefault();
        // The caption fills what lies between its left edge and the state column's left margin.
        // Continuing the example, with NumberFieldWidth 40 and text margin 8, ldblCaptionLeft is
        // 58 and the width is 255-5-58 = 192. Math.Max keeps the width at 0 when the row is
        // narrower than MinWidthGet.
        double ldblCaptionWidth = Math.Max(0.0d, ldblStateLeft - lclsLessonListPageSkinSizes.StateFieldMargins.Left.Value - ldblCaptionLeft);
        double ldblCaptionHeight = mclsCaption.TextHeightGet(ldblCaptionWidth);

        // The caption is centred vertically and rounded down to whole units: a 60-high row with a
        // 37-high caption puts it at floor(11.5) = 11.
        mclsCaption.SizeAndPositionSet(ldblCaptionLeft, Math.Floor((iHeight - ldblCaptionHeight) / 2.0d), ldblCaptionWidth, ldblCaptionHeight);

        // The indicator image is centred in the state column. With StateFieldWidth 50 and a 30×30
        // image in a 60-high row, it is placed at x = 255 + floor(10) = 265 and y = floor(15) =
        // 15.
        mclsIndicator.SizeAndPositionSet(ldblStateLeft + Math.Floor((lclsLessonListPageSkinSizes.StateFieldWidth - lclsLessonListPageSkinSizes.StateImageSize.Width) / 2.0d),
                                         Math.Floor((iHeight - lclsLessonListPageSkinSizes.StateImageSize.Height) / 2.0d),
                                         lclsLessonListPageSkinSizes.StateImageSize.Width, lclsLessonListPageSkinSizes.StateImageSize.Height);
        mclsIndicator.Resize(lclsLessonListPageSkinSizes.StateImageSize.Width, lclsLessonListPageSkinSizes.StateImageSize.Height);

        // The divider occupies the last BorderHeight units of the row, overlapping the bottom of
        // the container.
        mclsBottomBorder.SizeAndPositionSet(0, iHeight - lclsLessonListPageSkinSizes.BorderHeight, iWidth, lclsLessonListPageSkinSizes.BorderHeight);
      }
      catch(Exception lclsThrown)
      { 
        lclsError = lclsThrown;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ServiceMethod, lclsException, lclsError, lclsBeforeResult, larrParameters, lclsResult);
    }
    
    public override void SettingsApply(SItemData iSettings)
    {
      IExceptionHandle lclsException    = (IExceptionHandle) this;
      object[,]        larrParameters   = new object[,] { { "iSettings", iSettings } };
      Type             lclsType         = typeof(UCListItemSkin);
      string           lstrMethodName   = "SettingsApply(XAListView1.SItemData)";
      Exception        lclsError        = null;
      CException       lclsResult       = null;
      CException       lclsBeforeResult = null;

      try
      { 
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ServiceMethod, lclsException, lclsType, lstrMethodName, ref lclsBeforeResult);

				// The list's item settings carry the lesson in SkinData, so this takes the same
				// path as DataSet.
				InternalDataSet(iSettings.SkinData);
      }
      catch(Exception lclsThrown)
      { 
        lclsError = lclsThrown;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ServiceMethod, lclsException, lclsError, lclsBeforeResult, larrParameters, lclsResult);
    }
    
    public override void DataSet(object iData)
    {
      IExceptionHandle lclsException    = (IExceptionHandle) this;
      object[,]        larrParameters   = new object[,] { { "iData", iData } };
      Type             lclsType         = typeof(UCListItemSkin);
      string           lstrMethodName   = "DataSet(System.Object)";
      Exception        lclsError        = null;
      CException       lclsResult       = null;
      CException       lclsBeforeResult = null;

      try
      { 
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ServiceMethod, lclsException, lclsType, lstrMethodName, ref lclsBeforeResult);

				// iData is expected to be an SLessonSkinData; any other type makes mclsData null
				// in InternalDataSet.
				InternalDataSet(iData);
      }
      catch(Exception lclsThrown)
      { 
        lclsError = lclsThrown;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ServiceMethod, lclsException, lclsError, lclsBeforeResult, larrParameters, lclsResult);
    }

		/// <summary>
		/// Метод установки состояния.
		/// </summary>
		/// <param name="iState">Устанавливаемое состояние.</param>
		/// <param name="iIsSelected">Признак - выбран.</param>
		public override void StateSet(ButtonStatesEnum iState, bool iIsSelected)
    {
      IExceptionHandle lclsException    = this;
      object[,]        larrParameters   = new object[,] { { "iState", iState }, { "iIsSelected", iIsSelected } };
      Type             lclsType         = typeof(UCListItemSkin);
      string           lstrMethodName   = "StateSet(AIPortableService2.ButtonStatesEnum, System.Boolean)";
      Exception        lclsError        = null;
      CException       lclsResult       = null;
      CException       lclsBeforeResult = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ServiceMethod, lclsException, lclsType, lstrMethodName, ref lclsBeforeResult);

        SLessonListPageColors2 lclsSettings = CColorProvider.LessonListPageColors2Get();

				// lblState stays true when the new colours are applied at once below, and is
				// cleared when a fade is started instead. In that case the colour fields keep the
				// previous state's colours as the fade's starting point.
				bool lblState = true;
				
				switch (iState)
				{
					case ButtonStatesEnum.NormalNotSelected:
						
						// The return to NormalNotSelected is immediate when the state is
						// unchanged, on iOS, or when coming from MouseOver. From any other state,
						// such as NormalSelected, it fades.
						if ((iState == menmState) || (Device.RuntimePlatform == Device.iOS) || (menmState == ButtonStatesEnum.MouseOver))
						{
              mintCaptionColor        = lclsSettings.Caption[iState].Foreground.Value;
              mintContainerBackground = lclsSettings.Caption[iState].Background.Value;
              mintBottomBorderColor   = lclsSettings.Border [iState]                .Value;
						}
						else
						{
              AnimationStart();
              lblState = false;
						}
						
						break;
						
					// Selected states always switch their colours at once, whatever the previous
					// state was.
					case ButtonStatesEnum.NormalSelected   :
					case ButtonStatesEnum.MouseOverSelected:
					case ButtonStatesEnum.PressedSelected  :

            mintCaptionColor        = lclsSettings.Caption[iState].Foreground.Value;
            mintContainerBackground = lclsSettings.Caption[iState].Background.Value;
          	mintBottomBorderColor   = lclsSettings.Border [iState]                .Value;
          	
						break;
						
					case ButtonStatesEnum.MouseOver        :
						
						// Leaving PressedSelected for MouseOver starts the same fade toward the
						// NormalNotSelected colours instead of setting the MouseOver colours.
						if (menmState != ButtonStatesEnum.PressedSelected)
						{
              mintCaptionColor        = lclsSettings.Caption[iState].Foreground.Value;
              mintContainerBackground = lclsSettings.Caption[iState].Background.Value;
              mintBottomBorderColor   = lclsSettings.Border [iState]                .Value;
						}
						else
						{
              AnimationStart();
              lblState = false;
						}
						break;

					default:
				  	// Any ButtonStatesEnum value not listed above is reported through
				  	// SystemExceptionThrow.
				  	CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора ButtonStatesEnum.", "iState", iState);
						break;
				}
				
				if (lblState)
				{
			    // Stopping the animation first keeps a running fade from overwriting the colours
			    // applied in the following lines.
			    mclsAnimation.Stop();

          mclsCaption.TextColor = Color.FromUint(mintCaptionColor);
          mclsIndicator.ColorsSet(iState);

          if (mclsBottomBorder != null)
          {
            mclsBottomBorder.BackgroundColor = Color.FromUint(mintBottomBorderColor);
          }
          
          mclsContainer.Background = mintContainerBackground;
				}
				
				// Updated whether or not a fade was started, so the next StateSet compares against
				// this call's state.
				menmState = iState;
      }
      catch(Exception lclsThrown)
      { 
        lclsError = lclsThrown;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ServiceMethod, lclsException, lclsError, lclsBeforeResult, larrParameters, lclsResult);
    }
    
		/// <summary>
		/// Метод запуска анимации.
		/// </summary>
		private void AnimationStart()
		{
      IExceptionHandle lclsException    = this;
      object[,]        larrParameters   = null;
      Type             lclsType         = typeof(UCListItemSkin);
      string           lstrMethodName   = "AnimationStart()";
      Exception        lclsError        = null;
      CException       lclsResult       = null;
      CException       lclsBeforeResult = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InternalMethod, lclsException, lclsType, lstrMethodName, ref lclsBeforeResult);

				// A running fade is stopped so the new one starts again from the beginning of its
				// range instead of overlapping the old one.
				if (mclsAnimation.IsStarted)
				{
		  		mclsAnimation.Stop();
				}

        // The fade animates the item's control for HIGHLIGHT_FADE_ANIMATION_DURATION, with the
        // range 0.0 to 1.0 that reaches Animation_OnAnimationProcess as iValue.
        mclsAnimation.Start((IAnimatable)base.Control, CConst.HIGHLIGHT_FADE_ANIMATION_DURATION
        ,0.0d, 1.0d, false, 1);
      }
      catch (Exception lclsThrown)
      {
        lclsError = lclsThrown;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InternalMethod, lclsException, lclsError, lclsBeforeResult, larrParameters, lclsResult);
		}
    
    private void InternalDataSet(object iData)
    {
      IExceptionHandle lclsException    = (IExceptionHandle) this;
      object[,]        larrParameters   = new object[,] { { "iData", iData } };
      Type             lclsType         = typeof(UCListItemSkin);
      string           lstrMethodName   = "InternalDataSet(System.Object)";
      Exception        lclsError        = null;
      CException       lclsResult       = null;
      CException       lclsBeforeResult = null;

      try
      { 
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InternalMethod, lclsException, lclsType, lstrMethodName, ref lclsBeforeResult);

        SLessonListPageColors2      lclsListPageColors = CColorProvider.LessonListPageColors2Get();
        // The indicator's current settings are edited and re-applied, so any field a case below
        // doesn't assign keeps the value it had before.
        SNavigatorIndicatorSkinSettings lclsIndicatorSettings  = mclsIndicator.SettingsGet();
        
        mclsData = iData as SLessonSkinData;
        
        string lstrCaption;

        // Only lessons with a number get a two-digit prefix: number 7 with caption "Intro" becomes
        // "07. Intro", and 12 becomes "12. Intro". If mclsData is null, this line throws and the
        // rest of the method is skipped.
        if ((mclsData.Number != null) && (mclsData.Type == NavigatorItemTypesEnum.Lesson))
        {
        	lstrCaption = mclsData.Number.Value.ToString("D2") + ". " + mclsData.Caption;
        }
        else
        {
        	lstrCaption = mclsData.Caption;
        }
        
        // The caption is assigned only when it changes, so calling DataSet again with the same
        // lesson leaves the label as it is.
        if(lstrCaption != mclsCaption.Text)
        {
          mclsCaption.Text = lstrCaption;
        }

        SNavigatorSkinSizes                 lclsSkinSizeSettings  = CSizeProvider.NavigatorSkinSizes2Get();

        // Starts as the lesson's own state; the PartActive case below may replace it with
        // RowInactive.
        lclsIndicatorSettings.IndicatorState = mclsData.LessonState;
      			
				switch (mclsData.LessonState)
				{
					case NavigatorItemStatesEnum.Inactive:
						
						lclsIndicatorSettings.HasArc  = false;
						lclsIndicatorSettings.HasIcon = true;

						lclsIndicatorSettings.Text    = mclsData.IndicatorCaption;
						
						// Text is shown only when the lesson supplies an indicator caption. With
						// text, the enlarged arrow is used; without it, the plain horizontal
						// arrow.
						lclsIndicatorSettings.HasText = lclsIndicatorSettings.Text != null;
						
						if (lclsIndicatorSettings.Text == null)
						{
							lclsIndicatorSettings.IconSettings  = CGraphicProvider.SvgSettingsGet(IconTypesEnum.HorizontalArrow);
            	lclsIndicatorSettings.IconSize      = lclsSkinSizeSettings.IconSizes[IconTypesEnum.HorizontalArrow];
						}
						else
						{
							lclsIndicatorSettings.IconSettings  = CGraphicProvider.SvgSettingsGet(IconTypesEnum.HorizontalArrowEnlarged);
            	lclsIndicatorSettings.IconSize      = lclsSkinSizeSettings.IconSizes[IconTypesEnum.HorizontalArrowEnlarged];
						}
            
            break;

          case NavigatorItemStatesEnum.Active:

						lclsIndicatorSettings.HasArc  = true ;
						lclsIndicatorSettings.HasIcon = true;					  
						lclsIndicatorSettings.HasText = true;
						lclsIndicatorSettings.Text    = mclsData.IndicatorCaption;

						lclsIndicatorSettings.IconSettings  = CGraphicProvider.SvgSettingsGet(IconTypesEnum.ActiveArrowEnlarged);
            lclsIndicatorSettings.IconSize      = lclsSkinSizeSettings.IconSizes[IconTypesEnum.ActiveArrowEnlarged];
            // A Sector of 1.0 draws the arc in full for an active item.
            lclsIndicatorSettings.Sector        = 1.0d;

            break;

          case NavigatorItemStatesEnum.RowInactive:
          	
						lclsIndicatorSettings.HasArc  = false;
						lclsIndicatorSettings.HasIcon = false;
						// Text is enabled but empty, and neither the arc nor the icon is drawn.
						lclsIndicatorSettings.HasText = true;
						lclsIndicatorSettings.Text    = null;
						
						break;
						
					case NavigatorItemStatesEnum.PartActive:
						
						lclsIndicatorSettings.HasArc  = true ;
						lclsIndicatorSettings.HasIcon = false;
						
						lclsIndicatorSettings.HasText = false;
						// Both branches give Text the value of IndicatorCaption, null or not.
						if(mclsData.IndicatorCaption == null)
						{
							lclsIndicatorSettings.Text    = null;
						}
						else
						{
							lclsIndicatorSettings.Text    = mclsData.IndicatorCaption;
						}
						if (mclsData.Grade.HasValue)
						{
							// A grade whose integer value is below 9 uses the alternative
							// appearance: 8 gives true, 9 gives false. A graded item always shows
							// text.
							lclsIndicatorSettings.UseAlternativeAppearance = ((int)mclsData.Grade.Value < 9);

							lclsIndicatorSettings.HasText = true;
						}
						else
						{
              // Without a grade, a partly done item is drawn in the RowInactive state, while its
              // Sector below still takes the lesson's Percent.
              lclsIndicatorSettings.IndicatorState = NavigatorItemStatesEnum.RowInactive;
						}

            lclsIndicatorSettings.Sector  = mclsData.Percent;

						break;

          case NavigatorItemStatesEnum.Complete:
						
						lclsIndicatorSettings.HasArc  = true;
						lclsIndicatorSettings.HasIcon = false;
            lclsIndicatorSettings.HasText = true;

            if (mclsData.Grade.HasValue)
            {
              // The lesson's own indicator caption wins; otherwise the text comes from
              // CPolyglotCommonLogic.GradeGet for the grade. The same below-9 rule picks the
              // alternative appearance.
              lclsIndicatorSettings.Text = mclsData.IndicatorCaption != null ? mclsData.IndicatorCaption : CPolyglotCommonLogic.GradeGet(mclsData.Grade.Value);

              lclsIndicatorSettings.UseAlternativeAppearance = ((int)mclsData.Grade.Value < 9);
            }
						else
						{
							// A completed item without a grade shows a full arc with empty text.
							lclsIndicatorSettings.Text    = null;
						}
            
            lclsIndicatorSettings.Sector  = 1.0;
            
						break;

					default:
						
            // Any other NavigatorItemStatesEnum value is reported through SystemExceptionThrow,
            // and the settings are then not applied.
            CExceptionService.SystemExceptionThrow("Недопустимое значение поля State.");
						break;
				}

        // The border is turned on for every state before the edited settings go back to the
        // indicator.
        lclsIndicatorSettings.HasBorder = true;
				
        mclsIndicator.SettingsApply(lclsIndicatorSettings);

        // The last item in the list has no divider under it.
        mclsBottomBorder.IsVisible = !mclsData.IsLast;
      }
      catch(Exception lclsThrown)
      { 
        lclsError = lclsThrown;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InternalMethod, lclsException, lclsError, lclsBeforeResult, larrParameters, lclsResult);
    }
    
    private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
    {
      IExceptionHandle lclsException    = this;
      object[,]        larrParameters   = new object[,] { { "iSender", iSender }, { "iException", iException } };
      Type             lclsType         = typeof(UCListItemSkin);
      string           lstrMethodName   = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
      Exception        lclsError        = null;
      CException       lclsResult       = null;
      CException       lclsBeforeResult = null;

      try
      { 
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandleProcess, lclsException, lclsType, lstrMethodName, ref lclsBeforeResult);

        // Errors raised by the caption, indicator and animation are passed on with this item as
        // the sender.
        CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
      }
      catch(Exception lclsThrown)
      { 
        lclsError = lclsThrown;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandleProcess, lclsException, lclsError, lclsBeforeResult, larrParameters, lclsResult);
    }
    #region IChildObjectsDisposeMethod Members
    void IChildObjectsDisposeMethod.ChildObjectsDispose()
    {
      IExceptionHandle lclsException    = this;
      object[,]        larrParameters   = null;
      Type             lclsType         = typeof(UCListItemSkin);
      string           lstrMethodName   = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
      Exception        lclsError        = null;
      CException       lclsResult       = null;
      CException       lclsBeforeResult = null;

      try
      { 
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DisposeMethod, lclsException, lclsType, lstrMethodName, ref lclsBeforeResult);

				// The animation goes first, ahead of the indicator and caption that its handler
				// writes to. Each field is set to null right after its object is disposed.
				CExceptionService.ObjectDispose(mclsAnimation, true);  mclsAnimation  = null;

				CExceptionService.ObjectDispose(mclsIndicator, true);  mclsIndicator  = null;
        CExceptionService.ObjectDispose(mclsCaption, true);    mclsCaption    = null;
				CExceptionService.ObjectDispose(mclsContainer, true);  mclsContainer  = null;
      }
      catch(Exception lclsThrown)
      { 
        lclsError = lclsThrown;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DisposeMethod, lclsException, lclsError, lclsBeforeResult, larrParameters, lclsResult);
    }
    #endregion
  }
}
