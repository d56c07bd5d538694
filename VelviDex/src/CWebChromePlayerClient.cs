/*
 * Handles chrome events for an Android WebView used as a player. It reports every JavaScript
 * console message as handled, and it forwards the full-screen custom-view show and hide calls to
 * the base WebChromeClient. Each constructor and callback follows one pattern: BeforeBodyProcess
 * runs inside a try, any exception is caught into a local instead of propagating, and then
 * AfterBodyProcess gets that exception, the subscription exception filled in by reference and, in
 * some cases, a table of argument names and values. An instance compares equal only to itself,
 * through a private per-instance object, and disposal work is gated on IsInitialized.
 */
using GalroRio;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using System;
using System.Collections.Generic;

namespace VelviDex
{
    internal class CWebChromePlayerClient : WebChromeClient, IExceptionHandle, IDisposable, IExceptionParametersProvider
    {
        #region Construction and Destruction

        public CWebChromePlayerClient()
        {
            // BeforeBodyProcess fills this through its ref argument, and AfterBodyProcess receives
            // it, so both calls work on the same subscription state.
            CException lclsSubscriptionException = null;
            Exception lexcException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, this, typeof(CWebChromePlayerClient), "CWebChromePlayerClient()", ref lclsSubscriptionException);
            }
            catch (Exception lexcCaughtException)
            {
                // The exception is stored, not rethrown, so AfterBodyProcess below always runs and
                // decides what becomes of it.
                lexcException = lexcCaughtException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, this, lexcException, lclsSubscriptionException);
        }

        public CWebChromePlayerClient(System.IntPtr iJavaReference, JniHandleOwnership iTransfer) : base(iJavaReference, iTransfer)
        {
            CException lclsSubscriptionException = null;
            Exception lexcException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, this, typeof(CWebChromePlayerClient), "CWebChromePlayerClient(System.IntPtr, Android.Runtime.JniHandleOwnership)", ref lclsSubscriptionException);

                // The field initializer has already set mclsObject before this body runs, and this
                // gives the instance a new object of its own, which is what the equality members
                // below compare.
                mclsObject = new object();
            }
            catch (Exception lexcCaughtException)
            {
                lexcException = lexcCaughtException;
            }

            // Each row of the 2D array pairs an argument name with its value, so AfterBodyProcess
            // receives the arguments together with any caught exception.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, this, lexcException, lclsSubscriptionException, new object[,] { {"iJavaReference", iJavaReference}, {"iTransfer", iTransfer} });
        }

        public void Dispose()
        {
            // IsInitialized starts false and changes only through its setter, so a Dispose call
            // made before a caller sets it to true does nothing.
            if (mblnIsInitialized == true)
            {
                // Base disposal is handed to DisposeProcess as a callback rather than called
                // directly, so it runs through the same service as the rest of this class.
                CExceptionService.DisposeProcess(this, BaseDispose);
            }
        }

        public bool IsInitialized
        {
            get { return mblnIsInitialized; }
            set { mblnIsInitialized = value; }
        }
        
        private void BaseDispose()
        {
            base.Dispose();
        }

        ~CWebChromePlayerClient()
        {
            if (mblnIsInitialized == true)
            {
                // The finalizer passes false to the base, the standard signal that other managed
                // objects must not be touched during finalization.
                CExceptionService.DisposeProcess(this, delegate () { base.Dispose(false); });
            }
            // DestructorProcess runs whether or not IsInitialized is true, unlike the disposal
            // call above it.
            CExceptionService.DestructorProcess(this);
        }

        protected override void Dispose(bool iDisposing)
        {
            if (mblnIsInitialized == true)
            {
                // Any Dispose(bool) call goes through the same IsInitialized gate, so the base
                // implementation is reached only once the flag is true.
                CExceptionService.DisposeProcess(this, delegate () { base.Dispose(iDisposing); });
            }
        }

        #endregion

        #region Methods

        public override bool OnConsoleMessage(ConsoleMessage iConsoleMessage)
        {
            // This stays false if anything in the try block throws, so in that case the message is
            // reported as not handled.
            bool lblnReturnValue = default(bool);
            CException lclsSubscriptionException = null;
            Exception lexcException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureWithoutParams, this, typeof(CWebChromePlayerClient), "OnConsoleMessage(Android.Webkit.ConsoleMessage)", ref lclsSubscriptionException);

                // The message's line number, text, level and source are read into locals, but the
                // return value does not depend on any of them.
                int lintLineNumber = iConsoleMessage.LineNumber();
                string lstrMessage = iConsoleMessage.Message();
                ConsoleMessage.MessageLevel lmlMessageLevel = iConsoleMessage.InvokeMessageLevel();
                string lstrSourceID = iConsoleMessage.SourceId();
                // For in the webview, in java script code on any blank page, it gives error message so ignoring it.
                lblnReturnValue = true;
            }
            catch (Exception lexcCaughtException)
            {
                lexcException = lexcCaughtException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureWithoutParams, this, lexcException, lclsSubscriptionException, new object[,] { { "iConsoleMessage", iConsoleMessage } });
            // True tells the WebView that the client consumed the console message.
            return lblnReturnValue;
        }

        public override void OnShowCustomView(View iView, WebChromeClient.ICustomViewCallback iCallback)
        {
            CException lclsSubscriptionException = null;
            Exception lexcException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureWithoutParams, this, typeof(CWebChromePlayerClient), "OnShowCustomView(Android.Views.View, Android.Webkit.WebChromeClient.ICustomViewCallback)", ref lclsSubscriptionException);

                // Only the base behaviour runs here, and this class keeps neither the view nor the
                // callback.
                base.OnShowCustomView(iView, iCallback);
            }
            catch (Exception lexcCaughtException)
            {
                lexcException = lexcCaughtException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureWithoutParams, this, lexcException, lclsSubscriptionException, new object[,] { {"iView", iView}, {"iCallback", iCallback} });
        }

        public override void OnHideCustomView()
        {
            CException lclsSubscriptionException = null;
            Exception lexcException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureWithoutParams, this, typeof(CWebChromePlayerClient), "OnHideCustomView()", ref lclsSubscriptionException);

                // This mirrors OnShowCustomView: only the base implementation runs, inside the
                // same wrapper.
                base.OnHideCustomView();
            }
            catch (Exception lexcCaughtException)
            {
                lexcException = lexcCaughtException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureWithoutParams, this, lexcException, lclsSubscriptionException);
        }

        #endregion

        #region Object

        /// <summary>
        /// Hashing and equality both use mclsObject, which each instance creates for itself and
        /// never shares, so two clients are equal only when they are the same instance.
        /// </summary>
        public override int GetHashCode()
        {
            return mclsObject.GetHashCode();
        }
        public override bool Equals(Java.Lang.Object iObject)
        {
            if (ReferenceEquals(iObject, null) == true)
            {
                return false;
            }
            // Any Java object that is not a CWebChromePlayerClient, such as another
            // WebChromeClient, yields false.
            CWebChromePlayerClient lClientClass = iObject as CWebChromePlayerClient;
            if (ReferenceEquals(lClientClass, null) == true)
            {
                return false;
            }
            return (mclsObject.Equals(lClientClass.mclsObject));
        }
        public override bool Equals(object iObject)
        {
            if (iObject == null)
            {
                return false;
            }
            CWebChromePlayerClient lClientClass = iObject as CWebChromePlayerClient;
            if (ReferenceEquals(lClientClass, null) == true)
            {
                return false;
            }
            return (mclsObject.Equals(lClientClass.mclsObject));
        }
        public bool Equals(CWebChromePlayerClient iObject)
        {
            if (ReferenceEquals(iObject, null) == true)
            {
                return false;
            }

            return (mclsObject.Equals(iObject.mclsObject));
        }
        /// <summary>
        /// The same instance, including null compared with null, is equal; if exactly one side is
        /// null, the result is false.
        /// </summary>
        public static bool operator ==(CWebChromePlayerClient iObject1, CWebChromePlayerClient iObject2)
        {
            if (ReferenceEquals(iObject1, iObject2) == true)
            {
                return true;
            }

            if (ReferenceEquals(iObject1, null) == true || ReferenceEquals(iObject2, null) == true)
            {
                return false;
            }

            // Reference comparison of the two objects, which for plain object instances gives the
            // same result as Equals above.
            return (iObject1.mclsObject == iObject2.mclsObject);
        }
        public static bool operator !=(CWebChromePlayerClient iObject1, CWebChromePlayerClient iObject2)
        {
            return !(iObject1 == iObject2);
        }
        public override string ToString()
        {
            // A fixed type name is returned, with nothing specific to the instance.
            return "VelviDex.CWebChromePlayerClient";
        }

        #endregion

        #region Attributes

        /// <summary>
        /// This is set only through IsInitialized and gates every disposal path above.
        /// </summary>
        private bool mblnIsInitialized = false;

        public event OnErrorOccurredDelegate OnErrorOccurred;

        #region IExceptionHandle

        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            // Raises OnErrorOccurred with this instance as the sender and passes the CException
            // through unchanged.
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
        List<SExceptionParameter> IExceptionParametersProvider.ParametersGet()
        {
            // Returns a new empty list on each call, so this class contributes no parameters.
            return new List<SExceptionParameter>();
        }

        #endregion

        private object mclsObject = new object();

        #endregion
    }
}
