/*
 * Defines the abstract skin provider for the main page. Subclasses take settings through
 * SettingsApply and return skins for the background, caption, buy control, navigator, toolbar and
 * activity indicator, dynamic references for each page and the message box, and layout offsets.
 * Errors are reported through an OnErrorOccurred event exposed via IExceptionHandle, while
 * construction, finalization and disposal go through CExceptionService. Disposal depends on the
 * IsInitialized flag, which outside code or subclasses must set.
 */
using System;
using GalroRio;
using GarviViaCommonLogic1;
using AIPortableService2;
using GarviViaCommonLogicDecl1;
using AIPortableApplicationService1;

namespace PGMainPage1
{
    public abstract class ASkinManager : IExceptionHandle, IDisposable
    {
        #region public methods

        /// <summary>
        /// Settings arrive untyped, so each subclass decides how to read them.
        /// </summary>
        public abstract void SettingsApply(object iSettings);
        public abstract ABackgroundSkin BackgroundSkinGet();
        public abstract APageCaptionSkin PageCaptionSkinGet();
        public abstract ABuyControlSkin BuyControlSkinGet();
        public abstract ANavigatorSkin NavigatorSkinGet();
        public abstract AToolbarSkin ToolbarSkinGet();
        public abstract SDynamicReference LessonPageSkinGet();
        public abstract SDynamicReference QuestionPageSkinGet();
        public abstract SDynamicReference ExamPageSkinGet();
        public abstract SDynamicReference SettingsPageSkinGet();
        public abstract SDynamicReference ManualPageSkinGet();
        /// <summary>
        /// The only getter with an argument: the purchase page skin can vary with the purchase
        /// count passed in.
        /// </summary>
        public abstract SDynamicReference PurchasePageSkinGet(long iPurchasesCount);
        public abstract SDynamicReference CabinetPageSkinGet();
        public abstract SDynamicReference AuthenticationPageSkinGet();
        public abstract SDynamicReference MessageBoxSkinGet();
        public abstract AActivityIndicatorSkin ActivityIndicatorSkinGet();
        public abstract SOffsets OffsetsGet();

        /// <summary>
        /// Nothing in this class sets the flag, and Dispose does nothing while it is false.
        /// </summary>
        public bool IsInitialized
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

        #region private members

        private bool mblnIsInitialized;

        #endregion

        #region IExceptionHandle realization

        public event OnErrorOccurredDelegate OnErrorOccurred;

        /// <summary>
        /// Passes this manager as the sender so handlers can tell which object reported the error.
        /// </summary>
        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            OnErrorOccurred(this, iException);
        }

        /// <summary>
        /// Returns the current multicast delegate, which is null when nobody has subscribed.
        /// </summary>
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

        #region IDispose realization

        /// <summary>
        /// Hands a null dispose delegate to CExceptionService and runs only once IsInitialized has
        /// been set to true.
        /// </summary>
        public void Dispose()
        {
            if (mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this, (BaseDisposeDelegate)null);
            }
        }

        #endregion

        #region constructor & destructor

        /// <summary>
        /// Runs whether or not IsInitialized was ever set.
        /// </summary>
        ~ASkinManager()
        {
            CExceptionService.DestructorProcess(this);
        }

        /// <summary>
        /// BeforeBodyProcess runs inside try. Any exception it throws is caught rather than
        /// rethrown and passed with lBeforeException to AfterBodyProcess, which always runs.
        /// Parameters and result stay null because the constructor takes no arguments.
        /// </summary>
        public ASkinManager()
        {
            IExceptionHandle lObj = this;
            object[,] lParameters = null;
            Exception lException = null;
            CException lResultException = null;
            CException lBeforeException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, lObj, typeof(ASkinManager), "ASkinManager()", ref lBeforeException);
            }
            catch (Exception ex)
            {
                lException = ex;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, lObj, lException, lBeforeException, lParameters, lResultException);
        }

        #endregion
    }
}
