/*
 * Implements one Navigator list item as a button skin: it builds child controls from settings,
 * places them on resize and recolors them when the button state changes. SettingsApply hands the
 * settings to ControlsInit. ControlsInit creates each child once (a top border, an icon or a
 * counter badge, and a caption) and reuses it on later calls, then resets the state to Active.
 * Resize puts the caption on the left and the icon or counter in a fixed-width field on the right.
 * Most states take their colors at once, but a return to Active from another state starts a fade
 * that CAnimation drives step by step through Animation_OnAnimationProcess.
 */
using System;
using System.Linq;

using GalroRio;
using AIPortableService2;
using SolneDex;
using GarviViaCommonLogicDecl1;
using PGPortableUISettingsProvider2;
using XAButton1;
using XALabel1;
using XARoundedRect1;
using XASvgView1;
using Xamarin.Forms;

namespace PGXamarinNavigatorSkin3
{
  /// <summary>
  /// Элемент списка Навигатора.
  /// </summary>
  class UCNavigatorButtonItem : AButtonSkin, IChildObjectsDisposeMethod
  {
    /// <summary>
    /// Настройки оформления.
    /// </summary>
    SNavigatorButtonItemSkinSettings mclsSettings = null;

    /// <summary>
    /// Иконка.
    /// </summary>
    UCSvgView mclsIcon = null;
    /// <summary>
    /// Овальный фон счетчика.
    /// </summary>
    UCRoundedRect mclsCounterCircle = null;
    /// <summary>
    /// Счетчик.
    /// </summary>
    UCLabel mclsCounter = null;
    /// <summary>
    /// Надпись.
    /// </summary>
    UCLabel mclsCaption = null;

    /// <summary>
    /// Рамка.
    /// </summary>
    BoxView mclsBorder = null;

    /// <summary>
    /// Анимация.
    /// </summary>
    CAnimation mclsAnimation = null;

    /// <summary>
    /// Состояние кнопки.
    /// </summary>
    ButtonStatesEnum menmButtonState;

    /// <summary>
    /// Цвет надписи.
    /// </summary>
    uint mintCaptionColor;
    /// <summary>
    /// Цвет фона.
    /// </summary>
    uint mintBackground;
    /// <summary>
    /// Цвет рамки.
    /// </summary>
    uint mintBorderColor;
    /// <summary>
    /// Цвет счетчика.
    /// </summary>
    SColorSettings mclsCounterColors;

    /// <summary>
    /// Устанавливает настройки скина элемента для кнопки.
    /// Вызывается родительским контейнером.
    /// </summary>
    /// <param name="iSkinSettings">Настройки скина.</param>
    public override void SettingsApply(object iSkinSettings)
    {
      // The cast throws for any argument that is not SNavigatorButtonItemSkinSettings, so the
      // container must pass this exact settings type.
      ControlsInit((SNavigatorButtonItemSkinSettings)iSkinSettings);
    }

    /// <summary>
    /// Возвращает настройки скина элемента для кнопки.
    /// Вызывается родительским контейнером.
    /// </summary>
    public override object SettingsGet()
    {
      // The container gets nothing back. The applied settings live only in mclsSettings, which
      // Resize and InternalMinWidthGet read.
      return null;
    }

