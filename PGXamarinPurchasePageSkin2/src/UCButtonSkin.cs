/*
 * Draws a purchase-page button as a rounded-rectangle background with a centred text label, both
 * added as child objects. SettingsApply must run first: it creates the two children once and sets
 * the caption text, and MinWidthGet, Resize, StateChange and the dispose method all dereference
 * them. Resize lays the children out using fonts and sizes from the purchase-page providers.
 * StateChange recolours them from the colour provider, and errors raised by the label are handed
 * to the exception service with this button as the object.
 */
using System;
using System.Reflection;

using Xamarin.Forms;

using PGPortableUISettingsProvider2;
using XAButton1;
using XALabel1;
using XARoundedRect1;
using AIPortableService2;
using SolneDex;
using GalroRio;



namespace PGXamarinPurchasePageSkin2
{
  public class
  UCButtonSkin : AButtonSkin, IChildObjectsDisposeMethod
  {
    /// <summary>
    /// Text label, created together with mclsBackground in the first SettingsApply call; it is null
    /// before that call and after ChildObjectsDispose.
    /// </summary>
    private XALabel1.UCLabel      mclsCaption;
    /// <summary>
    /// Rounded-rectangle background; SettingsApply checks whether this field is null to decide if
    /// the children still need to be created.
    /// </summary>
    private XARoundedRect1.UCRoundedRect  mclsBackground;


    /// <summary>
    /// Настраивает объект.
    /// </summary>
    /// <param name="iSkinSettings">Внутренняя разметка объекта. Значение null устанавливает внутреннюю разметку по умолчанию.</param>
    public override void
    SettingsApply( object  iSkinSettings )
    {
      var
      vshlMethodExceptionHandlingBlock = CExceptionService.MethodExceptionHandlingBlockCreate( this, MethodBase.GetCurrentMethod() );

        vshlMethodExceptionHandlingBlock.ExceptionCatch( CExceptionService.MethodCallCreate() );
        // Children are built only when missing, so repeated SettingsApply calls only change the
        // text; after ChildObjectsDispose nulls both fields, the next call builds them again.
        if ( mclsBackground == null )
        {
          mclsBackground = new UCRoundedRect();
          var
          vshlSettings = new SRoundedRectSettings();
          // Default-constructed settings; border width and colours are filled in later by Resize
          // and StateChange.
          mclsBackground.SettingsApply( vshlSettings );
          ChildAppend( mclsBackground );

          // The result of TextBlockCreate is cast to UCLabel, so any other type returned fails
          // here with InvalidCastException.
          mclsCaption = (UCLabel)SolneDex.CUserInterface.TextBlockCreate();
          // Label errors reach Handler_OnErrorOccurred, which reports them with this button as the
          // source object.
          mclsCaption.OnErrorOccurred  += Handler_OnErrorOccurred;
          ChildAppend( mclsCaption );
        }

        // The cast lets null through as null text, while any non-string settings object throws
        // InvalidCastException.
        mclsCaption.Text  = (string)iSkinSettings;
        vshlMethodExceptionHandlingBlock.ExceptionCatch();

      vshlMethodExceptionHandlingBlock.Free();
    }


    /// <summary>
    /// Возвращает разметку объекта.
    /// </summary>
    public override object
    SettingsGet()
    {
      object
      oResult = null;
      var
      vshlMethodExceptionHandlingBlock = CExceptionService.MethodExceptionHandlingBlockCreate( this, MethodBase.GetCurrentMethod() );

        vshlMethodExceptionHandlingBlock.ExceptionCatch( CExceptionService.MethodCallCreate() );
        // Nothing assigns oResult, so the caption text set in SettingsApply is not reported back
        // and null is returned.
        vshlMethodExceptionHandlingBlock.ExceptionCatch();
      vshlMethodExceptionHandlingBlock.Free();
      return  oResult;
    }

    /// <summary>
    /// Возвращает фиксированную высоту кнопки.
    /// </summary>
    public override double
    FixedHeightGet()
    {
      double
      oResult = 0;
      var
      vshlMethodExceptionHandlingBlock = CExceptionService.MethodExceptionHandlingBlockCreate( this, MethodBase.GetCurrentMethod() );

        vshlMethodExceptionHandlingBlock.ExceptionCatch( CExceptionService.MethodCallCreate() );
        // Returns 0 because oResult is never assigned here.
        vshlMethodExceptionHandlingBlock.ExceptionCatch();
      vshlMethodExceptionHandlingBlock.Free();
      return  oResult;
    }

    /// <summary>
    /// Возвращает минимальную ширину кнопки.
    /// </summary>
    public override double
    MinWidthGet()
    {
      double
      oResult = 0;
      var
      vshlMethodExceptionHandlingBlock = CExceptionService.MethodExceptionHandlingBlockCreate( this, MethodBase.GetCurrentMethod() );

        vshlMethodExceptionHandlingBlock.ExceptionCatch( CExceptionService.MethodCallCreate() );
        var
        vFonts = CFontProvider.PurchasePageFontsGet();
        // The default button font is applied before measuring so the width matches the font Resize
        // uses; the result is the bare text width, with no padding or border added.
        CFontManager.FontSettingsApply( mclsCaption, vFonts.ButtonFonts.Default );
        oResult = mclsCaption.TextWidthGet();
        vshlMethodExceptionHandlingBlock.ExceptionCatch();

      vshlMethodExceptionHandlingBlock.Free();
      return  oResult;
    }

    /// <summary>
    /// Отслеживает изменения размеров кнопки.
    /// </summary>
    /// <param name="iWidth">Ширина.</param>
    /// <param name="iHeight">Высота.</param>
    public override void
    Resize( double  iWidth,
            double  iHeight )
    {
      var
      vshlMethodExceptionHandlingBlock = CExceptionService.MethodExceptionHandlingBlockCreate( this, MethodBase.GetCurrentMethod() );

        vshlMethodExceptionHandlingBlock.ExceptionCatch( CExceptionService.MethodCallCreate() );
        var
        vFonts  = CFontProvider.PurchasePageFontsGet();
        var
        vSizes  = CSizeProvider.PurchasePageSkinSizesGet();

        CFontManager.FontSettingsApply( mclsCaption, vFonts.ButtonFonts.Default );
        var
        vshlSettings = mclsBackground.SettingsGet();
        // The border width comes from the BorderHeight size value. The settings are fetched,
        // changed and passed back, so fields not set here keep whatever SettingsGet returned.
        vshlSettings.BorderWidth = vSizes.BorderHeight;
        mclsBackground.SettingsApply( vshlSettings );
        var
        vBackgroundRect = new SRect( 0, 0, iWidth, iHeight );
        mclsBackground.SizeAndPositionSet( vBackgroundRect );

        var
        vTextSize = new SSize( mclsCaption.TextWidthGet(), mclsCaption.TextHeightGet() );
        // Centring example: for a 120×40 button with 45×17 text, left = Floor(75/2) = 37 and top =
        // Floor(23/2) = 11. Text wider than the button gives a negative left; for example, a
        // 100-wide button with 131-wide text gives Floor(-15.5) = -16.
        var
        vLeft = Math.Floor( ( iWidth  - vTextSize.Width )  / 2 );
        var
        vTop  = Math.Floor( ( iHeight - vTextSize.Height ) / 2 );
        var
        vCaptionPosition = new SPoint( vLeft, vTop );
        var
        vCaptionRect = new SRect( vCaptionPosition, vTextSize );
        mclsCaption.SizeAndPositionSet( vCaptionRect );
        vshlMethodExceptionHandlingBlock.ExceptionCatch();

      vshlMethodExceptionHandlingBlock.Free();
    }

    /// <summary>
    /// Обрабатывает изменения состояния кнопки.
    /// </summary>
    /// <param name="iState">Состояние.</param>
    /// <param name="iIsToggled">Кнопка переключена. Для простых кнопок данный параметр игнорируется.</param>
    public override void
    StateChange( ButtonStatesEnum iState,
                 bool             iIsToggled )
    {
      var
      vshlMethodExceptionHandlingBlock = CExceptionService.MethodExceptionHandlingBlockCreate( this, MethodBase.GetCurrentMethod() );

        vshlMethodExceptionHandlingBlock.ExceptionCatch( CExceptionService.MethodCallCreate() );
        // iIsToggled is not read; only iState selects the colour set, and each set holds border,
        // text and fill colours as uint values.
        var
        vColors = CColorProvider.PurchasePageColorsGet();
        uint? vBorderColor = null;
        uint? vTextColor = null;
        uint? vFillColor = null;
        switch ( iState )
        {
        case  ButtonStatesEnum.Disabled:
          vBorderColor  = vColors.ButtonColors.Disabled.Border;
          vTextColor    = vColors.ButtonColors.Disabled.Foreground;
          vFillColor    = vColors.ButtonColors.Disabled.Background;
          break;

        case  ButtonStatesEnum.Hot:
          vBorderColor  = vColors.ButtonColors.Hot.Border;
          vTextColor    = vColors.ButtonColors.Hot.Foreground;
          vFillColor    = vColors.ButtonColors.Hot.Background;
          break;

        case  ButtonStatesEnum.HotPressed:
          vBorderColor  = vColors.ButtonColors.HotPressed.Border;
          vTextColor    = vColors.ButtonColors.HotPressed.Foreground;
          vFillColor    = vColors.ButtonColors.HotPressed.Background;
          break;

        case  ButtonStatesEnum.Pressed:
          vBorderColor  = vColors.ButtonColors.Pressed.Border;
          vTextColor    = vColors.ButtonColors.Pressed.Foreground;
          vFillColor    = vColors.ButtonColors.Pressed.Background;
          break;

        case  ButtonStatesEnum.Normal:
          vBorderColor  = vColors.ButtonColors.Normal.Border;
          vTextColor    = vColors.ButtonColors.Normal.Foreground;
          vFillColor    = vColors.ButtonColors.Normal.Background;
          break;

        default:
          // Unrecognized states are reported here. If control still reached the code below, the
          // colours would still be null and the Value reads would throw InvalidOperationException.
          CExceptionService.SystemExceptionThrow( "Указано нераспознанное значение нумератора ButtonStatesEnum.", "iState", iState );
          break;
        }
        // The background settings are read back and reapplied, not rebuilt, so BorderWidth and any
        // other field set earlier travel along with the new colours.
        var
        vshlSettings = mclsBackground.SettingsGet();
        // Each packed uint colour is converted with Color.FromUint before use.
        vshlSettings.BorderColor  = Xamarin.Forms.Color.FromUint( vBorderColor.Value );
        vshlSettings.FillColor    = Xamarin.Forms.Color.FromUint( vFillColor.Value );
        mclsBackground.SettingsApply( vshlSettings );
        mclsCaption.TextColor     = Xamarin.Forms.Color.FromUint( vTextColor.Value );
        vshlMethodExceptionHandlingBlock.ExceptionCatch();

      vshlMethodExceptionHandlingBlock.Free();
    }

    #region Backward
    private void
    Handler_OnErrorOccurred( IExceptionHandle  iSender,
                             CException        iException )
    {
      var
      vshlMethodExceptionHandlingBlock = CExceptionService.MethodExceptionHandlingBlockCreate( this, MethodBase.GetCurrentMethod() );

        vshlMethodExceptionHandlingBlock.ExceptionCatch( CExceptionService.PropertyChangedHandlerCall( this, iException ) );
        // Hands the label's exception to the exception service with this button, not the label, as
        // the object.
        CExceptionService.OnErrorOccurredNotIsolationHandle( this, iException );
        vshlMethodExceptionHandlingBlock.ExceptionCatch();

      vshlMethodExceptionHandlingBlock.Free();
    }
    #endregion

    #region CComplexObject2

    void
    IChildObjectsDisposeMethod.ChildObjectsDispose()
    {
      var
      vshlMethodExceptionHandlingBlock = CExceptionService.MethodExceptionHandlingBlockCreate( this, MethodBase.GetCurrentMethod() );

        vshlMethodExceptionHandlingBlock.ExceptionCatch( CExceptionService.MethodCallCreate() );
        
        // The caption is disposed before the background, and each field is nulled after its
        // dispose, so a later SettingsApply rebuilds both children instead of reusing disposed
        // ones.
        CExceptionService.ObjectDispose(  mclsCaption );
        mclsCaption = null;

        CExceptionService.ObjectDispose(  mclsBackground );
        mclsBackground = null;
        vshlMethodExceptionHandlingBlock.ExceptionCatch();

      vshlMethodExceptionHandlingBlock.Free();
    }
    #endregion
  }
}
