/*
 * Shows a page caption as one upper-cased, word-wrapping label that is centered in a strip of
 * fixed height. The constructor takes the strip's background and the label's colors from the same
 * caption color entry and appends the label. CaptionSet replaces the text, and Resize applies the
 * font, measures the text and centers it, so the caption should be set before Resize for the
 * measured size to match. The layout queries report a fixed height from the size provider, a
 * flexible width and zero minimums.
 */
namespace PGXamarinCommonSkin1
{
    using System;

    using GalroRio;
    using AIPortableService2;
    using SolneDex;
    using GarviViaCommonLogic1;
    using PGPortableUISettingsProvider2;
    using XALabel1;

    public class UCPageCaptionSkin2 :
        APageCaptionSkin,
        IChildObjectsDisposeMethod
    {
        /// <summary>
        /// The only child, and every text, font and layout call goes through it.
        /// </summary>
        private UCLabel mclsText;

        //---------------------------------------------------

        public UCPageCaptionSkin2()
        {
            try
            {
                // The strip background and the label colors both come from the same Caption color
                // entry.
                var lclsColors = CColorProvider.PageCaptionColors2Get();

                this.Background = lclsColors.Caption.Background;

                // Text.

                this.mclsText = (UCLabel)CUserInterface.TextBlockCreate();

                this.mclsText.OnErrorOccurred += this.Handler_OnErrorOccurred;

                this.mclsText.ColorSettingsApply(
                    lclsColors.Caption);

                // Word wrapping lets long captions take several lines, and Resize measures the
                // wrapped height at the full width.
                this.mclsText.LineBreakMode = Xamarin.Forms.LineBreakMode.WordWrap;

                this.ChildAppend(
                    this.mclsText);
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.ClassInstanceCreationHandle,
                    lclsException);
            }
        }

        public override void CaptionSet(string iCaption)
        {
            try
            {
                // Null, empty and whitespace-only captions all become empty text and never reach
                // ToUpper, which would throw on null.
                if (string.IsNullOrWhiteSpace(iCaption))
                {
                    this.mclsText.Text = string.Empty;
                }
                else
                {
                    // ToUpper uses the current culture's casing rules.
                    this.mclsText.Text = iCaption.ToUpper();
                }
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.NotUserInterfaceHandle,
                    lclsException);
            }
        }

        /// <summary>
        /// For example, with a width of 320, a height of 44 and text measuring 200 by 20, the text
        /// is placed at (60, 12), while text wider than 320 is clamped to 320 and starts at x = 0.
        /// </summary>
        public override void Resize(double iWidth, double iHeight)
        {
            try
            {
                var lclsFonts = CFontProvider.PageCaptionFonts2Get();

                // The font is applied before measuring because both measurements depend on it.
                this.mclsText.FontSettingsApply(lclsFonts.FormCaption);

                var lclsTextHeight = this.mclsText.TextHeightGet(iWidth);

                var lclsTextWidth = Math.Min(this.mclsText.TextWidthGet(), iWidth);

                // Ceiling rounds an odd leftover space up, so 121 spare pixels put the text at 61,
                // and text taller than the strip gets a negative top.
                var lclsTextRect = new SRect(
                    Math.Ceiling((iWidth - lclsTextWidth) / 2),
                    Math.Ceiling((iHeight - lclsTextHeight) / 2),
                    lclsTextWidth,
                    lclsTextHeight);

                this.mclsText.SizeAndPositionSet(lclsTextRect);
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.NotUserInterfaceHandle,
                    lclsException);
            }
        }

        /// <summary>
        /// Forwards a label error with this control as the reporter.
        /// </summary>
        private void Handler_OnErrorOccurred(
            IExceptionHandle iSender,
            CException iException)
        {
            try
            {
                CExceptionService.OnErrorOccurredNotIsolationHandle(
                    this,
                    iException);
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.Handler,
                    lclsException);
            }
        }

        /// <summary>
        /// Disposes the label and nulls the field, so later CaptionSet or Resize calls throw and
        /// end in their catch blocks.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            try
            {
                CExceptionService.ObjectDispose(
                    this.mclsText,
                    true);

                this.mclsText = null;
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.ChildObjectsDisposeHandle,
                    lclsException);
            }
        }

        /// <summary>
        /// Returns the provider height whatever width is passed in.
        /// </summary>
        public override double FixedHeightGet(
            double iWidth)
        {
            var rvalue = default (double);

            try
            {
                var lclsSize = CSizeProvider.PageCaptionSkinSizes2Get();

                rvalue = lclsSize.Height;
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.NotUserInterfaceHandle,
                    lclsException);
            }

            return rvalue;
        }

        /// <summary>
        /// The try block is empty, so this always returns zero, which pairs with IsFixedWidth
        /// returning false.
        /// </summary>
        public override double FixedWidthGet()
        {
            var rvalue = default (double);

            try
            {
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.NotUserInterfaceHandle,
                    lclsException);
            }

            return rvalue;
        }

        /// <summary>
        /// Always true, so the layout uses FixedHeightGet.
        /// </summary>
        public override bool IsFixedHeight()
        {
            var rvalue = default (bool);

            try
            {
                rvalue = true;
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.NotUserInterfaceHandle,
                    lclsException);
            }

            return rvalue;
        }

        public override bool IsFixedWidth()
        {
            var rvalue = default (bool);

            try
            {
                rvalue = false;
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.NotUserInterfaceHandle,
                    lclsException);
            }

            return rvalue;
        }

        /// <summary>
        /// The try block is empty, so the minimum height is zero for any width.
        /// </summary>
        public override double MinHeightGet(
            double iWidth)
        {
            var rvalue = default (double);

            try
            {
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.NotUserInterfaceHandle,
                    lclsException);
            }

            return rvalue;
        }

        public override double MinWidthGet()
        {
            var rvalue = default (double);

            try
            {
                rvalue = 0;
            }
            catch (Exception lclsException)
            {
                CExceptionService.ExceptionHandle(
                    this,
                    MethodErrorHandleTypesEnum.NotUserInterfaceHandle,
                    lclsException);
            }

            return rvalue;
        }
    }
}
