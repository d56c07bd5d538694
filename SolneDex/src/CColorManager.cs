/*
 * Applies nullable color settings to Xamarin.Forms controls and blends two colors by a weight. The
 * public ColorSettingsApply overloads choose which bindable properties of a Label or Frame receive
 * the foreground, border and background values, then hand off to InternalColorSettingsApply. That
 * method writes only the values that are set and differ from the control's current value, wrapping
 * all writes in a single BatchBegin/BatchCommit pair. The IntermediateColorGet overloads and
 * IntermediateColorValueGet convert their inputs to Color and share InternalIntermediateColorGet
 * for the per-channel linear blend. Every method runs its body between CExceptionService calls
 * that receive the method signature, the caught exception and a name/value table of the arguments.
 */
using System;
using Xamarin.Forms;
using GalroRio;
using AIPortableService2;

namespace SolneDex
{
  /// <summary>
  /// Stateless helper class; every member is static and shares no fields, so calls need no
  /// particular order.
  /// </summary>
  public static class CColorManager
  {
    #region Public

    #region Color settings
    #region ColorSettingsApply (Label iControl, SColorSettings iColorSettings)
    /// <summary>
    /// Apply color settings to Label-control
    /// </summary>
    /// <param name="iControl">Label-control</param>
    /// <param name="iColorSettings">Color settings values</param>
    /// <date>09.09.2013 00:34:50</date>
    public static void ColorSettingsApply(Label iControl, SColorSettings iColorSettings)
    {
      // Passed as null to every CExceptionService call in this method; no custom handle is
      // supplied.
      IExceptionHandle exceptionHandle = null;
      // Argument names paired with their values, given to AfterBodyProcess along with any
      // exception from the body.
      Object[,] paramList = new Object[,] { { "iControl", iControl },
                                            { "iColorSettings", iColorSettings } };
      Exception exceptionDefault = null;
      CException methodException = null;
      CException compositeException = null;
        try
        {
        // Receives the handling mode and the exact signature text; compositeException is passed by
        // ref so this call may set it before AfterBodyProcess reads it.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultShow, exceptionHandle, typeof(CColorManager), "ColorSettingsApply(Xamarin.Forms.Label, AIPortableService2.SColorSettings)", ref compositeException);
        
          // A Label gets text and background colors only: border and selection properties are
          // null, so those settings are skipped even when present.
          InternalColorSettingsApply(iControl, Label.TextColorProperty, null, Label.BackgroundColorProperty, null, iColorSettings);
        }
        catch (Exception ex)
        {
        // The exception is not rethrown here; it is handed to AfterBodyProcess below, which
        // decides what happens next.
        exceptionDefault = ex;
        }
      // Runs on both the success path and the failure path, because the catch above only stores
      // the exception.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultShow, exceptionHandle, exceptionDefault, compositeException, paramList, methodException);
    }
    #endregion
    #region ColorSettingsApply (Frame iControl, SColorSettings iColorSettings)
    /// <summary>
    /// Apply color settings to Frame-control
    /// </summary>
    /// <param name="iControl">Frame-control</param>
    /// <param name="iColorSettings">Color settings values</param>
    /// <date>12.04.2015 09:20</date>
    /// <requirement>
    /// <id>#327: Xamarin Application Platform Entry</id>
    /// </requirement>
    public static void ColorSettingsApply(Frame iControl, SColorSettings iColorSettings)
    {
      IExceptionHandle exceptionHandle = null;
      Object[,] paramList = new Object[,] { { "iControl", iControl },
                                            { "iColorSettings", iColorSettings } };
      Exception exceptionDefault = null;
      CException methodException = null;
      CException compositeException = null;
        try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultShow, exceptionHandle, typeof(CColorManager), "ColorSettingsApply(Xamarin.Forms.Frame, AIPortableService2.SColorSettings)", ref compositeException);
        
