/*
 * Hands out the answer-button skin. ButtonSkinGet builds a new UCAnswerButtonSkin inside the
 * shared CExceptionService pipeline. If building fails, the half-made skin is disposed in the
 * finally block. The method, composite and auxiliary exceptions then go to AfterFinalizerProcess
 * before the result is returned.
 */
using System;

using GalroRio;

using XAButton1;

//-----------------------------------------------------------------------------------------

namespace PGXamarinQuestionPageSkin2
  {
  /// <summary>
  /// Менеджер общего скина кнопки для ответа.
  /// </summary>
  public class CAnswerButtonSkinManager : AButtonSkinManager
    {
    /// <summary>
    /// Gets button skin.
    /// </summary>
    /// <returns>Button skin.</returns>
    public override AButtonSkin ButtonSkinGet ()
      {
      IExceptionHandle lclsMethodExceptionHandle = this;
      // Stays null because ButtonSkinGet takes no parameters to record.
      object [ , ] llstMethodParameters = null;
      Type lclsMethodType = typeof (CAnswerButtonSkinManager);
      const string lstrMethodName = "ButtonSkinGet()";
      AButtonSkin lclsResult = null;
      Exception lclsAuxiliaryException = null;
      CException lclsMethodException = null;
      CException lclsCompositeException = null;

      try
        {
        // The composite exception is passed by ref so this call can set it before the body runs.
        CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.PublicMethod, lclsMethodExceptionHandle, lclsMethodType, lstrMethodName, ref lclsCompositeException);

        lclsResult = new UCAnswerButtonSkin ();
        }
      catch (Exception lclsException)
        {
        // The raw exception is wrapped as a CException tied to this handle and kept for the
        // finally block.
        lclsMethodException = CExceptionService.MethodExceptionCreate (lclsMethodExceptionHandle, lclsException);
        }
      finally
        {
        try
          {
          lclsCompositeException = CExceptionService.CompositeExceptionOpen ();

          try
            {
            // The skin is disposed only on failure; on success the caller receives it undisposed.
            if (lclsMethodException != null)
              CExceptionService.ObjectDispose (lclsResult, true);
            }
          catch (Exception lclsException)
            {
            CExceptionService.CompositeExceptionElementAdd (lclsCompositeException, lclsException);
            }
          }
        catch (Exception lclsException)
          {
          // A failure while opening the composite is kept as the auxiliary exception so it cannot
          // escape the finally block.
          lclsAuxiliaryException = lclsException;
          }

        // This runs on both the success path and the failure path.
        CExceptionService.AfterFinalizerProcess (MethodErrorHandleTypesEnum.PublicMethod, lclsMethodExceptionHandle, lclsMethodException, lclsCompositeException, lclsAuxiliaryException, llstMethodParameters);
        }

      return (lclsResult);
      }
    }
  }