    /// <summary>
    /// Инициализация содержимого контрола раскладки согласно настройкам.
    /// </summary>
    void ControlsInit(SNavigatorButtonItemSkinSettings iSettings)
    {
      mclsSettings = iSettings;

      // Рамка.
      if (mclsBorder == null && !mclsSettings.IsFirst) {
        mclsBorder = new BoxView();
        ChildAppend(mclsBorder);
      }

      // Анимация.
      if (mclsAnimation == null) {
        // The animation and its handlers are created once, so calling SettingsApply again does not
        // subscribe the handlers a second time.
        mclsAnimation = new CAnimation();
        mclsAnimation.OnErrorOccurred += Handler_OnErrorOccurred;
        mclsAnimation.OnAnimationProcess += Animation_OnAnimationProcess;
      }

      // The icon and the counter share the same right-hand field in Resize, so settings that ask
      // for both are rejected before either control is touched.
      if (mclsSettings.HasIcon && mclsSettings.HasCounter) {
        CExceptionService.SystemExceptionThrow("нельзя одновременно устанавливать HasIcon и HasCounter.");
      }

      // Иконка.
      if (mclsSettings.HasIcon) {
        if (mclsIcon == null) {
          mclsIcon = new UCSvgView();
          mclsIcon.OnErrorOccurred += Handler_OnErrorOccurred;
          ChildAppend(mclsIcon);
        }

        // The SVG settings are rebuilt on every call, so a new resource name or color mapping
        // takes effect even when the icon control is reused.
        XASvgView1.SSvgViewSettings clsSettings = new XASvgView1.SSvgViewSettings();
        clsSettings.Name = mclsSettings.IconSettings.ResourceName;
        clsSettings.ColorMapping = mclsSettings.IconSettings.ColorMapping;
        mclsIcon.SettingsApply(clsSettings);

        mclsIcon.IsVisible = true;
      }
      else if (mclsIcon != null) {
        mclsIcon.IsVisible = false;
      }

      // Счетчик.
      if (mclsSettings.HasCounter) {
        // The first time, the circle gets fresh default settings. On later calls it gets back its
        // current settings, which keeps the fill and radii set by Resize and state changes. The
        // counter label is created in the same block, so mclsCounter is non-null exactly when
        // mclsCounterCircle is, and the hide branch and the animation step rely on this.
        SRoundedRectSettings clsRectSettings = null;
        if (mclsCounterCircle == null) {
          mclsCounterCircle = new UCRoundedRect();
          mclsCounterCircle.OnErrorOccurred += Handler_OnErrorOccurred;
          ChildAppend(mclsCounterCircle);
          clsRectSettings = new SRoundedRectSettings();

          mclsCounter = (UCLabel)CUserInterface.TextBlockCreate();
          mclsCounter.OnErrorOccurred += Handler_OnErrorOccurred;
          mclsCounter.LineBreakMode = LineBreakMode.WordWrap;
          mclsCounter.VerticalTextAlignment = TextAlignment.Center;
          mclsCounter.BackgroundColor = Color.Transparent;
          ChildAppend(mclsCounter);
        }
        else {
          clsRectSettings = mclsCounterCircle.SettingsGet();
        }

        mclsCounterCircle.SettingsApply(clsRectSettings);
        mclsCounterCircle.IsVisible = true;
        mclsCounter.IsVisible = true;
        mclsCounter.Text = mclsSettings.Counter;
      }
      else if (mclsCounter != null) {
        mclsCounterCircle.IsVisible = false;
        mclsCounter.IsVisible = false;
        // The text is still updated while the counter is hidden, so it is current if the counter
        // is shown again.
        mclsCounter.Text = mclsSettings.Counter;
      }

      // Надпись.
      if (mclsCaption == null) {
        mclsCaption = (UCLabel)CUserInterface.TextBlockCreate();
        mclsCaption.OnErrorOccurred += Handler_OnErrorOccurred;
        mclsCaption.LineBreakMode = LineBreakMode.WordWrap;
        mclsCaption.VerticalTextAlignment = TextAlignment.Center;
        mclsCaption.BackgroundColor = Color.Transparent;
        ChildAppend(mclsCaption);
      }
      mclsCaption.Text = mclsSettings.Caption;

      // Setting the field to Active before the call makes InternalButtonStateChange take its
      // same-state path. The Normal colors are then applied at once and no fade starts.
      menmButtonState = ButtonStatesEnum.Active;
      InternalButtonStateChange(menmButtonState, false);
    }

    /// <summary>
    /// Выполняет шаг анимации.
    /// </summary>
    /// <param name="iSender">Ссылка на анимацию.</param>
    /// <param name="iOwner">Анимируемый элемент.</param>
    /// <param name="iValue">Значение.</param>
    /// <param name="iElapsedTime">Затраченное время.</param>
    /// <param name="iIsReverse">Выполняется анимация в обратную сторону.</param>
    /// <param name="iCurrentRepeatCount">Текущий счетчик повторений.</param>
    void Animation_OnAnimationProcess(CAnimation iSender, IAnimatable iOwner, double iValue, TimeSpan iElapsedTime, bool iIsReverse, long iCurrentRepeatCount)
    {
      // The animation runs iValue from 0 to 1 (see AnimationStart). Each step blends from the
      // colors stored for the previous state toward the Normal colors, so the item fades back to
      // its resting look.
      SNavigatorColors clsColors = CColorProvider.NavigatorColorsGet();

      mclsCaption.TextColor = CColorManager.IntermediateColorGet(iValue, mintCaptionColor, clsColors.ListItemCaption.Normal.Foreground.Value);
      // Background takes a color value rather than a Color (compare the assignment in
      // InternalButtonStateChange), which is why the Value variant of the blend is used here.
      Background = CColorManager.IntermediateColorValueGet(iValue, mintBackground, clsColors.ListItem.Normal.Background.Value);
      if (mclsBorder != null) {
        mclsBorder.BackgroundColor = CColorManager.IntermediateColorGet(iValue, mintBorderColor, clsColors.Border.Normal.Background.Value);
      }
      if (mclsCounterCircle != null) {
        // The circle's fill changes only by reading its settings, editing them and applying them
        // again. This keeps the radii that Resize set.
        SRoundedRectSettings clsSettings = mclsCounterCircle.SettingsGet();
        clsSettings.FillColor = CColorManager.IntermediateColorGet(iValue, mclsCounterColors.Background.Value, clsColors.ListItemCounter.Normal.Background.Value);
        mclsCounterCircle.SettingsApply(clsSettings);
        mclsCounter.TextColor = CColorManager.IntermediateColorGet(iValue, mclsCounterColors.Foreground.Value, clsColors.ListItemCounter.Normal.Foreground.Value);
      }
    }

