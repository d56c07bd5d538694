/*
 * Abstract source of a graph skin that also raises errors to subscribers through the
 * IExceptionHandle interface. UCGraph creates a subclass by name, calls SettingsApply before
 * GraphSkinGet, and subscribes its own error handler. Dispose goes to the exception service only
 * after IsInitialized has been set, while the finalizer goes to it every time.
 */
using System;

using GalroRio;

namespace XAGraph2
{
    public abstract class AGraphSkinManager : IExceptionHandle, IDisposable
    {
        /// <summary>
        /// Nothing in this class sets the flag; it changes only through the IsInitialized property.
        /// </summary>
        private Boolean mblnIsInitialized;

        public abstract void SettingsApply(Object iSettings);
        public abstract AGraphSkin GraphSkinGet();

        public Boolean IsInitialized
        {
            get { return mblnIsInitialized; }
            set { mblnIsInitialized = value; }
        }

        public event OnErrorOccurredDelegate OnErrorOccurred;

        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            OnErrorOccurred(this, iException);
        }

        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
        {
            return this.OnErrorOccurred;
        }

        void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            OnErrorOccurred += iOnErrorOccurredHandler;
        }

        void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            OnErrorOccurred -= iOnErrorOccurredHandler;
        }

        public void Dispose()
        {
            // Without the flag set, Dispose does nothing.
            if (mblnIsInitialized)
            {
                //Сервисная обработка попыт повторного вызова Dispose.
                CExceptionService.DisposeProcess(this, null);
            }
        }

        ~AGraphSkinManager()
        {
            CExceptionService.DestructorProcess(this);
        }

        public AGraphSkinManager()
        {
        }
    }
}
