/*
 * Shows one word-wrapped answer text in a strip whose height comes from the shared skin sizes and
 * whose colours come from the shared question-page colour settings. The constructor builds the
 * label and a CAnimation once. AnswerTextSet only swaps the label text, while Resize applies the
 * font, measures the text at the available width and centres the label vertically, so text set
 * before the layout pass is what gets measured. AnimatedShow restarts the animation: its progress
 * handler writes each step into Opacity, and its finish handler raises the skin's own
 * show-finished notification. Errors from the label and the animation go through one handler into
 * the shared exception service.
 */
using System;
using GalroRio;
using AIPortableService2;
using SolneDex;
using GarviViaCommonLogic1;
using PGPortableUISettingsProvider2;
using PGQuestionPage1;
using Xamarin.Forms;
using XALabel1;

namespace PGXamarinQuestionPageSkin2
{
    /// <summary>
    /// Evvevo strip: one centred, word-wrapped label over a background taken from the
    /// shared question-page colour settings, faded in by an opacity animation.
    /// </summary>
    public class UCEvveVoSkin:AEvveVoSkin, IChildObjectsDisposeMethod
    {
        /// <summary>
        /// Answer label, created in the constructor, placed by Resize, then disposed and set to
        /// null by ChildObjectsDispose.
        /// </summary>
        private UCLabel mclsText;
        private bool mblnQuestionPage;
        private bool mblnIsLongText;
        /// <summary>
        /// Single fade animation reused by every AnimatedShow call; its process and finish events
        /// are wired once in the constructor.
        /// </summary>
        private CAnimation mclsShowAnimation;

        public UCEvveVoSkin(bool iQuestionPage)
        {
            const string METHOD_NAME = "UCEvveVoSkin(System.Boolean)";

            // Each method logs entry and exit with its arguments through DebugBeforeMethodExecute
            // and DebugAfterMethodExecute, and any exception in between goes to
            // OnErrorOccurredMethodInvoke.
            this.DebugBeforeMethodExecute(METHOD_NAME, "iQuestionPage=" + iQuestionPage);

            this.mblnQuestionPage = iQuestionPage;
            // Colours are read and applied only here, while the font is applied again on every
            // Resize.
            var vclsColors = CColorProvider.QuestionPageColorsGet();
            this.Background = vclsColors.EvveVoExamColorSettings.Background.Value;

            this.mclsText = (UCLabel) CUserInterface.TextBlockCreate();
            // Label errors go to the same handler as animation errors, which forwards them to the
            // exception service with this skin as the source.
            this.mclsText.OnErrorOccurred += this.Handler_OnErrorOccurred;
            // Word wrapping lets a long answer take several lines; Resize measures the wrapped
            // height at the label width.
            this.mclsText.LineBreakMode = LineBreakMode.WordWrap;
            CColorManager.ColorSettingsApply(this.mclsText, vclsColors.EvveVoExamColorSettings);
            this.mclsText.HorizontalTextAlignment = TextAlignment.Center;
            this.ChildAppend(this.mclsText);

            this.mclsShowAnimation=new CAnimation();
            this.mclsShowAnimation.OnErrorOccurred+=this.Handler_OnErrorOccurred;
            this.mclsShowAnimation.OnAnimationProcess+=this.MclsShowAnimation_OnAnimationProcess;
            this.mclsShowAnimation.OnAnimationFinish+=this.MclsShowAnimation_OnAnimationFinish;
        }

        /// <summary>
        /// Runs when the show animation completes and passes the event on through
        /// OnShowAnimationFinishInvoke, so listeners on the skin learn the fade is over without
        /// subscribing to the animation itself.
        /// </summary>
        private void MclsShowAnimation_OnAnimationFinish(CAnimation iSender, IAnimatable iOwner)
        {
            const string METHOD_NAME = "MclsShowAnimation_OnAnimationFinish(SolneDex.CAnimation, Xamarin.Forms.IAnimatable)";

            this.DebugBeforeMethodExecute(METHOD_NAME, "iSender=" + iSender, "iOwner=" + iOwner);

            try
            {
                this.OnShowAnimationFinishInvoke();
                
            }
            catch (Exception vobjException)
            {
                this.OnErrorOccurredMethodInvoke(METHOD_NAME, null,vobjException);
            }
            finally
            {
                this.DebugAfterMethodExecute(METHOD_NAME);
            }
        }

