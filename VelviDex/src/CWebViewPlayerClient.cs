/*
 * Watches page loads in an Android WebView used as a player. Each finished load, except the blank
 * placeholder page, becomes an OnPageLoaded event that carries the URL. OnPageFinished lets the
 * base WebViewClient run first and then calls OnPageLoadedInvoke, which raises the event only when
 * handlers are subscribed and runs them through CodeInCompositeErrorExecute. Every constructor and
 * callback is wrapped the same way: BeforeBodyProcess inside a try, any exception caught into a
 * local, then AfterBodyProcess with that exception and the argument values. Equality is per
 * instance through a private object, and disposal is gated on IsInitialized.
 */
using GalroRio;
using Android.Webkit;
using System;
using System.Collections.Generic;
using XAPlayer1;

namespace VelviDex
{
    internal class CWebViewPlayerClient : WebViewClient, IExceptionHandle, IDisposable, IExceptionParametersProvider
    {
        #region Construction and Destruction

        public CWebViewPlayerClient()
        {
            // BeforeBodyProcess fills this by reference, and AfterBodyProcess receives it after
            // the body.
            CException lclsSubscriptionException = null;
            Exception lexcException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, this, typeof(CWebViewPlayerClient), "CWebViewPlayerClient()", ref lclsSubscriptionException);
            }
            catch (Exception lexcCaughtException)
            {
                // The exception is stored, not rethrown, so AfterBodyProcess always runs and
                // handles it.
                lexcException = lexcCaughtException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, this, lexcException, lclsSubscriptionException);
        }

        public CWebViewPlayerClient(System.IntPtr iJavaReference, Android.Runtime.JniHandleOwnership iTransfer) : base(iJavaReference, iTransfer)
        {
            CException lclsSubscriptionException = null;
            Exception lexcException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, this, typeof(CWebViewPlayerClient), "CWebViewPlayerClient(System.IntPtr, Android.Runtime.JniHandleOwnership)", ref lclsSubscriptionException);

                // The field initializer has already given the instance an object, and this
                // replaces it with another one that is still unique to this instance and is the
                // basis of equality.
                mclsObject = new object();
            }
            catch (Exception lexcCaughtException)
            {
                lexcException = lexcCaughtException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, this, lexcException, lclsSubscriptionException, new object[,] { {"iJavaReference", iJavaReference}, {"iTransfer", iTransfer} });
        }

        public void Dispose()
        {
            // Nothing in this class sets IsInitialized, so disposal happens only after an outside
            // caller has set it to true.
            if (mblnIsInitialized == true)
            {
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

        ~CWebViewPlayerClient()
        {
            if (mblnIsInitialized == true)
            {
                // The finalizer passes false to the base, so other managed objects are not
                // touched.
                CExceptionService.DisposeProcess(this, delegate() { base.Dispose(false); });
            }
            // DestructorProcess runs even when IsInitialized is false.
            CExceptionService.DestructorProcess(this);
        }

        protected override void Dispose(bool iDisposing)
        {
            if (mblnIsInitialized == true)
            {
                // Dispose(bool) goes through the same IsInitialized gate as Dispose().
                CExceptionService.DisposeProcess(this, delegate() { base.Dispose(iDisposing); });
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Overrides the deprecated four-argument error callback, which is why the attribute is
        /// there. The body only runs the wrapper, so the error code, description and failing URL
        /// reach AfterBodyProcess as arguments and nothing else is done with them.
        /// </summary>
        [Obsolete]
        public override void OnReceivedError(WebView iView, ClientError iErrorCode, string iDescription, string iFailingUrl)
        {
            CException lclsSubscriptionException = null;
            Exception lexcException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureWithoutParams, this, typeof(CWebViewPlayerClient), "OnReceivedError(Android.Webkit.WebView, Android.Webkit.ClientError, System.String, System.String)", ref lclsSubscriptionException);
            }
            catch (Exception lexcCaughtException)
            {
                lexcException = lexcCaughtException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureWithoutParams, this, lexcException, lclsSubscriptionException, new object[,] { {"iView", iView}, {"iErrorCode", iErrorCode}, {"iDescription", iDescription}, {"iFailingUrl", iFailingUrl} });
        }

        public override void OnPageFinished(WebView iView, string iUrl)
        {
            CException lclsSubscriptionException = null;
            Exception lexcException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcedureWithoutParams, this, typeof(CWebViewPlayerClient), "OnPageFinished(Android.Webkit.WebView, System.String)", ref lclsSubscriptionException);

                // The base runs before the event, so subscribers are notified only after the
                // default page-finished handling.
                base.OnPageFinished(iView, iUrl);

                // The comparison is exact and ordinal, so only the literal about:blank is skipped,
                // while ABOUT:BLANK or about:blank#top still raise OnPageLoaded.
                if (iUrl != "about:blank")
                {
                    OnPageLoadedInvoke(iUrl);
                }
            }
            catch (Exception lexcCaughtException)
            {
                lexcException = lexcCaughtException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcedureWithoutParams, this, lexcException, lclsSubscriptionException, new object[,] { {"iView", iView}, {"iUrl", iUrl} });
        }

        #endregion

        #region Events
       
        /// <summary>
        /// Raised with this client as the sender and the finished page's URL.
        /// </summary>
        public event OnPageLoadedDelegate OnPageLoaded;

        private void OnPageLoadedInvoke(string iUrl)
        {
            CException lclsSubscriptionException = null;
            Exception lexcException = null;
            try
            {
                // This uses the EventInvoke handling kind instead of the ProcedureWithoutParams
                // kind used by the callbacks above.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventInvoke, this, typeof(CWebViewPlayerClient), "OnPageLoadedInvoke(System.String)", ref lclsSubscriptionException);
                // With no subscribers the event is skipped and only the wrapper calls run.
                if (OnPageLoaded != null)
                {
                    // The handlers run inside CodeInCompositeErrorExecute instead of being called
                    // directly, so what happens to an exception they throw is up to that service.
                    CExceptionService.CodeInCompositeErrorExecute(() => OnPageLoaded(this, iUrl));
                }
            }
            catch (Exception lexcCaughtException)
            {
                lexcException = lexcCaughtException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventInvoke, this, lexcException, lclsSubscriptionException, new object[,] { {"iUrl", iUrl} });
        }

        #endregion

        #region Object

        /// <summary>
        /// mclsObject is unique to each instance, so hashing and equality reduce to instance
        /// identity.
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
            // Any Java object of another type, for example a different WebViewClient, yields
            // false.
            CWebViewPlayerClient lClientClass = iObject as CWebViewPlayerClient;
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
            CWebViewPlayerClient lClientClass = iObject as CWebViewPlayerClient;
            if (ReferenceEquals(lClientClass, null) == true)
            {
                return false;
            }
            return (mclsObject.Equals(lClientClass.mclsObject));
        }

        public bool Equals(CWebViewPlayerClient iObject)
        {
            if (ReferenceEquals(iObject, null) == true)
            {
                return false;
            }

            return (mclsObject.Equals(iObject.mclsObject));
        }

        /// <summary>
        /// Two null references are equal, but a null on only one side is not.
        /// </summary>
        public static bool operator ==(CWebViewPlayerClient iObject1, CWebViewPlayerClient iObject2)
        {
            if (ReferenceEquals(iObject1, iObject2) == true)
            {
                return true;
            }

            if (ReferenceEquals(iObject1, null) == true || ReferenceEquals(iObject2, null) == true)
            {
                return false;
            }

            // Compares the two objects by reference, which matches the Equals overloads for plain
            // object instances.
            return (iObject1.mclsObject == iObject2.mclsObject);
        }

        public static bool operator !=(CWebViewPlayerClient iObject1, CWebViewPlayerClient iObject2)
        {
            return !(iObject1 == iObject2);
        }

        public override string ToString()
        {
            // A fixed type name is returned, with nothing specific to the instance.
            return "VelviDex.CWebViewPlayerClient";
        }

        #endregion

        #region Attributes

        /// <summary>
        /// This is changed only through IsInitialized and gates all disposal paths.
        /// </summary>
        private bool mblnIsInitialized = false;

        public event OnErrorOccurredDelegate OnErrorOccurred;

        #region IExceptionHandle

        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            // Raises OnErrorOccurred with this client as the sender and the given CException.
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
            // Each call returns a new empty list, so this class adds no parameters.
            return new List<SExceptionParameter>();
        }

        #endregion

        private object mclsObject = new object();

        #endregion
    }
}
