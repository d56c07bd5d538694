/*
 * Draws a button as a rounded-rectangle background with a centered text label, and recolors both
 * for the current button state. The constructor creates the two children. SettingsApply stores the
 * settings, Resize lays the children out, and StateChange reads the stored colors, so
 * SettingsApply must run before StateChange. Methods wrap their bodies between
 * CExceptionService.BeforeBodyProcess and AfterBodyProcess, catch any exception into
 * vBodySystemException and pass it on with the argument names and values in vMethodParams.
 * ChildObjectsDispose releases both children and clears their fields.
 */
using XARoundedRect1;
using XALabel1;
using SolneDex;
using PGPurchasePage1;
using PGPortableUISettingsProvider2;
using Xamarin.Forms;
using GalroRio;
using XAButton1;
using AIPortableService2;


namespace PGXamarinPurchasePageSkin4
{
    public class UCButtonSkin : AButtonSkin, IChildObjectsDisposeMethod
    {
        /// <summary>
        /// Text label from CUserInterface.TextBlockCreate, cast to UCLabel; its OnErrorOccurred is
        /// routed to Handler_OnErrorOccurred, and ChildObjectsDispose sets it to null.
        /// </summary>
        private UCLabel mclsCaption;
        /// <summary>
        /// Rounded rectangle behind the caption: Resize sets its border width and bounds, and
        /// StateChange sets its border and fill colors.
        /// </summary>
        private UCRoundedRect mclsBackground;
        /// <summary>
        /// Last settings passed to SettingsApply; null until then, and StateChange reads its
        /// Colors.
        /// </summary>
        private SButtonSkinSettings mclsSettings;
        /// <summary>
        /// The constructor runs under IsolationHandle, while the other methods here use
        /// FunctionNotIsolationHandle, BubbledHandle or ChildObjectsDisposeProcedure.
        /// </summary>
        public UCButtonSkin() : base()
        {
            IExceptionHandle vSender=this;
            object[,] vMethodParams=null;
            System.Type vObjectType=typeof(UCButtonSkin);
            string vObjectMethodName="UCButtonSkin()";
            System.Exception vBodySystemException=null;
            CException vMethodErrorHandleResult=null;
            CException vFinalizerErrorHandleResult=null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.IsolationHandle,vSender,vObjectType,vObjectMethodName,out vFinalizerErrorHandleResult);
                // The background starts from default SRoundedRectSettings; its colors and border
                // width come later from StateChange and Resize.
                mclsBackground=new UCRoundedRect();
                SRoundedRectSettings vBackgroundSettings=new SRoundedRectSettings();
                mclsBackground.SettingsApply(vBackgroundSettings);
                ChildAppend(mclsBackground);
                // The cast throws InvalidCastException if the factory returns another type; the
                // catch below records it and mclsCaption stays null.
                mclsCaption=(UCLabel) CUserInterface.TextBlockCreate();
                // Errors raised by the label are forwarded through Handler_OnErrorOccurred with
                // this skin as the sender.
                mclsCaption.OnErrorOccurred+=new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
                // Appended after the background, so the caption comes second among the children.
                ChildAppend(mclsCaption);
            }
            catch(System.Exception vException) 
            {
                vBodySystemException=vException;
            }
            // Constructor failures are handed to AfterBodyProcess here instead of leaving the
            // catch, so what the caller sees is decided there.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.IsolationHandle,vSender,vBodySystemException,vFinalizerErrorHandleResult,vMethodParams,vMethodErrorHandleResult);
        }
        /// <summary>
        /// Only the caption text is applied here; the colors wait in mclsSettings until StateChange
        /// reads them.
        /// </summary>
        public override void SettingsApply(object iSkinSettings)
        {
            IExceptionHandle vSender=this;
            // Argument names and values are packed as name/value rows for AfterBodyProcess.
            object[,] vMethodParams=new object[,]{{"iSkinSettings",iSkinSettings}};
            System.Type vObjectType=typeof(UCButtonSkin);
            string vObjectMethodName="SettingsApply(System.Object)";
            System.Exception vBodySystemException=null;
            CException vMethodErrorHandleResult=null;
            CException vFinalizerErrorHandleResult=null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vObjectType,vObjectMethodName,out vFinalizerErrorHandleResult);
                // An argument of another type throws InvalidCastException and leaves the old
                // settings in place. A null argument is stored and then fails on the next line, so
                // StateChange fails too until valid settings arrive.
                mclsSettings=(SButtonSkinSettings)iSkinSettings;
                mclsCaption.Text=mclsSettings.Caption;
            }
            catch(System.Exception vException) 
            {
                vBodySystemException=vException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vBodySystemException,vFinalizerErrorHandleResult,vMethodParams,vMethodErrorHandleResult);
        }
        public override object SettingsGet()
        {
            IExceptionHandle vSender=this;
            object[,] vMethodParams=null;
            System.Type vObjectType=typeof(UCButtonSkin);
            string vObjectMethodName="SettingsGet()";
            object vResult=null;
            System.Exception vBodySystemException=null;
            CException vMethodErrorHandleResult=null;
            CException vFinalizerErrorHandleResult=null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vObjectType,vObjectMethodName,out vFinalizerErrorHandleResult);
            }
            catch(System.Exception vException) 
            {
                vBodySystemException=vException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vBodySystemException,vFinalizerErrorHandleResult,vMethodParams,vMethodErrorHandleResult);
            return vResult;
        }
        public override double FixedHeightGet()
        {
            IExceptionHandle vSender=this;
            object[,] vMethodParams=null;
            System.Type vObjectType=typeof(UCButtonSkin);
            string vObjectMethodName="FixedHeightGet()";
            double vResult=0;
            System.Exception vBodySystemException=null;
            CException vMethodErrorHandleResult=null;
            CException vFinalizerErrorHandleResult=null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vObjectType,vObjectMethodName,out vFinalizerErrorHandleResult);
            }
            catch(System.Exception vException) 
            {
                vBodySystemException=vException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vBodySystemException,vFinalizerErrorHandleResult,vMethodParams,vMethodErrorHandleResult);
            return vResult;
        }
        /// <summary>
        /// The minimum width is the caption's text width in the default button font, with no
        /// padding added for the border.
        /// </summary>
        public override double MinWidthGet()
        {
            IExceptionHandle vSender=this;
            object[,] vMethodParams=null;
            System.Type vObjectType=typeof(UCButtonSkin);
            string vObjectMethodName="MinWidthGet()";
            double vResult=0;
            System.Exception vBodySystemException=null;
            CException vMethodErrorHandleResult=null;
            CException vFinalizerErrorHandleResult=null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vObjectType,vObjectMethodName,out vFinalizerErrorHandleResult);
                SPurchasePageFonts vFonts=CFontProvider.PurchasePageFontsGet4();
                // The font is applied before measuring, so the width matches the font Resize lays
                // out with. For example, text measuring 75 in that font returns 75.
                CFontManager.FontSettingsApply(mclsCaption,vFonts.ButtonFonts.Default);
                vResult=mclsCaption.TextWidthGet();
            }
            catch(System.Exception vException) 
            {
                vBodySystemException=vException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vBodySystemException,vFinalizerErrorHandleResult,vMethodParams,vMethodErrorHandleResult);
            return vResult;
        }
        /// <summary>
        /// Applies the button font, sets the background border to the size provider's BorderHeight,
        /// stretches the background over the whole area and centers the caption in it.
        /// </summary>
        public override void Resize(double iWidth, double iHeight)
        {
            IExceptionHandle vSender=this;
            object[,] vMethodParams=new object[,]{{"iWidth",iWidth},{"iHeight",iHeight}};
            System.Type vObjectType=typeof(UCButtonSkin);
            string vObjectMethodName="Resize(System.Double, System.Double)";
            System.Exception vBodySystemException=null;
            CException vMethodErrorHandleResult=null;
            CException vFinalizerErrorHandleResult=null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vObjectType,vObjectMethodName,out vFinalizerErrorHandleResult);
                SPurchasePageFonts vFonts=CFontProvider.PurchasePageFontsGet4();
                SPurchasePageSizes2 vSizes=CSizeProvider.PurchasePageSkinSizesGet4();
                // The font must be set before TextWidthGet and TextHeightGet below, or the caption
                // is measured in its previous font.
                CFontManager.FontSettingsApply(mclsCaption,vFonts.ButtonFonts.Default);
                // Read-modify-write changes only BorderWidth, so the colors set by StateChange are
                // kept.
                XARoundedRect1.SRoundedRectSettings vBackgroundSettings=mclsBackground.SettingsGet();
                vBackgroundSettings.BorderWidth=vSizes.BorderHeight;
                mclsBackground.SettingsApply(vBackgroundSettings);
                SRect vBackgroundRect=new SRect(0,0,iWidth,iHeight);
                mclsBackground.SizeAndPositionSet(vBackgroundRect);
                // The caption keeps its natural text size; it is positioned, not stretched.
                SSize vCaptionSize=new SSize(mclsCaption.TextWidthGet(),mclsCaption.TextHeightGet());
                // Floor keeps the offset whole. A 200 by 40 area with a 75 by 18 caption gives x =
                // floor(62.5) = 62 and y = floor(11) = 11. A caption wider than the area makes x
                // negative: a 50-wide area gives floor(-12.5) = -13.
                SPoint vCaptionPosition=new SPoint(System.Math.Floor((iWidth-vCaptionSize.Width)/2),System.Math.Floor((iHeight-vCaptionSize.Height)/2));
                SRect vCaptionRect=new SRect(vCaptionPosition,vCaptionSize);
                mclsCaption.SizeAndPositionSet(vCaptionRect);
            }
            catch(System.Exception vException) 
            {
                vBodySystemException=vException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vBodySystemException,vFinalizerErrorHandleResult,vMethodParams,vMethodErrorHandleResult);
        }
        /// <summary>
        /// Picks the border, text and fill colors for the given state from mclsSettings.Colors and
        /// applies them. If SettingsApply has not run, reading Colors throws and the catch records
        /// it.
        /// </summary>
        public override void StateChange(ButtonStatesEnum iState, bool iIsToggled)
        {
            IExceptionHandle vSender=this;
            object[,] vMethodParams=new object[,]{{"iState",iState},{"iIsToggled",iIsToggled}};
            System.Type vObjectType=typeof(UCButtonSkin);
            string vObjectMethodName="StateChange(AIPortableService2.ButtonStatesEnum, System.Boolean)";
            System.Exception vBodySystemException=null;
            CException vMethodErrorHandleResult=null;
            CException vFinalizerErrorHandleResult=null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vObjectType,vObjectMethodName,out vFinalizerErrorHandleResult);
                SStateColors vColors=mclsSettings.Colors;
                // Nullable locals stay null unless a case below assigns them; each recognized
                // state assigns all three.
                uint? vBorderColor=null;
                uint? vForegroundColor=null;
                uint? vBackgroundColor=null;
                switch(iState)
                {
                    case ButtonStatesEnum.wfbsDisabledState: 
                    vBorderColor=vColors.Disabled.Border;
                    vForegroundColor=vColors.Disabled.Foreground;
                    vBackgroundColor=vColors.Disabled.Background;
                    break;
                    case ButtonStatesEnum.wfbsHotState: 
                    vBorderColor=vColors.Hot.Border;
                    vForegroundColor=vColors.Hot.Foreground;
                    vBackgroundColor=vColors.Hot.Background;
                    break;
                    case ButtonStatesEnum.wfbsHotPressedState: 
                    vBorderColor=vColors.HotPressed.Border;
                    vForegroundColor=vColors.HotPressed.Foreground;
                    vBackgroundColor=vColors.HotPressed.Background;
                    break;
                    case ButtonStatesEnum.wfbsPressedState: 
                    vBorderColor=vColors.Pressed.Border;
                    vForegroundColor=vColors.Pressed.Foreground;
                    vBackgroundColor=vColors.Pressed.Background;
                    break;
                    case ButtonStatesEnum.wfbsNormalState: 
                    vBorderColor=vColors.Normal.Border;
                    vForegroundColor=vColors.Normal.Foreground;
                    vBackgroundColor=vColors.Normal.Background;
                    break;
                    // Any value outside the five listed states is reported through
                    // SystemExceptionThrow with the parameter name and value.
                    default: 
                    CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора ButtonStatesEnum.","iState",iState);
                    break;
                }
                // Border and fill go back together in one SettingsApply; reading the current
                // settings first keeps the border width set by Resize.
                SRoundedRectSettings vBackgroundSettings=mclsBackground.SettingsGet();
                vBackgroundSettings.BorderColor=Color.FromUint(vBorderColor.Value);
                vBackgroundSettings.FillColor=Color.FromUint(vBackgroundColor.Value);
                mclsBackground.SettingsApply(vBackgroundSettings);
                // The foreground color goes to the caption text, not to the rectangle.
                mclsCaption.TextColor=Color.FromUint(vForegroundColor.Value);
            }
            catch(System.Exception vException) 
            {
                vBodySystemException=vException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FunctionNotIsolationHandle,vSender,vBodySystemException,vFinalizerErrorHandleResult,vMethodParams,vMethodErrorHandleResult);
        }
        /// <summary>
        /// Receives errors from the caption label and passes them on as this skin's own error under
        /// the BubbledHandle mode.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            IExceptionHandle vSender=this;
            object[,] vMethodParams=new object[,]{{"iSender",iSender},{"iException",iException}};
            System.Type vObjectType=typeof(UCButtonSkin);
            string vObjectMethodName="Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
            System.Exception vBodySystemException=null;
            CException vMethodErrorHandleResult=null;
            CException vFinalizerErrorHandleResult=null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BubbledHandle,vSender,vObjectType,vObjectMethodName,out vFinalizerErrorHandleResult);
                CExceptionService.OnErrorOccurredNotIsolationHandle(this,iException);
            }
            catch(System.Exception vException) 
            {
                vBodySystemException=vException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BubbledHandle,vSender,vBodySystemException,vFinalizerErrorHandleResult,vMethodParams,vMethodErrorHandleResult);
        }
        /// <summary>
        /// Disposes the caption, then the background, and nulls both fields, so later calls that
        /// touch them fail inside their catch blocks.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            IExceptionHandle vSender=this;
            object[,] vMethodParams=null;
            System.Type vObjectType=typeof(UCButtonSkin);
            string vObjectMethodName="IChildObjectsDisposeMethod.ChildObjectsDispose()";
            System.Exception vBodySystemException=null;
            CException vMethodErrorHandleResult=null;
            CException vFinalizerErrorHandleResult=null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDisposeProcedure,vSender,vObjectType,vObjectMethodName,out vFinalizerErrorHandleResult);
                CExceptionService.ObjectDispose(mclsCaption,true);
                mclsCaption=null;
                CExceptionService.ObjectDispose(mclsBackground,true);
                mclsBackground=null;
            }
            catch(System.Exception vException) 
            {
                vBodySystemException=vException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDisposeProcedure,vSender,vBodySystemException,vFinalizerErrorHandleResult,vMethodParams,vMethodErrorHandleResult);
        }
    }
}
