/*
 * Builds the navigator skin's row controls on Xamarin.Forms: a filler row with an optional top
 * border, and a menu-item button that lays out a caption, an optional indicator and a top border
 * line, colouring each of them by button state. CNavigatorButtonItemSkinManager creates the
 * button. SettingsApply must run before Resize, because Resize reads the stored settings;
 * StateChange recolours the parts afterwards. A return to the Normal state fades the colours back
 * over CConst's 200 ms through CAnimation instead of switching at once. Every method runs its body
 * between CExceptionService.BeforeBodyProcess and AfterBodyProcess, and passes any caught
 * exception to AfterBodyProcess.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using GalroRio;
using XALabel1;
using PGPortableUISettingsProvider2;
using SolneDex;
using XAButton1;
using AIPortableService2;
using PGXamarinNavigatorIndicatorSkin1;
using XAToggleSwitch2;
using GarviViaCommonLogicDecl1;

namespace PGXamarinNavigatorSkin4
{
    /// <summary>
    /// Shared timing constant for the button fade.
    /// </summary>
    static class CConst
    {
        /// <summary>
        /// Length of the fade that AnimationStart runs when a button returns to Normal;
        /// Animation_OnAnimationProcess receives values from 0 to 1 across this span.
        /// </summary>
        public static TimeSpan HIGHLIGHT_FADE_ANIMATION_DURATION = TimeSpan.FromMilliseconds(200);
    }//CConst
    
    /// <summary>Класс фабрики для создания кнопки.</summary>
    class CNavigatorButtonItemSkinManager : AButtonSkinManager
    {
      /// <summary>Функция возвращает кнопку по умолчанию.</summary>
      public override AButtonSkin ButtonSkinGet()
      {
        // Creates a new UCNavigatorButtonItem on each call. If construction throws, the exception
        // is caught, lclsResult stays null, and null is what gets returned whenever
        // AfterBodyProcess returns normally.
        IExceptionHandle iHandle = this;
        // Null because the method takes no arguments; methods with arguments put name/value pairs
        // here so that AfterBodyProcess receives them along with any caught exception.
        object[,] loParameters = null;
        
        Type locType = typeof(CNavigatorButtonItemSkinManager);
        string locMethodName = "ButtonSkinGet()";
        AButtonSkin lclsResult = null;
        Exception lclsException = null;
        CException lclsAddInfo = null;
        CException lclsSystemException = null;

        try 
        {
          // The type and method-name string are passed here; the out lclsSystemException is handed
          // back to AfterBodyProcess below, so the two calls always run as a pair around the body.
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Function, iHandle, locType, locMethodName, out lclsSystemException);
          
          lclsResult = new UCNavigatorButtonItem();
        }//try
        catch(Exception lclsExc)
        {
          lclsException = lclsExc;
        }//catch
        
        // Runs after the try/catch whether or not the body threw, and receives the caught
        // exception (or null) together with the argument list.
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Function, iHandle, lclsException, lclsSystemException,
                                                                   loParameters, lclsAddInfo);
        return lclsResult;
      }//ButtonSkinGet
    }//CNavigatorButtonItemSkinManager

    /// <summary>Класс настроек кнопки (пункта меню).</summary>
    class SNavigatorButtonItemSkinSettings
    {
      ///<summary>ЭП. Наименование пункта.</summary>
      public string Caption = null;
      /// <summary>
      /// When null, ControlsInit creates no indicator, and the layout and minimum width leave out
      /// the circle column.
      /// </summary>
      public SNavigatorIndicatorSkinSettings IndicatorSettings = null;
      /// <summary>
      /// Null is handled like Enabled when Resize picks the caption font; any other value selects
      /// NotFinishButtonFont.
      /// </summary>
      public NavigatorItemStatesEnum? State = null;
      /// <summary>
      /// When true, ControlsInit adds no top border line to the item.
      /// </summary>
      public bool IsFirst = false;
    }//SNavigatorButtonItemSkinSettings
    
    /// <summary>
    /// Groups one item's SNavigatorSkinItemData with a button control field, a switch control field
    /// and a vertical offset.
    /// </summary>
    class SNavigatorItemData
    {
      public SNavigatorSkinItemData NavigatorSkinItemData = null;
      public UCButton ButtonItemControl = null;
      public UCNavigatorSwitchItem SwitchItemControl = null;
      /// <summary>
      /// Starts at 0 and is not set by any code in this file.
      /// </summary>
      public Double ControlTop = 0;
    }//SNavigatorItemData

    /// <summary>Класс настроек кнопки (пункта меню переключателя).</summary>
    class SNavigatorSwitchItemSettings
    {
      public string Caption = null;
      public bool SwitchState = false;
      public bool IsFirst = false;
      /// <summary>
      /// Defaults to true, unlike the other flags, which default to false.
      /// </summary>
      public bool Enabled = true;
    }//SNavigatorSwitchItemSettings
    
    /// <summary>
    /// Plain filler row painted in the Normal navigator background, with a BoxView drawn as a line
    /// along its top edge.
    /// </summary>
    class UCFiller : CContainer
    {
      /// <summary>
      /// Created once in the constructor and only recoloured and resized afterwards; SettingsApply
      /// and Resize rely on it being present.
      /// </summary>
      private BoxView mclsBorder = null;

      public UCFiller() : base()
      {
        IExceptionHandle iHandle = this;
        object[,] loParameters = null;
        
        Type locType = typeof(UCFiller);
        string locMethodName = "UCFiller()";
        Exception lclsException = null;
        CException lclsAddInfo = null;
        CException lclsSystemException = null;
        
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, iHandle, locType, locMethodName, out lclsSystemException);
          
          SNavigatorColors2 lrecNavigatorColors2 = CColorProvider.NavigatorColors2Get();
          
          // The background is taken from the Normal palette entry once, at construction, and this
          // class never changes it afterwards.
          Background = lrecNavigatorColors2.Background[ButtonStatesEnum.Normal].Value;
          mclsBorder = new BoxView();
          ChildAppend(mclsBorder);
        }//try
        catch(Exception lclsExc)
        {
          lclsException = lclsExc;
        }//catch
        
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, iHandle, lclsException, lclsSystemException,
                                                               loParameters, lclsAddInfo);
      }//UCFiller

      /// <summary>
      /// Shows the top line in the Normal border colour when iHasFillerBorder is true, and
      /// otherwise hides it by making it transparent while keeping its space.
      /// </summary>
      public void SettingsApply (bool iHasFillerBorder)
      {
        IExceptionHandle iHandle = this;
        object[,] loParameters = new object[,] { { "iHasFillerBorder", iHasFillerBorder }};
        
        Type locType = typeof(UCFiller);
        string locMethodName = "SettingsApply(System.Boolean)";
        Exception lclsException = null;
        CException lclsAddInfo = null;
        CException lclsSystemException = null;
        
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Function, iHandle, locType, locMethodName, out lclsSystemException);

          SNavigatorColors2 lrecNavigatorColors2 = CColorProvider.NavigatorColors2Get();

          // Border[Normal] is read with .Value, so a palette entry with no border colour ends in
          // an exception that the catch passes to AfterBodyProcess.
          if (iHasFillerBorder) mclsBorder.BackgroundColor = Color.FromUint(lrecNavigatorColors2.Border[ButtonStatesEnum.Normal].Value);
          else                  mclsBorder.BackgroundColor = Color.Transparent;
        }//try
        catch(Exception lclsExc)
        {
          lclsException = lclsExc;
        }//catch
        
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Function, iHandle, lclsException, lclsSystemException,
                                                                   loParameters, lclsAddInfo);
      }//SettingsApply
      
      /// <summary>Возвращает фиксированную высоту контейнера или 0, если он растягивается.</summary>
      public double FixedHeightGet ()
      {
        IExceptionHandle iHandle = this;
        object[,] loParameters = null;
        
        Type locType = typeof(UCFiller);
        string locMethodName = "FixedHeightGet()";
        Double lclsResult = 0;
        Exception lclsException = null;
        CException lclsAddInfo = null;
        CException lclsSystemException = null;
        
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Function, iHandle, locType, locMethodName, out lclsSystemException);

          // The filler uses its own FillerRowHeight from the size provider, separate from the
          // RowHeight of the button items.
          lclsResult = CSizeProvider.NavigatorSkinSizes2Get().FillerRowHeight;
        }//try
        catch(Exception lclsExc)
        {
          lclsException = lclsExc;
        }//catch
        
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Function, iHandle, lclsException, lclsSystemException,
                                                                   loParameters, lclsAddInfo);
        return lclsResult;
      }//FixedHeightGet

      /// <summary>Возвращает минимальную ширину контейнера или 0, если он растягивается.</summary>
      public double MinWidthGet ()
      {
        IExceptionHandle iHandle = this;
        object[,] loParameters = null;
        
        Type locType = typeof(UCFiller);
        string locMethodName = "MinWidthGet()";
        double lclsResult = 0;
        Exception lclsException = null;
        CException lclsAddInfo = null;
        CException lclsSystemException = null;
        
        try
        {
          // Nothing sets lclsResult, so this always returns 0; by the method's own contract, 0
          // means the filler stretches.
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Function, iHandle, locType, locMethodName, out lclsSystemException);
        }//try
        catch(Exception lclsExc)
        {
          lclsException = lclsExc;
        }//catch
        
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Function, iHandle, lclsException, lclsSystemException,
                                                                   loParameters, lclsAddInfo);
        return lclsResult;
      }//MinWidthGet

      public override void Resize (double iWidth, double iHeight)
      {
        IExceptionHandle iHandle = this;
        object[,] loParameters = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight }};
        
        Type locType = typeof(UCFiller);
        string locMethodName = "Resize(System.Double, System.Double)";
        Exception lclsException = null;
        CException lclsAddInfo = null;
        CException lclsSystemException = null;
        
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Function, iHandle, locType, locMethodName, out lclsSystemException);

          // The line never grows taller than the row: with a BorderHeight of 1 and iHeight 0 the
          // line gets height 0, and with iHeight 40 it gets height 1.
          double lclsBorderHeight = Math.Min(CSizeProvider.NavigatorSkinSizes2Get().BorderHeight, iHeight);

          // The line is placed at the origin and takes the full given width, so it runs across the
          // top of the filler.
          mclsBorder.SizeAndPositionSet(0, 0, iWidth, lclsBorderHeight);
        }//try
        catch(Exception lclsExc)
        {
          lclsException = lclsExc;
        }//catch
        
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Function, iHandle, lclsException, lclsSystemException,
                                                                   loParameters, lclsAddInfo);
      }//Resize
    }//UCFiller

    /// <summary>Класс кнопки пункта меню.</summary>
    class UCNavigatorButtonItem : AButtonSkin, IChildObjectsDisposeMethod
    {
      /// <summary>
      /// Last settings passed to ControlsInit; SettingsGet returns this same object, and Resize
      /// reads its State, so Resize needs SettingsApply to have run first.
      /// </summary>
      private SNavigatorButtonItemSkinSettings mclsSettings = null;
      private UCLabel mclsCaption = null;
      private UCNavigatorIndicatorSkin mclsIndicator = null;
      private BoxView mclsBorder = null;
      private CAnimation mclsAnimation = null;
      /// <summary>
      /// State most recently applied. InternalButtonStateChange compares against it to choose
      /// between setting colours at once and fading.
      /// </summary>
      private ButtonStatesEnum menmButtonState = ButtonStatesEnum.Normal;
      /// <summary>
      /// Caption, background and border colours of the current non-fading state. A fade starts from
      /// these values, because they are left unchanged when the state goes back to Normal.
      /// </summary>
      private uint mintCaptionColor = 0;
      private uint mintBackground = 0;
      /// <summary>
      /// Nullable because the palette's Border entry may have no value, and then the border line
      /// keeps the colour it already has.
      /// </summary>
      private uint? mintBorderColor = null;
      
      /// <summary>Применяет настройки.</summary>
      /// <param name="iSkinSettings">ЭП. Настройки оформления.</param>
      public override void SettingsApply (object iSkinSettings)
      {
        IExceptionHandle iHandle = this;
        object[,] loParameters = new object[,] { { "iSkinSettings", iSkinSettings }};
        
        Type locType = typeof(UCNavigatorButtonItem);
        string locMethodName = "SettingsApply(System.Object)";
        Exception lclsException = null;
        CException lclsAddInfo = null;
        CException lclsSystemException = null;
        
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Function, iHandle, locType, locMethodName, out lclsSystemException);
          
          // The direct cast means any object of another type throws InvalidCastException, which
          // the catch passes to AfterBodyProcess; a null argument gets through the cast but fails
          // inside ControlsInit.
          ControlsInit((SNavigatorButtonItemSkinSettings)iSkinSettings);
        }//try
        catch(Exception lclsExc)
        {
          lclsException = lclsExc;
        }//catch
        
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Function, iHandle, lclsException, lclsSystemException,
                                                                   loParameters, lclsAddInfo);
      }//SettingsApply

      /// <summary>Считывает текущие настройки оформления.</summary>
      /// <returns>Текущие настройки.</returns>
      public override object SettingsGet ()
      {
        IExceptionHandle iHandle = this;
        object[,] loParameters = null;
        
        Type locType = typeof(UCNavigatorButtonItem);
        string locMethodName = "SettingsGet()";
        object lclsResult = null;
        Exception lclsException = null;
        CException lclsAddInfo = null;
        CException lclsSystemException = null;
        
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Function, iHandle, locType, locMethodName, out lclsSystemException);
          
          // Returns the stored reference itself, so changes to the returned object show up in
          // later Resize calls without SettingsApply running again.
          lclsResult = mclsSettings;
        }//try
        catch(Exception lclsExc)
        {
          lclsException = lclsExc;
        }//catch
        
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Function, iHandle, lclsException, lclsSystemException,
                                                                   loParameters, lclsAddInfo);
        return lclsResult;
      }//SettingsGet

      private void ControlsInit (SNavigatorButtonItemSkinSettings iSettings)
      {
        IExceptionHandle iHandle = this;
        object[,] loParameters = new object[,] { { "iSettings", iSettings }};
        
        Type locType = typeof(UCNavigatorButtonItem);
        string locMethodName = "ControlsInit(PGXamarinNavigatorSkin4.SNavigatorButtonItemSkinSettings)";
        Exception lclsException = null;
        CException lclsAddInfo = null;
        CException lclsSystemException = null;
        
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Procedure, iHandle, locType, locMethodName, out lclsSystemException);
          
          // Stored before anything else, so Resize and SettingsGet see the new settings even if a
          // later step throws.
          mclsSettings = iSettings;
          
          // The border is created only once, and only for a non-first item; a later call with
          // IsFirst true keeps a border that already exists.
          if ((mclsBorder == null) && !mclsSettings.IsFirst)
          {
            mclsBorder = new BoxView();
            ChildAppend(mclsBorder);
          }//if

          // One CAnimation per button, created on first use; its progress events drive the colour
          // fade, and its errors go to the shared error handler.
          if (mclsAnimation == null)
          {
            mclsAnimation = new CAnimation();
            mclsAnimation.OnErrorOccurred += Handler_OnErrorOccurred;
            mclsAnimation.OnAnimationProcess += Animation_OnAnimationProcess;
          }//if

          if (mclsCaption == null)
          {
            // The caption wraps words and is centred vertically, with a transparent background so
            // the button's own Background shows through it.
            mclsCaption = (UCLabel)CUserInterface.TextBlockCreate();
            mclsCaption.OnErrorOccurred += Handler_OnErrorOccurred;
            mclsCaption.LineBreakMode = LineBreakMode.WordWrap;
            mclsCaption.VerticalTextAlignment = TextAlignment.Center;
            mclsCaption.BackgroundColor = Color.Transparent;
            
            ChildAppend(mclsCaption);
          }//if
          
          // Updated on every call, even though the label is created only once.
          mclsCaption.Text = mclsSettings.Caption;
          
          // With no IndicatorSettings, an indicator made by an earlier call is left unchanged and
          // is not removed.
          if (mclsSettings.IndicatorSettings != null)
          {
            if (mclsIndicator == null)
            {
              mclsIndicator = new UCNavigatorIndicatorSkin();
              mclsIndicator.OnErrorOccurred += Handler_OnErrorOccurred;
              
              ChildAppend(mclsIndicator);
            }//if
            
            // Settings are applied on every call, also to an indicator that already existed.
            mclsIndicator.SettingsApply(iSettings.IndicatorSettings);
          }//if
          
          // The stored state is set to Normal before the call below, so InternalButtonStateChange
          // finds the states equal and sets the Normal colours at once instead of starting a fade.
          menmButtonState = ButtonStatesEnum.Normal;
          InternalButtonStateChange(menmButtonState, false);
        }//try
        catch(Exception lclsExc)
        {
          lclsException = lclsExc;
        }//catch
        
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Procedure, iHandle, lclsException, lclsSystemException,
                                                                   loParameters, lclsAddInfo);
      }//ControlsInit

      /// <summary>Обработчик события.</summary>
      /// <param name="iSender">Ссылка на объект, в котором выполняется анимация.</param>
      /// <param name="iOwner">Ссылка на владельца анимации.</param>
      /// <param name="iValue">Текущий коэффициент анимации в диапазоне от 0 до 1.</param>
      /// <param name="iElapsedTime">Прошедшее время анимации.</param>
      /// <param name="iIsReverse">Признак того, что анимация возвращается в обратную сторону.</param>
      /// <param name="iCurrentRepeatCount">Текущее количество повторений.</param>
      private void Animation_OnAnimationProcess (CAnimation iSender, Xamarin.Forms.IAnimatable iOwner, 
                                                         double iValue, TimeSpan iElapsedTime,
                                                         bool iIsReverse, long iCurrentRepeatCount)
      {
        IExceptionHandle iHandle = this;
        object[,] loParameters = new object[,] { { "iSender", iSender }, { "iOwner", iOwner }, { "iValue", iValue },
                                                               { "iElapsedTime", iElapsedTime }, { "iIsReverse", iIsReverse }, { "iCurrentRepeatCount", iCurrentRepeatCount }};

        Type locType = typeof(UCNavigatorButtonItem);
        string locMethodName = "Animation_OnAnimationProcess(SolneDex.CAnimation, Xamarin.Forms.IAnimatable, System.Double, " +
                                                     "System.TimeSpan, System.Boolean, System.Int64)";
        Exception lclsException = null;
        CException lclsAddInfo = null;
        CException lclsSystemException = null;

        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Handler, iHandle, locType, locMethodName, out lclsSystemException);
          
          SNavigatorColors2 lrecNavigatorColors2 = CColorProvider.NavigatorColors2Get();
          
          // Blends from the colours of the state being left (at iValue 0) to the Normal palette
          // (at 1); at 0.5 each colour lies about halfway between the two, if the blend is linear.
          mclsCaption.TextColor = CColorManager.IntermediateColorGet(iValue, mintCaptionColor, lrecNavigatorColors2.Caption[ButtonStatesEnum.Normal].Foreground.Value);
          Background = CColorManager.IntermediateColorValueGet(iValue, mintBackground, lrecNavigatorColors2.Background[ButtonStatesEnum.Normal].Value);

          // The border is blended only when it exists and the state being left had a border
          // colour.
          if ((mclsBorder != null) && mintBorderColor.HasValue) mclsBorder.BackgroundColor = CColorManager.IntermediateColorGet(iValue, mintBorderColor.Value, lrecNavigatorColors2.Border[ButtonStatesEnum.Normal].Value);

          // The indicator gets the same progress value so that it fades in step with the button.
          if (mclsIndicator != null)  mclsIndicator.Animate(iValue);
        }//try
        catch(Exception lclsExc)
        {
          lclsException = lclsExc;
        }//catch
        
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Handler, iHandle, lclsException, lclsSystemException,
                                                                   loParameters, lclsAddInfo);
      }//Animation_OnAnimationProcess

      /// <summary>Возвращает фиксированную высоту контейнера или 0, если он растягивается.</summary>
      public override double FixedHeightGet ()
      {
        IExceptionHandle iHandle = this;
        object[,] loParameters = null;
        
        Type locType = typeof(UCNavigatorButtonItem);
        string locMethodName = "FixedHeightGet()";
        Double lclsResult = 0;
        Exception lclsException = null;
        CException lclsAddInfo = null;
        CException lclsSystemException = null;
        
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Function, iHandle, locType, locMethodName, out lclsSystemException);

          // Every button item uses the RowHeight from the size provider as its fixed height,
          // whatever its caption is.
          lclsResult = CSizeProvider.NavigatorSkinSizes2Get().RowHeight;
        }//try
        catch(Exception lclsExc)
        {
          lclsException = lclsExc;
        }//catch
        
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Function, iHandle, lclsException, lclsSystemException,
                                                                   loParameters, lclsAddInfo);
        return lclsResult;
      }//FixedHeightGet

      /// <summary>Возвращает минимальную ширину контейнера или 0, если он растягивается.</summary>
      public override double MinWidthGet ()
      {
        IExceptionHandle iHandle = this;
        object[,] loParameters = null;
        
        Type locType = typeof(UCNavigatorButtonItem);
        string locMethodName = "MinWidthGet()";
        double lclsResult = 0;
        Exception lclsException = null;
        CException lclsAddInfo = null;
        CException lclsSystemException = null;
        
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Function, iHandle, locType, locMethodName, out lclsSystemException);
          
          lclsResult = InternalMinWidthGet();
        }//try
        catch(Exception lclsExc)
        {
          lclsException = lclsExc;
        }//catch
        
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Function, iHandle, lclsException, lclsSystemException,
                                                                   loParameters, lclsAddInfo);
        return lclsResult;
      }//MinWidthGet
      
      private Double InternalMinWidthGet ()
      {
        IExceptionHandle iHandle = this;
        object[,] loParameters = null;
        
        Type locType = typeof(UCNavigatorButtonItem);
        string locMethodName = "InternalMinWidthGet()";
        Double lclsResult = 0;
        Exception lclsException = null;
        CException lclsAddInfo = null;
        CException lclsSystemException = null;
        
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Procedure, iHandle, locType, locMethodName, out lclsSystemException);

          SNavigatorSkinSizes lrecNavigatorSkinSizes = CSizeProvider.NavigatorSkinSizes2Get();
          
          // The smallest width is the two caption margins, plus the indicator column when there is
          // one. With margins of 10 and 10, an indicator minimum of 20 and circle margins of 5 and
          // 5, this gives 50.
          lclsResult = lrecNavigatorSkinSizes.ItemTextMargins.Left.Value +
                       lrecNavigatorSkinSizes.ItemTextMargins.Right.Value;

          if (mclsIndicator != null)
          {
            lclsResult += mclsIndicator.MinWidthGet () + lrecNavigatorSkinSizes.CircleMargins.Left.Value +
                          lrecNavigatorSkinSizes.CircleMargins.Right.Value; 
          }//if
        }//try
        catch(Exception lclsExc)
        {
          lclsException = lclsExc;
        }//catch
        
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Procedure, iHandle, lclsException, lclsSystemException,
                                                                   loParameters, lclsAddInfo);
        return lclsResult;
      }//InternalMinWidthGet

      public override void Resize (double iWidth, double iHeight)
      {
        IExceptionHandle iHandle = this;
        object[,] loParameters = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight }};
        
        Type locType = typeof(UCNavigatorButtonItem);
        string locMethodName = "Resize(System.Double, System.Double)";
        Exception lclsException = null;
        CException lclsAddInfo = null;
        CException lclsSystemException = null;
        
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Function, iHandle, locType, locMethodName, out lclsSystemException);

          SNavigatorSkinSizes lrecNavigatorSkinSizes = CSizeProvider.NavigatorSkinSizes2Get();
          SNavigatorFonts lrecNavigatorFonts = CFontProvider.NavigatorFonts2Get();

          // Picks the caption font from State: null or Enabled uses DefaultButtonFont, and every
          // other state uses NotFinishButtonFont.
          if (!mclsSettings.State.HasValue)
          {
            mclsCaption.FontSettingsApply(lrecNavigatorFonts.DefaultButtonFont);
          }//if
          else
          {
            if (mclsSettings.State.Value == NavigatorItemStatesEnum.Enabled)  mclsCaption.FontSettingsApply(lrecNavigatorFonts.DefaultButtonFont);
            else                                                              mclsCaption.FontSettingsApply(lrecNavigatorFonts.NotFinishButtonFont);
          }//else

          // Item width is the given width less ItemListMargin on each side, but never below the
          // minimum: with iWidth 300, margin 10 and minimum 50, it is 280.
          double dblMinWidth = InternalMinWidthGet();

          double dblItemWidth = iWidth - 2 * lrecNavigatorSkinSizes.ItemListMargin;
          
          dblItemWidth = Math.Max(dblMinWidth, dblItemWidth);
          
          // dblHeight holds a width: it starts as the item width and, below, becomes the space
          // left of the indicator column, which the border line and the caption both use.
          double dblHeight = dblItemWidth;

          if (mclsIndicator != null)
          {
            // Removes the circle width and its side margins. With a circle width of 20 and margins
            // of 5 and 5, an item width of 280 leaves 250.
            dblHeight -= (lrecNavigatorSkinSizes.CircleSize.Width +
                          lrecNavigatorSkinSizes.CircleMargins.Left.Value + lrecNavigatorSkinSizes.CircleMargins.Right.Value);
          }//if
          
          if (mclsBorder != null)
          {
            // The top line spans only the area left of the indicator, and its height is
            // BorderHeight.
            mclsBorder.SizeAndPositionSet(0, 0, dblHeight, lrecNavigatorSkinSizes.BorderHeight);
          }//if

          // Text height is measured for the width between the caption margins, so wrapped captions
          // report their real height.
          double lclsTextHeight = mclsCaption.TextHeightGet(dblHeight - lrecNavigatorSkinSizes.ItemTextMargins.Left - lrecNavigatorSkinSizes.ItemTextMargins.Right);
          
          // The caption is centred vertically, and null Top or Bottom margins count as 0. With
          // iHeight 60, text height 20 and margins of 4 and 4, the top is ceil((60 - 28) / 2) =
          // 16; with 250 available and side margins of 10 each, the width is 230.
          SRect lrecItemTextArea = new SRect(lrecNavigatorSkinSizes.ItemTextMargins.Left.Value,
                                             Math.Ceiling((iHeight - (lclsTextHeight + (lrecNavigatorSkinSizes.ItemTextMargins.Top == null ? 0 : lrecNavigatorSkinSizes.ItemTextMargins.Top.Value) +
                                             (lrecNavigatorSkinSizes.ItemTextMargins.Bottom == null ? 0 : lrecNavigatorSkinSizes.ItemTextMargins.Bottom.Value))) / 2), 
                                             dblHeight - lrecNavigatorSkinSizes.ItemTextMargins.Left.Value - lrecNavigatorSkinSizes.ItemTextMargins.Right.Value,
                                             lclsTextHeight);
                                             
          mclsCaption.SizeAndPositionSet(lrecItemTextArea);
          
          if (mclsIndicator != null)
          {
            // The indicator sits right of the text area, at dblHeight plus its left margin (250 +
            // 5 = 255), and is centred vertically, then moved down by CircleMargins.Top: with
            // iHeight 60 and a circle height of 20, it is ceil(40 / 2) = 20 plus that margin.
            SRect lrecItemIndicatorArea = new SRect(dblHeight + lrecNavigatorSkinSizes.CircleMargins.Left.Value, Math.Ceiling((iHeight - lrecNavigatorSkinSizes.CircleSize.Height) / 2) + lrecNavigatorSkinSizes.CircleMargins.Top.Value,
                                                    lrecNavigatorSkinSizes.CircleSize.Width, lrecNavigatorSkinSizes.CircleSize.Height);
            
            mclsIndicator.SizeAndPositionSet(lrecItemIndicatorArea);
            // After being placed, the indicator is resized to the exact circle size so that it can
            // lay out its own content.
            mclsIndicator.Resize(lrecNavigatorSkinSizes.CircleSize.Width, lrecNavigatorSkinSizes.CircleSize.Height);
          }//if
        }//try
        catch(Exception lclsExc)
        {
          lclsException = lclsExc;
        }//catch
        
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Function, iHandle, lclsException, lclsSystemException,
                                                                   loParameters, lclsAddInfo);
      }//Resize
      
      /// <summary>Обработчик изменения состояния кнопки.</summary>
      /// <param name="iState">Состояние кнопки.</param>
      /// <param name="iIsToggled">Состояние нажатия кнопки.</param>
      public override void StateChange (ButtonStatesEnum iState, bool iIsToggled)
      {
        IExceptionHandle iHandle = this;
        object[,] loParameters = new object[,] { { "iState", iState }, { "iIsToggled", iIsToggled }};
        
        Type locType = typeof(UCNavigatorButtonItem);
        string locMethodName = "StateChange(AIPortableService2.ButtonStatesEnum, System.Boolean)";
        Exception lclsException = null;
        CException lclsAddInfo = null;
        CException lclsSystemException = null;
        
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Function, iHandle, locType, locMethodName, out lclsSystemException);

          // Base-class entry point; all of the logic is in InternalButtonStateChange, which
          // ControlsInit also calls.
          InternalButtonStateChange(iState, iIsToggled);
        }//try
        catch(Exception lclsExc)
        {
          lclsException = lclsExc;
        }//catch
        
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Function, iHandle, lclsException, lclsSystemException,
                                                                   loParameters, lclsAddInfo);
      }//StateChange
      
      /// <summary>Обработчик изменения состояния кнопки.</summary>
      private void InternalButtonStateChange (ButtonStatesEnum iState, bool iIsToggled)
      {
        IExceptionHandle iHandle = this;
        object[,] loParameters = new object[,] { { "iState", iState }, { "iIsToggled", iIsToggled }};
        
        Type locType = typeof(UCNavigatorButtonItem);
        string locMethodName = "InternalButtonStateChange(AIPortableService2.ButtonStatesEnum, System.Boolean)";
        Exception lclsException = null;
        CException lclsAddInfo = null;
        CException lclsSystemException = null;
        
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Procedure, iHandle, locType, locMethodName, out lclsSystemException);
          
          SNavigatorColors2 lrecNavigatorColors2 = CColorProvider.NavigatorColors2Get();

          // Stays true unless a fade is started, and decides whether the colours are applied at
          // once below.
          bool lblUpdate = true;
          
          switch (iState)
          {
            case ButtonStatesEnum.Normal:
              // Normal when already Normal just reloads the palette colours. Normal arriving from
              // any other state keeps the previous colours as the start of the fade and lets the
              // animation reach the Normal palette.
              if (iState == menmButtonState)
              {
                mintCaptionColor = lrecNavigatorColors2.Caption[iState].Foreground.Value;
                mintBackground = lrecNavigatorColors2.Background[iState].Value;
                mintBorderColor = lrecNavigatorColors2.Border[iState];
              }//if
              else
              {
                // Because lblUpdate becomes false, nothing below replaces the colours, and the
                // animation events move them step by step instead.
                AnimationStart();
                lblUpdate = false;
              }//else
              break;
            case ButtonStatesEnum.Highlighted:
            case ButtonStatesEnum.Disabled:
            case ButtonStatesEnum.MouseOver:
            case ButtonStatesEnum.Selected:
              // Every other known state copies its palette colours straight away, so it has no
              // fade; only the return to Normal is animated.
              mintCaptionColor = lrecNavigatorColors2.Caption[iState].Foreground.Value;
              mintBackground = lrecNavigatorColors2.Background[iState].Value;
              mintBorderColor = lrecNavigatorColors2.Border[iState];
              break;
            default:
              // An unknown enum value is reported through SystemExceptionThrow, together with the
              // parameter name and value.
              CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора ButtonStatesEnum.", "iState", iState);
              break;
          }//switch
          
          if (lblUpdate)
          {
            // A fade that is still running is stopped first; otherwise its later steps would
            // overwrite the colours being set here.
            mclsAnimation.Stop();
            
            mclsCaption.TextColor = Color.FromUint(mintCaptionColor);
            
            // The indicator is coloured by state directly, not from the stored colour fields.
            if (mclsIndicator != null)
            {
              mclsIndicator.ColorsSet(iState);
            }//if
            
            // With no border colour in the palette for this state, the line keeps the colour it
            // had before.
            if ((mclsBorder != null) && mintBorderColor.HasValue) mclsBorder.BackgroundColor = Color.FromUint(mintBorderColor.Value);
            
            // The background takes the raw colour value, while the caption and border take Xamarin
            // Color objects built by Color.FromUint.
            Background = mintBackground;
          }//if
          
          // Updated even while a fade runs, so a second Normal call matches and sets the Normal
          // colours at once, which also stops the fade.
          menmButtonState = iState;
        }//try
        catch(Exception lclsExc)
        {
          lclsException = lclsExc;
        }//catch
        
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Procedure, iHandle, lclsException, lclsSystemException,
                                                                   loParameters, lclsAddInfo);
      }//InternalButtonStateChange
      
      private void AnimationStart ()
      {
        IExceptionHandle iHandle = this;
        object[,] loParameters = null;
        
        Type locType = typeof(UCNavigatorButtonItem);
        string locMethodName = "AnimationStart()";
        Exception lclsException = null;
        CException lclsAddInfo = null;
        CException lclsSystemException = null;
        
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Procedure, iHandle, locType, locMethodName, out lclsSystemException);
          
          // A running fade is stopped so that the new one begins again from value 0 instead of
          // continuing the old one.
          if (mclsAnimation.IsStarted)
          {
            mclsAnimation.Stop();
          }//if
          
          // Runs the fade on the underlying Control, from 0 to 1 over
          // HIGHLIGHT_FADE_ANIMATION_DURATION; every step calls Animation_OnAnimationProcess.
          mclsAnimation.Start((Xamarin.Forms.IAnimatable)Control,  CConst.HIGHLIGHT_FADE_ANIMATION_DURATION, 0, 1, false, 1);
        }//try
        catch(Exception lclsExc)
        {
          lclsException = lclsExc;
        }//catch
        
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Procedure, iHandle, lclsException, lclsSystemException,
                                                                   loParameters, lclsAddInfo);
      }//AnimationStart

      // Обрабатывает событие возникновения ошибок.
      private void Handler_OnErrorOccurred (GalroRio.IExceptionHandle iSender, GalroRio.CException iException)
      {
        IExceptionHandle iHandle = this;
        object[,] loParameters = new object[,] { { "iSender", iSender }, { "iException", iException }};
        
        Type locType = typeof(UCNavigatorButtonItem);
        string locMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
        Exception lclsException = null;
        CException lclsAddInfo = null;
        CException lclsSystemException = null;
        
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Handler, iHandle, locType, locMethodName, out lclsSystemException);
          
          // Errors raised by the animation, caption and indicator are passed on with this button
          // as the source, so they are handled through this control.
          CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
        }//try
        catch(Exception lclsExc)
        {
          lclsException = lclsExc;
        }//catch
        
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Handler, iHandle, lclsException, lclsSystemException,
                                                                   loParameters, lclsAddInfo);
      }//Handler_OnErrorOccurred
      
      void IChildObjectsDisposeMethod.ChildObjectsDispose ()
      {
        IExceptionHandle iHandle = this;
        object[,] loParameters = null;
        
        Type locType = typeof(UCNavigatorButtonItem);
        string locMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
        Exception lclsException = null;
        CException lclsAddInfo = null;
        CException lclsSystemException = null;
        
        try
        {
          CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, iHandle, locType, locMethodName, out lclsSystemException);
          
          // The animation, indicator and caption are disposed and their fields cleared; a later
          // ControlsInit would create them again, because it only builds parts whose fields are
          // null.
          CExceptionService.ObjectDispose(mclsAnimation);
          mclsAnimation = null;
          
          CExceptionService.ObjectDispose(mclsIndicator);
          mclsIndicator = null;
          
          CExceptionService.ObjectDispose(mclsCaption);
          mclsCaption = null;
        }//try
        catch(Exception lclsExc)
        {
          lclsException = lclsExc;
        }//catch
        
        CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, iHandle, lclsException, lclsSystemException,
                                                               loParameters, lclsAddInfo);
      }//IChildObjectsDisposeMethod.ChildObjectsDispose
    }//UCNavigatorButtonItem
}//PGXamarinNavigatorSkin4
