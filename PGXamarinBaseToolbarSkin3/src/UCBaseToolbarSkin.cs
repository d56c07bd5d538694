/*
 * Lays out a toolbar as one horizontal row of buttons. SettingsApply makes the given buttons the
 * current set: it appends new ones as children, disposes ones no longer present and keeps a copy
 * of the list. Resize splits the width between the buttons, and the height and width queries
 * combine the buttons' own values. SettingsApply must run first, because the other methods read
 * the stored list without a null check.
 */
using GalroRio;
using AIPortableService2;
using System;
using System.Collections.Generic;
using System.Linq;
using XAButton1;
using XAToolBar1;

namespace PGXamarinBaseToolbarSkin3
{
  public class UCBaseToolbarSkin : AToolBarSkin
  {
    #region Fields

    /// <summary>
    /// Current buttons in layout order; null until the first SettingsApply call.
    /// </summary>
    private List<UCButton> mlstButtons;

    #endregion

    #region Constructors

    public UCBaseToolbarSkin()
    {
      IExceptionHandle lSender = this;
      object[,] lParameters = null;
      Type lThisType = typeof(UCBaseToolbarSkin);
      string lMethodName = "UCBaseToolbarSkin()";

      Exception lUnhandledException = null;

      CException lMethodException = null;
      CException lMethodFinalizeException = null;
      try
      {
        // The constructor uses the ErrorNoFilteringAndHandling mode, while every other method here
        // uses ErrorFilteringAndNoHandling.
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ErrorNoFilteringAndHandling, lSender, lThisType, lMethodName, out lMethodFinalizeException);
      }
      catch (Exception einp)
      {
        lUnhandledException = einp;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ErrorNoFilteringAndHandling, lSender, lUnhandledException, lMethodFinalizeException, lParameters, lMethodException);
    }

    #endregion

    #region Methods

    public override void SettingsApply(IEnumerable<UCButton> iButtons)
    {
      IExceptionHandle lSender = this;
      object[,] lParameters = new object[,] { { "iButtons", iButtons } };
      Type lThisType = typeof(UCBaseToolbarSkin);
      string lMethodName = "SettingsApply(System.Collections.Generic.IEnumerable<XAButton1.UCButton>)";

      Exception lUnhandledException = null;

      CException lMethodException = null;
      CException lMethodFinalizeException = null;
      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lThisType, lMethodName, out lMethodFinalizeException);

        // Only buttons absent from the previous set are appended, so a button kept across calls is
        // not appended again.
        foreach (UCButton lclsButton in iButtons)
        {
          if ((mlstButtons == null) || !mlstButtons.Contains(lclsButton))
          {
            ChildAppend(lclsButton);
          }
        }

        // iButtons is enumerated several times (here, in Contains and in the copy below), so it
        // must give the same items on each pass.
        if (mlstButtons != null)
        {
          foreach (UCButton lclsButton in mlstButtons)
          {
            if (!iButtons.Contains(lclsButton))
            {
              CExceptionService.ObjectDispose(lclsButton, false);
            }
          }
        }
        // The copy decouples the stored order from later changes to the caller's collection.
        mlstButtons = new List<UCButton>(iButtons);
      }
      catch (Exception einp)
      {
        lUnhandledException = einp;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lUnhandledException, lMethodFinalizeException, lParameters, lMethodException);
    }

    public override void Resize(double iWidth, double iHeight)
    {
      IExceptionHandle lSender = this;
      object[,] lParameters = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };
      Type lThisType = typeof(UCBaseToolbarSkin);
      string lMethodName = "Resize(System.Double, System.Double)";

      Exception lUnhandledException = null;

      CException lMethodException = null;
      CException lMethodFinalizeException = null;
      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lThisType, lMethodName, out lMethodFinalizeException);

        // If SettingsApply has not run, Count throws on the null list and the exception is passed
        // to AfterBodyProcess.
        if (mlstButtons.Count > 0)
        {
          int lintRight = 0;
          int lintCounter = 0;
          foreach (AUIElement lclsButton in mlstButtons)
          {
            // Each right edge is rounded from the cumulative share, so the widths add up to the
            // rounded total. For width 100 and three buttons, the edges are 33, 67 and 100, giving
            // widths 33, 34 and 33.
            int lintWidth = (int)Math.Round(iWidth / mlstButtons.Count * (lintCounter + 1)) - lintRight;
            // Buttons sit side by side from x = 0 at y = 0, each taking the full height.
            lclsButton.SizeAndPositionSet(lintRight, 0, lintWidth, iHeight);
            lclsButton.Resize(lintWidth, iHeight);
            lintRight = lintRight + lintWidth;
            lintCounter++;
          }
        }
      }
      catch (Exception einp)
      {
        lUnhandledException = einp;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lUnhandledException, lMethodFinalizeException, lParameters, lMethodException);
    }

    public override double FixedHeightGet()
    {
      IExceptionHandle lSender = this;
      object[,] lParameters = null;
      Type lThisType = typeof(UCBaseToolbarSkin);
      string lMethodName = "FixedHeightGet()";

      double lResult = 0;
      Exception lUnhandledException = null;

      CException lMethodException = null;
      CException lMethodFinalizeException = null;
      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lThisType, lMethodName, out lMethodFinalizeException);

        // Max throws on an empty sequence, so an empty set returns 0 here; otherwise the tallest
        // button's fixed height is returned.
        if (mlstButtons.Count == 0)
        {
          lResult = 0;
        }
        else
        {
          lResult = mlstButtons.Max(iButton => iButton.FixedHeightGet());
        }
      }
      catch (Exception einp)
      {
        lUnhandledException = einp;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lUnhandledException, lMethodFinalizeException, lParameters, lMethodException);

      return lResult;
    }

    public override double MinWidthGet()
    {
      IExceptionHandle lSender = this;
      object[,] lParameters = null;
      Type lThisType = typeof(UCBaseToolbarSkin);
      string lMethodName = "MinWidthGet()";

      double lResult = 0;
      Exception lUnhandledException = null;

      CException lMethodException = null;
      CException lMethodFinalizeException = null;
      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lThisType, lMethodName, out lMethodFinalizeException);

        // The minimum width is the sum of the buttons' minimum widths, since they share one row;
        // an empty set gives 0.
        if (mlstButtons.Count == 0)
        {
          lResult = 0;
        }
        else
        {
          lResult = mlstButtons.Sum(iButton => iButton.MinWidthGet());
        }
      }
      catch (Exception einp)
      {
        lUnhandledException = einp;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ErrorFilteringAndNoHandling, lSender, lUnhandledException, lMethodFinalizeException, lParameters, lMethodException);

      return lResult;
    }

    #endregion
  }
}
