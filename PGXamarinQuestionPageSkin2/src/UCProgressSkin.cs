/*
 * Draws a horizontal progress bar with a percentage label to its right. It is made of a track box,
 * an active box whose width follows the progress fraction, and a centred label showing the floored
 * percentage. ProgressValueSet stores the fraction and updates the label text, and Resize stores
 * the size; each calls Refresh only after the other has run, so layout needs both a value and a
 * size. Refresh applies the percent font again and derives every rectangle from the stored size
 * and the shared skin sizes, with the label in a fixed-width column at the right edge. Height is
 * fixed by the skin sizes, and width follows the container.
 */
using System;
using GalroRio;
using AIPortableService2;
using SolneDex;
using GarviViaCommonLogic1;
using PGPortableUISettingsProvider2;
using Xamarin.Forms;
using XALabel1;

namespace PGXamarinQuestionPageSkin2
{
    /// <summary>
    /// Colours are read once in the constructor; all geometry is recomputed in Refresh from the
    /// last stored size and value.
    /// </summary>
    public class UCProgressSkin:AProgressSkin, IChildObjectsDisposeMethod
    {
        /// <summary>
        /// Bar drawn from the left edge; its width is the track width times the progress fraction,
        /// floored.
        /// </summary>
        private BoxView mclsProgressActive;
        /// <summary>
        /// Full-length track as wide as the space left of the percent column.
        /// </summary>
        private BoxView mclsProgressInactive;
        /// <summary>
        /// Progress fraction, where 1 means 100%; it is null until the first ProgressValueSet, and
        /// Resize skips Refresh while it is null.
        /// </summary>
        private double? mdblProgressValue;
        /// <summary>
        /// Last size given to Resize; it is null until then, and ProgressValueSet skips Refresh
        /// while it is null because Refresh reads .Value.
        /// </summary>
        private Size? mclsSize;
        /// <summary>
        /// Percentage text, centred both ways in its column at the right edge.
        /// </summary>
        private UCLabel mclsPercent;

        public UCProgressSkin()
        {
            const string METHOD_NAME = "UCProgressSkin()";

            // Entry and exit are logged with arguments, and exceptions go to
            // OnErrorOccurredMethodInvoke, as in every method here.
            this.DebugBeforeMethodExecute(METHOD_NAME);

            // The panel uses Background, the track uses Foreground and the active bar uses
            // Selection, each converted with Color.FromUint; the label takes PercentColorSettings.
            SQuestionPageColors vclsColors = CColorProvider.QuestionPageColorsGet();
            this.Background = vclsColors.ProgressColorSettings.Background.Value;

            this.mclsProgressInactive = new BoxView();
            this.ChildAppend(this.mclsProgressInactive);
            this.mclsProgressInactive.BackgroundColor = Color.FromUint(vclsColors.ProgressColorSettings.Foreground.Value);
            this.mclsProgressActive = new BoxView();
            this.ChildAppend(this.mclsProgressActive);
            this.mclsProgressActive.BackgroundColor = Color.FromUint(vclsColors.ProgressColorSettings.Selection.Value);

            this.mclsPercent = (UCLabel)CUserInterface.TextBlockCreate();
            this.mclsPercent.OnErrorOccurred += this.Handler_OnErrorOccurred;
            this.ChildAppend(this.mclsPercent);
            CColorManager.ColorSettingsApply(this.mclsPercent, vclsColors.PercentColorSettings);
            this.mclsPercent.HorizontalTextAlignment = TextAlignment.Center;
            this.mclsPercent.VerticalTextAlignment = TextAlignment.Center;
        }

