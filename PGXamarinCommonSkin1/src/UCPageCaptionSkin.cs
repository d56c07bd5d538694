/*
 * Draws a page caption bar as one word-wrapping label centered on a colored background, with
 * colors, fonts and the bar height taken from shared provider classes. The constructor builds and
 * styles the label and appends it as the only child. CaptionSet changes the label's text, and
 * Resize applies the caption font, measures the text and centers it in the given box. The label is
 * shared by these methods until ChildObjectsDispose releases it and clears the field. Every method
 * runs its body between CExceptionService.BeforeBodyProcess and AfterBodyProcess, catching any
 * exception from the body and handing it to AfterBodyProcess with the method signature and input
 * values.
 */
using GalroRio;
using AIPortableService2;
using SolneDex;
using GarviViaCommonLogic1;
using PGPortableUISettingsProvider2;
using System;
using XALabel1;
using Xamarin.Forms;

namespace PGXamarinCommonSkin1
{
    public class UCPageCaptionSkin : APageCaptionSkin, IChildObjectsDisposeMethod
    {
        /// <summary>
        /// The caption label. It is set in the constructor, used by CaptionSet and Resize, and set
        /// to null by ChildObjectsDispose; after that, those methods fail inside their try blocks
        /// and the fault goes to AfterBodyProcess.
        /// </summary>
        private UCLabel mclsText;

        #region Constructors

        /// <summary>
        /// The background and the label both take their colors from one SPageCaptionColors read, so
        /// they match. If any step throws, the later steps are skipped and mclsText may stay null
        /// or unattached; the exception is kept and passed to AfterBodyProcess as a constructor
        /// fault.
        /// </summary>
        public UCPageCaptionSkin()
        {
            IExceptionHandle lclsFault = this;
            // Null because the constructor has no arguments to record with a fault.
            object[,] larrInputParameters = null;

            Type lclsThisType = typeof(UCPageCaptionSkin);
            string lstrMethodSignature = "UCPageCaptionSkin()";
            Exception lclsExceptionObject = null;
            CException lclsInternalFault = null;
            CException lclsOuterFault = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);

                SPageCaptionColors lclsSettings = CColorProvider.PageCaptionColorsGet();

                Background = lclsSettings.Caption.Background;

                // The cast needs TextBlockCreate to return a UCLabel; any other type raises
                // InvalidCastException, which the catch below captures.
                this.mclsText = (UCLabel)CUserInterface.TextBlockCreate();
                // Errors that the label reports are routed to Handler_OnErrorOccurred, which
                // forwards them as faults of this skin.
                this.mclsText.OnErrorOccurred += Handler_OnErrorOccurred;
                CColorManager.ColorSettingsApply(this.mclsText, lclsSettings.Caption);
                // Word wrap lets a long caption span several lines, so the height that Resize
                // measures with TextHeightGet(iWidth) grows with the text.
                this.mclsText.LineBreakMode = LineBreakMode.WordWrap;

