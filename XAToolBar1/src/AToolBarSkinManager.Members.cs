/*
 * Gives the abstract toolbar skin manager an initialization flag, error event plumbing and
 * disposal. The IExceptionHandle members are explicit implementations that raise, return, add to
 * and remove from the single OnErrorOccurred event, so the error service can route errors through
 * this object. Dispose passes the object to CExceptionService only when IsInitialized is true,
 * while the finalizer always passes it to the service's destructor handling.
 */
using System;
using GalroRio;

namespace XAToolBar1
{
    /// <summary>
    /// Менеджер скинов панели инструментов.
    /// </summary>
    public abstract partial class AToolBarSkinManager : IExceptionHandle, IDisposable
    {
        private Boolean mblnIsInitialized;

        #region Properties

        public Boolean IsInitialized
        {
            get
            {
                return mblnIsInitialized;
            }
            set
            {
                mblnIsInitialized = value;
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Событие отлова ошибки от класса обрабатываемого ошибки.
        /// </summary>
        public event OnErrorOccurredDelegate OnErrorOccurred;

        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            // Raises the event with this manager as sender for a CException reported through the
            // interface.
            OnErrorOccurred.Invoke(this, iException);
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

        #region Disposable

        /// <summary>
        /// Освобождение объекта.
        /// </summary>
        public void Dispose()
        {
            // IsInitialized can be set from outside through its public setter, and while it is
            // false Dispose does nothing.
            if (mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this, null);
            }
        }

        #endregion

        #region Finalizator

        /// <summary>
        /// Финализатор.
        /// </summary>
        ~AToolBarSkinManager()
        {
            // Runs whatever the flag says, so the service sees the object even when Dispose
            // skipped it.
            CExceptionService.DestructorProcess(this);
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Конструктор.
        /// </summary>
        public AToolBarSkinManager()
            : base()
        {

        }

        #endregion

    }
}
