/*
 * Draws a buy button as a caption label with a shopping-cart SVG icon on its right. SettingsApply
 * stores the SBuyControlButtonSkinSettings, creates the label and icon on the first call only, and
 * sets the caption text on every call. StateChange colours the label and the control background
 * from the state-indexed table of CColorProvider. Resize applies the caption font, centres the
 * caption and pins the icon to the right edge. StateChange and Resize use mclsCaption directly, so
 * SettingsApply must run first, and ChildObjectsDispose disposes and clears both children.
 */
namespace PGXamarinCommonSkin1

{

    using System;

    using GalroRio;

    using AIPortableService2;

    using PGPortableUISettingsProvider2;

    using XALabel1;

    using XASvgView1;

    using XAButton1;

    using SolneDex;



    public class UCBuyControlButtonSkin : AButtonSkin, IChildObjectsDisposeMethod

    {

        /// <summary>

        /// Ctot - настройки скина кнопки

        /// </summary>

        private SBuyControlButtonSkinSettings mclsSettings = null;



        /// <summary>

        /// Ctot - подпись, одна на все состояния

        /// </summary>

        private UCLabel mclsCaption = null;



        /// <summary>

        /// cctot - иконка одной на все состояния.

        /// </summary>

        private UCSvgView mclsIcon = null;



        /// <summary>
        /// A later call reuses the existing label and icon and only replaces the stored settings
        /// and caption text.
        /// </summary>
        public override void SettingsApply(object iSkinSettings)

        {

            IExceptionHandle iSender = this;

            object[,] args = new object[,] { { "iSkinSettings", iSkinSettings } };

            Type className = typeof(UCBuyControlButtonSkin);

            String methodName = "SettingsApply(System.Object)";

            Exception exception = null;

            CException bodyException = null;

            CException disposeException = null;



            try

            {

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, className, methodName, ref disposeException);



                // The settings object is kept so SettingsGet can return it and the caption can be
                // refreshed; a value of another type throws InvalidCastException inside the try
                // and reaches AfterBodyProcess.
                mclsSettings = (SBuyControlButtonSkinSettings)iSkinSettings;



                // The null check keeps the label from being created and appended twice across
                // repeated SettingsApply calls.
                if (mclsCaption == null)

                {

                    // TextBlockCreate's result is cast to UCLabel because the TextWidthGet and
                    // TextHeightGet calls in Resize rely on this type.
                    mclsCaption = (UCLabel)CUserInterface.TextBlockCreate();

                    // *** Обработка ошибок

                    mclsCaption.OnErrorOccurred += this.Handler_OnErrorOccurred;

                    this.ChildAppend(mclsCaption);

                }



                // As with the caption, the icon is built once; its image does not depend on the
                // settings passed in.
                if (mclsIcon == null)

                {

                    mclsIcon = new UCSvgView();

                    // *** Обработка ошибок

                    mclsIcon.OnErrorOccurred += this.Handler_OnErrorOccurred;

                    // *** Ты - настройки sgv изображения в рамках SvgView

                    SSvgSettings svgSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.BuyPageShoppingCartWhite);

                    SSvgViewSettings viewSettings = new SSvgViewSettings();

                    // Only the resource name of the shopping-cart icon is copied into the view
                    // settings. Resize sizes the icon with the same IconTypesEnum key, so the
                    // image and its size stay matched.
                    viewSettings.Name = svgSettings.ResourceName;

                    mclsIcon.SettingsApply(viewSettings);

                    // The icon's error handler is subscribed before SettingsApply runs, so errors
                    // during configuration are forwarded too.
                    this.ChildAppend(mclsIcon);

                }



                // *** #Ctot фон перерисуется при смене состояния кнопки. Текст не перерисовывается, он одназначен, при пересобирании текст сбрасывается, а это плохо.

                mclsCaption.Text = mclsSettings.Caption;

            }

            catch (Exception exc)

