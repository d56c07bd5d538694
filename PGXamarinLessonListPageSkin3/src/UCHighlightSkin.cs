/*
 * Draws a row highlight as two thin bars, one along the top and one along the bottom, in the
 * border color from the highlight color settings. HighlightSet turns the bars fully opaque at once
 * when a highlight is set. When it is cleared, it either fades them out through a CAnimation or
 * hides them straight away. The animation's progress callback drives the opacity and its finish
 * callback hides the bars. Resize places the bars over the row, animation errors are forwarded to
 * this object's error handling, and ChildObjectsDispose releases the animation.
 */
using System;

using GalroRio;
using static GalroRio.CExceptionService;
using XAListView1;
using AIPortableService2;
using PGPortableUISettingsProvider2;
using SolneDex;
using Xamarin.Forms;

namespace PGXamarinLessonListPageSkin3
{
  public class UCHighlightSkin: AHighlightSkin, IChildObjectsDisposeMethod
  {
    private BoxView mclsTopBorder;
    private BoxView mclsBottomBorder;

    private CAnimation mclsAnimation;
    /// <summary>
    /// Holds the value of the last HighlightSet call. A fade starts only when this changes from set
    /// to cleared.
    /// </summary>
    private bool mblnIsHighlighted;

    public UCHighlightSkin()
    {
      ExceptionIsolationCall(delegate()
        {
          mclsTopBorder = new BoxView();
          // Taps go through the bar to the row beneath it.
          mclsTopBorder.InputTransparent = true;
          ChildAppend(
            mclsTopBorder);

          mclsBottomBorder = new BoxView();
          mclsBottomBorder.InputTransparent = true;
          ChildAppend(
            mclsBottomBorder);

          SColorSettings clsHighlightColors = CColorProvider.HighlightColorsGet();

          mclsTopBorder.BackgroundColor = Color.FromUint(
            clsHighlightColors.Border.Value);
          mclsBottomBorder.BackgroundColor = Color.FromUint(
            clsHighlightColors.Border.Value);

          mclsAnimation = new CAnimation();
          mclsAnimation.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
          mclsAnimation.OnAnimationProcess += new CAnimation.AnimationProcessDelegate(Animation_OnAnimationProcess);
          mclsAnimation.OnAnimationFinish += new CAnimation.AnimationFinishDelegate(mclsAnimation_OnAnimationFinish);
          
          mblnIsHighlighted = false;

          // Both bars start hidden until the first HighlightSet(true).
          mclsTopBorder.Opacity = 0.0;
          mclsBottomBorder.Opacity = 0.0;
        });
    }

    void mclsAnimation_OnAnimationFinish
        (CAnimation iSender,
        Xamarin.Forms.IAnimatable iOwner)
    {
      ExceptionIsolationCall(delegate ()
      {
        // Leaves both bars fully transparent, whatever progress value the last callback received.
        mclsTopBorder.Opacity = 0.0;
        mclsBottomBorder.Opacity = 0.0;
      });
    }

    public override double FixedHeightGet()
    {
      return 0.0;
    }

    void Animation_OnAnimationProcess(CAnimation iSender, Xamarin.Forms.IAnimatable iOwner, double iValue, TimeSpan iElapsedTime, bool iIsReverse, long iCurrentRepeatCount)
    {
      ExceptionIsolationCall(delegate ()
      {
        // HighlightSet starts the animation from 0.0 to 1.0, so opacity falls from 1 to 0; a
        // progress value of 0.25 gives opacity 0.75.
        mclsTopBorder.Opacity =
            1 - iValue;
        mclsBottomBorder.Opacity =
            1 - iValue;
      });
    }

    public override void HighlightSet(bool iIsSet,
      bool iWithAnimation)
    {
      ExceptionIsolationCall(delegate()
        {
          if (iIsSet)
          {
            // A running fade is stopped first so that its progress callback cannot lower the full
            // opacity set below.
            mclsAnimation.Stop();
            mclsTopBorder.Opacity = 1.0;
            mclsBottomBorder.Opacity = 1.0;
          }
          else
          {
            // A fade that is still running can only come from an earlier clear, so the flag below
            // is already false. The fade is cut short and no new one starts.
            if (mclsAnimation.IsStarted)
            {
              mclsAnimation.Stop();

              mclsTopBorder.Opacity = 0.0;
              mclsBottomBorder.Opacity = 0.0;
            }

            if (mblnIsHighlighted != iIsSet)
            {
              // On iOS, or when no animation is asked for, the bars are hidden at once.
              if (Device.RuntimePlatform
                    != Device.iOS
                  && iWithAnimation)
              {
                mclsAnimation.Start(
                  (IAnimatable)Control,
                  CConst.HIGHLIGHT_FADE_ANIMATION_DURATION,
                  0.0,
                  1.0,
                  false);
              }
              else
              {
                mclsTopBorder.Opacity = 0.0;
                mclsBottomBorder.Opacity = 0.0;
              }
            }
          }

          // Recorded after both branches so that the next call can compare against it.
          mblnIsHighlighted = iIsSet;
        });
    }

    public override double MinWidthGet()
    {
      return 0.0;
    }

    /// <summary>
    /// Places the highlight over the row, widened by the highlight margins so the borders lie on
    /// the row dividers, and puts one border at its top and one at its bottom.
    /// </summary>
    public override void Resize(double iLeft, double iTop, double iWidth, double iHeight,
      bool iFirstElement, bool iLastElement)
    {
      ExceptionIsolationCall(delegate()
        {
          SLessonListPageSkinSizes clsSizes = CSizeProvider.LessonListPageSkinSizes2Get();

          // Example: with iTop 100, iHeight 50, a top margin of 2 and a bottom margin of 3, the
          // top is 102 and the height is 50 - 2 + 3 = 51. The bottom bar then starts at 51 minus
          // the thickness.
          double dblTop = iTop + clsSizes.HighlightMargins.Top.GetValueOrDefault();
          double dblHeight = iHeight - clsSizes.HighlightMargins.Top.GetValueOrDefault()
            + clsSizes.HighlightMargins.Bottom.GetValueOrDefault();

          SizeAndPositionSet(iLeft, dblTop, iWidth, dblHeight);
          mclsTopBorder.SizeAndPositionSet(0.0, 0.0, iWidth, clsSizes.HighlightBorderThickness);
          mclsBottomBorder.SizeAndPositionSet(0.0, dblHeight - clsSizes.HighlightBorderThickness,
            iWidth, clsSizes.HighlightBorderThickness);
        });
    }

    /// <summary>
    /// Animation errors are passed to this skin's own error handling.
    /// </summary>
    void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
    {
      ExceptionIsolationCall(delegate()
        {
          CExceptionService.OnErrorOccurredNotIsolationHandle(
            this,
            iException);
        });
    }

    void IChildObjectsDisposeMethod.ChildObjectsDispose()
    {
      ExceptionIsolationCall(delegate()
        {
          // After this, the animation is null, so HighlightSet must not be called on this skin
          // again.
          CExceptionService.ObjectDispose(
            mclsAnimation);
          mclsAnimation = null;
        });
    }
  }
}