        /// <summary>
        /// Called for each animation step; the percent value goes straight into Opacity, so a step
        /// at 0.25 leaves the strip at a quarter opacity.
        /// </summary>
        private void MclsShowAnimation_OnAnimationProcess(CAnimation iSender, IAnimatable iOwner, double iPercentValue, TimeSpan iElapsedTime, bool iIsReverse,
            long iCurrentRepeatCount)
        {
            const string METHOD_NAME = "MclsShowAnimation_OnAnimationProcess(SolneDex.CAnimation, Xamarin.Forms.IAnimatable, System.Double, System.TimeSpan, System.Boolean, System.Int64)";

            this.DebugBeforeMethodExecute(METHOD_NAME, "iSender=" + iSender, "iOwner=" + iOwner, "iPercentValue=" + iPercentValue, "iElapsedTime=" + iElapsedTime.TotalSeconds, "iIsReverse=" + iIsReverse, "iCurrentRepeatCount=" + iCurrentRepeatCount);

            try
            {
                this.Opacity = iPercentValue;
            }
            catch (Exception vobjException)
            {
                this.OnErrorOccurredMethodInvoke(METHOD_NAME, null,vobjException);
            }
            finally
            {
                this.DebugAfterMethodExecute(METHOD_NAME);
            }
        }

        /// <summary>
        /// Возвращает заданную высоту.
        /// </summary>
        /// <param name="iWidth">Выделенная ширина.</param>
        /// <returns>Заданная высота.</returns>
        public override double FixedHeightGet(double iWidth)
        {
            const string METHOD_NAME = "FixedHeightGet(System.Double)";

            this.DebugBeforeMethodExecute(METHOD_NAME, "iWidth=" + iWidth);

            double vdblReturn = default(double);
            try
            {
                // The height comes only from the skin size settings and iWidth is ignored, so an
                // answer that wraps to more lines does not make the strip taller.
                vdblReturn = CSizeProvider.QuestionPageSkinSizesGet().EvveVoHeight;
            }
            catch (Exception vobjException)
            {
                // If reading the sizes throws, the error handler supplies the returned value
                // through its out argument, and the finally block logs whatever is returned.
                this.OnErrorOccurredMethodInvoke(METHOD_NAME, out vdblReturn,vobjException);
            }
            finally
            {
                this.DebugAfterMethodExecute(METHOD_NAME, "vdblReturn=" + vdblReturn);
            }

            return vdblReturn;
        }

