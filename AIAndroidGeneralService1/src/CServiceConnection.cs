/*
 * Runs one caller-supplied action against a bound CService and ends that binding exactly once. The
 * constructor only stores the ID, action, data and optional timeout, and nothing runs until
 * Android calls OnServiceConnected. That callback keeps the binder and hands InternalTaskExecute
 * to a worker thread, which runs the action and may start a timeout task. The worker, the timeout
 * task, ServiceStop and disposal all call InternalServiceStop, and it uses the stored binder under
 * one lock to decide which caller unbinds, stops the service and raises OnDisconnected. Every
 * method wraps its body in the CExceptionService BeforeBodyProcess/AfterBodyProcess pair, each
 * with its own handling mode.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using GalroRio;
using AIPortableService2;
using AIThreadingManager1;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AIAndroidGeneralService1
{
    /// <summary>
    /// Binds one job to a CService: once the service connects, it runs the action on a worker
    /// thread, then unbinds, stops the service and reports why it ended.
    /// </summary>
    internal class CServiceConnection
        : Java.Lang.Object
        , Android.Content.IServiceConnection
        , IChildObjectsDisposeMethod
        , IExceptionParametersProvider
        , GalroRio.IExceptionHandleMethod
    {
        #region Конструкторы

        /// <summary>
        /// Stores the job without checking it: a null action is only invoked, and throws
        /// NullReferenceException, once the service connects, and a null timeout means no timeout
        /// task is started.
        /// </summary>
        public CServiceConnection(
            string iID
            , Action<string, object> iAction
            , object iData
            , TimeSpan? iTimeout)
        {
            // Any exception from the body is kept here, not thrown. BeforeBodyProcess fills the
            // composite through ref, and AfterBodyProcess then decides what to do with both
            // according to the mode passed to it. Every method below follows this pattern.
            Exception lclsExceptionException = null;
            GalroRio.CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.IgnoreException
                    , this
                    , typeof(CServiceConnection)
                    , "CServiceConnection(System.String, System.Action<System.String, System.Object>, System.Object, System.Nullable<System.TimeSpan>)"
                    , ref lclsCompositeException);
                mstrID = iID;
                mclsAction = iAction;
                mobjData = iData;
                mclsTimeout = iTimeout;
            }
            catch (Exception lclsException)
            {
                lclsExceptionException = lclsException;
            }
            // The arguments are handed over as name-value rows together with any caught exception.
            CExceptionService.AfterBodyProcess(
                MethodErrorHandleTypesEnum.IgnoreException
                , this
                , lclsExceptionException
                , lclsCompositeException
                , new object[,]
                {
                    { "iID", iID },
                    { "iAction", iAction },
                    { "iData", iData },
                    { "iTimeout", iTimeout }
                }
                , null);
        }

        /// <summary>
        /// Constructor needed by the Java runtime to wrap an existing handle; the fields for the
        /// job stay unset.
        /// </summary>
        public CServiceConnection(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            Exception lclsExceptionException = null;
            GalroRio.CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.IgnoreException
                    , this
                    , typeof(CServiceConnection)
                    , "CServiceConnection(System.IntPtr, Android.Runtime.JniHandleOwnership)"
                    , ref lclsCompositeException);
            }
            catch (Exception lclsException)
            {
                lclsExceptionException = lclsException;
            }
            CExceptionService.AfterBodyProcess(
                MethodErrorHandleTypesEnum.IgnoreException
                , this
                , lclsExceptionException
                , lclsCompositeException
                , new object[,]
                {
                    { "javaReference", javaReference },
                    { "transfer", transfer }
                }
                , null);
        }

        #endregion Конструкторы

        #region Открытые методы

        /// <summary>
        /// Cancels the job from outside. This only has an effect while the binder is still held:
        /// after the job has ended by success, error, timeout or disposal, the binder is null and
        /// nothing is reported. The running action is not interrupted; when it returns later, its
        /// own stop call finds the binder null and is discarded.
        /// </summary>
        public void ServiceStop()
        {
            Exception lclsExceptionException = null;
            GalroRio.CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.OwnerErrorHandle
                    , this
                    , typeof(CServiceConnection)
                    , "ServiceStop()"
                    , ref lclsCompositeException);
                InternalServiceStop(AIPortableService2.BackgroudTaskCompletedReasonsEnum.Cancel);
            }
            catch (Exception lclsException)
            {
                lclsExceptionException = lclsException;
            }
            CExceptionService.AfterBodyProcess(
                MethodErrorHandleTypesEnum.OwnerErrorHandle
                , this
                , lclsExceptionException
                , lclsCompositeException
                , null
                , null);
        }

        #endregion Открытые методы

        #region Открытые события

        /// <summary>
        /// Raised at most once per connection, with the reason of whichever stop got there first.
        /// The handler runs inside the stop lock on that caller's thread, which may be the worker,
        /// a thread-pool thread of the timeout task, or the thread calling ServiceStop.
        /// </summary>
        public event OnDisconnectedDelegate OnDisconnected;

        #endregion Открытые события

        #region Закрытые методы интерфейса IServiceConnection

        /// <summary>
        /// The binder is assumed to be the local CServiceBinder, so a binder from another process
        /// makes this cast fail.
        /// </summary>
        void IServiceConnection.OnServiceConnected(ComponentName iName, IBinder iService)
        {
            Exception lclsExceptionException = null;
            GalroRio.CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.WorkThreadCatchErrorHandle
                    , this
                    , typeof(CServiceConnection)
                    , "IServiceConnection.OnServiceConnected(Android.Content.ComponentName, Android.OS.IBinder)"
                    , ref lclsCompositeException);
                // The binder must be stored before the work is scheduled, because
                // InternalServiceStop treats a non-null binder as the sign that the job has not
                // yet been stopped.
                mclsService = (CServiceBinder)iService;
                // The action runs off the callback thread, so a long job does not block the main
                // looper.
                CThreadingManager.WorkThreadCodeExecute(this, delegate () { InternalTaskExecute(); });
            }
            catch (Exception lclsException)
            {
                lclsExceptionException = lclsException;
            }
            CExceptionService.AfterBodyProcess(
                MethodErrorHandleTypesEnum.WorkThreadCatchErrorHandle
                , this
                , lclsExceptionException
                , lclsCompositeException
                , new object[,]
                {
                    { "iName", iName },
                    { "iService", iService }
                }
                , null);
        }

        /// <summary>
        /// Nothing happens here; a lost service is not reported as a completion.
        /// </summary>
        void IServiceConnection.OnServiceDisconnected(ComponentName iName)
        {
            Exception lclsExceptionException = null;
            GalroRio.CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.WorkThreadCatchErrorHandle
                    , this
                    , typeof(CServiceConnection)
                    , "IServiceConnection.OnServiceDisconnected(Android.Content.ComponentName)"
                    , ref lclsCompositeException);
            }
            catch (Exception lclsException)
            {
                lclsExceptionException = lclsException;
            }
            CExceptionService.AfterBodyProcess(
                MethodErrorHandleTypesEnum.WorkThreadCatchErrorHandle
                , this
                , lclsExceptionException
                , lclsCompositeException
                , new object[,]
                {
                    { "iName", iName }
                }
                , null);
        }

        #endregion Закрытые методы интерфейса IServiceConnection

        #region Закрытые методы

        /// <summary>
        /// Runs on the worker thread and blocks it until the action returns or throws.
        /// </summary>
        private void InternalTaskExecute()
        {
            Exception lclsExceptionException = null;
            GalroRio.CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.ClosedInstanceMethod
                    , this
                    , typeof(CServiceConnection)
                    , "InternalTaskExecute()"
                    , ref lclsCompositeException);
                // The timeout races the action: whichever ends first calls InternalServiceStop,
                // and the null check under the lock lets only the first one report.
                if (mclsTimeout != null)
                {
                    // The delay is never cancelled. With a 5 s timeout and a 2 s action, Success
                    // is reported at 2 s and the call at 5 s finds the binder null and does
                    // nothing. With a 10 s action, Timeout is reported at 5 s while the action
                    // keeps running, and its Success at 10 s is dropped.
                    Task.Run(async () =>
                    {
                        await Task.Delay(mclsTimeout.Value);
                        InternalServiceStop(AIPortableService2.BackgroudTaskCompletedReasonsEnum.Timeout);
                    });
                }
                // An error of the action is rethrown by the composite; the service is stopped
                // either way, and a failed action is reported as OnException, not Success.
                AIPortableService2.BackgroudTaskCompletedReasonsEnum lenmReason = AIPortableService2.BackgroudTaskCompletedReasonsEnum.OnException;
                try
                {
                    CExceptionService.CodeInCompositeErrorExecute(
                        delegate () { mclsAction(mstrID, mobjData); });
                    // Only reached if the action returned normally; a throw leaves the reason at
                    // OnException.
                    lenmReason = AIPortableService2.BackgroudTaskCompletedReasonsEnum.Success;
                }
                finally
                {
                    // The finally makes sure the stop happens even when the action's error
                    // propagates out of the inner try.
                    InternalServiceStop(lenmReason);
                }
            }
            catch (Exception lclsException)
            {
                lclsExceptionException = lclsException;
            }
            CExceptionService.AfterBodyProcess(
                MethodErrorHandleTypesEnum.ClosedInstanceMethod
                , this
                , lclsExceptionException
                , lclsCompositeException
                , null
                , null);
        }
        /// <summary>
        /// Only the first call does any work; later calls find the binder already null. A null
        /// reason stops the service without raising OnDisconnected.
        /// </summary>
        private void InternalServiceStop(AIPortableService2.BackgroudTaskCompletedReasonsEnum? iCompletedReason)
        {
            Exception lclsExceptionException = null;
            GalroRio.CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.ClosedInstanceMethod
                    , this
                    , typeof(CServiceConnection)
                    , "InternalServiceStop(System.Nullable<AIPortableService2.BackgroudTaskCompletedReasonsEnum>)"
                    , ref lclsCompositeException);
                // The lock serializes the worker, the timeout task, ServiceStop and disposal, so
                // the check and the clearing of the binder happen as one step.
                lock (mobjLock)
                {
                    // The binder doubles as the "still running" flag: it is non-null only between
                    // OnServiceConnected and the first stop.
                    if (mclsService != null)
                    {
                        Android.App.Application.Context.UnbindService(this);
                        mclsService.Service.StopSelf();
                        // Cleared before the event is raised. C# locks are reentrant, so a handler
                        // that calls ServiceStop on the same thread re-enters here and finds null,
                        // which avoids a second unbind or a second report.
                        mclsService = null;
                        if (iCompletedReason != null)
                        {
                            // The event is raised while the lock is held, so a handler that waits
                            // on another thread calling this object can deadlock.
                            OnDisconnectedInvoke((AIPortableService2.BackgroudTaskCompletedReasonsEnum)iCompletedReason);
                        }
                    }
                }
            }
            catch (Exception lclsException)
            {
                lclsExceptionException = lclsException;
            }
            CExceptionService.AfterBodyProcess(
                MethodErrorHandleTypesEnum.ClosedInstanceMethod
                , this
                , lclsExceptionException
                , lclsCompositeException
                , new object[,]
                {
                    { "iCompletedReason", iCompletedReason }
                }
                , null);
        }

        /// <summary>
        /// Runs the handlers inside CodeInCompositeErrorExecute, so their exceptions pass through
        /// the composite handling rather than escaping directly. When no handler is subscribed,
        /// nothing happens.
        /// </summary>
        private void OnDisconnectedInvoke(AIPortableService2.BackgroudTaskCompletedReasonsEnum iCompletedReason)
        {
            Exception lclsExceptionException = null;
            GalroRio.CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.ClosedInstanceMethod
                    , this
                    , typeof(CServiceConnection)
                    , "OnDisconnectedInvoke(AIPortableService2.BackgroudTaskCompletedReasonsEnum)"
                    , ref lclsCompositeException);
                CExceptionService.CodeInCompositeErrorExecute(
                  delegate () { if (OnDisconnected != null) { OnDisconnected(iCompletedReason); } });
            }
            catch (Exception lclsException)
            {
                lclsExceptionException = lclsException;
            }
            CExceptionService.AfterBodyProcess(
                MethodErrorHandleTypesEnum.ClosedInstanceMethod
                , this
                , lclsExceptionException
                , lclsCompositeException
                , new object[,]
                {
                    { "iCompletedReason", iCompletedReason }
                }
                , null);
        }

        #endregion Закрытые методы

        #region Закрытые методы интерфейса GalroRio.IExceptionHandleMethod

        /// <summary>
        /// The received exception is thrown and caught at once. It therefore reaches
        /// AfterBodyProcess under the ExceptionHandleMethod mode, and what finally happens to it is
        /// left to that mode.
        /// </summary>
        void GalroRio.IExceptionHandleMethod.ExceptionHandle(GalroRio.CException iException)
        {
            Exception lclsExceptionException = null;
            GalroRio.CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.ExceptionHandleMethod
                    , this
                    , typeof(CServiceConnection)
                    , "IExceptionHandleMethod.ExceptionHandle(GalroRio.CException)"
                    , ref lclsCompositeException);
                throw iException;
            }
            catch (Exception lclsException)
            {
                lclsExceptionException = lclsException;
            }
            CExceptionService.AfterBodyProcess(
                MethodErrorHandleTypesEnum.ExceptionHandleMethod
                , this
                , lclsExceptionException
                , lclsCompositeException
                , new object[,]
                {
                    { "iException", iException }
                }
                , null);
        }

        #endregion Закрытые методы интерфейса GalroRio.IExceptionHandleMethod

        #region Закрытые методы интерфейса GalroRio.IChildObjectsDisposeMethod

        /// <summary>
        /// Disposal stops the service without reporting a reason, and any error is added to the
        /// composite exception instead of being rethrown.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            Exception lclsExceptionException = null;
            GalroRio.CException lclsCompositeException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(
                    MethodErrorHandleTypesEnum.DisposingInstanceMethod
                    , this
                    , typeof(CServiceConnection)
                    , "IChildObjectsDisposeMethod.ChildObjectsDispose()"
                    , ref lclsCompositeException);
                try
                {
                    // If the action is still running, its later stop call finds the binder already
                    // null, so a job ended by disposal never raises OnDisconnected at all.
                    InternalServiceStop(null);
                }
                catch (Exception lclsInternalException1)
                {
                    // Adding the error to the composite lets disposal go on; AfterBodyProcess
                    // receives the composite afterwards.
                    CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, lclsInternalException1);
                }
            }
            catch (Exception lclsException)
            {
                lclsExceptionException = lclsException;
            }
            CExceptionService.AfterBodyProcess(
                MethodErrorHandleTypesEnum.DisposingInstanceMethod
                , this
                , lclsExceptionException
                , lclsCompositeException
                , null
                , null);
        }

        #endregion Закрытые методы интерфейса GalroRio.IChildObjectsDisposeMethod

        #region Закрытые методы интерфейса GalroRio.IExceptionParametersProvider

        /// <summary>
        /// Returns a new empty list on each call, so this object contributes no parameters of its
        /// own.
        /// </summary>
        List<SExceptionParameter> IExceptionParametersProvider.ParametersGet()
        {
            List<SExceptionParameter> lclsResult = new List<SExceptionParameter>();
            return lclsResult;
        }

        #endregion Закрытые методы интерфейса GalroRio.IExceptionParametersProvider

        #region Закрытые методы переопределяемого объекта Java.Lang.Object

        /// <summary>
        /// Equality and the hash code are based on a private per-instance object, so each
        /// connection equals only itself.
        /// </summary>
        public override int GetHashCode()
        {
            // The token never changes, so the hash code stays the same for the whole lifetime of
            // the instance.
            return mclsObject.GetHashCode();
        }

        /// <summary>
        /// A Java object that is not a CServiceConnection is never equal. Because the token is
        /// private and unique, this amounts to reference equality.
        /// </summary>
        public override bool Equals(Java.Lang.Object iObject)
        {
            if (iObject == null)
            {
                return false;
            }
            CServiceConnection lclsObject = iObject as CServiceConnection;
            if (lclsObject == null)
            {
                return false;
            }
            return mclsObject.Equals(lclsObject.mclsObject);
        }

        /// <summary>
        /// The same token comparison as the Java overload, for callers that use the .NET Equals.
        /// </summary>
        public override bool Equals(System.Object iObject)
        {
            if (iObject == null)
            {
                return false;
            }
            CServiceConnection lclsObject = iObject as CServiceConnection;
            if (lclsObject == null)
            {
                return false;
            }
            return mclsObject.Equals(lclsObject.mclsObject);
        }

        /// <summary>
        /// The typed overload skips the cast; the result matches the other two overloads.
        /// </summary>
        public bool Equals(CServiceConnection iObject)
        {
            if (iObject == null)
            {
                return false;
            }
            return mclsObject.Equals(iObject.mclsObject);
        }

        /// <summary>
        /// The casts to object make the null checks use reference comparison instead of calling
        /// this operator again, which would recurse without end.
        /// </summary>
        public static bool operator ==(CServiceConnection iObject1, CServiceConnection iObject2)
        {
            // This also covers the case where both sides are null.
            if (object.ReferenceEquals(iObject1, iObject2))
            {
                return true;
            }
            if ((object)iObject1 == null || (object)iObject2 == null)
            {
                return false;
            }
            // The tokens are typed as object, so this == compares references and gives the same
            // result as Equals.
            return iObject1.mclsObject == iObject2.mclsObject;
        }

        public static bool operator !=(CServiceConnection iObject1, CServiceConnection iObject2)
        {
            return !(iObject1 == iObject2);
        }

        /// <summary>
        /// Returns a fixed type name without the ID, so log output cannot tell connections apart by
        /// this string.
        /// </summary>
        public override string ToString()
        {
            return "AIAndroidGeneralService1.CServiceConnection";
        }

        #endregion Закрытые методы переопределяемого объекта Java.Lang.Object

        #region Закрытые поля

        /// <summary>
        /// Passed as the first argument to the action; the action receives it as given, including
        /// null.
        /// </summary>
        private string mstrID;
        /// <summary>
        /// Set in OnServiceConnected and cleared on the first stop; it is read and cleared under
        /// mobjLock.
        /// </summary>
        private CServiceBinder mclsService;
        private Action<string, object> mclsAction;
        private object mobjData;
        /// <summary>
        /// A null value means the job has no time limit.
        /// </summary>
        private TimeSpan? mclsTimeout;

        /// <summary>
        /// A per-instance token used only for identity; it never changes.
        /// </summary>
        private object mclsObject = new object();
        /// <summary>
        /// Guards only the stop path; OnServiceConnected writes the binder without taking it.
        /// </summary>
        private object mobjLock = new object();

        #endregion Закрытые поля
    }
}