        /// <summary>
        /// Lays out all three children from mclsSize and mdblProgressValue; both callers check the
        /// other field first, so it runs only once both are set.
        /// </summary>
        private void Refresh()
        {
            const string METHOD_NAME = "Refresh()";

            this.DebugBeforeMethodExecute(METHOD_NAME);

            try
            {
                var vclsSizes = CSizeProvider.QuestionPageSkinSizesGet();
                var vclsFonts = CFontProvider.QuestionPageFontsGet();
                // The font is applied before the label is measured, since TextHeightGet depends on
                // it.
                CFontManager.FontSettingsApply(this.mclsPercent, vclsFonts.PercentFont);

                // The bar area is the width left of the percent column, floored: a width of 300
                // with a percent column of 50 leaves 250.
                double vdblProgressWidth = Math.Floor(this.mclsSize.Value.Width - vclsSizes.ProgressPercentWidth);
                // The active width is floored too: 250 with a value of 0.42 gives floor(105) =
                // 105, and a value of 0 gives 0.
                double vdblWidthActive = Math.Floor(vdblProgressWidth*this.mdblProgressValue.GetValueOrDefault(0));
                // The active bar is hidden only when the whole bar area is exactly 0 wide, not
                // when the progress value is 0.
                if (vdblProgressWidth == 0)
                {
                    this.mclsProgressActive.IsVisible = false;
                }
                else
                {
                    this.mclsProgressActive.IsVisible = true;
                }
                // Track and active bar share one vertical position, centred and floored: a height
                // of 40 with a bar height of 6 gives floor(17) = 17.
                var vclsInactiveBarRect = new SRect(0, Math.Floor((this.mclsSize.Value.Height - vclsSizes.ProgressBarHeight) / 2), vdblProgressWidth, vclsSizes.ProgressBarHeight);
                this.mclsProgressInactive.SizeAndPositionSet(vclsInactiveBarRect);
                var vclsActiveBarRect = new SRect(0, Math.Floor((this.mclsSize.Value.Height - vclsSizes.ProgressBarHeight) / 2), vdblWidthActive, vclsSizes.ProgressBarHeight);
                this.mclsProgressActive.SizeAndPositionSet(vclsActiveBarRect);
                // The label is measured at the percent column width and centred vertically,
                // rounded up; it starts at the right edge minus that width, 250 in the example
                // above.
                double vdblLabelHeight = this.mclsPercent.TextHeightGet(vclsSizes.ProgressPercentWidth);
                SRect vclsPercentLabel = new SRect(this.mclsSize.Value.Width - vclsSizes.ProgressPercentWidth, Math.Ceiling((this.mclsSize.Value.Height - vdblLabelHeight) / 2), vclsSizes.ProgressPercentWidth,
                    vdblLabelHeight);
                this.mclsPercent.SizeAndPositionSet(vclsPercentLabel);
            }
            catch (Exception vobjException)
            {
                this.OnErrorOccurredMethodInvoke(METHOD_NAME, vobjException);
            }
            finally
            {
                this.DebugAfterMethodExecute(METHOD_NAME);
            }
        }

        /// <summary>
        /// Stores the fraction, updates the label text and lays out only when a size is already
        /// known.
        /// </summary>
        public override void ProgressValueSet(double iProgressValue)
        {
            const string METHOD_NAME = "ProgressValueSet(System.Double)";

            this.DebugBeforeMethodExecute(METHOD_NAME, "iProgressValue=" + iProgressValue);

            try
            {
                this.mdblProgressValue = iProgressValue;
                // The fraction is scaled and floored to a whole percent: 0.999 gives 99%, and 1.0
                // gives 100%.
                string vstrProgress = ((int)Math.Floor(iProgressValue * 100)) + "%";
                if (vstrProgress != this.mclsPercent.Text)
                {
                    this.mclsPercent.Text = vstrProgress;
                }
                else
                {
                    // Assigning a different string first makes the next assignment a real change,
                    // so the label receives a change to the same text even when the percentage has
                    // not changed.
                    this.mclsPercent.Text = vstrProgress + vstrProgress;
                    this.mclsPercent.Text = vstrProgress;
                }
                this.mclsPercent.HorizontalTextAlignment = TextAlignment.Center;

                

                // Refresh reads mclsSize.Value, so it waits until Resize has stored a size; Resize
                // then lays out with this value.
                if (this.mclsSize != null)
                {
                    this.Refresh();
                }
            }
            catch (Exception vobjException)
            {
                this.OnErrorOccurredMethodInvoke(METHOD_NAME, vobjException);
            }
            finally
            {
                this.DebugAfterMethodExecute(METHOD_NAME);
            }
        }