        /// <summary>
        /// Возвращает минимальную ширину.
        /// </summary>
        /// <returns>Минимальная ширина или <see cref="F:System.Double.NaN" />.</returns>
        /// <remarks>Ширина используется как совет, элемент может быть задан меньше указанной ширины.</remarks>
        public override double MinWidthGet()
        {
            const string METHOD_NAME = "MinWidthGet()";

            this.DebugBeforeMethodExecute(METHOD_NAME);

            double vdblReturn = default(double);
            // The try block assigns nothing, so the method returns the default 0.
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

        /// <summary>
        /// Устанавливает текст правильного ответа.
        /// </summary>
        /// <param name="iEvveVoText">Текст правильного ответа</param>
        /// <param name="iIsLongText">Ответ слишком длинный</param>
        public override void AnswerTextSet(string iEvveVoText, bool iIsLongText)
        {
            const string METHOD_NAME = "AnswerTextSet(System.String, System.Boolean)";

            this.DebugBeforeMethodExecute(METHOD_NAME, "iEvveVoText" + iEvveVoText, "iIsLongText" + iIsLongText);

            try
            {
                this.mblnIsLongText = iIsLongText;
                // Only the text changes here; the label keeps its last size and position until
                // Resize measures the new text.
                this.mclsText.Text = iEvveVoText;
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

        public override void Resize(double iWidth, double iHeight)
        {
            const string METHOD_NAME = "Resize(System.Double, System.Double)";

            this.DebugBeforeMethodExecute(METHOD_NAME, "iWidth=" + iWidth, "iHeight=" + iHeight);
            try
            {
                var vclsSizes = CSizeProvider.QuestionPageSkinSizesGet();
                var vclsFonts = CFontProvider.QuestionPageFontsGet();

                // The font is applied before measuring because TextHeightGet depends on it.
                CFontManager.FontSettingsApply(this.mclsText, vclsFonts.EvveVoExamFont);

                // Label width is the strip width minus the left and right offsets, with a missing
                // offset counting as 0: a width of 320 with offsets of 16 and 16 gives 288.
                double vdblLabelWidth = iWidth - vclsSizes.EvveVoOffsets.Offsets.Left.GetValueOrDefault(0) - vclsSizes.EvveVoOffsets.Offsets.Right.GetValueOrDefault(0);
                double vdblLabelHeight = this.mclsText.TextHeightGet(vdblLabelWidth);
                // The label starts at the left offset and is centred vertically, rounded up: a
                // strip 60 high with a text height of 37 gives a top of ceil(11.5) = 12. Text
                // taller than the strip gives a negative top, for example (40 - 50) / 2 = -5.
                SRect vclsTextLabelRect = new SRect(vclsSizes.EvveVoOffsets.Offsets.Left.GetValueOrDefault(0), Math.Ceiling((iHeight - vdblLabelHeight) / 2), vdblLabelWidth, vdblLabelHeight);
                this.mclsText.SizeAndPositionSet(vclsTextLabelRect);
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
        /// Shared by the label and the animation; the exception is passed on to the exception
        /// service with this skin as the owner.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            const string METHOD_NAME = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";

            this.DebugBeforeMethodExecute(METHOD_NAME, "iSender=" + iSender, "iException=" + iException);

            try
            {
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
                // The animation is released before the label, and both fields are cleared; a later
                // Resize, AnswerTextSet or AnimatedShow would throw on the null field and end in
                // its catch block.
                CExceptionService.ObjectDispose(this.mclsShowAnimation, true);
                this.mclsShowAnimation = null;

                CExceptionService.ObjectDispose(this.mclsText, true);
                this.mclsText = null;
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

        public override void AnimatedShow()
        {
            const string METHOD_NAME = "AnimatedShow()";

            this.DebugBeforeMethodExecute(METHOD_NAME);

            try
            {
                // A running animation is stopped before Start, so a second call during a fade
                // starts it again on the same CAnimation instance.
                if (this.mclsShowAnimation.IsStarted)
                {
                    this.mclsShowAnimation.Stop();
                }
                // The animation targets the platform control cast to IAnimatable and uses the
                // shared answer-button change duration; its steps reach this skin through the
                // OnAnimationProcess handler.
                this.mclsShowAnimation.Start((IAnimatable)this.Control, CConst.ANSWER_BUTTONS_CHANGE_ANIMATION_DURATION,0,1,false);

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
        //     Возвращает флаг устанавливает, реализует ли элемент фиксированной ширины.
        //
        // Возвращает:
        //     Если значение true, реализует фиксированную ширину.
        public override bool IsFixedWidth()
        {
            const string METHOD_NAME = "IsFixedWidth()";

            this.DebugBeforeMethodExecute(METHOD_NAME);

            bool vblnReturn = default(bool);
            try
            {
                // Width is not fixed: the strip takes the width its container gives, and
                // FixedWidthGet returns 0.
                vblnReturn = false;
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
                // Height is fixed, and FixedHeightGet reports it from the skin sizes.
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
        //     Возвращает заданную ширину.
        //
        // Возвращает:
        //     Заданнаяя ширина.
        public override double FixedWidthGet()
        {
            const string METHOD_NAME = "FixedWidthGet()";

            this.DebugBeforeMethodExecute(METHOD_NAME);

            double vdblReturn = default(double);
            try
            {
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
            try
            {
                // Minimum height is 0; the real height comes from FixedHeightGet.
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
