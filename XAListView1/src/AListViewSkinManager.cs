/*
 * Abstract factory that supplies the scroll viewer skin reference, the row skin and the highlight
 * skin for a list view. It takes part in the exception service as an IExceptionHandle, exposing
 * OnErrorOccurred to subscribers. Disposal runs the service's dispose processing only when
 * IsInitialized is true, and the finalizer hands the object to the service's destructor
 * processing.
 */
using AIPortableService2;
using System;
using System.Diagnostics;
using GalroRio;

namespace XAListView1
{
    public abstract class AListViewSkinManager : IExceptionHandle, IDisposable
    {
        private Boolean mblnIsInitialized=false;
        /// <summary>
        /// Never set to true in this class, so Dispose does nothing until a subclass or caller sets
        /// this flag.
        /// </summary>
        public Boolean IsInitialized { get { return mblnIsInitialized; } set { mblnIsInitialized = value; } }

        public AListViewSkinManager()
        {
            new CExceptionService().MethodImplementation(MethodErrorHandleTypesEnum.ConstructorMethod, this, new StackTrace(new StackFrame()));
        }

        #region IException implementation
        public event OnErrorOccurredDelegate OnErrorOccurred;
        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            this.OnErrorOccurred.Invoke(this, iException);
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
        #endregion IException implementation

        #region IDisposable implementation
        public void Dispose()
        {
            // When the flag is false, Dispose returns without any work and the finalizer still
            // runs later.
            if (mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this, null);
            }
        } /* Dispose() */
        ~AListViewSkinManager()
        {
            CExceptionService.DestructorProcess(this);
        }
        #endregion IDisposable implementation

        public abstract void SettingsApply(Object iSettings);

        public abstract SDynamicReference ScrollViewerSkinManagerGet();
        /// <summary>
        /// UCListItem calls this once in its constructor and makes the returned skin its Content,
        /// so each row hosts whatever instance this returns.
        /// </summary>
        public abstract AListItemSkin ListItemSkinGet();
        public abstract AHighlightSkin HighlightSkinGet();
    }
}
