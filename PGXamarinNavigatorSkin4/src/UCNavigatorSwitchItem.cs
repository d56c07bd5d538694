/*
 * A settings list row with a word-wrapped caption on the left, a toggle switch on the right and
 * thin separator bars above and below. SettingsApply has to run first: it creates the child views
 * the first time, reuses them on later calls, and recolors them from the color provider each time.
 * MinWidthGet, FixedHeightGet and Resize combine the size provider's values with the switch's own
 * sizes, so they depend on the switch that SettingsApply created. When the switch changes, the new
 * value goes through Switch_OnValueChange and OnValueChangeInvoke and is raised as OnValueChange.
 * Every method wraps its body between CExceptionService.BeforeBodyProcess and AfterBodyProcess.
 */
using System;
using System.Linq;
using GalroRio;
using AIPortableService2;
using SolneDex;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGPortableUISettingsProvider2;
using PGXamarinNavigatorIndicatorSkin1;
using XALabel1;
using Xamarin.Forms;
using XAToggleSwitch2;

namespace PGXamarinNavigatorSkin4
  {
  //****************************************************************************************
  internal class UCNavigatorSwitchItem : CContainer, IChildObjectsDisposeMethod
    {
    #region Приватные переменные для хранения данных

    /// <summary>
    /// Holds the settings from the last SettingsApply call; its IsFirst flag decides whether a top
    /// separator is created.
    /// </summary>
    private SNavigatorSwitchItemSettings mclsSettings;

    #region Визуальные элементы

    /// <summary>
    /// Caption label, created once in SettingsApply. Resize uses it without a null check, so
    /// calling Resize before SettingsApply fails inside the try block.
    /// </summary>
    private UCLabel mclsCaption;

    /// <summary>
    /// Toggle switch, created once in SettingsApply. It is the source of value changes, and its
    /// MinWidthGet and FixedHeightGet feed every size calculation here.
    /// </summary>
    private UCToggleSwitch mclsSwitch;

    /// <summary>
    /// Top separator, created only for an item whose settings say it is not first; otherwise it
    /// stays null, which Resize checks. Once created, it is not removed by later SettingsApply
    /// calls.
    /// </summary>
    private BoxView mclsTopBorder;

    /// <summary>
    /// Bottom separator, created on the first SettingsApply call whatever IsFirst says, so Resize
    /// positions it without a null check.
    /// </summary>
    private BoxView mclsBottomBorder;

    #endregion

    #endregion

    #region Публичные объявления

    /// <summary>
    /// Handler signature for value changes: the row that raised it and the switch's new state.
    /// </summary>
    public delegate void OnValueChangeDelegate(UCNavigatorSwitchItem iSender, bool iValue);

    #region События

    /// <summary>
    /// Raised from OnValueChangeInvoke each time the inner switch reports a new value.
    /// </summary>
    public event OnValueChangeDelegate OnValueChange;

    #endregion
    #endregion

    #region Общие методы
    //========================================================================================
    // Общие методы
    //========================================================================================
    #region Обработчики событий
    //----------------------------------------------------------------------------------------
    private void Switch_OnValueChange(UCToggleSwitch iSender, bool iValue)
      {
      // Name/value pairs of the arguments, passed to AfterBodyProcess so an error report can
      // include the call's inputs.
      object[,] lclsParams = {
        { "iSender", iSender },
        { "iValue", iValue }
      };

      // Full method signature as text, used by BeforeBodyProcess to identify where an error came
      // from.
      string lstrMethodName = "Switch_OnValueChange(XAToggleSwitch2.UCToggleSwitch, System.Boolean)";
      IExceptionHandle lobjSender = this;
      Exception lclsException = null;
      CException lclsCompositeException = null;
      CException lclsWrappedException = null;

      // The body's exception is not rethrown here. It is stored in lclsException and handed to
      // AfterBodyProcess after the try block, which decides how the failure is handled.
      try
        {
        // The HandlerMethod kind marks this as an event handler; the public methods below use
        // PublicOrProtectedMethod instead.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.HandlerMethod, lobjSender, typeof(UCNavigatorSwitchItem), lstrMethodName, ref lclsWrappedException);
        //======================================================================================
        // Тело метода
        //======================================================================================
        //
        this.OnValueChangeInvoke(iValue);
        }
      catch(Exception lclsE)
        {
        // Captured rather than propagated, so the call below always runs, both on success and on
        // failure.
        lclsException = lclsE;
        }

      // Called on every path. A null lclsException means the body completed.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.HandlerMethod, lobjSender, lclsException, lclsWrappedException, lclsParams, lclsCompositeException);
      }
    #endregion
    //----------------------------------------------------------------------------------------
    /// <summary>
    /// Выполнить наложение стиля
    /// </summary>
    /// <param name="iSettings">Настройки для наложения</param>
    public void SettingsApply(SNavigatorSwitchItemSettings iSettings)
      {
      // Only iSettings is recorded for error reporting.
      object[,] lclsParams = {
        { "iSettings", iSettings }
      };

      string lstrMethodName = "SettingsApply(PGXamarinNavigatorSkin4.SNavigatorSwitchItemSettings)";
      IExceptionHandle lobjSender = this;
      Exception lclsException = null;
      CException lclsCompositeException = null;
      CException lclsWrappedException = null;

      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicOrProtectedMethod, lobjSender, typeof(UCNavigatorSwitchItem), lstrMethodName, ref lclsWrappedException);
        //======================================================================================
        // Тело метода
        //======================================================================================
        //
        mclsSettings = iSettings;

        // Colors are read fresh on each call, so calling SettingsApply again picks up the
        // provider's current palette. The row background uses the NonActive state.
        SNavigatorColors2 lstuNavigatorColors = CColorProvider.NavigatorColors2Get();
        SSeparatorColors lstuSeparatorColors = CColorProvider.SeparatorColorsGet();
        //
        base.Background = Color.FromUint(lstuNavigatorColors.Background[ButtonStatesEnum.NonActive].Value);

        #region Создать визуальные элементы
        //--------------------------------------------------------------------------------------
        if(mclsCaption == null)
          {
          // The label comes from a shared factory and is cast to UCLabel. If the factory returns
          // another type, the cast throws, and the exception is captured like any other.
          mclsCaption = (UCLabel)CUserInterface.TextBlockCreate.Invoke();
          // Subscribing inside the null check means repeated SettingsApply calls do not add
          // duplicate handlers.
          mclsCaption.OnErrorOccurred += Handler_OnErrorOccurred;
          // Appending the child once keeps later calls from adding the same caption to the
          // container again.
          this.ChildAppend(mclsCaption);
          mclsCaption.LineBreakMode = LineBreakMode.WordWrap;
          mclsCaption.VerticalTextAlignment = TextAlignment.Center;
          }
        // Caption colors and text are reapplied on every call, even when the label already
        // existed.
        CColorManager.ColorSettingsApply(mclsCaption, lstuNavigatorColors.Caption[ButtonStatesEnum.NonActive]);
        mclsCaption.Text = iSettings.Caption;
        //
        if(!mclsSettings.IsFirst)
          {
          // Created only when this item is not the first in its list, so no separator is drawn
          // above the first row.
          if(mclsTopBorder == null)
            {
            mclsTopBorder = new BoxView();
            this.ChildAppend(mclsTopBorder);
            }
          // Recolored on every call, but only for non-first items.
          mclsTopBorder.BackgroundColor = Color.FromUint(lstuSeparatorColors.TopBorder);
          }
        //
        if(mclsBottomBorder == null)
          {
          // The bottom separator is created here on the first call and reused afterwards.
          mclsBottomBorder = new BoxView();
          this.ChildAppend(mclsBottomBorder);
          }
        // Recolored on every call from the separator palette's bottom color.
        mclsBottomBorder.BackgroundColor = Color.FromUint(lstuSeparatorColors.BottomBorder);
        //
        if(mclsSwitch == null)
          {
          // The switch is built directly rather than through a factory, then wired up once.
          mclsSwitch = new UCToggleSwitch();
          mclsSwitch.OnErrorOccurred += Handler_OnErrorOccurred;
          // This subscription is the only route from the switch to this row's OnValueChange event.
          mclsSwitch.OnValueChange += Switch_OnValueChange;
          this.ChildAppend(mclsSwitch);
          }

        // A new settings struct is built on each call. The switch's skin is given by assembly name
        // and class name, with no extra skin settings.
        SToggleSwitchSettings lstuSwitchSettings = new SToggleSwitchSettings();
        lstuSwitchSettings.SkinManager = new SDynamicReference();
        lstuSwitchSettings.SkinManager.AssemblyName = "PGXamarinToggleSwitchSkin3";
        lstuSwitchSettings.SkinManager.ClassName = "PGXamarinToggleSwitchSkin3.CSkinManager";
        lstuSwitchSettings.SkinManager.Settings = null;
        // The initial switch position comes from the caller's settings.
        lstuSwitchSettings.Value = iSettings.SwitchState;
        // Enabled is set before the switch's own SettingsApply runs.
        mclsSwitch.Enabled = iSettings.Enabled;
        // The switch applies its skin and value here; any failure inside it is captured by this
        // method's try block.
        mclsSwitch.SettingsApply(lstuSwitchSettings);
        //--------------------------------------------------------------------------------------
        #endregion
        }
      catch(Exception lclsE)
        {
        // Captured so AfterBodyProcess can report it together with iSettings.
        lclsException = lclsE;
        }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicOrProtectedMethod, lobjSender, lclsException, lclsWrappedException, lclsParams, lclsCompositeException);
      }
    //----------------------------------------------------------------------------------------
    /// <summary>
    /// Получить минимальную ширину
    /// </summary>
    /// <returns></returns>
    public double MinWidthGet()
      {
      // Starts at 0, so 0 is returned if the body fails and control reaches the return.
      double lflMinWidth = 0;

      object[,] lclsParams = null;

      string lstrMethodName = "MinWidthGet()";
      IExceptionHandle lobjSender = this;
      Exception lclsException = null;
      CException lclsCompositeException = null;
      CException lclsWrappedException = null;

      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicOrProtectedMethod, lobjSender, typeof(UCNavigatorSwitchItem), lstrMethodName, ref lclsWrappedException);
        //======================================================================================
        // Тело метода
        //======================================================================================
        //
        lflMinWidth = this.InternalMinWidthGet();
        }
      catch(Exception lclsE)
        {
        lclsException = lclsE;
        }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicOrProtectedMethod, lobjSender, lclsException, lclsWrappedException, lclsParams, lclsCompositeException);

      return lflMinWidth;
      }
    //----------------------------------------------------------------------------------------
    private double InternalMinWidthGet()
      {
      double lflMinWidth = 0;

      object[,] lclsParams = null;

      string lstrMethodName = "InternalMinWidthGet()";
      IExceptionHandle lobjSender = this;
      Exception lclsException = null;
      CException lclsCompositeException = null;
      CException lclsWrappedException = null;

      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithCalculation, lobjSender, typeof(UCNavigatorSwitchItem), lstrMethodName, ref lclsWrappedException);
        //======================================================================================
        // Тело метода
        //======================================================================================
        //
        SNavigatorSkinSizes lstuNavigatorSkinSizes = CSizeProvider.NavigatorSkinSizes2Get();
        //
        double lflFixedWidth = lstuNavigatorSkinSizes.ItemTextMargins.Left.Value + lstuNavigatorSkinSizes.ItemTextMargins.Right.Value;

        // Needs mclsSwitch, so it fails before the first SettingsApply; the failure is captured
        // and the result stays 0.
        double lflSwitchMinWidth = mclsSwitch.MinWidthGet();
        // The right field is at least SwitchFieldWidth wide, widened to fit the switch, plus the
        // gap between the field and the nominal switch width. For example, field 60, switch
        // minimum 50 and switch width 50 give max(60, 50) + 10 = 70.
        double lflRightFieldMinWidth = Math.Max(lstuNavigatorSkinSizes.SwitchFieldWidth, lflSwitchMinWidth) + (lstuNavigatorSkinSizes.SwitchFieldWidth - lstuNavigatorSkinSizes.SwitchSize.Width);

        // Adds the caption's left and right margins. With margins of 16 and 16 and the 70 above,
        // the minimum width is 102.
        lflMinWidth = lflFixedWidth + lflRightFieldMinWidth;
        }
      catch(Exception lclsE)
        {
        lclsException = lclsE;
        }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithCalculation, lobjSender, lclsException, lclsWrappedException, lclsParams, lclsCompositeException);

      return lflMinWidth;
      }
    //----------------------------------------------------------------------------------------
    /// <summary>
    /// Получить необходимое фиксированное значение высоты
    /// </summary>
    /// <returns></returns>
    public double FixedHeightGet()
      {
      // Starts at 0 and is returned as 0 if the body fails and control reaches the return.
      double lflMinHeight = 0;

      object[,] lclsParams = null;

      string lstrMethodName = "FixedHeightGet()";
      IExceptionHandle lobjSender = this;
      Exception lclsException = null;
      CException lclsCompositeException = null;
      CException lclsWrappedException = null;

      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicOrProtectedMethod, lobjSender, typeof(UCNavigatorSwitchItem), lstrMethodName, ref lclsWrappedException);
        //======================================================================================
        // Тело метода
        //======================================================================================
        //
        lflMinHeight = this.InternalFixedHeightGet();
        }
      catch(Exception lclsE)
        {
        lclsException = lclsE;
        }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicOrProtectedMethod, lobjSender, lclsException, lclsWrappedException, lclsParams, lclsCompositeException);

      return lflMinHeight;
      }
    //----------------------------------------------------------------------------------------
    /// <summary>
    /// Получить необходимое фиксированное значение высоты
    /// </summary>
    /// <returns></returns>
    private double InternalFixedHeightGet()
      {
      double lflMinHeight = 0;

      object[,] lclsParams = null;

      string lstrMethodName = "InternalFixedHeightGet()";
      IExceptionHandle lobjSender = this;
      Exception lclsException = null;
      CException lclsCompositeException = null;
      CException lclsWrappedException = null;

      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithCalculation, lobjSender, typeof(UCNavigatorSwitchItem), lstrMethodName, ref lclsWrappedException);
        //======================================================================================
        // Тело метода
        //======================================================================================
        //
        SNavigatorSkinSizes lstuNavigatorSkinSizes = CSizeProvider.NavigatorSkinSizes2Get();
        // The row is as tall as the larger of the switch's fixed height and the standard row
        // height. For example, a 31 high switch and a 44 high row give 44.
        lflMinHeight = Math.Max(mclsSwitch.FixedHeightGet(), lstuNavigatorSkinSizes.RowHeight);
        }
      catch(Exception lclsE)
        {
        lclsException = lclsE;
        }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithCalculation, lobjSender, lclsException, lclsWrappedException, lclsParams, lclsCompositeException);

      return lflMinHeight;
      }
    //----------------------------------------------------------------------------------------
    /// <summary>
    /// Выполнить изменение размера
    /// </summary>
    /// <param name="iWidth"></param>
    /// <param name="iHeight"></param>
    public override void Resize(double iWidth, double iHeight)
      {
      object[,] lclsParams = {
        { "iWidth", iWidth },
        { "iHeight", iHeight }
      };

      string lstrMethodName = "Resize(System.Double, System.Double)";
      IExceptionHandle lobjSender = this;
      Exception lclsException = null;
      CException lclsCompositeException = null;
      CException lclsWrappedException = null;

      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicOrProtectedMethod, lobjSender, typeof(UCNavigatorSwitchItem), lstrMethodName, ref lclsWrappedException);
        //======================================================================================
        // Тело метода
        //======================================================================================
        //
        SNavigatorSkinSizes lstuNavigatorSkinSizes = CSizeProvider.NavigatorSkinSizes2Get();
        // The font is applied on every resize, before the caption is measured, so TextHeightGet
        // uses the current font.
        SNavigatorFonts lstuNavigatorFont = CFontProvider.NavigatorFonts2Get();
        //
        CFontManager.FontSettingsApply(mclsCaption, lstuNavigatorFont.DefaultButtonFont);

        // The same minimums reported to callers are used to clamp the requested size below.
        double lflItemMinWidth = this.InternalMinWidthGet();
        double lflItemMinHeight = this.InternalFixedHeightGet();
        //
        double lflWidth = iWidth - 2 * lstuNavigatorSkinSizes.ItemListMargin;
        // The width after subtracting the list margin on both sides is never allowed below the
        // minimum. For example, 320 − 2 × 8 = 304, which is kept if the minimum is 102.
        lflWidth = Math.Max(lflItemMinWidth, lflWidth);
        //
        double lflHeight = Math.Max(lflItemMinHeight, iHeight);

        // The switch is given at least the nominal SwitchSize, even if it reports a smaller
        // minimum.
        double lflSwitchMinWidth = Math.Max(mclsSwitch.MinWidthGet(), lstuNavigatorSkinSizes.SwitchSize.Width);
        double lflSwitchMinHeight = Math.Max(mclsSwitch.FixedHeightGet(), lstuNavigatorSkinSizes.SwitchSize.Height);

        // Distance from the row's right edge to the switch's left edge: the switch width plus the
        // field padding. With 50 wide, field 60 and size 50, this is 60.
        double lflSwitchRightFieldMinPoint = lflSwitchMinWidth + (lstuNavigatorSkinSizes.SwitchFieldWidth - lstuNavigatorSkinSizes.SwitchSize.Width);
        // X position where the switch field starts, which is the caption area's right limit. For
        // example, 304 − 60 = 244.
        double lflSwitchFieldMinPoint = lflWidth - lflSwitchRightFieldMinPoint;

        // The caption width is the area left of the switch field minus both text margins, for
        // example 244 − 16 − 16 = 212. It is nullable because the margins are nullable, and a
        // missing margin makes it null.
        double? lflCaptionWidth = lflSwitchFieldMinPoint - lstuNavigatorSkinSizes.ItemTextMargins.Left - lstuNavigatorSkinSizes.ItemTextMargins.Right;
        // Measures the wrapped caption text at that width to get the height it needs.
        double lflCaptionHeight = mclsCaption.TextHeightGet(lflCaptionWidth);
        // Capped so the caption fits between the two separators. For example, a row of height 44
        // with 1-high borders allows at most 42.
        lflCaptionHeight = Math.Min(lflCaptionHeight, lflHeight - 2 * lstuNavigatorSkinSizes.BorderHeight);
        //
        //  Caption
        //
        SRect lstuCaptionRect = new SRect(lstuNavigatorSkinSizes.ItemTextMargins.Left.Value, Math.Ceiling((iHeight - lflCaptionHeight) / 2), lflSwitchFieldMinPoint - lstuNavigatorSkinSizes.ItemTextMargins.Left.Value - lstuNavigatorSkinSizes.ItemTextMargins.Right.Value, lflCaptionHeight);
        // The caption is placed at the left margin and centered against iHeight as passed, rounded
        // up. For example, height 44 with text height 20 gives y = 12.
        mclsCaption.SizeAndPositionSet(lstuCaptionRect);
        //
        //  Switch
        //
        SRect lstuSwitchRect = new SRect(lflWidth - lflSwitchRightFieldMinPoint, lstuNavigatorSkinSizes.BorderHeight + Math.Ceiling((lflHeight - lflSwitchMinHeight) / 2), lflSwitchMinWidth, lflSwitchMinHeight);
        mclsSwitch.SizeAndPositionSet(lstuSwitchRect);
        // After its frame is set, the switch is resized to the same size so it lays out its own
        // content.
        mclsSwitch.Resize(lflSwitchMinWidth, lflSwitchMinHeight);
        //
        //  TopBorder
        //
        if(mclsTopBorder != null)
          {
          // The top bar spans the clamped width at y 0. Below, the bottom bar spans the same width
          // at the bottom of the clamped height.
          mclsTopBorder.SizeAndPositionSet(0, 0, lflWidth, lstuNavigatorSkinSizes.BorderHeight);
          }
        //
        //  BottomBorder
        //
        mclsBottomBorder.SizeAndPositionSet(0, lflHeight - lstuNavigatorSkinSizes.BorderHeight, lflWidth, lstuNavigatorSkinSizes.BorderHeight);
        //--------------------------------------------------------------------------------------
        }
      catch(Exception lclsE)
        {
        lclsException = lclsE;
        }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicOrProtectedMethod, lobjSender, lclsException, lclsWrappedException, lclsParams, lclsCompositeException);
      }
    //----------------------------------------------------------------------------------------
    private void OnValueChangeInvoke(bool iValue)
      {
      // Only the new value is recorded for error reporting.
      object[,] lclsParams = {
        { "iValue", iValue }
      };

      string lstrMethodName = "OnValueChangeInvoke(System.Boolean)";
      IExceptionHandle lobjSender = this;
      Exception lclsException = null;
      CException lclsCompositeException = null;
      CException lclsWrappedException = null;

      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithCalculation, lobjSender, typeof(UCNavigatorSwitchItem), lstrMethodName, ref lclsWrappedException);
        //======================================================================================
        // Тело метода
        //======================================================================================
        //
        if(this.OnValueChange != null)
          {
          // The handler is passed as a delegate to CodeInCompositeErrorExecute rather than called
          // directly. The null check above skips the call when no one has subscribed.
          CExceptionService.CodeInCompositeErrorExecute(() => { this.OnValueChange(this, iValue); });
          }
        }
      catch(Exception lclsE)
        {
        lclsException = lclsE;
        }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodWithCalculation, lobjSender, lclsException, lclsWrappedException, lclsParams, lclsCompositeException);
      }
    //----------------------------------------------------------------------------------------
    private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
      {
      // Errors reported by the caption and the switch arrive here and are passed on with this row
      // as the sender, through OnErrorOccurredNotIsolationHandle.
      object[,] lclsParams = {
        { "iSender", iSender },
        { "iException", iException }
      };

      string lstrMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
      IExceptionHandle lobjSender = this;
      Exception lclsException = null;
      CException lclsCompositeException = null;
      CException lclsWrappedException = null;

      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.HandlerMethod, lobjSender, typeof(UCNavigatorSwitchItem), lstrMethodName, ref lclsWrappedException);
        //======================================================================================
        // Тело метода
        //======================================================================================
        //
        CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
        //--------------------------------------------------------------------------------------
        }
      catch(Exception lclsE)
        {
        lclsException = lclsE;
        }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.HandlerMethod, lobjSender, lclsException, lclsWrappedException, lclsParams, lclsCompositeException);
      }
    //----------------------------------------------------------------------------------------
    /// <summary>
    /// Вызвать методы очистки для дочерних объектов
    /// </summary>
    void IChildObjectsDisposeMethod.ChildObjectsDispose()
      {
      object[,] lclsParams = null;

      string lstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
      IExceptionHandle lobjSender = this;
      Exception lclsException = null;
      CException lclsCompositeException = null;
      CException lclsWrappedException = null;

      try
        {
        // The ChildObjectsDisposeMethod kind marks this as the cleanup call for child objects.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDisposeMethod, lobjSender, typeof(UCNavigatorSwitchItem), lstrMethodName, ref lclsWrappedException);
        //======================================================================================
        // Тело метода
        //======================================================================================
        //
        CExceptionService.ObjectDispose(mclsSwitch);
        // Clearing the field after disposal lets a later SettingsApply create a fresh switch
        // through its null check. Only the switch and the caption are released here; the two
        // BoxView separators keep their references.
        mclsSwitch = null;
        //
        CExceptionService.ObjectDispose(mclsCaption);
        // Cleared for the same reason, so the caption would be rebuilt by the next SettingsApply.
        mclsCaption = null;
        //--------------------------------------------------------------------------------------
        }
      catch(Exception lclsE)
        {
        lclsException = lclsE;
        }

      // Runs after the cleanup, whether or not a disposal threw.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDisposeMethod, lobjSender, lclsException, lclsWrappedException, lclsParams, lclsCompositeException);
      }
    #endregion
    }
  //****************************************************************************************
  //----------------------------------------------------------------------------------------
  }
