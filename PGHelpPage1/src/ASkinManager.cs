/*
 * Abstract base for the skin managers a help page creates by assembly and class name: derived
 * classes apply their settings and hand out the page's offsets, skin controls and the synopsis
 * skin reference. Errors are raised through the OnErrorOccurred event, which the explicit
 * IExceptionHandle members read, raise and subscribe to. The constructor runs the
 * CExceptionService before and after steps. Dispose does its work only once IsInitialized is true,
 * while the finalizer always calls DestructorProcess.
 */
using System;
using GalroRio;
using AIPortableService2;
using GarviViaCommonLogic1;

namespace PGHelpPage1
{
    public abstract class ASkinManager : IExceptionHandle, IDisposable
    {
        // Поля

        bool mblnIsInitialized;

        #region IExceptionHandle members

        /// <summary>
        /// Raised through the explicit IExceptionHandle members below; UCHelpPage subscribes its
        /// own error handler here right after it creates the manager.
        /// </summary>
        public event OnErrorOccurredDelegate OnErrorOccurred;

        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            OnErrorOccurred(this, iException);
        }

        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
        {
            return OnErrorOccurred;
        }

        void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            OnErrorOccurred += iOnErrorOccurredHandler;
        }

        void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            OnErrorOccurred -= iOnErrorOccurredHandler;
        }

        #endregion

        #region IDisposable members

        public void Dispose()
        {
            // Disposal work runs only after IsInitialized has been set to true; nothing in this
            // class sets it, so a derived class or the caller has to.
            if (mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this, null);
            }
        }

        ~ASkinManager()
        {
            CExceptionService.DestructorProcess(this);
        }

        #endregion

        public ASkinManager()
        {
            object[,] parameters = null;
            Exception exception = null;
            CException callException = null;
            CException innerException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CONSTRUCTOR, this, typeof(ASkinManager), "ASkinManager()", ref callException);
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CONSTRUCTOR, this, exception, callException, parameters, innerException);
        }



        // Свойства

        public bool IsInitialized
        {
            get { return mblnIsInitialized; }
            set { mblnIsInitialized = value; }
        }



        // Методы

        public abstract void SettingsApply(object iSettings);

        public abstract SOffsets OffsetsGet();

        public abstract ABackgroundSkin BackgroundSkinGet();

        /// <summary>
        /// May return null; UCHelpPage checks for that and then builds and lays out the page
        /// without a caption.
        /// </summary>
        public abstract APageCaptionSkin PageCaptionSkinGet();

        public abstract AToolbarSkin ToolbarSkinGet();

        public abstract AContentSkin ContentSkinGet();

        public abstract SDynamicReference SynopsisPageSkinGet();
    }
}
