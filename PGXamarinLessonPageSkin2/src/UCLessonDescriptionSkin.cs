/*
 * Shows one centered, word-wrapped text label as a lesson-page description element. The
 * constructor creates and colors the label and appends it as a child, CaptionSet writes text into
 * it, and Resize measures and positions it. Height is fixed from the size provider while width is
 * free. Label errors go to the exception service, and disposal releases the label.
 */
using System;
using GalroRio;
using PGLessonPage1;
using Xamarin.Forms;
using XALabel1;
using PGPortableUISettingsProvider2;
using SolneDex;
using AIPortableService2;

namespace PGXamarinLessonPageSkin2
{
  public class UCLessonDescriptionSkin : ALessonDescriptionSkin
    , IChildObjectsDisposeMethod
  {
    private UCLabel mclsText;

    public UCLessonDescriptionSkin()
    {
      SLessonPageColors vLessonPageColors = CColorProvider.LessonPageColorsGet();
      Background = vLessonPageColors.LessonDescriptionColorSettings.Background.Value;
      mclsText = (UCLabel)CUserInterface.TextBlockCreate();
      // Label errors are reported with this skin as the sender.
      mclsText.OnErrorOccurred += Handler_OnErrorOccurred;
      mclsText.LineBreakMode = LineBreakMode.WordWrap;
      CColorManager.ColorSettingsApply(mclsText, vLessonPageColors.LessonDescriptionColorSettings);
      ((Label)mclsText).HorizontalTextAlignment = TextAlignment.Center;
      ChildAppend(mclsText);
    }

    public override void CaptionSet(string iCaption)
    {
      mclsText.Text = iCaption;
    }

    public override void Resize(double iWidth, double iHeight)
    {
      SLessonPageSkinSizes vSkinSize = CSizeProvider.LessonPageSkinSizesGet();
      SLessonPageFonts vLessonPageFonts = CFontProvider.LessonPageFontsGet();
      // Fonts are applied before measuring so the measured height reflects the description font.
      CFontManager.FontSettingsApply(mclsText, vLessonPageFonts.LessonDescriptionFont);
      double vClientWidth = iWidth;
      double vTextHeight = mclsText.TextHeightGet(vClientWidth);
      // The label spans the full width and is centered vertically, rounded down; for example,
      // height 100 and text height 35 give top floor(65/2) = 32.
      SRect vTextRect = new SRect(0, Math.Floor((iHeight - vTextHeight)/2), vClientWidth, vTextHeight);
      mclsText.SizeAndPositionSet(vTextRect);
    }

    private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
    {
      CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
    }

    void IChildObjectsDisposeMethod.ChildObjectsDispose()
    {
      // Releases the label, then clears the field so the skin no longer holds it.
      CExceptionService.ObjectDispose(mclsText, true);
      mclsText = null;
    }

    #region Size methods

    public override double FixedHeightGet(double iWidth)
    {
      double vResult = InternalFixedHeightGet(iWidth);
      return vResult;
    }

    /// <summary>
    /// The width argument is ignored; the height always comes from DescriptionHeight.
    /// </summary>
    private double InternalFixedHeightGet(double iWidth)
    {
      double vResult;
      SLessonPageSkinSizes vSkinSize = CSizeProvider.LessonPageSkinSizesGet();
      vResult = vSkinSize.DescriptionHeight;
      return vResult;
    }

    public override double MinWidthGet()
    {
      double vResult = 0;
      return vResult;
    }

    public override bool IsFixedWidth()
    {
      bool vResult = false;
      return vResult;
    }

    public override bool IsFixedHeight()
    {
      bool vResult = true;
      return vResult;
    }

    public override double FixedWidthGet()
    {
      double vResult = 0;
      return vResult;
    }

    public override double MinHeightGet(double iWidth)
    {
      // Minimum height equals the fixed height, so the element neither shrinks nor grows
      // vertically.
      double vResult = InternalFixedHeightGet(iWidth);
      return vResult;
    }

    #endregion
  }
}
