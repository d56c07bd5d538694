/*
 * Draws a two-state toggle switch from a container holding a rounded-rect background, a
 * rounded-rect knob and two SVG icons, a check mark and a cross. SettingsApply must run first to
 * create those views; Resize then stores the size and StateChange stores the on/off value and
 * recolors the background and knob, and both end in InternalResize, which lays everything out from
 * that shared size and value. When on, the knob sits at the right edge with the check mark on the
 * left; when off, the knob sits at the left with the cross on the right. ValueForPointGet and
 * IsOKToDrag answer hit tests from the same size and the knob width that InternalResize last read.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;

using GalroRio;
using AIPortableService2;
using XAToggleSwitch2;
using XARoundedRect1;
using XASvgView1;
using PGPortableUISettingsProvider2;
using SolneDex;

namespace PGXamarinToggleSwitchSkin3
  {
  /// <summary>
  /// Implements IChildObjectsDisposeMethod so the child views it creates are disposed through
  /// CExceptionService.ObjectDispose.
  /// </summary>
  public class UCToggleSwitchSkin : AToggleSwitchSkin, IChildObjectsDisposeMethod
    {

    /// <summary>
    /// The only view appended to the skin itself; the background, knob and both icons are appended
    /// to it.
    /// </summary>
    CContainer mclsContainer = null;
    UCRoundedRect mclsBackground = null;
    UCRoundedRect mclsKnob = null;
    UCSvgView mclsOnIcon = null;
    UCSvgView mclsOffIcon = null;

    /// <summary>
    /// Last size passed to Resize; read by the layout and by both hit tests.
    /// </summary>
    SSize mclsSize;
    /// <summary>
    /// Copied from CSizeProvider on each InternalResize and 0 until the first one, so before that
    /// IsOKToDrag's off-state test becomes X &lt; 0.
    /// </summary>
    Double mdblKnobWidth = 0D;
    /// <summary>
    /// Current on/off value; true puts the knob on the right. SettingsApply sets it to false and
    /// StateChange to the toggled flag.
    /// </summary>
    Boolean mblnValue = false;

    /// <summary>
    /// Creates and wires the child views; ToggleSwitchSkinGet calls it right after construction.
    /// Running it a second time would build another container and append it to the skin as well.
    /// </summary>
    internal void SettingsApply()
      {
      Object[,] objParameters = null;
      Exception expBody = null;
      CException clsMethodException = null;
      CException clsCompositeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InstanceMethod, this, typeof(UCToggleSwitchSkin), "SettingsApply()", ref clsCompositeException);

        // *** Действия до выполнения метода ***


        // *** Основная часть метода ***

        mblnValue = false;

        mclsContainer = new CContainer();
        // Every child's OnErrorOccurred goes to Handler_OnErrorOccurred, which forwards the error
        // with this skin as the source.
        mclsContainer.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
        mclsBackground = new UCRoundedRect();
        mclsBackground.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
        // Children are appended in the order background, check mark icon, cross icon, knob, so the
        // knob comes after both icons in the container.
        mclsContainer.ChildAppend(mclsBackground);
        mclsOnIcon = new UCSvgView();
        mclsOnIcon.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
        mclsContainer.ChildAppend(mclsOnIcon);
        mclsOffIcon = new UCSvgView();
        mclsOffIcon.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
        mclsContainer.ChildAppend(mclsOffIcon);

        SRoundedRectSettings clsRoundedRectSettings = new SRoundedRectSettings();
        // Background and knob start from default SRoundedRectSettings; their colors are set only
        // in StateChange and their border width and radii only in InternalResize.
        mclsBackground.SettingsApply(clsRoundedRectSettings);
        mclsKnob = new UCRoundedRect();
        mclsKnob.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
        mclsContainer.ChildAppend(mclsKnob);
        clsRoundedRectSettings = new SRoundedRectSettings();
        mclsKnob.SettingsApply(clsRoundedRectSettings);

        SSvgViewSettings clsSvgViewSettings = new SSvgViewSettings();
        // Each icon gets only the resource name from CGraphicProvider's SVG settings for its icon
        // type.
        SSvgSettings clsSvgSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.CheckMark);
        clsSvgViewSettings.Name = clsSvgSettings.ResourceName;
        mclsOnIcon.SettingsApply(clsSvgViewSettings);
        clsSvgViewSettings = new SSvgViewSettings();
        clsSvgSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.Cross);
        clsSvgViewSettings.Name = clsSvgSettings.ResourceName;
        mclsOffIcon.SettingsApply(clsSvgViewSettings);

        // The container is appended to the skin last, after all children and their settings are in
        // place.
        base.ChildAppend(mclsContainer);

        // *** Действия после выполнения метода ***


        }
      catch (Exception exp)
        {
        expBody = exp;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InstanceMethod, this, expBody, clsCompositeException, objParameters, clsMethodException);
      }

    public override Double FixedHeightGet()
      {
      Object[,] objParameters = null;
      Double dblReturn = 0D;
      Exception expBody = null;
      CException clsMethodException = null;
      CException clsCompositeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InstanceMethod, this, typeof(UCToggleSwitchSkin), "FixedHeightGet()", ref clsCompositeException);

        // *** Действия до выполнения метода ***


        // *** Основная часть метода ***


        // *** Действия после выполнения метода ***


        }
      catch (Exception exp)
        {
        expBody = exp;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InstanceMethod, this, expBody, clsCompositeException, objParameters, clsMethodException);
      return dblReturn;
      }

    public override Double MinWidthGet()
      {
      Object[,] objParameters = null;
      Double dblReturn = 0D;
      Exception expBody = null;
      CException clsMethodException = null;
      CException clsCompositeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InstanceMethod, this, typeof(UCToggleSwitchSkin), "MinWidthGet()", ref clsCompositeException);

        // *** Действия до выполнения метода ***


        // *** Основная часть метода ***


        // *** Действия после выполнения метода ***


        }
      catch (Exception exp)
        {
        expBody = exp;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InstanceMethod, this, expBody, clsCompositeException, objParameters, clsMethodException);
      return dblReturn;
      }

    /// <summary>
    /// The size is stored before the layout pass because InternalResize, ValueForPointGet and
    /// IsOKToDrag all read mclsSize; calling any of them before the first Resize meets an empty size.
    /// </summary>
    public override void Resize(Double iWidth, Double iHeight)
      {
      // Width and height go into the parameter array for the after-step as well as into mclsSize.
      Object[,] objParameters = new Object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };
      Exception expBody = null;
      CException clsMethodException = null;
      CException clsCompositeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InstanceMethod, this, typeof(UCToggleSwitchSkin), "Resize(System.Double, System.Double)", ref clsCompositeException);

        // *** Действия до выполнения метода ***
  
 
        // *** Основная часть метода ***

        mclsSize = new SSize(iWidth, iHeight);
        // Lays out with the current value, so a resize keeps the knob on its side; an on switch
        // resized to 80 wide puts the knob at x = 80 - KnobWidth.
        InternalResize(mblnValue);

        // *** Действия после выполнения метода ***


        }
      catch (Exception exp)
        {
        expBody = exp;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InstanceMethod, this, expBody, clsCompositeException, objParameters, clsMethodException);
      }

    public override void StateChange(ButtonStatesEnum iState, Boolean iIsToggled)
      {
      Object[,] objParameters = new Object[,] { { "iState", iState }, { "iIsToggled", iIsToggled } };
      Exception expBody = null;
      CException clsMethodException = null;
      CException clsCompositeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InstanceMethod, this, typeof(UCToggleSwitchSkin), "StateChange(AIPortableService2.ButtonStatesEnum, System.Boolean)", ref clsCompositeException);

        // *** Действия до выполнения метода ***


        // *** Основная часть метода ***

        mblnValue = iIsToggled;


        // The current settings of both rectangles are fetched and only their colors changed, so
        // border width and radii from an earlier layout carry over to the SettingsApply calls
        // below.
        SRoundedRectSettings clsBackgroundSettings = mclsBackground.SettingsGet();
        SRoundedRectSettings clsKnobSettings = mclsKnob.SettingsGet();

        SStateColors clsControlStateColors = null;
        SStateColors clsKnobStateColors = null;
        // Colors are picked in two steps: the value chooses the on or off color set for control
        // and knob, then iState chooses the entry within it. For example, toggled true in the
        // Pressed state takes ControlOnColors.Pressed and KnobOnColors.Pressed.
        SToggleSwitchColors clsToggleSwitchColors = CColorProvider.ToggleSwitchColorsGet();
        if (mblnValue)
          {
          clsControlStateColors = clsToggleSwitchColors.ControlOnColors;
          clsKnobStateColors = clsToggleSwitchColors.KnobOnColors;
          }
        else
          {
          clsControlStateColors = clsToggleSwitchColors.ControlOffColors;
          clsKnobStateColors = clsToggleSwitchColors.KnobOffColors;
          }
        switch (iState)
          {
          case ButtonStatesEnum.Disabled:
            // A missing color becomes 0u, which Color.FromUint reads as ARGB, giving fully
            // transparent black.
            clsBackgroundSettings.BorderColor = Color.FromUint(clsControlStateColors.Disabled.Border.GetValueOrDefault(0u));
            clsBackgroundSettings.FillColor = Color.FromUint(clsControlStateColors.Disabled.Background.GetValueOrDefault(0u));
            clsKnobSettings.BorderColor = Color.FromUint(clsKnobStateColors.Disabled.Border.GetValueOrDefault(0u));
            clsKnobSettings.FillColor = Color.FromUint(clsKnobStateColors.Disabled.Background.GetValueOrDefault(0u));
            break;

          case ButtonStatesEnum.Normal:
            clsBackgroundSettings.BorderColor = Color.FromUint(clsControlStateColors.Normal.Border.GetValueOrDefault(0u));
            clsBackgroundSettings.FillColor = Color.FromUint(clsControlStateColors.Normal.Background.GetValueOrDefault(0u));
            clsKnobSettings.BorderColor = Color.FromUint(clsKnobStateColors.Normal.Border.GetValueOrDefault(0u));
            clsKnobSettings.FillColor = Color.FromUint(clsKnobStateColors.Normal.Background.GetValueOrDefault(0u));
            break;

          case ButtonStatesEnum.Pressed:
            clsBackgroundSettings.BorderColor = Color.FromUint(clsControlStateColors.Pressed.Border.GetValueOrDefault(0u));
            clsBackgroundSettings.FillColor = Color.FromUint(clsControlStateColors.Pressed.Background.GetValueOrDefault(0u));
            clsKnobSettings.BorderColor = Color.FromUint(clsKnobStateColors.Pressed.Border.GetValueOrDefault(0u));
            clsKnobSettings.FillColor = Color.FromUint(clsKnobStateColors.Pressed.Background.GetValueOrDefault(0u));
            break;

          case ButtonStatesEnum.Hot:
            clsBackgroundSettings.BorderColor = Color.FromUint(clsControlStateColors.Hot.Border.GetValueOrDefault(0u));
            clsBackgroundSettings.FillColor = Color.FromUint(clsControlStateColors.Hot.Background.GetValueOrDefault(0u));
            clsKnobSettings.BorderColor = Color.FromUint(clsKnobStateColors.Hot.Border.GetValueOrDefault(0u));
            clsKnobSettings.FillColor = Color.FromUint(clsKnobStateColors.Hot.Background.GetValueOrDefault(0u));
            break;

          case ButtonStatesEnum.HotPressed:
            clsBackgroundSettings.BorderColor = Color.FromUint(clsControlStateColors.HotPressed.Border.GetValueOrDefault(0u));
            clsBackgroundSettings.FillColor = Color.FromUint(clsControlStateColors.HotPressed.Background.GetValueOrDefault(0u));
            clsKnobSettings.BorderColor = Color.FromUint(clsKnobStateColors.HotPressed.Border.GetValueOrDefault(0u));
            clsKnobSettings.FillColor = Color.FromUint(clsKnobStateColors.HotPressed.Background.GetValueOrDefault(0u));
            break;

          default:
            // Any state outside the five handled values is passed to SystemExceptionThrow instead
            // of setting colors.
            CExceptionService.SystemExceptionThrow("Нераспознанное значение нумератора ButtonStatesEnum.");
            break;
          }
        // Colors are applied before InternalResize, which fetches these settings again and changes
        // only border width and radii.
        mclsBackground.SettingsApply(clsBackgroundSettings);
        mclsKnob.SettingsApply(clsKnobSettings);

        // Relayout moves the knob and swaps the visible icon for the new value.
        InternalResize(mblnValue);

        // *** Действия после выполнения метода ***


        }
      catch (Exception exp)
        {
        expBody = exp;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InstanceMethod, this, expBody, clsCompositeException, objParameters, clsMethodException);

      }

    /// <summary>
    /// Maps a point to the value it would select: true only strictly right of half the width. With
    /// width 60, X = 30 gives false and X = 31 gives true.
    /// </summary>
    public override Boolean ValueForPointGet(SPoint iPoint)
      {
      Object[,] objParameters = new Object[,] { { "iPoint", iPoint } };
      Boolean blnReturn = false;
      Exception expBody = null;
      CException clsMethodException = null;
      CException clsCompositeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InstanceMethod, this, typeof(UCToggleSwitchSkin), "ValueForPointGet(AIPortableService2.SPoint)", ref clsCompositeException);

        // *** Действия до выполнения метода ***


        // *** Основная часть метода ***

        blnReturn = iPoint.X > (mclsSize.Width / 2D);

        // *** Действия после выполнения метода ***


        }
      catch (Exception exp)
        {
        expBody = exp;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InstanceMethod, this, expBody, clsCompositeException, objParameters, clsMethodException);
      return blnReturn;
      }

    /// <summary>
    /// Allows a drag only when the point is on the knob: X &lt; KnobWidth while off, X &gt;= Width
    /// - KnobWidth while on. With width 60 and knob width 30, X = 29 qualifies while off, and X =
    /// 30 qualifies while on but not while off.
    /// </summary>
    public override Boolean IsOKToDrag(SPoint iPoint)
      {
      Object[,] objParameters = new Object[,] { { "iPoint", iPoint } };
      Boolean blnReturn = false;
      Exception expBody = null;
      CException clsMethodException = null;
      CException clsCompositeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InstanceMethod, this, typeof(UCToggleSwitchSkin), "IsOKToDrag(AIPortableService2.SPoint)", ref clsCompositeException);

        // *** Действия до выполнения метода ***


        // *** Основная часть метода ***

        blnReturn = (!mblnValue && (iPoint.X < mdblKnobWidth)) || (mblnValue && (iPoint.X >= (mclsSize.Width - mdblKnobWidth)));

        // *** Действия после выполнения метода ***


        }
      catch (Exception exp)
        {
        expBody = exp;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InstanceMethod, this, expBody, clsCompositeException, objParameters, clsMethodException);
      return blnReturn;
      }





    // **********************************************************
    // ***  Внутренние методы
    // **********************************************************

    #region private void InternalResize(Boolean iValue)

    private void InternalResize(Boolean iValue)
      {
      // iValue, not mblnValue, picks the knob side, though both callers pass mblnValue.
      Object[,] objParameters = new Object[,] { { "iValue", iValue } };
      Exception expBody = null;
      CException clsMethodException = null;
      CException clsCompositeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, this, typeof(UCToggleSwitchSkin), "InternalResize(System.Boolean)", ref clsCompositeException);

        // *** Действия до выполнения метода ***


        // *** Основная часть метода ***

        mclsContainer.SizeAndPositionSet(0D, 0D, mclsSize.Width, mclsSize.Height);
        // Sizes are read from CSizeProvider again on every call, so a change there shows at the
        // next Resize or StateChange.
        SToggleSwitchSkinSizes clsToggleSwitchSkinSizes = CSizeProvider.ToggleSwitchSkinSizesGet();
        SRoundedRectSettings clsRoundedRect = mclsBackground.SettingsGet();
        // The background uses the external radius and the knob the internal one; both share the
        // border thickness.
        clsRoundedRect.BorderWidth = clsToggleSwitchSkinSizes.BorderThickness;
        clsRoundedRect.RadiusX = clsToggleSwitchSkinSizes.ExternalRadius.Width;
        clsRoundedRect.RadiusY = clsToggleSwitchSkinSizes.ExternalRadius.Height;
        mclsBackground.SettingsApply(clsRoundedRect);
        clsRoundedRect = mclsKnob.SettingsGet();
        clsRoundedRect.BorderWidth = clsToggleSwitchSkinSizes.BorderThickness;
        clsRoundedRect.RadiusX = clsToggleSwitchSkinSizes.InternalRadius.Width;
        clsRoundedRect.RadiusY = clsToggleSwitchSkinSizes.InternalRadius.Height;
        mclsKnob.SettingsApply(clsRoundedRect);

        // Kept for the hit test in IsOKToDrag as well as used for the knob rectangle below.
        mdblKnobWidth = clsToggleSwitchSkinSizes.KnobWidth;

        // Container and background both cover the whole size; the knob is always full height and
        // KnobWidth wide.
        mclsBackground.SizeAndPositionSet(0D, 0D, mclsSize.Width, mclsSize.Height);
        if (iValue)
          {
          // On: knob flush right. With width 60 and knob width 30 it spans x 30 to 60.
          mclsKnob.SizeAndPositionSet(mclsSize.Width - mdblKnobWidth, 0D, mdblKnobWidth, mclsSize.Height);
          // The check mark is centered, rounded down, in the leftmost KnobWidth-wide span: with
          // knob width 30, height 30 and a 16 by 16 icon it lands at (7, 7).
          mclsOnIcon.SizeAndPositionSet(
            Math.Floor((mdblKnobWidth - clsToggleSwitchSkinSizes.IconSizes[IconTypesEnum.CheckMark].Width) / 2D),
            Math.Floor((mclsSize.Height - clsToggleSwitchSkinSizes.IconSizes[IconTypesEnum.CheckMark].Height) / 2D),
            clsToggleSwitchSkinSizes.IconSizes[IconTypesEnum.CheckMark].Width,
            clsToggleSwitchSkinSizes.IconSizes[IconTypesEnum.CheckMark].Height);
          // Only the icon for the current value is visible; the other keeps its last bounds but is
          // hidden.
          mclsOnIcon.IsVisible = true;
          mclsOffIcon.IsVisible = false;
          }
        else
          {
          // Off: knob flush left at x 0.
          mclsKnob.SizeAndPositionSet(0D, 0D, mdblKnobWidth, mclsSize.Height);
          // The cross is centered in the rightmost KnobWidth-wide span: width 60, knob width 30
          // and a 16 wide icon give x = 60 - floor(23) = 37, so the icon spans 37 to 53 around
          // that span's center at 45.
          mclsOffIcon.SizeAndPositionSet(
            mclsSize.Width - Math.Floor((mdblKnobWidth + clsToggleSwitchSkinSizes.IconSizes[IconTypesEnum.Cross].Width) / 2D),
            Math.Floor((mclsSize.Height - clsToggleSwitchSkinSizes.IconSizes[IconTypesEnum.Cross].Height) / 2D),
            clsToggleSwitchSkinSizes.IconSizes[IconTypesEnum.Cross].Width,
            clsToggleSwitchSkinSizes.IconSizes[IconTypesEnum.Cross].Height);
          mclsOffIcon.IsVisible = true;
          mclsOnIcon.IsVisible = false;
          }

        // Layout is refreshed once, after every child has its new bounds.
        LayoutUpdate();

        // *** Действия после выполнения метода ***


        }
      catch (Exception exp)
        {
        expBody = exp;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, this, expBody, clsCompositeException, objParameters, clsMethodException);
      }

    #endregion private void InternalResize(Boolean iValue)

    #region ***  Обработчики событий  ***

    // **********************************************************
    // ***  Обработчики событий
    // **********************************************************

    #region private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)

    private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
      {
      // iSender is only recorded in the parameter array; the error is passed on with this skin as
      // the object given first.
      Object[,] objParameters = new Object[,] { { "iSender", iSender }, { "iException", iException } };
      Exception expBody = null;
      CException clsMethodException = null;
      CException clsCompositeException = null;
      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, typeof(UCToggleSwitchSkin), "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)", ref clsCompositeException);

        // *** Действия до выполнения метода ***


        // *** Основная часть метода ***

        CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);

        // *** Действия после выполнения метода ***


        }
      catch (Exception exp)
        {
        expBody = exp;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, expBody, clsCompositeException, objParameters, clsMethodException);
      }

    #endregion private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)

    #endregion ***  Обработчики событий  ***


    #region ***  Методы реализации интерфейсов   ***

    // **********************************************************
    // ***  IChildObjectsDisposeMethod methods
    // **********************************************************

    #region void IChildObjectsDisposeMethod.ChildObjectsDispose()

    void IChildObjectsDisposeMethod.ChildObjectsDispose()
      {
      Object[,] objParameters = null;
      Exception expBody = null;
      CException clsMethodException = null;
      CException clsCompositeException = null;
      try
        {
        // Disposes the icons, background and knob before the container that holds them, clearing
        // each field after its ObjectDispose call. After this, StateChange and InternalResize
        // reach null fields, so the skin should not be laid out again.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InterfaceMethod, this, typeof(UCToggleSwitchSkin), "IChildObjectsDisposeMethod.ChildObjectsDispose()", ref clsCompositeException);

        // *** Действия до выполнения метода ***


        // *** Основная часть метода ***

        CExceptionService.ObjectDispose(mclsOnIcon, true);
        mclsOnIcon = null;
        CExceptionService.ObjectDispose(mclsOffIcon, true);
        mclsOffIcon = null;
        CExceptionService.ObjectDispose(mclsBackground, true);
        mclsBackground = null;
        CExceptionService.ObjectDispose(mclsKnob, true);
        mclsKnob = null;
        CExceptionService.ObjectDispose(mclsContainer, true);
        mclsContainer = null;

        // *** Действия после выполнения метода ***


        }
      catch (Exception exp)
        {
        expBody = exp;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InterfaceMethod, this, expBody, clsCompositeException, objParameters, clsMethodException);
      }

    #endregion void IChildObjectsDisposeMethod.ChildObjectsDispose()

    #endregion ***  Методы реализации интерфейсов   ***

    }
  }