                // The label is the bar's only child; the background set above shows around it.
                ChildAppend(this.mclsText);
            }
            catch (Exception lclsException)
            {
                lclsExceptionObject = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);
        }

        #endregion Constructors

        #region Methods

        #region IPageCaption

        /// <summary>
        /// Null, empty and whitespace-only captions, such as "   ", are stored as an empty string;
        /// any other text is stored unchanged, surrounding spaces included. This method does not
        /// call Resize, so the label keeps the size and position from the last Resize until the
        /// next one.
        /// </summary>
        public override void CaptionSet(String iCaption)
        {
            IExceptionHandle lclsFault = this;
            // The argument is recorded so that AfterBodyProcess can report it with any fault.
            object[,] larrInputParameters = new object[,] { { "iCaption", iCaption } };

            Type lclsThisType = typeof(UCPageCaptionSkin);
            string lstrMethodSignature = "CaptionSet(System.String)";
            Exception lclsExceptionObject = null;
            CException lclsInternalFault = null;
            CException lclsOuterFault = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);

                // Если текст пуст
                if (String.IsNullOrWhiteSpace(iCaption))
                {
                    this.mclsText.Text = String.Empty;
                }
                else
                {
                    this.mclsText.Text = iCaption;
                } // Если текст не пуст
            }
            catch (Exception lclsException)
            {
                lclsExceptionObject = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);
        }

        /// <summary>
        /// iWidth and iHeight give the space for the whole bar; the label gets only its measured
        /// text size and is then centered within that space.
        /// </summary>
        public override void Resize(double iWidth, double iHeight)
        {
            IExceptionHandle lclsFault = this;
            object[,] larrInputParameters = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };

            Type lclsThisType = typeof(UCPageCaptionSkin);
            string lstrMethodSignature = "Resize(System.Double, System.Double)";
            Exception lclsExceptionObject = null;
            CException lclsInternalFault = null;
            CException lclsOuterFault = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);

                CSizeProvider.PageCaptionSkinSizesGet();

                SPageCaptionFonts lclsFonts = CFontProvider.PageCaptionFontsGet();

                // The caption font is applied before measuring, so the heights and widths below
                // reflect that font and not the label's earlier one.
                CFontManager.FontSettingsApply(this.mclsText, lclsFonts.FormCaption);

                // The bar width is used as the wrap limit, so text that wraps gives a taller
                // height, possibly taller than iHeight.
                double ldblTextHeight = this.mclsText.TextHeightGet(iWidth);
                // The width is capped at the bar width. For example, text measuring 400 in a
                // 320-wide bar gets width 320 and a horizontal offset of 0, while its height comes
                // from the wrapped measure above.
                double ldblTextWidth = Math.Min(this.mclsText.TextWidthGet(), iWidth);

                // Example: a 320×48 bar with 100×20 text puts the text at (110, 14). Ceiling moves
                // odd halves to whole units: 321 wide with 100 text gives 110.5, which becomes
                // 111. If the text is taller than the bar, the vertical offset becomes negative.
                SRect lstrPosition = new SRect(Math.Ceiling((iWidth - ldblTextWidth) / 2), Math.Ceiling((iHeight - ldblTextHeight) / 2), ldblTextWidth, ldblTextHeight);

                this.mclsText.SizeAndPositionSet(lstrPosition);
            }
            catch (Exception lclsException)
            {
                lclsExceptionObject = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);
        }

        #endregion IPageCaption

        #region Event Handlers

        /// <summary>
        /// Receives faults raised by the caption label and passes them on through the shared
        /// exception service.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            IExceptionHandle lclsFault = this;
            object[,] larrInputParameters = new object[,] { { "iSender", iSender }, { "iException", iException } };

            Type lclsThisType = typeof(UCPageCaptionSkin);
            string lstrMethodSignature = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
            Exception lclsExceptionObject = null;
            CException lclsInternalFault = null;
            CException lclsOuterFault = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);

                // Reports the label's exception with this skin as the source, so whoever handles
                // this skin's errors sees it as the skin's own fault.
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception lclsException)
            {
                lclsExceptionObject = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);
        }

        #endregion Event Handlers

        #region IChildObjectsDisposeMethod Members

        /// <summary>
        /// Releases the caption label when the owner tears down child objects.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            IExceptionHandle lclsFault = this;
            object[,] larrInputParameters = null;

            Type lclsThisType = typeof(UCPageCaptionSkin);
            string lstrMethodSignature = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
            Exception lclsExceptionObject = null;
            CException lclsInternalFault = null;
            CException lclsOuterFault = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InterfaceMethod, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);

                // The second argument is passed as true.
                CExceptionService.ObjectDispose(this.mclsText, true);
                // Clearing the field means later calls cannot reach the disposed label; they fail
                // on null inside their try blocks instead.
                this.mclsText = null;
            }
            catch (Exception lclsException)
            {
                lclsExceptionObject = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InterfaceMethod, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);
        }

        #endregion IChildObjectsDisposeMethod Members

        /// <summary>
        /// Returns the caption height configured in the size provider, whatever iWidth is, which
        /// matches IsFixedHeight returning true. If the provider call throws, the default 0 is
        /// returned after AfterBodyProcess runs.
        /// </summary>
        public override double FixedHeightGet(double iWidth)
        {
            IExceptionHandle lclsFault = this;
            // iWidth does not affect the result; it is recorded only for fault reporting.
            object[,] larrInputParameters = new object[,] { { "iWidth", iWidth } };

            Type lclsThisType = typeof(UCPageCaptionSkin);
            string lstrMethodSignature = "FixedHeightGet(System.Double)";
            double ldblResult = default(double);
            Exception lclsExceptionObject = null;
            CException lclsInternalFault = null;
            CException lclsOuterFault = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);

                ldblResult = CSizeProvider.PageCaptionSkinSizesGet().Height;
            }
            catch (Exception lclsException)
            {
                lclsExceptionObject = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);

            return ldblResult;
        }

        /// <summary>
        /// Nothing assigns the result, so this returns 0, which fits IsFixedWidth reporting false.
        /// </summary>
        public override double FixedWidthGet()
        {
            IExceptionHandle lclsFault = this;
            object[,] larrInputParameters = null;

            Type lclsThisType = typeof(UCPageCaptionSkin);
            string lstrMethodSignature = "FixedWidthGet()";
            double ldblResult = default(double);
            Exception lclsExceptionObject = null;
            CException lclsInternalFault = null;
            CException lclsOuterFault = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);
            }
            catch (Exception lclsException)
            {
                lclsExceptionObject = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);

            return ldblResult;
        }

        /// <summary>
        /// Returns true: the bar's height comes from FixedHeightGet and not from the caption text.
        /// </summary>
        public override bool IsFixedHeight()
        {
            IExceptionHandle lclsFault = this;
            object[,] larrInputParameters = null;

            Type lclsThisType = typeof(UCPageCaptionSkin);
            string lstrMethodSignature = "IsFixedHeight()";
            bool lblnResult = default(bool);
            Exception lclsExceptionObject = null;
            CException lclsInternalFault = null;
            CException lclsOuterFault = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);

                lblnResult = true;
            }
            catch (Exception lclsException)
            {
                lclsExceptionObject = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);

            return lblnResult;
        }

        /// <summary>
        /// Returns false: the bar's width follows whatever width the container passes to Resize.
        /// </summary>
        public override bool IsFixedWidth()
        {
            IExceptionHandle lclsFault = this;
            object[,] larrInputParameters = null;

            Type lclsThisType = typeof(UCPageCaptionSkin);
            string lstrMethodSignature = "IsFixedWidth()";
            bool lblnResult = default(bool);
            Exception lclsExceptionObject = null;
            CException lclsInternalFault = null;
            CException lclsOuterFault = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);

                lblnResult = false;
            }
            catch (Exception lclsException)
            {
                lclsExceptionObject = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);

            return lblnResult;
        }

        /// <summary>
        /// Nothing assigns the result, so this returns 0 for every iWidth, giving no lower bound on
        /// height beyond the fixed height.
        /// </summary>
        public override double MinHeightGet(double iWidth)
        {
            IExceptionHandle lclsFault = this;
            object[,] larrInputParameters = new object[,] { { "iWidth", iWidth } };

            Type lclsThisType = typeof(UCPageCaptionSkin);
            string lstrMethodSignature = "MinHeightGet(System.Double)";
            double ldblResult = default(double);
            Exception lclsExceptionObject = null;
            CException lclsInternalFault = null;
            CException lclsOuterFault = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);
            }
            catch (Exception lclsException)
            {
                lclsExceptionObject = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);

            return ldblResult;
        }

        /// <summary>
        /// Like MinHeightGet, this sets no lower bound, so the container may give the caption any
        /// width.
        /// </summary>
        public override double MinWidthGet()
        {
            IExceptionHandle lclsFault = this;
            object[,] larrInputParameters = null;

            Type lclsThisType = typeof(UCPageCaptionSkin);
            string lstrMethodSignature = "MinWidthGet()";
            double ldblResult = default(double);
            Exception lclsExceptionObject = null;
            CException lclsInternalFault = null;
            CException lclsOuterFault = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsThisType, lstrMethodSignature, ref lclsOuterFault);

                // Возвращается по умолчанию - 0
            }
            catch (Exception lclsException)
            {
                lclsExceptionObject = lclsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsFault, lclsExceptionObject, lclsOuterFault, larrInputParameters, lclsInternalFault);

            return ldblResult;
        }

        #endregion Methods
    }
}
