/*
 * Draws a toolbar button as one SVG icon over a background colour picked from the button state.
 * SettingsApply stores the content settings in mclsSettings, creates the SVG child on its first
 * call and passes it the icon name and colour mapping. Resize centres that child using IconSize
 * from the same settings, and StateChange sets Background from the colours for the given state, so
 * both rely on SettingsApply having stored non-null settings. Every method runs its body between
 * CExceptionService.BeforeBodyProcess and AfterBodyProcess, catches any exception into a local and
 * hands it to AfterBodyProcess. ChildObjectsDispose releases the SVG child.
 */
using GalroRio;
using AIPortableService2;
using SolneDex;
using System;
using XASvgView1;
using XAButton1;
using Xamarin.Forms;

namespace PGXamarinBaseToolbarSkin3
{
  /// <summary>
  /// Skin for one button: a centred SVG icon over a background colour that depends on the button's
  /// state.
  /// </summary>
  internal class UCButtonSkin : AButtonSkin, IChildObjectsDisposeMethod
  {
    #region Fields

    /// <summary>
    /// The only child view. It is null until the first SettingsApply and again after
    /// ChildObjectsDispose.
    /// </summary>
    private UCSvgView mclsSvgView;

    /// <summary>
    /// Content settings in use. They are null before the first SettingsApply and after
    /// SettingsApply(null), and Resize does nothing while they are null.
    /// </summary>
    private SToolbarButtonSkinContentSettings mclsSettings;

    #endregion

    #region Methods

    /// <summary>
    /// Steps run in a fixed order: resolve the settings, make sure the view exists, then build and
    /// apply the icon settings. Example: a second call with null keeps the view's own settings and
    /// reapplies them, while a first call with null passes null to the new view.
    /// </summary>
    public override void SettingsApply(object iSkinSettings)
    {
      IExceptionHandle lSender = this;
      // Name-value rows of the arguments, handed to AfterBodyProcess together with any caught
      // exception.
      object[,] lParameters = new object[,] { { "iSkinSettings", iSkinSettings } };
      Type lThisType = typeof(UCButtonSkin);
      string lMethodName = "SettingsApply(System.Object)";

      Exception lUnhandledException = null;

      CException lMethodException = null;
      CException lMethodFinalizeException = null;
      try
      {
        // The out value lMethodFinalizeException is produced here and must reach AfterBodyProcess
        // at the end. The same handling type is used here and in AfterBodyProcess.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lThisType, lMethodName, out lMethodFinalizeException);

        SSvgViewSettings lSvgSettings = null;
        // Null clears the settings but leaves the current icon settings of the SVG view in place.
        if (iSkinSettings == null)
        {
          mclsSettings = null;
        }
        else if (iSkinSettings is SToolbarButtonSkinSettings)
        {
          // Accepts either the full button settings or only its content part.
          mclsSettings = ((SToolbarButtonSkinSettings)iSkinSettings).ContentSettings;
        }
        else if (iSkinSettings is SToolbarButtonSkinContentSettings)
        {
          mclsSettings = (SToolbarButtonSkinContentSettings)iSkinSettings;
        }
        else
        {
          // When this call throws, the catch below takes the exception before the view is created
          // or changed, and mclsSettings keeps its earlier value.
          CExceptionService.SystemExceptionThrow("Необрабатываемый тип настроек.", "Тип настроек", iSkinSettings.GetType().ToString());
        }
        // The SVG view is created once and reused; later calls only reapply its settings.
        if (mclsSvgView == null)
        {
          mclsSvgView = new UCSvgView();
          mclsSvgView.OnErrorOccurred += Handler_OnErrorOccurred;
          // The error event is subscribed before the view is appended, so its errors reach
          // Handler_OnErrorOccurred from the start.
          ChildAppend(mclsSvgView);
        }
        else
        {
          // Keeps the current view settings so that a null argument does not reset the icon.
          lSvgSettings = mclsSvgView.SettingsGet();
        }
        if (mclsSettings != null)
        {
          // A fresh settings object gets only the resource name and colour mapping, so any other
          // property the view had is replaced by the defaults. SvgSettings must not be null here.
          lSvgSettings = new SSvgViewSettings();
          lSvgSettings.Name = mclsSettings.SvgSettings.ResourceName;
          lSvgSettings.ColorMapping = mclsSettings.SvgSettings.ColorMapping;
        }
        // On a first call with null settings, lSvgSettings is still null when it is passed on.
        mclsSvgView.SettingsApply(lSvgSettings);
      }
      catch (Exception einp)
      {
        // The exception is not rethrown here; AfterBodyProcess receives it below.
        lUnhandledException = einp;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lUnhandledException, lMethodFinalizeException, lParameters, lMethodException);
    }

