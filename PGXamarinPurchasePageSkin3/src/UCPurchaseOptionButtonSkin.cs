/*
 * Draws a purchase-option button as a row of three parts: a caption label on the left, a price
 * label in the middle and a round selection indicator at the right edge. The indicator is an outer
 * rounded rectangle with a smaller inner one. The constructor creates and attaches the four child
 * controls once. Resize lays them out right to left from the sizes returned by CSizeProvider,
 * SettingsApply fills in the texts, and StateChange recolors the indicator and shows the inner dot
 * only while the button is toggled. Errors from any child are forwarded to CExceptionService, and
 * the explicit ChildObjectsDispose releases all four children.
 */
namespace PGXamarinPurchasePageSkin3
{
  using System;
  using System.Linq;

  using GalroRio;
  using AIPortableService2;
  using SolneDex;
  using Xamarin.Forms;

  using PGPortableUISettingsProvider2;

  using XAButton1;
  using XALabel1;
  using XARoundedRect1;



  /*============================================================================*\
    Публичный класс
  \*============================================================================*/
  /// <summary>Класс реализует скин пользовательского элемента управления.</summary>
  public class UCPurchaseOptionButtonSkin
    : AButtonSkin, IChildObjectsDisposeMethod
  {
    /*==========================================================================*\
      Закрытые поля         
    \*==========================================================================*/
    SPurchaseOptionButtonSkinContent mclsContent;
    /// <summary>
    /// Outer ring of the selection indicator; its border and fill follow the button state.
    /// </summary>
    UCRoundedRect mclsBackground;
    /// <summary>
    /// Inner dot of the indicator, inset inside the ring and visible only while the button is
    /// toggled.
    /// </summary>
    UCRoundedRect mclsSelection;
    /// <summary>
    /// Caption and price labels; their texts come from the SPurchaseOptionButtonSkinContent passed
    /// to SettingsApply.
    /// </summary>
    UCLabel mclsCaption;
    UCLabel mclsPrice;



    /*==========================================================================*\
      Конструкторы            
    \*==========================================================================*/
    /// <summary>Конструктор класса.</summary>
    public 
    UCPurchaseOptionButtonSkin()
    {
      //Цвета лицензий на странице.
      var colors = CColorProvider.PurchasePageColorsGet();

      //Заголовок лицензии.
      this.mclsCaption = (UCLabel)CUserInterface.TextBlockCreate();
      // Every child reports its errors through the same handler, so a failure inside any part
      // surfaces as an error of this skin.
      this.mclsCaption.OnErrorOccurred += Handler_OnErrorOccurred;
      this.mclsCaption.HorizontalTextAlignment = TextAlignment.Start;
      this.mclsCaption.VerticalTextAlignment = TextAlignment.Center;
      // The caption takes the same price color settings as the price label, so both texts share
      // one color scheme.
      CColorManager.ColorSettingsApply(this.mclsCaption, colors.PriceColors);
      base.ChildAppend(this.mclsCaption);

      //Стоимость лицензии.
      this.mclsPrice = (UCLabel)CUserInterface.TextBlockCreate();
      this.mclsPrice.OnErrorOccurred += Handler_OnErrorOccurred;
      this.mclsPrice.HorizontalTextAlignment = TextAlignment.End;
      this.mclsPrice.VerticalTextAlignment = TextAlignment.Center;
      CColorManager.ColorSettingsApply(this.mclsPrice, colors.PriceColors);
      base.ChildAppend(this.mclsPrice);

      // Both rounded rectangles start with default settings; their borders and radii are filled in
      // by Resize and their colors by StateChange.
      this.mclsBackground = new UCRoundedRect();
      this.mclsBackground.OnErrorOccurred += Handler_OnErrorOccurred;
      // Скругленные углы
      var rrSettings = new SRoundedRectSettings();
      this.mclsBackground.SettingsApply(rrSettings);
      base.ChildAppend(this.mclsBackground);

      this.mclsSelection = new UCRoundedRect();
      this.mclsSelection.OnErrorOccurred += Handler_OnErrorOccurred;
      // Скругленные углы
      var rrSelectionSettings = new SRoundedRectSettings();
      this.mclsSelection.SettingsApply(rrSelectionSettings);
      base.ChildAppend(this.mclsSelection);
    }



    /*==========================================================================*\
      Открытые методы         
    \*==========================================================================*/
    /// <summary>Метод выдает настройки скина.</summary>
    /// <returns>Настройки скина (всегда null).</returns>
    public override Object SettingsGet()
    {
      // No skin-level settings are exposed; the only input this skin takes is the content object
      // passed to SettingsApply.
      return null;
    }
    /// <summary>Метод выдачи фиксированной высоты кнопки.</summary>
    /// <remarks>Если высота кнопки регулируется в зависимости от внешних
    /// параметров, то метод возвращает значение 0.</remarks>
    /// <returns>Фиксированная высота кнопки.</returns>
    public override Double FixedHeightGet()
    {
      // The height is the tallest of the indicator, caption and price heights, so each part fits
      // when Resize centers it vertically. Example: heights 24, 32 and 28 give 32.
      var rectanges = CSizeProvider.PurchasePageSkinSizesGet2();
      return Math.Max(rectanges.PurchaseOptionButtonSize.Height
        , Math.Max(rectanges.PurchaseOptionDescriptionSize.Height
        , rectanges.PurchaseOptionPriceSize.Height));
    }
    /// <summary>Метод выдает минимальную ширину, необходимую кнопке (в аппаратно-независимых пикселах).</summary>
    /// <remarks>Это односторонняя связь. Менеджер не может регулировать размер,
    /// только предлагает свои возможности.</remarks>
    /// <returns>Минимальная ширина, необходимая кнопке (в аппаратно-независимых пикселах).</returns>
    public override Double MinWidthGet()
    {
      // Matches the layout in Resize: three parts side by side, with one horizontal gap between
      // caption and price and one between price and indicator. Example: 150 + 80 + 24 + 2 × 10 =
      // 274.
      var rectanges = CSizeProvider.PurchasePageSkinSizesGet2();
      return rectanges.PurchaseOptionDescriptionSize.Width
        + rectanges.PurchaseOptionPriceSize.Width
        + rectanges.PurchaseOptionButtonSize.Width
        + 2 * rectanges.PurchaseOptionHorizontalOffset;
    }
    /// <summary>Метод производит перерасчет размеров компонентов скина кнопки в зависимости от размера кнопки.</summary>
    /// <remarks>Метод вызывается кнопкой при каждом изменении размера кнопки.</remarks>
    /// <param name="iWidth">Ширина кнопки.</param>
    /// <param name="iHeight">Высота кнопки.</param>
    public override void 
    Resize(Double iWidth, Double iHeight)
    {
      //Шрифты и размеры лицензий на странице.
      var rectanges = CSizeProvider.PurchasePageSkinSizesGet2();
      // Sizes and fonts are read again on every resize, so the layout follows the providers'
      // current values.
      var fonts = CFontProvider.PurchasePageFontsGet2();

      //Размер индикатора выбора лицензии.
      var size = Math.Round(rectanges.PurchaseOptionSelectionSize / 2, MidpointRounding.AwayFromZero) * 2 + 1;
      //Отступ индикатора выбора лицензии.
      var offset = Math.Round(rectanges.PurchaseOptionSelectionOffset / 2, MidpointRounding.AwayFromZero) * 2;

      // The indicator side is forced odd and its inset even, so the inner dot shares the ring's
      // center pixel. Example: selection size 20 gives round(10)·2+1 = 21, and offset 5 gives
      // round(2.5, away from zero)·2 = 6. That leaves an inner side of 21 − 12 = 9. The ring sits
      // flush with the right edge at Left = iWidth − 21 and is centered vertically: with iHeight
      // 40, Top = floor(19 / 2) = 9.
      var rr = new SRect
      {
        Left = iWidth - size,
        Top = Math.Floor((iHeight - size) / 2),
        Width = size,
        Height = size
      };
      // The current settings are read and changed rather than replaced, so the colors set by
      // StateChange survive a resize. A radius of half the side turns the square into a circle.
      var rrSettings = this.mclsBackground.SettingsGet();
      rrSettings.BorderWidth = rectanges.BorderHeight;
      rrSettings.RadiusX = rr.Width / 2;
      rrSettings.RadiusY = rr.Height / 2;
      this.mclsBackground.SettingsApply(rrSettings);
      this.mclsBackground.SizeAndPositionSet(rr);

      // The inner dot is the ring's square shrunk by the inset on every side; with the numbers
      // above it sits at ring Left + 6, Top + 6 with side 9.
      var rrs = new SRect
      {
        Left = rr.Left + offset,
        Top = rr.Top + offset,
        Width = rr.Width - 2 * offset,
        Height = rr.Height - 2 * offset
      };
      // Uses the same read-modify-apply pattern as the ring, keeping the dot's colors and making
      // it round.
      var rrsSettings = this.mclsSelection.SettingsGet();
      rrsSettings.BorderWidth = rectanges.BorderHeight;
      rrsSettings.RadiusX = rrs.Width / 2;
      rrsSettings.RadiusY = rrs.Height / 2;
      this.mclsSelection.SettingsApply(rrsSettings);
      this.mclsSelection.SizeAndPositionSet(rrs);

      //Настройки заголовка лицензии.
      CFontManager.FontSettingsApply(this.mclsCaption, fonts.PriceFonts);

      //Настройки стоимости лицензии.
      var price = new SRect
      {
        Width = rectanges.PurchaseOptionPriceSize.Width,
        Height = rectanges.PurchaseOptionPriceSize.Height
      };
      // The price sits left of the indicator, separated by one horizontal offset. Example: iWidth
      // 300 gives ring Left 279; with price width 80 and offset 10, price Left is 279 − 80 − 10 =
      // 189.
      price.Left = rr.Left - price.Width - rectanges.PurchaseOptionHorizontalOffset;
      price.Top = Math.Floor((iHeight - price.Height) / 2);
      this.mclsPrice.SizeAndPositionSet(price);
      CFontManager.FontSettingsApply(this.mclsPrice, fonts.PriceFonts);

      // The caption starts at the left edge and takes all the width before the price, minus one
      // more offset; continuing the example, its width is 189 − 10 = 179.
      var caption = new SRect
      {
        Left = 0,
        Width = price.Left - rectanges.PurchaseOptionHorizontalOffset,
        Height = rectanges.PurchaseOptionDescriptionSize.Height
      };
      caption.Top = Math.Floor((iHeight - caption.Height) / 2);
      this.mclsCaption.SizeAndPositionSet(caption);
    }
    /// <summary>Метод применяет настройки скина.</summary>
    /// <param name="iSkinSettings">Настройки применяемые к скину.</param>
    public override void 
    SettingsApply(Object iSkinSettings)
    {
      // The cast lets null through, which clears both texts; an object of any other type than
      // SPurchaseOptionButtonSkinContent makes the cast throw.
      this.mclsContent = (SPurchaseOptionButtonSkinContent)iSkinSettings;
      if (this.mclsContent == null)
      {
        this.mclsCaption.Text = null;
        this.mclsPrice.Text = null;
      }
      else
      {
        this.mclsCaption.Text = this.mclsContent.ProductCaption;
        this.mclsPrice.Text = this.mclsContent.ProductPrice;
      }
    }
    /// <summary>
    /// Метод выдачи оповещения о изменении состояния кнопки.
    /// </summary>
    /// <param name="iState">Состояние кнопки.</param>
    /// <param name="iIsToggled">Переключение кнопки.</param>
    public override void 
    StateChange(ButtonStatesEnum iState, bool iIsToggled)
    {
      // Colors are read on each state change, so the current palette from CColorProvider is used.
      var colors = CColorProvider.PurchasePageColorsGet();

      uint? border = null;
      uint? background = null;

      // Each known state picks its own border and background pair from ButtonColors; any other
      // value is reported through CExceptionService.
      switch (iState)
      {
        case ButtonStatesEnum.Disabled:
          {
            border = colors.ButtonColors.Disabled.Border;
            background = colors.ButtonColors.Disabled.Background;
            break;
          }
        case ButtonStatesEnum.Hot:
          {
            border = colors.ButtonColors.Hot.Border;
            background = colors.ButtonColors.Hot.Background;
            break;
          }
        case ButtonStatesEnum.HotPressed:
          {
            border = colors.ButtonColors.HotPressed.Border;
            background = colors.ButtonColors.HotPressed.Background;
            break;
          }
        case ButtonStatesEnum.Pressed:
          {
            border = colors.ButtonColors.Pressed.Border;
            background = colors.ButtonColors.Pressed.Background;
            break;
          }
        case ButtonStatesEnum.Normal:
          {
            border = colors.ButtonColors.Normal.Border;
            background = colors.ButtonColors.Normal.Background;
            break;
          }
        default:
          {
            CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора ButtonStatesEnum."
            , nameof(iState), iState);
            break;
          }
      }

      // The ring always takes the state's border and background colors, whether or not the button
      // is toggled.
      var rrSettings = this.mclsBackground.SettingsGet();
      rrSettings.BorderColor = Xamarin.Forms.Color.FromUint(border.Value);
      rrSettings.FillColor = Xamarin.Forms.Color.FromUint(background.Value);
      this.mclsBackground.SettingsApply(rrSettings);
      
      // When toggled, the inner dot is filled and outlined entirely with the state's border color
      // and shown. When not toggled it is only hidden, and its colors stay as last set.
      if (iIsToggled)
      {
        var rrsSettings = this.mclsSelection.SettingsGet();
        rrsSettings.BorderColor = Xamarin.Forms.Color.FromUint(border.Value);
        rrsSettings.FillColor = Xamarin.Forms.Color.FromUint(border.Value);
        this.mclsSelection.SettingsApply(rrsSettings);

        this.mclsSelection.IsVisible = true;
      }
      else
      {
        this.mclsSelection.IsVisible = false;
      }
    }



    /*==========================================================================*\
      Закрытые методы           
    \*==========================================================================*/
    /// <summary>Обработчик события OnErrorOccurred.</summary>
    /// <param name="iSender">Объект сгенеривававший событие.</param>
    /// <param name="iException">Объект исключительной ситуации.</param>
    private void 
    Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
    {
      // Passes the child's exception on to CExceptionService with this skin as the source,
      // whichever child raised it.
      CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
    }



    /*==========================================================================*\
      Закрытые методы интерфейсов          
    \*==========================================================================*/
    void IChildObjectsDisposeMethod.ChildObjectsDispose()
    {
      // Each child is disposed and its field cleared, so the skin keeps no references to the
      // released controls afterwards.
      CExceptionService.ObjectDispose(this.mclsSelection, true);
      this.mclsSelection = null;
      CExceptionService.ObjectDispose(this.mclsBackground, true);
      this.mclsBackground = null;
      CExceptionService.ObjectDispose(this.mclsCaption, true);
      this.mclsCaption = null;
      CExceptionService.ObjectDispose(this.mclsPrice, true);
      this.mclsPrice = null;
    }
  }



}
