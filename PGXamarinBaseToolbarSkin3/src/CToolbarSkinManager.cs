/*
 * Manages toolbar skinning: it stores the settings it is given, creates a UCBaseToolbarSkin as the
 * toolbar skin, and gives out per-button skin manager references. Each reference names the
 * CButtonSkinManager type in this assembly and carries the button settings found at the requested
 * list index. SettingsApply must run before ButtonSkinManagerGet, because the latter reads the
 * stored settings. Each method follows the CExceptionService protocol: failures are caught into a
 * local and passed to AfterBodyProcess or AfterFinalizerProcess, not thrown directly from the
 * body.
 */
using GalroRio;
using AIPortableService2;
using System;
using XAToolBar1;

namespace PGXamarinBaseToolbarSkin3
{
  public class CToolbarSkinManager : AToolBarSkinManager
  {
    #region Fields

    /// <summary>
    /// Settings last stored by SettingsApply; null until then, and ButtonSkinManagerGet depends on
    /// it.
    /// </summary>
    private SToolbarSkinSettings mclsSettings;

    #endregion

    #region Methods

    public override void SettingsApply(object iSettings)
    {
      IExceptionHandle lSender = this;
      object[,] lParameters = new object[,] { { "iSettings", iSettings } };
      Type lThisType = typeof(CToolbarSkinManager);
      string lMethodName = "SettingsApply(System.Object)";

      Exception lUnhandledException = null;

      CException lMethodException = null;
      CException lMethodFinalizeException = null;
      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lThisType, lMethodName, out lMethodFinalizeException);

        // A null argument passes the cast and is stored as null. An object of another type throws
        // InvalidCastException before the assignment, so the earlier settings are kept.
        mclsSettings = (SToolbarSkinSettings)iSettings;
      }
      catch (Exception einp)
      {
        lUnhandledException = einp;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lUnhandledException, lMethodFinalizeException, lParameters, lMethodException);
    }

    public override AToolBarSkin ToolBarSkinGet()
    {
      IExceptionHandle lSender = this;
      object[,] lParameters = null;
      Type lThisType = typeof(CToolbarSkinManager);
      string lMethodName = "ToolBarSkinGet()";

      AToolBarSkin lResult = null;
      Exception lUnhandledException = null;

      CException lMethodException = null;
      CException lMethodFinalizeException = null;
      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lThisType, lMethodName, out lMethodFinalizeException);

        lResult = new UCBaseToolbarSkin();
      }
      catch (Exception einp)
      {
        lMethodException = CExceptionService.MethodExceptionCreate(lSender, einp);
      }
      finally
      {
        try
        {
          lMethodFinalizeException = CExceptionService.CompositeExceptionOpen();
          try
          {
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

    public override SDynamicReference ButtonSkinManagerGet(long iPosition)
    {
      IExceptionHandle lSender = this;
      object[,] lParameters = new object[,] { { "iPosition", iPosition } };
      Type lThisType = typeof(CToolbarSkinManager);
      string lMethodName = "ButtonSkinManagerGet(System.Int64)";

      SDynamicReference lResult = null;
      Exception lUnhandledException = null;

      CException lMethodException = null;
      CException lMethodFinalizeException = null;
      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lThisType, lMethodName, out lMethodFinalizeException);

        // iPosition is used as an index into the ButtonSkinSettings list, not matched against each
        // entry's Position field; for example, 2 picks the third entry. An index outside the list,
        // or settings that were never applied, throws inside this block.
        lResult = new SDynamicReference("PGXamarinBaseToolbarSkin3", "PGXamarinBaseToolbarSkin3.CButtonSkinManager", mclsSettings.ButtonSkinSettings[(int)iPosition]);
      }
      catch (Exception einp)
      {
        // On failure lResult stays null and the exception goes to AfterBodyProcess.
        lUnhandledException = einp;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lUnhandledException, lMethodFinalizeException, lParameters, lMethodException);

      return lResult;
    }

    #endregion
  }
}