        // A Frame has no text color, so foreground is null; the border setting goes to
        // OutlineColorProperty and the background to BackgroundColorProperty.
        InternalColorSettingsApply(iControl, null, Frame.OutlineColorProperty, Frame.BackgroundColorProperty, null, iColorSettings);
        }
        catch (Exception ex)
        {
        exceptionDefault = ex;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultShow, exceptionHandle, exceptionDefault, compositeException, paramList, methodException);
    }
    #endregion
    #region InternalColorSettingsApply (BindableObject iControl, BindableProperty iForegroundProperty, BindableProperty iBorderBrushProperty, BindableProperty iBackgroundProperty, BindableProperty iSelectionProperty, SColorSettings iColorSettings)
    /// <summary>
    /// Apply color settings to control
    /// </summary>
    /// <param name="iControl">Control</param>
    /// <param name="iForegroundProperty">Foreground property in control</param>
    /// <param name="iBorderBrushProperty">Border color property in control</param>
    /// <param name="iBackgroundProperty">Background color property in control</param>
    /// <param name="iSelectionProperty">Selection color property in control</param>
    /// <param name="iColorSettings">Color settings values</param>
    /// <date>09.09.2015 00:34:50</date>
    private static void InternalColorSettingsApply(BindableObject iControl, BindableProperty iForegroundProperty, BindableProperty iBorderBrushProperty, BindableProperty iBackgroundProperty, BindableProperty iSelectionProperty, SColorSettings iColorSettings)
    {
      // Works on any BindableObject, but once a value must change it casts to VisualElement for
      // batching, so the control must be a VisualElement.
      IExceptionHandle exceptionHandle = null;
      Object[,] paramList = new Object[,] { { "iControl", iControl },
                                            { "iForegroundProperty", iForegroundProperty },
                                            { "iBorderBrushProperty", iBorderBrushProperty },
                                            { "iBackgroundProperty", iBackgroundProperty },
                                            { "iSelectionProperty", iSelectionProperty },
                                            { "iColorSettings", iColorSettings } };
      // Records whether BatchBegin was called, so the finally block commits exactly once and only
      // when a batch was opened.
      Boolean isBatchBegin = false;
      CException methodException = null;
      CException compositeException = null;
        try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NoCatch, exceptionHandle, typeof(CColorManager), "InternalColorSettingsApply(Xamarin.Forms.BindableObject, Xamarin.Forms.BindableProperty, Xamarin.Forms.BindableProperty, Xamarin.Forms.BindableProperty, Xamarin.Forms.BindableProperty, AIPortableService2.SColorSettings)", ref compositeException);
        
          // With null settings nothing is read or written and no batch is opened.
          if (iColorSettings != null)
          {
              // Each of the four channels follows the same pattern: skip it when the setting is
              // null or the target property is null.
              if ((iColorSettings.Foreground != null)
                && (iForegroundProperty != null))
              {
                // The current value is read first, so an unchanged color causes no SetValue and no
                // batch.
                Color color = CUserInterface.DependencyPropertyValueGet<Color>(iControl, iForegroundProperty);
                // The setting is read as a 32-bit ARGB value, for example 0xFFFF0000 is opaque
                // red.
                Color newColor = Color.FromUint((UInt32)iColorSettings.Foreground);
                  if (newColor != color)
                  {
                      // The batch opens lazily at the first real change; later channels reuse it.
                      if (isBatchBegin == false)
                      {
                        ((VisualElement)iControl).BatchBegin();
                        isBatchBegin = true;
                      }
                    // Runs inside the open batch, so layout and rendering updates are deferred
                    // until BatchCommit.
                    iControl.SetValue(iForegroundProperty, newColor);
                  }
              }

              // Border follows the same compare-then-set steps as foreground.
              if ((iColorSettings.Border != null)
                && (iBorderBrushProperty != null))
              {
                Color color = CUserInterface.DependencyPropertyValueGet<Color>(iControl, iBorderBrushProperty);
                Color newColor = Color.FromUint((UInt32)iColorSettings.Border);
                if (newColor != color)
                {
                    if (isBatchBegin == false)
                    {
                      ((VisualElement)iControl).BatchBegin();
                      isBatchBegin = true;
                    }
                  iControl.SetValue(iBorderBrushProperty, newColor);
                }
              }

              // Background follows the same compare-then-set steps; both public overloads supply a
              // background property.
              if ((iColorSettings.Background != null)
                && (iBackgroundProperty != null))
              {
                Color color = CUserInterface.DependencyPropertyValueGet<Color>(iControl, iBackgroundProperty);
                Color newColor = Color.FromUint((UInt32)iColorSettings.Background);
                if (newColor != color)
                {
                    if (isBatchBegin == false)
                    {
                      ((VisualElement)iControl).BatchBegin();
                      isBatchBegin = true;
                    }
                  iControl.SetValue(iBackgroundProperty, newColor);
                }
              }

              // Selection is written only when a caller passes a selection property; both public
              // overloads pass null.
              if ((iColorSettings.Selection != null)
                && (iSelectionProperty != null))
              {
                Color color = CUserInterface.DependencyPropertyValueGet<Color>(iControl, iSelectionProperty);
                Color newColor = Color.FromUint((UInt32)iColorSettings.Selection);
                if (newColor != color)
                {
                    if (isBatchBegin == false)
                    {
                      ((VisualElement)iControl).BatchBegin();
                      isBatchBegin = true;
                    }
                  iControl.SetValue(iSelectionProperty, newColor);
                }
              }


          }
        }
        catch (Exception ex)
        {
        // An exception from any step is wrapped here; the finally block still runs, so an opened
        // batch is still committed.
        methodException = CExceptionService.MethodExceptionCreate(exceptionHandle, ex);
        }
        finally
        {
          // Finally block control
          Exception exceptionDefault = null;
          try
          {
            // A fresh composite collects any failure from BatchCommit, so a commit error does not
            // replace the body's exception.
            compositeException = CExceptionService.CompositeExceptionOpen();
            try
            {
              // Pairs with the lazy BatchBegin above; with no changes there is nothing to commit.
              if (isBatchBegin == true)
              {
                ((VisualElement)iControl).BatchCommit();
              }
            }
            catch (Exception ex)
            {
            // The commit failure is added to the composite instead of escaping the finally block.
            CExceptionService.CompositeExceptionElementAdd(compositeException, ex);
            }
          }
          catch (Exception ex)
          {
            exceptionDefault = ex;
          }
          // Receives the body exception, the commit failures and any error from opening the
          // composite, together with the argument table.
          CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.NoCatch, exceptionHandle, methodException, compositeException, exceptionDefault, paramList);
      }

    }
    #endregion
    #endregion
    #region Color calculation
    #region IntermediateColorGet (Double iValue, UInt32 iStartColor, UInt32 iEndColor)
    /// <summary>
    /// Blends two ARGB values given as 32-bit integers and returns a Color; on failure returns the
    /// default Color initialised below.
    /// </summary>
    public static Color IntermediateColorGet(Double iValue, UInt32 iStartColor, UInt32 iEndColor)
    {
      IExceptionHandle exceptionHandle = null;
      Object[,] paramList = new Object[,] { { "iValue", iValue },
                                            { "iStartColor", iStartColor },
                                            { "iEndColor", iEndColor} };
      // Default result, returned unchanged if the body throws and AfterBodyProcess does not
      // rethrow.
      Color returnValue = new Color();
      Exception exceptionDefault = null;
      CException methodException = null;
      CException compositeException = null;

      try
      {
      CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultShow, exceptionHandle, typeof(CColorManager), "IntermediateColorGet(System.Double, System.UInt32, System.UInt32)", ref compositeException);

        // Both endpoints are read as ARGB before blending, for example 0xFF000000 is opaque black.
        Color startColor = Color.FromUint(iStartColor);
        Color endColor = Color.FromUint(iEndColor);
        // The weight is passed through without range checks; InternalIntermediateColorGet does the
        // blending.
        returnValue = InternalIntermediateColorGet(iValue, startColor, endColor);
      }
      catch (Exception ex)
      {
      exceptionDefault = ex;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultShow, exceptionHandle, exceptionDefault, compositeException, paramList, methodException);

      return returnValue;
    }
    #endregion
    #region IntermediateColorValueGet (Double iValue, UInt32 iStartColor, UInt32 iEndColor)
    /// <summary>
    /// Same blend as the UInt32 overload of IntermediateColorGet, but the result is turned back
    /// into a 32-bit ARGB value for callers that store colors as integers.
    /// </summary>
    public static UInt32 IntermediateColorValueGet(Double iValue, UInt32 iStartColor, UInt32 iEndColor)
    {
      IExceptionHandle exceptionHandle = null;
      Object[,] paramList = new Object[,] { { "iValue", iValue },
        { "iStartColor", iStartColor },
        { "iEndColor", iEndColor} };
      // Returned when the body fails, so a result of 0 can mean a failure as well as a fully
      // transparent black blend.
      UInt32 returnValue = 0;
      Exception exceptionDefault = null;
      CException methodException = null;
      CException compositeException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultShow, exceptionHandle, typeof(CColorManager), "IntermediateColorValueGet(System.Double, System.UInt32, System.UInt32)", ref compositeException);

        Color startColor = Color.FromUint(iStartColor);
        Color endColor = Color.FromUint(iEndColor);
        // Example: weight 0.5 between 0xFF000000 and 0xFFFFFFFF gives R, G and B of 0.5 each at
        // full alpha, converted back to a UInt32.
        returnValue = InternalIntermediateColorGet(iValue, startColor, endColor).ToUint();
      }
      catch (Exception ex)
      {
        exceptionDefault = ex;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultShow, exceptionHandle, exceptionDefault, compositeException, paramList, methodException);

      return returnValue;
    }
    #endregion
    #region IntermediateColorGet (Double iValue, Color iStartColor, Color iEndColor)
    /// <summary>
    /// Overload for callers that already hold Color values, skipping the integer conversion.
    /// </summary>
    public static Color IntermediateColorGet(Double iValue, Color iStartColor, Color iEndColor)
    {
      IExceptionHandle exceptionHandle = null;
      Object[,] paramList = new Object[,] { { "iValue", iValue },
                                            { "iStartColor", iStartColor },
                                            { "iEndColor", iEndColor} };
      Color returnValue = new Color();
      Exception exceptionDefault = null;
      CException methodException = null;
      CException compositeException = null;

        try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultShow, exceptionHandle, typeof(CColorManager), "IntermediateColorGet(System.Double, Xamarin.Forms.Color, Xamarin.Forms.Color)", ref compositeException);

        returnValue = InternalIntermediateColorGet(iValue, iStartColor, iEndColor);
        }
        catch (Exception ex)
        {
        exceptionDefault = ex;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultShow, exceptionHandle, exceptionDefault, compositeException, paramList, methodException);

      return returnValue;
    }
    #endregion
    #region InternalIntermediateColorGet (Double iValue, Color iStartColor, Color iEndColor)
    /// <summary>
    /// Shared by all three public blend methods; it uses NoCatch mode, unlike their DefaultShow.
    /// </summary>
    private static Color InternalIntermediateColorGet(Double iValue, Color iStartColor, Color iEndColor)
    {
      IExceptionHandle exceptionHandle = null;
      Object[,] paramList = new Object[,] { { "iValue", iValue },
                                            { "iStartColor", iStartColor },
                                            { "iEndColor", iEndColor} };
      Color returnValue = new Color();
      Exception exceptionDefault = null;
      CException methodException = null;
      CException compositeException = null;

      try
      {
      CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NoCatch, exceptionHandle, typeof(CColorManager), "InternalIntermediateColorGet(System.Double, Xamarin.Forms.Color, Xamarin.Forms.Color)", ref compositeException);

          // Each channel, alpha included, is end times iValue plus start times (1 - iValue):
          // iValue 0 gives the start color, 1 the end color, and 0.25 with start R 0 and end R 1
          // gives R 0.25; values outside 0..1 are not limited here.
          returnValue = Color.FromRgba(
                            (iValue * iEndColor.R) + ((1 - iValue) * iStartColor.R),
                            (iValue * iEndColor.G) + ((1 - iValue) * iStartColor.G),
                            (iValue * iEndColor.B) + ((1 - iValue) * iStartColor.B),
                            (iValue * iEndColor.A) + ((1 - iValue) * iStartColor.A));
      }
      catch (Exception ex)
      {
        exceptionDefault = ex;
      }
      // Called whether or not FromRgba failed, with any caught exception.
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NoCatch, exceptionHandle, exceptionDefault, compositeException, paramList, methodException);

      // Holds the default Color when the body failed and control still reaches this line.
      return returnValue;
    }
    #endregion
    #endregion
    #endregion
  }
}