        /// <summary>
        /// Stores the size and lays out only when a progress value is already known.
        /// </summary>
        public override void Resize(double iWidth, double iHeight)
        {
            const string METHOD_NAME = "Resize(System.Double, System.Double)";

            this.DebugBeforeMethodExecute(METHOD_NAME, "iWidth=" + iWidth, "iHeight=" + iHeight);
            try
            {
                // The size is kept, so later ProgressValueSet calls can lay out without a new
                // Resize.
                this.mclsSize=new Size(iWidth,iHeight);
                // Without a stored value, layout waits for the first ProgressValueSet, which calls
                // Refresh once a size exists.
                if (this.mdblProgressValue != null)
                {
                    this.Refresh();
                }
            }
            catch (Exception vobjException)
            {
                this.OnErrorOccurredMethodInvoke(METHOD_NAME, vobjException);
            }
            finally
            {
                this.DebugAfterMethodExecute(METHOD_NAME);
            }
        }

        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            const string METHOD_NAME = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";

            this.DebugBeforeMethodExecute(METHOD_NAME, "iSender=" + iSender, "iException=" + iException);

            try
            {
                // Forwards label errors to the exception service with this skin as the owner.
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception vobjException)
            {
                this.OnErrorOccurredMethodInvoke(METHOD_NAME, vobjException);
            }
            finally
            {
                this.DebugAfterMethodExecute(METHOD_NAME);
            }
        }

        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            const string METHOD_NAME = "IChildObjectsDisposeMethod.ChildObjectsDispose()";

            this.DebugBeforeMethodExecute(METHOD_NAME);

