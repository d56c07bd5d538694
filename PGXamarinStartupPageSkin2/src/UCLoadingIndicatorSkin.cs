/*
 * Builds a startup-page loading view from a centered two-line caption label and an activity
 * indicator, and lays both out whenever the skin is resized. SettingsApply must run first: it
 * creates both children, adds them through ChildAppend and subscribes to their error events, and
 * the other methods then use those fields without null checks. Each method wraps its body in the
 * same sequence: BeforeBodyProcess, a catch that only stores the exception, then AfterBodyProcess
 * with the method's arguments. SettingsApply and the public overrides pass Isolated, while the two
 * internal size helpers pass NotIsolated. Minimum width is the wider of caption and indicator plus
 * the left and right border offsets, and minimum height is the taller of the two at a given width
 * plus the top and bottom offsets.
 */
using GalroRio;
using AIPortableService2;
using SolneDex;
using PGLocalizationConstManager1;
using GarviViaCommonLogic1;
using PGPortableUISettingsProvider2;
using XAActivityIndicator1;
using System;
using XALabel1;

namespace PGXamarinStartupPageSkin2
{
    public class UCLoadingIndicatorSkin : AActivityIndicatorSkin, IChildObjectsDisposeMethod
    {
        //****************************** Fields *****************************

        // Текст, который будет показыватсья рядом с активити индикатором.
        private UCLabel mclsText;
        //Индикатор загрузки.
        private UCActivityIndicator mclsActivityIndicator;

        //***************************** Methods *****************************

        public void SettingsApply(SDynamicReference iActivityIndicatorSkinManager)
        {
            // These name/value pairs reach AfterBodyProcess, so the error handling can see the
            // argument this call received.
            object[,] objErrorHandlerParams = { { "iActivityIndicatorSkinManager", iActivityIndicatorSkinManager } };
            Exception objException = null;
            CException objOldStackFrameException = null;
            CException objCurrentStackFrameException = null;

            // The same object is passed as the handler to both BeforeBodyProcess and
            // AfterBodyProcess; the cast expects the base type to provide IExceptionHandle.
            IExceptionHandle objExceptionHandleObject = (IExceptionHandle)this;

            try
            {
                // BeforeBodyProcess gets the method signature as text and fills
                // objOldStackFrameException by ref, and that value is handed back to
                // AfterBodyProcess to pair the two calls.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Isolated,
                                                    objExceptionHandleObject, typeof(UCLoadingIndicatorSkin),
                                                    "SettingsApply(AIPortableService2.SDynamicReference)",
                                                    ref objOldStackFrameException);

                // Colors are read only here, when the children are created, while fonts and sizes
                // are read again on every Resize.
                SStartupPageColors objColorSettings = CColorProvider.StartupPageColorsGet();

                // Надпись "Загрузка приложения".
                mclsText = (UCLabel)CUserInterface.TextBlockCreate();
                // Errors raised by the label are routed into Handler_OnErrorOccurred, which passes
                // them on with this skin as the object concerned.
                mclsText.OnErrorOccurred += Handler_OnErrorOccurred;

                // The text is centered inside the label because Resize sizes the label to the
                // measured text and then centers the label itself in the available area.
                mclsText.HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center;
                mclsText.VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center;
                CColorManager.ColorSettingsApply(mclsText, objColorSettings.Caption);

                ChildAppend(mclsText);

                // The two caption constants are joined by a line break, so the height measured in
                // Resize covers two lines of text.
                mclsText.Text = CConstManager.StartupPageSkin.CAPTION_LINE1 + Environment.NewLine +
                                CConstManager.StartupPageSkin.CAPTION_LINE2;

                // Активити индикатор- колечко или кручящиеся часики.
                SActivityIndicatorSettings objActSetts = new SActivityIndicatorSettings();
                // The skin manager from the caller is passed unchanged to the inner indicator
                // through its settings structure.
                objActSetts.SkinManager = iActivityIndicatorSkinManager;

                mclsActivityIndicator = new UCActivityIndicator();
                mclsActivityIndicator.OnErrorOccurred += Handler_OnErrorOccurred;
                // The indicator's settings are applied before it is appended, which is the reverse
                // of the label's order.
                mclsActivityIndicator.SettingsApply(objActSetts);

                // Both fields are set only once this point is reached; Resize, IsActiveSet and the
                // min-size methods dereference them directly, so they depend on SettingsApply
                // having run.
                ChildAppend(mclsActivityIndicator);
            }
            catch (Exception e)
            {
                // The exception is only stored here, and AfterBodyProcess decides what follows
                // from it.
                objException = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Isolated, objExceptionHandleObject, objException,
                                               objOldStackFrameException, objErrorHandlerParams,
                                               objCurrentStackFrameException);
        }

