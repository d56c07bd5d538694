/*
 * Applies nullable font settings (bold, italic, size, family) to Label and Entry controls. Each
 * public overload picks the control's bindable font properties and passes them to
 * InternalFontSettingsApply. That method compares each requested value with the current one and
 * writes only the values that differ, opening one BatchBegin on the first write and committing it
 * in its finally block. Requested sizes are converted by CUnitConverter and then divided by the
 * device font scale in FontSizeFix before being compared. Every method wraps its body in
 * CExceptionService calls that receive the signature text, the caught exception and the argument
 * table.
 */
using System;
using Xamarin.Forms;
using GalroRio;
using AIPortableService2;

namespace SolneDex
{
  /// <summary>
  /// Stateless static class; its methods share no fields.
  /// </summary>
  public static class CFontManager
  {
    #region Public
    #region FontSettingsApply (Label iControl, SFontSettings iFontSettings)
    /// <summary>
    /// Apply font settings to Label-control
    /// </summary>
    /// <param name="iControl">Label-control</param>
    /// <param name="iFontSettings">Font settings values</param>
    /// <date>28.08.2013 11:46:13</date>
    public static void FontSettingsApply(Label iControl, SFontSettings iFontSettings)
    {
      // Not set to anything here; passed as null to every exception-service call in this method.
      IExceptionHandle exceptionHandle = null;
      Object[,] paramList = new Object[,] { { "iControl", iControl },
                                            { "iFontSettings", iFontSettings } };
      Exception exceptionDefault = null;
      CException methodException = null;
      CException compositeException = null;
        try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultShow, exceptionHandle, typeof(CFontManager), "FontSettingsApply(Xamarin.Forms.Label, AIPortableService2.SFontSettings)", ref compositeException);