            try
            {
                // The percent label is disposed and cleared; a later ProgressValueSet would throw
                // on the null field and end in its catch block.
                CExceptionService.ObjectDispose(this.mclsPercent, true);
                this.mclsPercent = null;
            }
            catch (Exception vobjException)
            {
                this.OnErrorOccurredMethodInvoke(METHOD_NAME, vobjException);
            }
            finally
            {
                this.DebugAfterMethodExecute(METHOD_NAME);
            }
        }

        //
        // Сводка:
        //     Возвращает заданную высоту.
        //
        // Параметры:
        //   iWidth:
        //     Выделенная ширина.
        //
        // Возвращает:
        //     Заданнаяя высота.
        public override double FixedHeightGet(double iWidth)
        {
            const string METHOD_NAME = "FixedHeightGet(System.Double)";

            this.DebugBeforeMethodExecute(METHOD_NAME, "iWidth=" + iWidth);

            double vdblReturn = default(double);
            try
            {
                // Height comes from ProgressHeight in the skin sizes and does not depend on
                // iWidth.
                vdblReturn = CSizeProvider.QuestionPageSkinSizesGet().ProgressHeight;
            }
            catch (Exception vobjException)
            {
                this.OnErrorOccurredMethodInvoke(METHOD_NAME, out vdblReturn,vobjException);
            }
            finally
            {
                this.DebugAfterMethodExecute(METHOD_NAME, "vdblReturn=" + vdblReturn);
            }

            return vdblReturn;
        }

        //
        // Сводка:
        //     Возвращает заданную ширину.
        //
        // Возвращает:
        //     Заданнаяя ширина.
        public override double FixedWidthGet()
        {
            const string METHOD_NAME = "FixedWidthGet()";

            this.DebugBeforeMethodExecute(METHOD_NAME);

            double vdblReturn = default(double);
            // The try block assigns nothing, so the fixed width is the default 0.
            try
            {
            }
            catch (Exception vobjException)
            {
                this.OnErrorOccurredMethodInvoke(METHOD_NAME, out vdblReturn,vobjException);
            }
            finally
            {
                this.DebugAfterMethodExecute(METHOD_NAME, "vdblReturn=" + vdblReturn);
            }

            return vdblReturn;
        }

        //
        // Сводка:
        //     Возвращает флаг устанавливает, реализует ли элемент фиксированную высоту.
        //
        // Возвращает:
        //     Если значение true, реализует фиксированную высоту.
        public override bool IsFixedHeight()
        {
            const string METHOD_NAME = "IsFixedHeight()";

            this.DebugBeforeMethodExecute(METHOD_NAME);

            bool vblnReturn = default(bool);
            try
            {
                // Height is fixed, and FixedHeightGet reports it.
                vblnReturn = true;
            }
            catch (Exception vobjException)
            {
                this.OnErrorOccurredMethodInvoke(METHOD_NAME, out vblnReturn,vobjException);
            }
            finally
            {
                this.DebugAfterMethodExecute(METHOD_NAME, "vblnReturn=" + vblnReturn);
            }

            return vblnReturn;
        }

        //
        // Сводка:
        //     Возвращает флаг устанавливает, реализует ли элемент фиксированной ширины.
        //
        // Возвращает:
        //     Если значение true, реализует фиксированную ширину.
        public override bool IsFixedWidth()
        {
            const string METHOD_NAME = "IsFixedWidth()";

            this.DebugBeforeMethodExecute(METHOD_NAME);

            bool vblnReturn = default(bool);
            // Nothing is assigned, so the result is false and the width is not fixed.
            try
            {
            }
            catch (Exception vobjException)
            {
                this.OnErrorOccurredMethodInvoke(METHOD_NAME, out vblnReturn,vobjException);
            }
            finally
            {
                this.DebugAfterMethodExecute(METHOD_NAME, "vblnReturn=" + vblnReturn);
            }

            return vblnReturn;
        }

        //
        // Сводка:
        //     Возвращает минимальную высоту.
        //
        // Параметры:
        //   iWidth:
        //     Выделенная ширина.
        //
        // Возвращает:
        //     Минимальная высота или System.Double.NaN.
        //
        // Замечания:
        //     Высота используется как совет, элемент может быть задан меньше указанной высоты.
        public override double MinHeightGet(double iWidth)
        {
            const string METHOD_NAME = "MinHeightGet(System.Double)";

            this.DebugBeforeMethodExecute(METHOD_NAME, "iWidth=" + iWidth);

            double vdblReturn = default(double);
            // Minimum height stays at the default 0.
            try
            {
            }
            catch (Exception vobjException)
            {
                this.OnErrorOccurredMethodInvoke(METHOD_NAME, out vdblReturn,vobjException);
            }
            finally
            {
                this.DebugAfterMethodExecute(METHOD_NAME, "vdblReturn=" + vdblReturn);
            }

            return vdblReturn;
        }

        //
        // Сводка:
        //     Возвращает минимальную ширину.
        //
        // Возвращает:
        //     Минимальная ширина или System.Double.NaN.
        //
        // Замечания:
        //     Ширина используется как совет, элемент может быть задан меньше указанной ширины.
        public override double MinWidthGet()
        {
            const string METHOD_NAME = "MinWidthGet()";

            this.DebugBeforeMethodExecute(METHOD_NAME);

            double vdblReturn = default(double);
            try
            {
                // Minimum width is reported as 0.
                vdblReturn = 0;
            }
            catch (Exception vobjException)
            {
                this.OnErrorOccurredMethodInvoke(METHOD_NAME, out vdblReturn,vobjException);
            }
            finally
            {
                this.DebugAfterMethodExecute(METHOD_NAME, "vdblReturn=" + vdblReturn);
            }

            return vdblReturn;
        }
    }
}