    /// <summary>
    /// Returns only the content part, even when full button settings were passed to SettingsApply.
    /// It returns null before any settings are applied or after SettingsApply(null).
    /// </summary>
    public override object SettingsGet()
    {
      IExceptionHandle lSender = this;
      object[,] lParameters = null;
      Type lThisType = typeof(UCButtonSkin);
      string lMethodName = "SettingsGet()";

      object lResult = null;
      Exception lUnhandledException = null;

      CException lMethodException = null;
      CException lMethodFinalizeException = null;
      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lThisType, lMethodName, out lMethodFinalizeException);

        lResult = mclsSettings;
      }
      catch (Exception einp)
      {
        lUnhandledException = einp;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lUnhandledException, lMethodFinalizeException, lParameters, lMethodException);

      return lResult;
    }

    /// <summary>
    /// The result is the constant 0, whatever the settings or state.
    /// </summary>
    public override double MinWidthGet()
    {
      IExceptionHandle lSender = this;
      object[,] lParameters = null;
      Type lThisType = typeof(UCButtonSkin);
      string lMethodName = "MinWidthGet()";

      double lResult = 0;
      Exception lUnhandledException = null;

      CException lMethodException = null;
      CException lMethodFinalizeException = null;
      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lThisType, lMethodName, out lMethodFinalizeException);

        lResult = 0;
      }
      catch (Exception einp)
      {
        lUnhandledException = einp;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lUnhandledException, lMethodFinalizeException, lParameters, lMethodException);

      return lResult;
    }

    /// <summary>
    /// The result is the constant 0, whatever the settings or state.
    /// </summary>
    public override double FixedHeightGet()
    {
      IExceptionHandle lSender = this;
      object[,] lParameters = null;
      Type lThisType = typeof(UCButtonSkin);
      string lMethodName = "FixedHeightGet()";

      double lResult = 0;
      Exception lUnhandledException = null;

      CException lMethodException = null;
      CException lMethodFinalizeException = null;
      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lThisType, lMethodName, out lMethodFinalizeException);

        lResult = 0;
      }
      catch (Exception einp)
      {
        lUnhandledException = einp;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lUnhandledException, lMethodFinalizeException, lParameters, lMethodException);

      return lResult;
    }

    /// <summary>
    /// Only the icon is placed; the background colour belongs to the control itself and needs no
    /// layout. An icon larger than the area gets a negative offset: width 20 and icon 24 give x =
    /// -2.
    /// </summary>
    public override void Resize(double iWidth, double iHeight)
    {
      IExceptionHandle lSender = this;
      object[,] lParameters = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };
      Type lThisType = typeof(UCButtonSkin);
      string lMethodName = "Resize(System.Double, System.Double)";

      Exception lUnhandledException = null;

      CException lMethodException = null;
      CException lMethodFinalizeException = null;
      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lThisType, lMethodName, out lMethodFinalizeException);

        // Centres the icon; Ceiling rounds any half unit up. Example: width 50 and icon 24 gives x
        // = 13. With no settings (cleared by SettingsApply(null)) the icon is not placed.
        if (mclsSettings != null)
          mclsSvgView.SizeAndPositionSet(Math.Ceiling((iWidth - mclsSettings.IconSize.Width) / 2), Math.Ceiling((iHeight - mclsSettings.IconSize.Height) / 2), mclsSettings.IconSize.Width, mclsSettings.IconSize.Height);
      }
      catch (Exception einp)
      {
        lUnhandledException = einp;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lUnhandledException, lMethodFinalizeException, lParameters, lMethodException);
    }

    /// <summary>
    /// iIsToggled is only recorded for error reports; the colour depends on iState alone.
    /// </summary>
    public override void StateChange(ButtonStatesEnum iState, bool iIsToggled)
    {
      IExceptionHandle lSender = this;
      object[,] lParameters = new object[,] { { "iState", iState }, { "iIsToggled", iIsToggled } };
      Type lThisType = typeof(UCButtonSkin);
      string lMethodName = "StateChange(AIPortableService2.ButtonStatesEnum, System.Boolean)";

      Exception lUnhandledException = null;

      CException lMethodException = null;
      CException lMethodFinalizeException = null;
      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lThisType, lMethodName, out lMethodFinalizeException);

        // Needs non-null settings and a Colors object that has an entry for every state; otherwise
        // the Background assignment throws.
        SColorSettings lColorSettings = null;
        switch (iState)
        {
          case ButtonStatesEnum.Disabled:
            lColorSettings = mclsSettings.Colors.Disabled;
            break;
          case ButtonStatesEnum.Pressed:
            lColorSettings = mclsSettings.Colors.Pressed;
            break;
          case ButtonStatesEnum.HotPressed:
            lColorSettings = mclsSettings.Colors.HotPressed;
            break;
          case ButtonStatesEnum.Normal:
            lColorSettings = mclsSettings.Colors.Normal;
            break;
          case ButtonStatesEnum.Hot:
            lColorSettings = mclsSettings.Colors.Hot;
            break;
          default:
            // A state not listed above throws here, so a new enum member needs a case.
            CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора ButtonStatesEnum.", "iState", iState);
            break;
        }
        Background = lColorSettings.Background;
      }
      catch (Exception einp)
      {
        lUnhandledException = einp;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lUnhandledException, lMethodFinalizeException, lParameters, lMethodException);
    }

    /// <summary>
    /// Uses manual handling, unlike the filtering-only type of the public methods, because it
    /// receives errors raised by the child view.
    /// </summary>
    private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
    {
      IExceptionHandle lSender = this;
      object[,] lParameters = new object[,] { { "iSender", iSender }, { "iException", iException } };
      Type lThisType = typeof(UCButtonSkin);
      string lMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";

      Exception lUnhandledException = null;

      CException lMethodException = null;
      CException lMethodFinalizeException = null;
      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndManualHandling, lSender, lThisType, lMethodName, out lMethodFinalizeException);

        // Passes errors from the SVG view on to this skin's own error handlers.
        CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
      }
      catch (Exception einp)
      {
        lUnhandledException = einp;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndManualHandling, lSender, lUnhandledException, lMethodFinalizeException, lParameters, lMethodException);
    }

    /// <summary>
    /// mclsSettings is not cleared here, so SettingsGet still returns the last settings after
    /// disposal.
    /// </summary>
    void IChildObjectsDisposeMethod.ChildObjectsDispose()
    {
      IExceptionHandle lSender = this;
      object[,] lParameters = null;
      Type lThisType = typeof(UCButtonSkin);
      string lMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";

      Exception lUnhandledException = null;

      CException lMethodException = null;
      CException lMethodFinalizeException = null;
      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ErrorManualHandlingAndNoFilteringTyped, lSender, lThisType, lMethodName, out lMethodFinalizeException);

        // Set to null after disposal so a later SettingsApply builds a new view and does not reuse
        // the disposed one.
        CExceptionService.ObjectDispose(mclsSvgView, true);
        mclsSvgView = null;
      }
      catch (Exception einp)
      {
        lUnhandledException = einp;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ErrorManualHandlingAndNoFilteringTyped, lSender, lUnhandledException, lMethodFinalizeException, lParameters, lMethodException);
    }

    #endregion
  }
}
