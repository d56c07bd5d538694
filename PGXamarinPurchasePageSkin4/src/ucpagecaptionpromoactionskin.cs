/*
 * Shows a page caption as one word-wrapping label, coloured from the promo-action caption palette
 * and centred in the bar. The constructor builds and colours the label. CaptionSet fills it with
 * the caption in upper case. Resize applies the caption font, measures the text and places it. The
 * layout queries report a fixed height taken from the caption size provider and a width that is
 * not fixed, with zero returned for the fixed width and both minimums.
 */
#region Using Directives

using GalroRio;
using AIPortableService2;
using SolneDex;
using GarviViaCommonLogic1;
using PGPortableUISettingsProvider2;
using System;
using System.Reflection;
using XALabel1;
using Xamarin.Forms;

#endregion

namespace PGXamarinPurchasePageSkin4
    {
    public class UCPageCaptionPromoActionSkin : APageCaptionSkin, IChildObjectsDisposeMethod
        {
        #region Fields

        /// <summary>
        /// The only child; created in the constructor, placed in Resize and null after disposal.
        /// </summary>
        UCLabel mclsText;

        #endregion

        #region Methods

        /// <summary>
        /// Null, empty and whitespace-only captions all clear the label. Any other caption is
        /// upper-cased with ToUpper, which follows the current culture, e.g. "Summer sale" becomes
        /// "SUMMER SALE".
        /// </summary>
        public override void CaptionSet(String iCaption)
            {
            try
                {
                if (String.IsNullOrWhiteSpace(iCaption))
                    mclsText.Text = String.Empty;
                else
                    mclsText.Text = iCaption.ToUpper();
                }
            catch (Exception ex)
                {
                CExceptionService.CheckErrorHandleAndThrow(MethodErrorHandleTypesEnum.PUBLIC_METHOD_BODY, this,
                    new object[,] { { "iCaption", iCaption } }, MethodBase.GetCurrentMethod(), ex);
                }
            }

        public override void Resize(Double iWidth, Double iHeight)
            {
            try
                {
                // The font is applied on every resize before measuring, so both measurements
                // reflect the caption font.
                SPageCaptionFonts lclsFonts = CFontProvider.PageCaptionPromoActionFontsGet();
                CFontManager.FontSettingsApply(mclsText, lclsFonts.FormCaption);

                // Measured at the bar width, so with word wrap a long caption reports the height
                // of all its lines.
                Double ldblTextHeight = mclsText.TextHeightGet(iWidth);
                // Clamped to the bar: a text 500 wide in a 300-wide bar is given 300. For a 300x50
                // bar and a 120x21 text, the label lands at left ceil(90) = 90 and top ceil(14.5)
                // = 15.
                Double ldblTextWidth = Math.Min(mclsText.TextWidthGet(), iWidth);

                // Ceiling of the spare space halves centres the label; if the text is taller than
                // the bar, the top offset turns negative.
                SRect lclsLabelRect = new SRect(Math.Ceiling((iWidth - ldblTextWidth) / 2), Math.Ceiling((iHeight - ldblTextHeight) / 2), ldblTextWidth, ldblTextHeight);
                mclsText.SizeAndPositionSet(lclsLabelRect);
                }
            catch (Exception ex)
                {
                CExceptionService.CheckErrorHandleAndThrow(MethodErrorHandleTypesEnum.PUBLIC_METHOD_BODY, this,
                    new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } }, MethodBase.GetCurrentMethod(), ex);
                }
            }

        /// <summary>
        /// The height comes from the size provider alone; iWidth does not affect it.
        /// </summary>
        public override Double FixedHeightGet(Double iWidth)
            {
            Double ldblReturn = 0;

            try
                {
                ldblReturn = CSizeProvider.PageCaptionSkinSizes2Get().Height;
                }
            catch (Exception ex)
                {
                CExceptionService.CheckErrorHandleAndThrow(MethodErrorHandleTypesEnum.PUBLIC_METHOD_BODY, this,
                    new object[,] { { "iWidth", iWidth } }, MethodBase.GetCurrentMethod(), ex);
                }

            return ldblReturn;
            }

        /// <summary>
        /// Returns 0; IsFixedWidth reports that the width is not fixed.
        /// </summary>
        public override Double FixedWidthGet()
            {
            Double ldblReturn = 0;

            try
                {

                }
            catch (Exception ex)
                {
                CExceptionService.CheckErrorHandleAndThrow(MethodErrorHandleTypesEnum.PUBLIC_METHOD_BODY, this,
                    null, MethodBase.GetCurrentMethod(), ex);
                }

            return ldblReturn;
            }

        /// <summary>
        /// Always true, paired with the provider height from FixedHeightGet.
        /// </summary>
        public override Boolean IsFixedHeight()
            {
            Boolean lblnReturn = false;

            try
                {
                lblnReturn = true;
                }
            catch (Exception ex)
                {
                CExceptionService.CheckErrorHandleAndThrow(MethodErrorHandleTypesEnum.PUBLIC_METHOD_BODY, this,
                    null, MethodBase.GetCurrentMethod(), ex);
                }

            return lblnReturn;
            }

        public override Boolean IsFixedWidth()
            {
            Boolean lblnReturn = false;

            try
                {
                lblnReturn = false;
                }
            catch (Exception ex)
                {
                CExceptionService.CheckErrorHandleAndThrow(MethodErrorHandleTypesEnum.PUBLIC_METHOD_BODY, this,
                    null, MethodBase.GetCurrentMethod(), ex);
                }

            return lblnReturn;
            }

        /// <summary>
        /// Returns 0 for any width.
        /// </summary>
        public override Double MinHeightGet(Double iWidth)
            {
            Double ldblReturn = 0;

            try
                {

                }
            catch (Exception ex)
                {
                CExceptionService.CheckErrorHandleAndThrow(MethodErrorHandleTypesEnum.PUBLIC_METHOD_BODY, this,
                    new object[,] { { "iWidth", iWidth } }, MethodBase.GetCurrentMethod(), ex);
                }

            return ldblReturn;
            }

        public override Double MinWidthGet()
            {
            Double ldblReturn = 0;

            try
                {
                ldblReturn = 0;
                }
            catch (Exception ex)
                {
                CExceptionService.CheckErrorHandleAndThrow(MethodErrorHandleTypesEnum.PUBLIC_METHOD_BODY, this,
                    null, MethodBase.GetCurrentMethod(), ex);
                }

            return ldblReturn;
            }



        /// <summary>
        /// Routes errors raised by the label into this skin's own error handling.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
            {
            try
                {
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
                }
            catch (Exception ex)
                {
                CExceptionService.CheckErrorHandleAndThrow(MethodErrorHandleTypesEnum.COMMON_EVENT_HANDLER_BODY, this,
                    new object[,] { { "iSender", iSender }, { "iException", iException } }, MethodBase.GetCurrentMethod(), ex);
                }
            }

        /// <summary>
        /// Disposes the label and clears the field.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
            {
            try
                {
                CExceptionService.ObjectDispose(mclsText);
                mclsText = null;
                }
            catch (Exception ex)
                {
                CExceptionService.CheckErrorHandleAndThrow(MethodErrorHandleTypesEnum.DISPOSE_CHILD_OBJECTS_METHOD_BODY, this,
                    null, MethodBase.GetCurrentMethod(), ex);
                }
            }

        #endregion

        #region Constructors

        /// <summary>
        /// Must complete before CaptionSet or Resize, since both use the label created here.
        /// </summary>
        public UCPageCaptionPromoActionSkin()
            {
            try
                {
                // The same palette entry sets both the bar background and the label colours.
                SPageCaptionColors lclsColors = CColorProvider.PageCaptionPromoActionColorsGet();

                Background = lclsColors.Caption.Background;

                // The created text block is cast to UCLabel; any failure is caught and handled
                // below.
                mclsText = (UCLabel)CUserInterface.TextBlockCreate();
                mclsText.OnErrorOccurred += Handler_OnErrorOccurred;
                CColorManager.ColorSettingsApply(mclsText, lclsColors.Caption);
                // Word wrap lets the label take more than one line at the width given in Resize.
                mclsText.LineBreakMode = LineBreakMode.WordWrap;

                ChildAppend(mclsText);
                }
            catch (Exception ex)
                {
                CExceptionService.CheckErrorHandleAndThrow(MethodErrorHandleTypesEnum.CONSTRUCTOR_BODY, this,
                    null, MethodBase.GetCurrentMethod(), ex);
                }
            }

        #endregion
        }
    }