        public override void Resize(double iWidth, double iHeight)
        {
            object[,] objErrorHandlerParams = { { "iWidth", iWidth }, { "iHeight", iHeight } };
            Exception objException = null;
            CException objOldStackFrameException = null;
            CException objCurrentStackFrameException = null;

            IExceptionHandle objExceptionHandleObject = (IExceptionHandle)this;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Isolated,
                                                    objExceptionHandleObject, typeof(UCLoadingIndicatorSkin),
                                                    "Resize(System.Double, System.Double)",
                                                    ref objOldStackFrameException);

                // The caption font is applied before any measuring, so the text sizes taken below
                // reflect this font.
                SStartupPageFonts objFontSettings = CFontProvider.StartupPageFontsGet();
                CFontManager.FontSettingsApply(mclsText, objFontSettings.CaptionFont);

                SStartupPageSizes objSizeSetts = CSizeProvider.StartupPageSizesGet();

                // If the offered width is below the minimum, the layout uses the minimum instead:
                // with iWidth 200 and a minimum of 260, dblWidth becomes 260 and both children are
                // centered within 260.
                double dblMinWidth = InternalMinWidthGet();
                double dblMinHeight = InternalMinHeightGet(iWidth);
                double dblWidth = iWidth;
                if (dblWidth < dblMinWidth)
                {
                    dblWidth = dblMinWidth;
                }

                // The height is clamped the same way, using the minimum height measured for the
                // requested width.
                double dblHeight = iHeight;
                if (dblHeight < dblMinHeight)
                {
                    dblHeight = dblMinHeight;
                }

                // Высчитываем размер и положение текста.
                SRect SizeOfText = new SRect();
                // The label is sized to its measured text width, and its height is measured for
                // that same width.
                SizeOfText.Width = mclsText.TextWidthGet();
                SizeOfText.Height = mclsText.TextHeightGet(SizeOfText.Width);
                // For example, dblWidth 300 and text width 121 give Left = ceil(0.5 × 179) =
                // ceil(89.5) = 90. dblHeight 400 and text height 40 give Top = 180 +
                // TextToCenterOffset, which moves the caption off the exact center.
                SizeOfText.Left = Math.Ceiling(0.5 * (dblWidth - SizeOfText.Width));
                SizeOfText.Top = Math.Ceiling(0.5 * (dblHeight - SizeOfText.Height)) + objSizeSetts.TextToCenterOffset;

                mclsText.SizeAndPositionSet(SizeOfText);

                // Высчитываем размер и положение.
                SRect SizeOfIndicator = new SRect();
                // The ring's dimensions come from the size settings, not from the indicator's
                // FixedWidthGet and FixedHeightGet, which the min-size helpers use.
                SizeOfIndicator.Width = objSizeSetts.ProgressRingSize.Width;
                SizeOfIndicator.Height = objSizeSetts.ProgressRingSize.Height;
                // The ring is centered horizontally like the text and stacked above it. With text
                // Top 190, ring height 48 and ProgressRingToTextOffset 12, Top = 190 − 48 − 12 =
                // 130, so the ring's bottom edge sits 12 above the caption.
                SizeOfIndicator.Left = Math.Ceiling(0.5 * (dblWidth - SizeOfIndicator.Width));
                SizeOfIndicator.Top = SizeOfText.Top - SizeOfIndicator.Height - objSizeSetts.ProgressRingToTextOffset;
                
