/*
 * Abstract base for the object that builds a toggle switch skin. The control creates a subclass by
 * assembly and class name, calls SettingsApply with its settings, then ToggleSwitchSkinGet for the
 * skin. Error reporting goes through the IExceptionHandle members to OnErrorOccurred.
 * Construction, disposal and finalization are routed through CExceptionService.
 */
using System;
using GalroRio;


namespace XAToggleSwitch2
{
    public abstract class AToggleSwitchSkinManager : IExceptionHandle, IDisposable
    {
        /// <summary>
        /// Dispose hands the object to CExceptionService only while this flag is true; it starts
        /// false and is changed only through IsInitialized.
        /// </summary>
        private bool mblnIsInitialized;

        public bool IsInitialized
        {
            get { return mblnIsInitialized; }
            set { mblnIsInitialized = value; }
        }

        public event OnErrorOccurredDelegate OnErrorOccurred = null;

        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            OnErrorOccurred(((IExceptionHandle)this), iException);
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

        public void Dispose()
        {
            if (mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(((IExceptionHandle)this), null);
            }
        }

        /// <summary>
        /// The finalizer hands the object to CExceptionService whatever IsInitialized says, unlike
        /// Dispose.
        /// </summary>
        ~AToggleSwitchSkinManager()
        {
            CExceptionService.DestructorProcess(((IExceptionHandle)this));
        }

        public AToggleSwitchSkinManager()
        {
            IExceptionHandle iSender = this;

            object[,] cloParameterInfos = null;
            Type clsSenderType = typeof(AToggleSwitchSkinManager);
            String cloMethodSignature = "AToggleSwitchSkinManager()";
            Exception clsExceptionInner = null;
            CException cloExceptionFinal = null;
            CException cloExceptionInCode = null;

            // Exceptions from BeforeBodyProcess are caught and passed to AfterBodyProcess, which
            // runs in every case, together with the code exception that BeforeBodyProcess outputs.
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Initialization, iSender,
                    clsSenderType, cloMethodSignature, out cloExceptionInCode);
            }
            catch (Exception clsException)
            {
                clsExceptionInner = clsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Initialization, iSender,
                    clsExceptionInner, cloExceptionInCode,
                    cloParameterInfos, cloExceptionFinal);
        }

        /// <summary>
        /// Receives the manager's own settings object, taken from the control's settings; the
        /// control calls it before ToggleSwitchSkinGet.
        /// </summary>
        public abstract void SettingsApply(object iSettings);
        public abstract AToggleSwitchSkin ToggleSwitchSkinGet();
    }
}