          // A Label supplies all three font properties, so every setting in iFontSettings can
          // apply.
          InternalFontSettingsApply(iControl, Label.FontSizeProperty, Label.FontFamilyProperty, Label.FontAttributesProperty, iFontSettings); 
        }
        catch (Exception ex)
        {
        // Stored rather than rethrown; AfterBodyProcess below receives it.
        exceptionDefault = ex;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultShow, exceptionHandle, exceptionDefault, compositeException, paramList, methodException);
    }
    #endregion
    #region FontSettingsApply (Entry iControl, SFontSettings iFontSettings)
    /// <summary>
    /// Apply font settings to Entry-control
    /// </summary>
    /// <param name="iControl">Entry-control</param>
    /// <param name="iFontSettings">Font settings values</param>
    /// <date>09.10.2013 00:26:57</date>
    public static void FontSettingsApply(Entry iControl, SFontSettings iFontSettings)
    {
      IExceptionHandle exceptionHandle = null;
      Object[,] paramList = new Object[,] { { "iControl", iControl },
                                            { "iFontSettings", iFontSettings } };
      Exception exceptionDefault = null;
      CException methodException = null;
      CException compositeException = null;
      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DefaultShow, exceptionHandle, typeof(CFontManager), "FontSettingsApply(Xamarin.Forms.Entry, AIPortableService2.SFontSettings)", ref compositeException);

        // Entry supplies the same three property kinds as Label, so both controls get identical
        // handling.
        InternalFontSettingsApply(iControl, Entry.FontSizeProperty, Entry.FontFamilyProperty, Entry.FontAttributesProperty, iFontSettings);
      }
      catch (Exception ex)
      {
        // Stored rather than rethrown; AfterBodyProcess below receives it.
        exceptionDefault = ex;
      }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DefaultShow, exceptionHandle, exceptionDefault, compositeException, paramList, methodException);
    }
    #endregion
    #region InternalFontSettingsApply (BindableObject iControl, BindableProperty iFontSizeProperty, BindableProperty iFontFamilyProperty, BindableProperty iFontAttributesProperty, SFontSettings iFontSettings)
    /// <summary>
    /// Apply font settings to control
    /// </summary>
    /// <param name="iControl">Control</param>
    /// <param name="iFontSizeProperty">Font size property in control</param>
    /// <param name="iFontFamilyProperty">Font family property in control</param>
    /// <param name="iFontAttributesProperty">Font attributes property in control</param>
    /// <param name="iFontSettings">Font settings values</param>
    /// <date>28.08.2013 11:46:13</date>
    private static void InternalFontSettingsApply(BindableObject iControl, BindableProperty iFontSizeProperty, BindableProperty iFontFamilyProperty, BindableProperty iFontAttributesProperty, SFontSettings iFontSettings)
    {
      // Not set to anything here; passed as null to every exception-service call in this method.
      IExceptionHandle exceptionHandle = null;
      Object[,] paramList = new Object[,] { { "iControl", iControl },
                                            { "iFontSizeProperty", iFontSizeProperty },
                                            { "iFontFamilyProperty", iFontFamilyProperty },
                                            { "iFontAttributesProperty", iFontAttributesProperty },
                                            { "iFontSettings", iFontSettings } };
      // Set when the first write opens a batch; the finally block commits only in that case.
      Boolean isBatchBegin = false;
      CException methodException = null;
      CException compositeException = null;
        try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NoCatch, exceptionHandle, typeof(CFontManager), "InternalFontSettingsApply(Xamarin.Forms.BindableObject, Xamarin.Forms.BindableProperty, Xamarin.Forms.BindableProperty, Xamarin.Forms.BindableProperty, AIPortableService2.SFontSettings)", ref compositeException);

          // With null settings nothing is read, written or batched.
          if (iFontSettings != null)
          {
              // Font bold or italic modification
              if ((iFontSettings.Bold != null)
                || (iFontSettings.Italic != null))
              {
                // Bold and italic share the single FontAttributes property, so the current flags
                // are read once and merged.
                if (iFontAttributesProperty != null)
                {
                // Supplies the flag that a null Bold or Italic setting keeps.
                FontAttributes currentFontAttributes = CUserInterface.DependencyPropertyValueGet<FontAttributes>(iControl, iFontAttributesProperty);
                // Built from scratch: a setting of false leaves its flag cleared, and null copies
                // the current flag.
                FontAttributes newFontAttributes = FontAttributes.None;

                      // Bold flag
                      if (iFontSettings.Bold != null)
                      {
                          // Example: current Bold|Italic, Bold=false and Italic=null give Italic
                          // only.
                          if ((Boolean)iFontSettings.Bold)
                          {
                            newFontAttributes = newFontAttributes | FontAttributes.Bold;
                          }
                      }
                      else
                      {
                        // Bold not modificated. Use current saved value
                        newFontAttributes = newFontAttributes | (currentFontAttributes & FontAttributes.Bold);
                      }

                      // Italic flag
                      if (iFontSettings.Italic != null)
                      {
                          if ((Boolean)iFontSettings.Italic)
                          {
                            newFontAttributes = newFontAttributes | FontAttributes.Italic;
                          }
                      }
                      else
                      {
                        // Italic not modificated. Use current saved value
                        newFontAttributes = newFontAttributes | (currentFontAttributes & FontAttributes.Italic);
                      }

                  // Writing only on a real change avoids opening a batch for settings that already
                  // match.
                  if (newFontAttributes != currentFontAttributes)
                  {
                      // The batch opens lazily at the first real change; later font writes reuse
                      // it.
                      if (isBatchBegin == false)
                      {
                        ((VisualElement)iControl).BatchBegin();
                        isBatchBegin = true;
                      }
                    iControl.SetValue(iFontAttributesProperty, newFontAttributes);
                  }
                }
              }

              // Font size modification
              if ((iFontSettings.FontSize != null)
                && (iFontSizeProperty != null))
              {
              // Read before converting the request, for the tolerance check below.
              Double currentFontSize = CUserInterface.DependencyPropertyValueGet<Double>(iControl, iFontSizeProperty);
              // The stored size is converted by CUnitConverter before use; the setting is never
              // written in its raw form.
              Double newFontSize = CUnitConverter.HeightBaseToLogPixelsConvert((Double)iFontSettings.FontSize);
              // Example: a converted size of 20 with a device font scale of 1.25 becomes 16.
              newFontSize = FontSizeFix(newFontSize);
                // Differences up to 0.1 count as equal, so rounding in the conversion does not
                // cause repeated writes.
                if (Math.Abs(newFontSize - currentFontSize) > 0.1)
                {
                    if (isBatchBegin == false)
                    {
                      ((VisualElement)iControl).BatchBegin();
                      isBatchBegin = true;
                    }
                  iControl.SetValue(iFontSizeProperty, newFontSize);
                }
              }

              // Font family modification
              if ((iFontSettings.FontFamily != null)
                && (CUserInterface.DependencyPropertyValueGet<String>(iControl, iFontFamilyProperty) != iFontSettings.FontFamily))
              {
                  if (isBatchBegin == false)
                  {
                    ((VisualElement)iControl).BatchBegin();
                    isBatchBegin = true;
                  }
                iControl.SetValue(iFontFamilyProperty, iFontSettings.FontFamily);
              }
          }
        }
        catch (Exception ex)
        {
        // The wrapped exception goes to AfterFinalizerProcess; the finally block still commits any
        // opened batch.
        methodException = CExceptionService.MethodExceptionCreate(exceptionHandle, ex);
        }
        finally
        {
          // Finally block control
          Exception exceptionDefault = null;
          try
          {
            // Collects a BatchCommit failure separately from the body's exception.
            compositeException = CExceptionService.CompositeExceptionOpen();
            try
            {
              // Pairs with the single lazy BatchBegin; untouched controls are not committed.
              if (isBatchBegin == true)
              {
                ((VisualElement)iControl).BatchCommit();
              }
            }
            catch (Exception ex)
            {
              // Recorded instead of thrown, so the finally block finishes and reports both
              // exceptions together.
              CExceptionService.CompositeExceptionElementAdd(compositeException, ex);
            }
          }
          catch (Exception ex)
          {
            exceptionDefault = ex;
          }
          // Receives the body exception, commit failures and any error from opening the composite,
          // with the argument table.
          CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.NoCatch, exceptionHandle, methodException, compositeException, exceptionDefault, paramList);
        }

    }
    #endregion
    #region FontSizeFix (Double iSize)
    /// <summary>
    /// Correct defined font size for font scale on device
    /// </summary>
    /// <param name="iSize">Defined font size</param>
    /// <returns>Corrected font size for font scale on device</returns>
    /// <date>04.11.2014 12:00</date>
    private static Double FontSizeFix(Double iSize)
    {
      // Not set to anything here; passed as null to every exception-service call in this method.
      IExceptionHandle exceptionHandle = null;
      Object[,] paramList = new Object[,] { { "iSize", iSize },};
      Double returnValue = 0;
      Exception exceptionDefault = null;
      CException methodException = null;
      CException compositeException = null;

      try
        {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NoCatch, exceptionHandle, typeof(CFontManager), "FontSizeFix(System.Double)", ref compositeException);

        SDeviceInformation deviceInformation = CDeviceInformation.DeviceInformation; ;
        // Dividing by the device font scale cancels the enlargement the device applies, so the
        // text ends up at the requested size; an unknown scale (null) counts as 1 and leaves the
        // size unchanged.
        returnValue = iSize / (deviceInformation.FontScale ?? 1);
        }
        catch (Exception ex)
        {
        exceptionDefault = ex;
        }
      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NoCatch, exceptionHandle, exceptionDefault, compositeException, paramList, methodException);

      // Returns 0 if the body failed and AfterBodyProcess did not rethrow.
      return returnValue;
    }
    #endregion
    #endregion
  }
}
