/*
 * Wraps the Android gesture detector so it can take part in a shared error-event and disposal
 * scheme. Errors are forwarded through the explicit IExceptionHandle members to whoever subscribed
 * to OnErrorOccurred. Disposal and finalization pass the base cleanup to CExceptionService, and
 * only once IsInitialized has been set to true. Equality, hashing and the == operator all compare
 * a private per-instance object rather than the Java peer.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Runtime;
using GalroRio;

namespace AIAndroidGeneralService1
{
    public class CGestureDetector : GestureDetector, IExceptionHandle, IDisposable
    {
        #region ========== Fields ==========

        #endregion

        #region ========== Properties ==========
        private bool mblnIsInitialized;
        /// <summary>
        /// Gates every disposal path below: while false, Dispose, Dispose(bool) and the finalizer's
        /// dispose step do nothing. No code in this class sets it.
        /// </summary>
        public bool IsInitialized
        {
            get { return mblnIsInitialized; }
            set { mblnIsInitialized = value; }
        }
        #endregion

        #region ========== Constructors ==========
        public CGestureDetector(Context iContext, IOnGestureListener iListener) : base(iContext, iListener)
        {
        }


        public CGestureDetector(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        #endregion

        #region ========== Operators ==========
        public override int GetHashCode()
        {
            // Uses the private per-instance object, so the hash stays fixed for the wrapper's
            // lifetime.
            return mclsObject.GetHashCode();
        }

        public override bool Equals(Java.Lang.Object iObject)
        {
            if (iObject == null)
                return false;

            CGestureDetector lclsObject = iObject as CGestureDetector;

            if (lclsObject == null)
                return false;

            // Each instance creates its own mclsObject, so two different wrappers are never equal,
            // even around the same Java peer. The result matches reference identity.
            return mclsObject.Equals(lclsObject.mclsObject);
        }

        public override bool Equals(object iObject)
        {
            if (iObject == null)
                return false;

            CGestureDetector lclsObject = iObject as CGestureDetector;

            if (lclsObject == null)
                return false;

            return mclsObject.Equals(lclsObject.mclsObject);
        }

        public bool Equals(CGestureDetector iObject)
        {
            if (iObject == null)
                return false;

            return mclsObject.Equals(iObject.mclsObject);
        }

        public static bool operator ==(CGestureDetector iObject1, CGestureDetector iObject2)
        {
            if (ReferenceEquals(iObject1, iObject2))
                return true;

            if (((object)iObject1 == null) || ((object)iObject2 == null))
                return false;

            // Plain object == is reference comparison, which gives the same result as Equals
            // above.
            return iObject1.mclsObject == iObject2.mclsObject;
        }

        public static bool operator !=(CGestureDetector iObject1, CGestureDetector iObject2)
        {
            return !(iObject1 == iObject2);
        }
        #endregion

        #region Other overriden methods
        public override string ToString()
        {
            // Every instance prints the same text, so ToString cannot tell instances apart.
            return GetType().Name;
        }
        #endregion

        #region ========== Interface Implemetations ==========
        #region > > IExceptionHandle < <
        #region Exception Handler Events

        public event OnErrorOccurredDelegate OnErrorOccurred;

        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            // Raises the event directly with this detector as the sender.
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
        #endregion

        #region > > IDisposable < <
        #region Fields
        /// <summary>
        /// Exists only as an identity token for the equality and hashing members above.
        /// </summary>
        object mclsObject = new object();
        #endregion

        #region Public Methods

        public void Dispose()
        {
            if (IsInitialized)
                CExceptionService.DisposeProcess(this, BaseDispose);
        }

        private void BaseDispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Release all resources.
        /// </summary>
        ~CGestureDetector()
        {
            // Runs as the finalizer, so base.Dispose(false) is used: other managed objects must
            // not be touched here.
            if (IsInitialized)
                CExceptionService.DisposeProcess(this, () => base.Dispose(false));

            // Runs whether or not IsInitialized is set, unlike the dispose step above.
            CExceptionService.DestructorProcess(this);
        }

        protected override void Dispose(bool iDisposing)
        {
            if (IsInitialized)
                CExceptionService.DisposeProcess(this, () => base.Dispose(iDisposing));
        }
        #endregion
        #endregion
        #endregion
    }
}