                // The indicator first gets the ring dimensions through its own Resize and is then
                // placed with the same rectangle.
                mclsActivityIndicator.Resize(SizeOfIndicator.Width, SizeOfIndicator.Height);
                mclsActivityIndicator.SizeAndPositionSet(SizeOfIndicator);
            }
            catch (Exception e)
            {
                objException = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Isolated, objExceptionHandleObject, objException,
                                               objOldStackFrameException, objErrorHandlerParams,
                                               objCurrentStackFrameException);
        }

        //*************
        // Обработчики событий ошибки объектов базового класса.
        //*************
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            object[,] objErrorHandlerParams = {{"iSender", iSender},
                                               {"iException", iException}};

            Exception objException = null;
            CException objOldStackFrameException = null;
            CException objCurrentStackFrameException = null;

            IExceptionHandle objExceptionHandleObject = (IExceptionHandle)this;
            try
            {
                // This handler passes MakingException rather than Isolated to the wrapper.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MakingException, objExceptionHandleObject, typeof(UCLoadingIndicatorSkin),
                                                    "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)", ref objOldStackFrameException);

                // The child's exception goes to OnErrorOccurredNotIsolationHandle with this skin
                // as the object concerned; iSender appears only in the recorded arguments.
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception e)
            {
                objException = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MakingException, objExceptionHandleObject, objException, objOldStackFrameException,
                                       objErrorHandlerParams, objCurrentStackFrameException);
        }

        public override void IsActiveSet(bool iNewState)
        {
            object[,] objErrorHandlerParams = {{"iNewState", iNewState}};
            Exception objException = null;
            CException objOldStackFrameException = null;
            CException objCurrentStackFrameException = null;

            IExceptionHandle objExceptionHandleObject = (IExceptionHandle)this;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Isolated, objExceptionHandleObject, typeof(UCLoadingIndicatorSkin),
                                                    "IsActiveSet(System.Boolean)", ref objOldStackFrameException);

                // Only the indicator receives the new state, and the caption label is not touched.
                mclsActivityIndicator.IsActiveSet(iNewState);
            }
            catch (Exception e)
            {
                objException = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Isolated, objExceptionHandleObject, objException, objOldStackFrameException,
                                       objErrorHandlerParams, objCurrentStackFrameException);
        }

        //*************
        // Работа с размерами.
        //*************
        /// <summary>
        /// Запрашивает минимальную высоту настраиваемого виджета.
        /// </summary>
        public override double MinHeightGet()
        {
            object[,] objErrorHandlerParams = null;

            Exception objException = null;
            CException objOldStackFrameException = null;
            CException objCurrentStackFrameException = null;

            // dblResult starts at zero, so zero is returned if the body throws and
            // AfterBodyProcess returns normally.
            double dblResult = 0d;

            IExceptionHandle objExceptionHandleObject = (IExceptionHandle)this;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Isolated, objExceptionHandleObject, typeof(UCLoadingIndicatorSkin),
                                                    "MinHeightGet()", ref objOldStackFrameException);

                // The height is measured at the minimum width, where the caption is narrowest.
                // With a minimum width of 260, the result is max(text height at 260, indicator
                // fixed height) plus the top and bottom offsets.
                double dblMinWidth = InternalMinWidthGet();
                dblResult = InternalMinHeightGet(dblMinWidth);
            }
            catch (Exception e)
            {
                objException = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Isolated, objExceptionHandleObject, objException, objOldStackFrameException,
                                       objErrorHandlerParams, objCurrentStackFrameException);

            return dblResult;
        }

        /// <summary>
        /// Запрашивает минимальную ширину настраиваемого виджета.
        /// </summary>
        public override double MinWidthGet()
        {
            object[,] objErrorHandlerParams = null;

            Exception objException = null;
            CException objOldStackFrameException = null;
            CException objCurrentStackFrameException = null;

            double dblResult = 0d;

            IExceptionHandle objExceptionHandleObject = (IExceptionHandle)this;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Isolated, objExceptionHandleObject, typeof(UCLoadingIndicatorSkin),
                                                    "MinWidthGet()", ref objOldStackFrameException);

                // The public method adds the Isolated wrapper around the shared helper, which
                // itself runs with NotIsolated.
                dblResult = InternalMinWidthGet();
            }
            catch (Exception e)
            {
                objException = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Isolated, objExceptionHandleObject, objException, objOldStackFrameException,
                                       objErrorHandlerParams, objCurrentStackFrameException);

            return dblResult;
        }

        private double InternalMinWidthGet()
        {
            object[,] objErrorHandlerParams = null;

            Exception objException = null;
            CException objOldStackFrameException = null;
            CException objCurrentStackFrameException = null;

            double dblResult = 0d;

            IExceptionHandle objExceptionHandleObject = (IExceptionHandle)this;

            try
            {
                // NotIsolated is passed here, and the helper's callers in this class, Resize,
                // MinHeightGet and MinWidthGet, each run inside their own Isolated wrapper.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, objExceptionHandleObject, typeof(UCLoadingIndicatorSkin),
                                                    "InternalMinWidthGet()", ref objOldStackFrameException);

                // Missing border offsets count as zero. For text width 180, indicator width 48,
                // left 16 and right null, the result is max(180, 48) + 16 + 0 = 196.
                SStartupPageSizes objSizeSetts = CSizeProvider.StartupPageSizesGet();

                // Считаем максимальную ширину текста с учетом отступов.
                dblResult = Math.Max(mclsText.TextWidthGet(), mclsActivityIndicator.FixedWidthGet()) +
                               (objSizeSetts.BorderOffset.Left ?? 0) + (objSizeSetts.BorderOffset.Right ?? 0);
            }
            catch (Exception e)
            {
                objException = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, objExceptionHandleObject, objException, objOldStackFrameException,
                                       objErrorHandlerParams, objCurrentStackFrameException);

            return dblResult;
        }

        /// <summary>
        /// The width passed in changes only the caption's measured height, since the indicator's
        /// height is fixed.
        /// </summary>
        private double InternalMinHeightGet(Double iWidth)
        {
            object[,] objErrorHandlerParams = {{ "iWidth", iWidth }};

            Exception objException = null;
            CException objOldStackFrameException = null;
            CException objCurrentStackFrameException = null;

            double dblResult = 0d;

            IExceptionHandle objExceptionHandleObject = (IExceptionHandle)this;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, objExceptionHandleObject, typeof(UCLoadingIndicatorSkin),
                                                    "InternalMinHeightGet(System.Double)", ref objOldStackFrameException);

                // For text height 40 at iWidth, indicator height 48, top 10 and bottom 10, the
                // result is max(40, 48) + 10 + 10 = 68; null offsets count as zero.
                SStartupPageSizes objSizeSetts = CSizeProvider.StartupPageSizesGet();
                // Считаем максимальную высоту текста с учетом отступов.
                dblResult = (Math.Max(mclsText.TextHeightGet(iWidth), mclsActivityIndicator.FixedHeightGet()) +
                               (objSizeSetts.BorderOffset.Top ?? 0) + (objSizeSetts.BorderOffset.Bottom ?? 0));
            }
            catch (Exception e)
            {
                objException = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, objExceptionHandleObject, objException, objOldStackFrameException,
                                       objErrorHandlerParams, objCurrentStackFrameException);

            return dblResult;
        }

        //*************
        // Прочие методы.
        //*************
        //*************
        // Метод для реализации интерфейса IChildObjectsDisposeMethod.
        //*************
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            object[,] objErrorHandlerParams = null;
            Exception objException = null;
            CException objOldStackFrameException = null;
            CException objCurrentStackFrameException = null;

            IExceptionHandle objExceptionHandleObject = (IExceptionHandle)this;
            try
            {
                // Disposing mode is passed so the wrapper treats this body as teardown.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Disposing, objExceptionHandleObject, typeof(UCLoadingIndicatorSkin),
                                                    "IChildObjectsDisposeMethod.ChildObjectsDispose()",
                                                    ref objOldStackFrameException);

                // The indicator is released before the label, the reverse of creation. Each field
                // is cleared right after its object goes to ObjectDispose, so the skin keeps no
                // reference to a released child.
                CExceptionService.ObjectDispose(mclsActivityIndicator, true);
                mclsActivityIndicator = null;

                CExceptionService.ObjectDispose(mclsText, true);
                mclsText = null;
            }
            catch (Exception e)
            {
                objException = e;
            }

            // AfterBodyProcess runs even if a dispose call throws; in that case the later field
            // may still hold its object.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Disposing, objExceptionHandleObject, objException,
                                               objOldStackFrameException, objErrorHandlerParams,
                                               objCurrentStackFrameException);
        }
    }
}