    /// <summary>
    /// Возвращает фиксированную высоту без рамок выделения.
    /// </summary>
    public override double FixedHeightGet()
    {
      // The row height comes from the shared size settings and does not depend on the caption
      // length.
      return CSizeProvider.NavigatorSkinSizesGet().RowHeight;
    }

    /// <summary>
    /// Возвращает минимальную ширину с рамками выделения.
    /// </summary>
    /// <returns>Ширина.</returns>
    public override double MinWidthGet()
    {
      return InternalMinWidthGet();
    }

    /// <summary>
    /// Возвращает минимальную ширину без рамок выделения.
    /// </summary>
    double InternalMinWidthGet()
    {
      double dblResult = 0;

      SNavigatorSkinSizes clsSizes = CSizeProvider.NavigatorSkinSizesGet();

      // The minimum is both caption margins plus the right field, if there is one. For example,
      // margins of 8 and 8 plus an IconFieldWidth of 40 give 56. With neither an icon nor a
      // counter, it is 16.
      dblResult = clsSizes.ItemTextMargins.Left.Value + clsSizes.ItemTextMargins.Right.Value;
      if (mclsSettings.HasIcon) {
        dblResult += clsSizes.IconFieldWidth;
      }
      else if (mclsSettings.HasCounter) {
        dblResult += clsSizes.CounterFieldWidth;
      }

      return dblResult;
    }

