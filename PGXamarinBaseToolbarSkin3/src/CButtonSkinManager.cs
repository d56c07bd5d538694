/*
 * Builds a new UCButtonSkin as the button skin and wraps the creation in the CExceptionService
 * call protocol. BeforeBodyProcess runs before the body. A failure in the body becomes a method
 * exception. The finally block then disposes any partly built result and hands every collected
 * outcome to AfterFinalizerProcess.
 */
using GalroRio;
using System;
using XAButton1;

namespace PGXamarinBaseToolbarSkin3
{
  public class CButtonSkinManager : AButtonSkinManager
  {
    public override AButtonSkin ButtonSkinGet()
    {
      IExceptionHandle lSender = this;
      object[,] lParameters = null;
      Type lThisType = typeof(CButtonSkinManager);
      string lMethodName = "ButtonSkinGet()";

      AButtonSkin lResult = null;
      Exception lUnhandledException = null;

      CException lMethodException = null;
      CException lMethodFinalizeException = null;
      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lThisType, lMethodName, out lMethodFinalizeException);

        lResult = new UCButtonSkin();
      }
      catch (Exception einp)
      {
        lMethodException = CExceptionService.MethodExceptionCreate(lSender, einp);
      }
      finally
      {
        try
        {
          // The composite exception is opened before cleanup, so a failure while disposing is
          // added to it as an element instead of hiding the method exception.
          lMethodFinalizeException = CExceptionService.CompositeExceptionOpen();
          try
          {
            // Disposal only runs when creation failed, so a successful skin is returned to the
            // caller undisposed.
            if (lMethodException != null)
            {
              CExceptionService.ObjectDispose(lResult, true);
            }
          }
          catch (Exception einp)
          {
            CExceptionService.CompositeExceptionElementAdd(lMethodFinalizeException, einp);
          }
        }
        catch (Exception einp)
        {
          lUnhandledException = einp;
        }

        CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lMethodException, lMethodFinalizeException, lUnhandledException, lParameters);
      }

      return lResult;
    }
  }
}