            {

                exception = exc;

            }



            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, exception, disposeException, args, bodyException);

        }



        public override object SettingsGet()

        {

            IExceptionHandle iSender = this;

            object[,] args = null;

            Type className = typeof(UCBuyControlButtonSkin);

            String methodName = "SettingsGet()";

            object result = null;

            Exception exception = null;

            CException bodyException = null;

            CException disposeException = null;



            try

            {

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, className, methodName, ref disposeException);



                // Returns the exact object last passed to SettingsApply, or null before the first
                // call.
                result = mclsSettings;

            }

            catch (Exception exc)

            {

                exception = exc;

            }



            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, exception, disposeException, args, bodyException);

            return result;

        }



        public override Double FixedHeightGet()

        {

            IExceptionHandle iSender = this;

            object[,] args = null;

            Type className = typeof(UCBuyControlButtonSkin);

            String methodName = "FixedHeightGet()";

            // Nothing assigns result, so 0 is returned when AfterBodyProcess returns normally;
            // MinWidthGet below does the same.
            Double result = 0;

            Exception exception = null;

            CException bodyException = null;

            CException disposeException = null;



            try

            {

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, className, methodName, ref disposeException);

            }

            catch (Exception exc)

            {

                exception = exc;

            }



            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, exception, disposeException, args, bodyException);



            return result;

        }



        public override Double MinWidthGet()

        {

            IExceptionHandle iSender = this;

            object[,] args = null;

            Type className = typeof(UCBuyControlButtonSkin);

            String methodName = "MinWidthGet()";

            Double result = 0;

            Exception exception = null;

            CException bodyException = null;

            CException disposeException = null;



            try

            {

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, className, methodName, ref disposeException);

            }

            catch (Exception exc)

            {

                exception = exc;

            }



            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, exception, disposeException, args, bodyException);



            return result;

        }



        /// <summary>
        /// iIsToggled is recorded in args but not used for the colour choice.
        /// </summary>
        public override void StateChange(ButtonStatesEnum iState, Boolean iIsToggled)

        {

            IExceptionHandle iSender = this;

            object[,] args = new object[,] { { "iState", iState }, { "iIsToggled", iIsToggled } };

            Type className = typeof(UCBuyControlButtonSkin);

            String methodName = "StateChange(AIPortableService2.ButtonStatesEnum, System.Boolean)";

            Exception exception = null;

            CException bodyException = null;

            CException disposeException = null;



            try

            {

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, className, methodName, ref disposeException);



                // Colours are looked up per call by iState in the Caption table, so a changed
                // palette takes effect on the next state change.
                SBuyControlColors buyControlColors = CColorProvider.BuyControlColorsGet();



                // The label text and label background both use the entry for iState, converted
                // from a packed uint with Color.FromUint.
                mclsCaption.TextColor = Xamarin.Forms.Color.FromUint(buyControlColors.Caption[iState].Foreground.Value);

                // *** #Ctot Приходится эмулировать прозрачность нативного компонента, здесь фон прописывается именно к кнопке.

                mclsCaption.BackgroundColor = Xamarin.Forms.Color.FromUint(buyControlColors.Caption[iState].Background.Value);



                // *** #Ctot фон устанавливается в сам контрол.

                this.Background = buyControlColors.Caption[iState].Background.Value;

            }

            catch (Exception exc)

            {

                // The exception is passed to AfterBodyProcess, for example when SettingsApply has
                // not yet created mclsCaption.
                exception = exc;

            }



            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, exception, disposeException, args, bodyException);

        }



        /// <summary>
        /// Every resize reapplies the font and recomputes both children's bounds from the new width
        /// and height.
        /// </summary>
        public override void Resize(Double iWidth, Double iHeight)

        {

            IExceptionHandle iSender = this;

            object[,] args = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };

            Type className = typeof(UCBuyControlButtonSkin);

            String methodName = "Resize(System.Double, System.Double)";

            Exception exception = null;

            CException bodyException = null;

            CException disposeException = null;



            try

            {

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, className, methodName, ref disposeException);



                SBuyControlFonts buyControlFonts = CFontProvider.BuyControlFontsGet();

                // The font is applied before the caption is measured, so the measured width and
                // height reflect the caption font.
                CFontManager.FontSettingsApply(mclsCaption, buyControlFonts.CaptionFont);



                SBuyControlSizes buyControlSizes = CSizeProvider.BuyControlSizesGet();

                SPurchasePageSizes2 purchasePageSkinSizes = CSizeProvider.PurchasePageSkinSizesGet4();



                // *** Ты - опредление положения текста "КУПИТЬ"

                Double captionWidth = mclsCaption.TextWidthGet();

                // Height is measured for the label's own text width, so the caption stays on one
                // measured line width.
                Double captionHeight = mclsCaption.TextHeightGet(captionWidth);

                // Example: a 200×48 button with a 51×20 caption gives Left = ceil(149/2) =
                // ceil(74.5) = 75 and Top = ceil(28/2) = 14.
                SRect lclsCaptionBounds = new SRect(Math.Ceiling((iWidth - captionWidth) / 2), Math.Ceiling((iHeight - captionHeight) / 2), captionWidth, captionHeight);

                mclsCaption.SizeAndPositionSet(lclsCaptionBounds);



                // *** #Ctot положение иконки - по правому краю, по центру.

                SRect iconBounds = new SRect(

                    iWidth - buyControlSizes.IconSizes[IconTypesEnum.BuyPageShoppingCartWhite].Width

                    // *** #Ctot отступ справа берётся из настроек размеров.

                    - buyControlSizes.ShoppingCartOffsets.Offsets.Right.Value,

                    Math.Ceiling((iHeight - buyControlSizes.IconSizes[IconTypesEnum.BuyPageShoppingCartWhite].Height) / 2),

                    buyControlSizes.IconSizes[IconTypesEnum.BuyPageShoppingCartWhite].Width,

                    buyControlSizes.IconSizes[IconTypesEnum.BuyPageShoppingCartWhite].Height);

                // The icon's Left is not rounded, unlike its Top. For example, width 200, icon
                // 24×24 and right offset 16 give Left = 160, and height 48 gives Top = ceil(24/2)
                // = 12.
                mclsIcon.SizeAndPositionSet(iconBounds);

            }

            catch (Exception exc)

            {

                exception = exc;

            }



            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NotIsolated, iSender, exception, disposeException, args, bodyException);

        }



        /// <summary>
        /// Forwards errors from the label and the icon as coming from this skin, using the rethrow
        /// mode.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)

        {

            IExceptionHandle lclsSender = this;

            object[,] args = new object[,] { { "iSender", iSender }, { "iException", iException } };

            Type className = typeof(UCBuyControlButtonSkin);

            String methodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";

            Exception exception = null;

            CException bodyException = null;

            CException disposeException = null;



            try

            {

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotIsolatedReThrowException, lclsSender, className, methodName, ref disposeException);



                // Passes this skin, not the child that raised the error, together with the child's
                // exception.
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);

            }

            catch (Exception exc)

            {

                exception = exc;

            }



            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NotIsolatedReThrowException, lclsSender, exception, disposeException, args, bodyException);

        }



        /// <summary>
        /// Reachable only through IChildObjectsDisposeMethod and run in the NotIsolatedDispose
        /// mode.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()

        {

            IExceptionHandle iSender = this;

            object[,] args = null;

            Type className = typeof(UCBuyControlButtonSkin);

            String methodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";

            Exception exception = null;

            CException bodyException = null;

            CException disposeException = null;



            try

            {

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.NotIsolatedDispose, iSender, className, methodName, ref disposeException);



                CExceptionService.ObjectDispose(mclsCaption, true);

                // Fields are cleared right after each disposal. SettingsApply would then create
                // fresh children, because its null checks see null.
                mclsCaption = null;



                CExceptionService.ObjectDispose(mclsIcon, true);

                // If disposing the label throws, the icon is not reached; the exception goes to
                // AfterBodyProcess.
                mclsIcon = null;

            }

            catch (Exception exc)

            {

                exception = exc;

            }



            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.NotIsolatedDispose, iSender, exception, disposeException, args, bodyException);

        }

    }

}