    /// <summary>
    /// Изменеяет размеры элемента.
    /// </summary>
    /// <param name="iWidth">Ширина.</param>
    /// <param name="iHeight">Высота.</param>
    public override void Resize(double iWidth, double iHeight)
    {
      SNavigatorSkinSizes clsSizes = CSizeProvider.NavigatorSkinSizesGet();
      SNavigatorFonts clsFonts = CFontProvider.NavigatorFontsGet();

      // Items with no state, or in the LastInList state, use the default button font. Every other
      // state uses NotFinishButtonFont. The font is applied before the caption is measured below,
      // so the height matches the font actually drawn.
      if (!mclsSettings.State.HasValue) {
        CFontManager.FontSettingsApply(mclsCaption, clsFonts.DefaultButtonFont);
      }
      else if (mclsSettings.State.Value == NavigatorItemStatesEnum.LastInList) {
        CFontManager.FontSettingsApply(mclsCaption, clsFonts.DefaultButtonFont);
      }
      else {
        CFontManager.FontSettingsApply(mclsCaption, clsFonts.NotFinishButtonFont);
      }

      // Задаем размеры и позицию.
      double dblMinWidth = InternalMinWidthGet();
      // ItemListMargin is taken off both sides, but the width never drops below the minimum. For
      // example, 320 − 2×10 = 300, and a minimum of 56 leaves 300.
      double dblWidth = iWidth - 2 * clsSizes.ItemListMargin;
      dblWidth = Math.Max(dblMinWidth, dblWidth);

      // Рамка.
      if (mclsBorder != null) {
        // The border is a strip across the top of the item, BorderHeight tall and as wide as the
        // content.
        mclsBorder.SizeAndPositionSet(0, 0, dblWidth, clsSizes.BorderHeight);
      }

      // The field width is the part to the left of the icon or counter field. For example, 300 −
      // 40 = 260.
      double dblFieldWidth = dblWidth;

      if (mclsSettings.HasIcon) {
        dblFieldWidth -= clsSizes.IconFieldWidth;
      }
      else if (mclsSettings.HasCounter) {
        dblFieldWidth -= clsSizes.CounterFieldWidth;
      }

      // The caption height is measured at its real width, which is the field width less both
      // margins (260 − 16 = 244). The caption is then centered vertically with Math.Ceiling: a
      // height of 48 and text 20 high give a top of 14.
      double dblTextHeight = mclsCaption.TextHeightGet(dblFieldWidth - clsSizes.ItemTextMargins.Left - clsSizes.ItemTextMargins.Right);
      SRect clsTextRect = new SRect(clsSizes.ItemTextMargins.Left.Value, Math.Ceiling((iHeight - dblTextHeight) / 2), dblFieldWidth - clsSizes.ItemTextMargins.Left.Value - clsSizes.ItemTextMargins.Right.Value, dblTextHeight);
      mclsCaption.SizeAndPositionSet(clsTextRect);

      if (mclsSettings.HasIcon) {
        // The icon is centered inside the right field. For example, 260 + ceil((40 − 24) / 2) =
        // 268. IconSize must have a value whenever HasIcon is set.
        mclsIcon.SizeAndPositionSet(dblFieldWidth + Math.Ceiling((clsSizes.IconFieldWidth - mclsSettings.IconSize.Value.Width) / 2), Math.Ceiling((iHeight - mclsSettings.IconSize.Value.Height) / 2), mclsSettings.IconSize.Value.Width, mclsSettings.IconSize.Value.Height);
      }
      else if (mclsSettings.HasCounter) {
        // dblCounterMargins is the gap on each side of the badge inside the counter field. Both
        // the circle and the label are offset by it.
        double dblCounterMargins = Math.Ceiling((clsSizes.CounterFieldWidth - clsSizes.CounterSize.Width) / 2);
        mclsCounterCircle.SizeAndPositionSet(dblFieldWidth + dblCounterMargins, Math.Ceiling((iHeight - clsSizes.CounterSize.Height) / 2), clsSizes.CounterSize.Width, clsSizes.CounterSize.Height);
        SRoundedRectSettings clsCounterSettings = mclsCounterCircle.SettingsGet();
        // Radii of half the width and half the height turn the rounded rectangle into an oval, or
        // a circle when the counter size is square.
        clsCounterSettings.RadiusX = clsSizes.CounterSize.Width / 2;
        clsCounterSettings.RadiusY = clsSizes.CounterSize.Height / 2;
        mclsCounterCircle.SettingsApply(clsCounterSettings);

        // The counter font is applied before measuring. The label is then sized to its own text
        // and centered on the circle both ways.
        CFontManager.FontSettingsApply(mclsCounter, clsFonts.CounterFont);
        double dblCounterTextWidth = mclsCounter.TextWidthGet();
        double dblCounterTextHeight = mclsCounter.TextHeightGet(clsSizes.CounterSize.Width);
        mclsCounter.SizeAndPositionSet(dblFieldWidth + dblCounterMargins + Math.Ceiling((clsSizes.CounterSize.Width - dblCounterTextWidth) / 2), Math.Ceiling((iHeight - dblCounterTextHeight) / 2), dblCounterTextWidth, dblCounterTextHeight);
      }
    }

    /// <summary>
    /// Изменяет состояние кнопки.
    /// </summary>
    /// <param name="iState">Состояние кнопки.</param>
    /// <param name="iIsToggled">У кнопки в этом состоянии включено переключение.</param>
    public override void StateChange(ButtonStatesEnum iState, bool iIsToggled)
    {
      InternalButtonStateChange(iState, iIsToggled);
    }

