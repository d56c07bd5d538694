/*
 * Abstract factory for the skins a purchase page is assembled from. Subclasses take their
 * configuration in SettingsApply and return the background, caption, toolbar, content and message
 * box skins, plus the layout offsets. Errors are reported through the OnErrorOccurred event, which
 * is exposed via IExceptionHandle, and the method bodies shown are bracketed by CExceptionService
 * calls. Dispose only does work after IsInitialized has been set to true, and nothing in this
 * class sets it.
 */
using System;
using GarviViaCommonLogic1;
using GalroRio;
using AIPortableService2;

namespace PGPurchasePage1
{
    public abstract class ASkinManager : IExceptionHandle, IDisposable
    {
        #region Events
        
        public event OnErrorOccurredDelegate OnErrorOccurred;

        #endregion

        #region IExceptionHandle members

        /// <summary>
        /// Raises OnErrorOccurred directly, passing this manager as the sender.
        /// </summary>
        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            this.OnErrorOccurred(this, iException);
        }

        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
        {
            return this.OnErrorOccurred;
        }

        void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            this.OnErrorOccurred += iOnErrorOccurredHandler;
        }

        void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            this.OnErrorOccurred -= iOnErrorOccurredHandler;
        }

        #endregion

        #region IDisposable interface

        /// <summary>
        /// Skipped when IsInitialized is false, so a manager that was never marked initialized does
        /// nothing on Dispose. No base dispose delegate is supplied.
        /// </summary>
        public void Dispose()
        {
            if (this.mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this, (BaseDisposeDelegate)null);
            }
        }

        /// <summary>
        /// Runs on finalization whether or not the manager was initialized or already disposed.
        /// </summary>
        ~ASkinManager()
        {
            CExceptionService.DestructorProcess(this);
        }
        
        #endregion

        #region Abstract methods

        public abstract void SettingsApply(Object iSettings);
        public abstract ABackgroundSkin BackgroundSkinGet();
        public abstract APageCaptionSkin PageCaptionSkinGet();
        /// <summary>
        /// A separate caption skin for while a promotion is running, paired with
        /// PromoActionCaptionGet.
        /// </summary>
        public abstract APageCaptionSkin PageCaptionPromoActionSkinGet();
        public abstract AToolbarSkin ToolbarSkinGet();
        public abstract AContentSkin ContentSkinGet();
        public abstract SDynamicReference MessageBoxSkinGet();
        public abstract SOffsets OffsetsGet();

        #endregion

        #region Virtual methods

        /// <summary>
        /// Returns the localized page caption in upper case; ToUpper is culture-sensitive. The
        /// result stays null if reading the constant throws and AfterBodyProcess does not rethrow.
        /// Subclasses may override this to supply other text.
        /// </summary>
        public virtual String CaptionGet()
        {
            String strResult = null;
            Exception excCaught = null;
            CException excBefore = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Getter, this, typeof(ASkinManager), "CaptionGet()", ref excBefore);

                strResult = PGLocalizationConstManager1.CConstManager.PurchasePageConst.CAPTION.ToUpper();
            }
            catch (Exception exc)
            {
                excCaught = exc;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Getter, this, excCaught, excBefore, null, null);

            return strResult;
        }

        /// <summary>
        /// Same pattern as CaptionGet, but reads the promotion caption constant.
        /// </summary>
        public virtual String PromoActionCaptionGet()
        {
            String strResult = null;
            Exception excCaught = null;
            CException excBefore = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Getter, this,
                    typeof(ASkinManager), "PromoActionCaptionGet()", ref excBefore);

                strResult = PGLocalizationConstManager1.CConstManager.PurchasePageConst.CAPTION_PROMO_ACTION.ToUpper();
            }
            catch (Exception exc)
            {
                excCaught = exc;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Getter, this, excCaught, excBefore, null, null);

            return strResult;
        }

        #endregion

        #region Constructors

        public ASkinManager()
        {
            Exception excCaught = null;
            CException excBefore = null;

            try
            {
                // Apart from this processing, reported as a base constructor, the constructor body
                // is empty.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.BaseConstructor, this, typeof(ASkinManager), "ASkinManager()", ref excBefore);
            }
            catch (Exception exc)
            {
                excCaught = exc;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.BaseConstructor, this, excCaught, excBefore, null, null);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set by callers or subclasses once setup is done. Dispose depends on it.
        /// </summary>
        public bool IsInitialized
        {
            get { return this.mblnIsInitialized; }
            set { this.mblnIsInitialized = value; }
        }

        #endregion

        #region Variables Declaration

        private bool mblnIsInitialized;

        #endregion
    }
}