    /// <summary>
    /// Изменяет состояние кнопки.
    /// </summary>
    /// <param name="iState">Состояние кнопки.</param>
    /// <param name="iIsToggled">У кнопки в этом состоянии включено переключение.</param>
    void InternalButtonStateChange(ButtonStatesEnum iState, bool iIsToggled)
    {
      SNavigatorColors clsColors = CColorProvider.NavigatorColorsGet();

      bool bolAnimationStart = true;
      // bolAnimationStart stays true for every state that applies its colors at once. Only a
      // change into Active from another state clears it.
      switch (iState) {
        case ButtonStatesEnum.Active:
          if (iState == menmButtonState) {
            mintCaptionColor = clsColors.ListItemCaption.Normal.Foreground.Value;
            mintBackground = clsColors.ListItem.Normal.Background.Value;
            mintBorderColor = clsColors.Border.Normal.Background.Value;
            mclsCounterColors = clsColors.ListItemCounter.Normal;
          }
          else {
            AnimationStart();
            bolAnimationStart = false;
          }
          break;
        case ButtonStatesEnum.Pressed:
          mintCaptionColor = clsColors.ListItemCaption.Pressed.Foreground.Value;
          mintBackground = clsColors.ListItem.Pressed.Background.Value;
          mintBorderColor = clsColors.Border.Pressed.Background.Value;
          mclsCounterColors = clsColors.ListItemCounter.Pressed;
          break;
        case ButtonStatesEnum.Hot:
          mintCaptionColor = clsColors.ListItemCaption.Hot.Foreground.Value;
          mintBackground = clsColors.ListItem.Hot.Background.Value;
          mintBorderColor = clsColors.Border.Hot.Background.Value;
          mclsCounterColors = clsColors.ListItemCounter.Hot;
          break;
        case ButtonStatesEnum.HotPressed:
          mintCaptionColor = clsColors.ListItemCaption.HotPressed.Foreground.Value;
          mintBackground = clsColors.ListItem.HotPressed.Background.Value;
          mintBorderColor = clsColors.Border.HotPressed.Background.Value;
          mclsCounterColors = clsColors.ListItemCounter.HotPressed;
          break;
        case ButtonStatesEnum.Disabled:
          mintCaptionColor = clsColors.ListItemCaption.Disabled.Foreground.Value;
          mintBackground = clsColors.ListItem.Disabled.Background.Value;
          mintBorderColor = clsColors.Border.Disabled.Background.Value;
          mclsCounterColors = clsColors.ListItemCounter.Disabled;
          break;
        default:
          CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора ButtonStatesEnum.", "iState", iState);
          break;
      }

      if (bolAnimationStart) {
        // A running fade is stopped first so that a later step cannot overwrite the colors of the
        // new state.
        mclsAnimation.Stop();
        mclsCaption.TextColor = Color.FromUint(mintCaptionColor);
        if (mclsCounterCircle != null) {
          SRoundedRectSettings clsSettings = mclsCounterCircle.SettingsGet();
          clsSettings.FillColor = Color.FromUint(mclsCounterColors.Background.Value);
          mclsCounterCircle.SettingsApply(clsSettings);
          mclsCounter.TextColor = Color.FromUint(mclsCounterColors.Foreground.Value);
        }
        if (mclsBorder != null) {
          mclsBorder.BackgroundColor = Color.FromUint(mintBorderColor);
        }
        // This assignment takes the stored value directly, matching the color-value form the fade
        // step uses for Background.
        Background = mintBackground;
      }

      // The new state is recorded only after the switch, because the Active branch compares the
      // requested state with the previous one.
      menmButtonState = iState;
    }

    /// <summary>
    /// Запускает анимацию.
    /// </summary>
    void AnimationStart()
    {
      // A fade that is already running is stopped so that the new one starts again from iValue 0
      // rather than continuing.
      if (mclsAnimation.IsStarted) {
        mclsAnimation.Stop();
      }

      // The fade runs on Control from 0 to 1 over HIGHLIGHT_FADE_ANIMATION_DURATION. Each step
      // arrives at Animation_OnAnimationProcess.
      mclsAnimation.Start((IAnimatable)Control, CConst.HIGHLIGHT_FADE_ANIMATION_DURATION, 0, 1, false, 1);
    }

    /// <summary>
    /// Обработчик ошибок в базовых классах.
    /// </summary>
    /// <param name="iSender">Ссылка на объект, вызвавший это событие.</param>
    /// <param name="iException">Исключение.</param>
    void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
    {
      // Errors raised by the child controls and the animation are forwarded to the exception
      // service, with this item given as their source.
      CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
    }

    /// <summary>
    /// Выполняет уничтожение объектов, созданных в родительских контроллах.
    /// </summary>
    void IChildObjectsDisposeMethod.ChildObjectsDispose()
    {
      // The animation is disposed before the controls its steps recolor. Each field is cleared
      // after disposal, so the null checks in other methods treat the object as gone.
      CExceptionService.ObjectDispose(mclsAnimation);
      mclsAnimation = null;

      CExceptionService.ObjectDispose(mclsCounterCircle);
      mclsCounterCircle = null;

      CExceptionService.ObjectDispose(mclsIcon);
      mclsIcon = null;

      CExceptionService.ObjectDispose(mclsCounter);
      mclsCounter = null;

      CExceptionService.ObjectDispose(mclsCaption);
      mclsCaption = null;
    }
  }
}
