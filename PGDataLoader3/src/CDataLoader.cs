/*
 * Downloads a list of requests one after another through
 * CRequestManager.AsyncUniqueRequestExecute, and records progress and results in an
 * SDownloadSession. AsyncDownloadExecute queues the requests, sets up a Running session and starts
 * the first request. The task continuation goes to DownloadComplete or DownloadFailed, and both
 * act only while the session is Running. RequestComplete stores each successful response and
 * passes it to the result handler, whose true return value starts the next request. SessionFinish
 * sets the session back to Idle and calls the handler with a null request and response as the end
 * signal.
 */
using GalroRio;
using AIPortableService2;
using AIThreadingManager1;
using GarviViaCommonLogic1;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CALTARIOClientLibraryDecl1;

namespace PGDataLoader3
{
    /// <summary>
    /// Each catch block passes this instance, as IExceptionHandleMethod, to
    /// CExceptionService.ExceptionHandle as the owner.
    /// </summary>
    public class CDataLoader : IExceptionHandleMethod
    {
        /// <summary>
        /// AsyncDownloadExecute replaces the session object, so a reference taken earlier keeps
        /// showing the previous run.
        /// </summary>
        public SDownloadSession Session
        {
            get
            {
                // If reading the field throws, the getter returns null.
                SDownloadSession clsSession = null;
                try
                {
                    clsSession = this.mclsSession;
                }
                catch (Exception exc)
                {
                    IExceptionHandleMethod Owner = this;
                    CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.PublicMethod, Owner, typeof(CDataLoader), null, exc);
                }
                return clsSession;
            }
        }

        public CDataLoader()
        {
            try
            {
                // Starting Idle means Session is not null before the first download, and late
                // completions are ignored.
                this.mclsSession = new SDownloadSession();
                this.mclsSession.Status = DataLoaderStatusesEnum.Idle;
            }
            catch (Exception exc)
            {
                IExceptionHandleMethod Owner = this;
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.Constructor, Owner, typeof(CDataLoader), null, exc);
            }
        }

        /// <summary>
        /// The handler is called with each successful request and response pair and returns true to
        /// continue. At the end of the session it is called with null for both.
        /// iTotalDownloadDataLength may be null and is stored unchanged as TotalBytes.
        /// </summary>
        public void AsyncDownloadExecute(List<SUniqueRequest> iRequests, long? iTotalDownloadDataLength, Func<CDataLoader, SUniqueRequest, SUniqueResponse, bool> iResultHandler)
        {
            try
            {
                // The queue takes a copy of the list's elements. With an empty list, the first
                // dequeue finds nothing and the session finishes at once with no exception.
                this.mclsRequests = new Queue<SUniqueRequest>(iRequests);
                this.mclsResultHandler = iResultHandler;
                // A fresh session drops the previous run's CompleteRequests, byte counts and
                // exception. Setting it to Running lets the completion guards accept results.
                this.mclsSession = new SDownloadSession();
                this.mclsSession.Status = DataLoaderStatusesEnum.Running;
                this.mclsSession.TotalBytes = iTotalDownloadDataLength;
                this.mclsSession.StartTimestamp = DateTime.UtcNow;
                // Only the first request starts here; each later one is chained from
                // RequestComplete.
                this.InternalAsyncDownloadExecute();
            }
            catch (Exception exc)
            {
                IExceptionHandleMethod Owner = this;
                object[,] Params = { { nameof(iRequests), iRequests }, { nameof(iTotalDownloadDataLength), iTotalDownloadDataLength }, { nameof(iResultHandler), iResultHandler } };
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.PublicMethod, Owner, typeof(CDataLoader), Params, exc);
            }
        }

#region Private

        /// <summary>
        /// Shared by every callback; its Status gates which completions are processed.
        /// </summary>
        private SDownloadSession mclsSession;
        /// <summary>
        /// Pending requests, locked while being dequeued.
        /// </summary>
        private Queue<SUniqueRequest> mclsRequests;
        /// <summary>
        /// May be null, in which case requests chain without any notification.
        /// </summary>
        private Func<CDataLoader, SUniqueRequest, SUniqueResponse, bool> mclsResultHandler;

        /// <summary>
        /// Adds the byte count of the last progress snapshot to the total. For example,
        /// DownloadedBytes 1000 and a snapshot Value of 250 give 1250.
        /// </summary>
        private void RequestComplete(SUniqueRequestPackageResponse iResult)
        {
            try
            {
                this.mclsSession.DownloadedBytes += this.mclsSession.CurrentProgress.Value;
                // Cleared before branching, so a finished session shows no request in flight.
                this.mclsSession.CurrentRequest = null;
                this.mclsSession.CurrentProgress = null;

                if (iResult.Exception == null)
                {
                    // Any faulty entry ends the session with all faults merged into one
                    // CException, and no successful entries from this result are stored.
                    if (iResult.Faulty.Count > 0)
                    {
                        CException clsException = CExceptionService.ExceptionsUnite(new List<CException>(iResult.Faulty.Values));

                        this.SessionFinish(clsException);
                    }
                    else
                    {
                        foreach (KeyValuePair<SUniqueRequest, SUniqueResponse> clsResultInfo in iResult.Successful)
                        {
                            // Dictionary.Add throws on a duplicate request key, and that exception
                            // lands in this method's catch.
                            this.mclsSession.CompleteRequests.Add(clsResultInfo.Key, clsResultInfo.Value);

                            if (this.mclsResultHandler != null)
                            {
                                // The handler's Target is null when the handler is a static
                                // method.
                                CThreadingManager.WorkThreadCodeExecute
                                (
                                    this.mclsResultHandler.Target,
                                    () =>
                                    {
                                        // Starts false, so the next request is dequeued only when
                                        // the handler returns true.
                                        bool blnContinue = false;
                                        CExceptionService.CodeInCompositeErrorExecute
                                        (
                                            () =>
                                            {
                                                blnContinue = this.mclsResultHandler(this, clsResultInfo.Key, clsResultInfo.Value);
                                            }
                                        );

                                        if (blnContinue == true)
                                        {
                                            this.InternalAsyncDownloadExecute();
                                        }
                                    }
                                );
                            }
                            else
                            {
                                // With no handler, the next request starts straight away.
                                this.InternalAsyncDownloadExecute();
                            }
                        }
                    }
                }
                else
                {
                    // An exception on the whole package ends the session with it.
                    this.SessionFinish(iResult.Exception);
                }
            }
            catch (Exception exc)
            {
                IExceptionHandleMethod Owner = this;
                object[,] Params = { { nameof(iResult), iResult } };
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.PrivateMethod, Owner, typeof(CDataLoader), Params, exc);
            }
        }

        private void InternalAsyncDownloadExecute()
        {
            try
            {
                SUniqueRequest clsRequest = null;
                // Count and Dequeue happen under one lock so they agree with each other.
                lock (this.mclsRequests)
                {
                    if (this.mclsRequests.Count > 0)
                    {
                        clsRequest = this.mclsRequests.Dequeue();
                    }
                }

                if (clsRequest != null)
                {
                    // Each request gets its own CProgress reporting to OnProgress. The initial
                    // snapshot is stored at once, so CurrentProgress is set before the first
                    // report arrives.
                    CProgress clsProgress = new CProgress();
                    clsProgress.Subscribe(this.OnProgress);

                    this.mclsSession.CurrentRequest = clsRequest;
                    this.mclsSession.CurrentProgress = clsProgress.DataGet();

                    Task<SUniqueRequestPackageResponse> clsResult = CRequestManager.AsyncUniqueRequestExecute(CPolyglotConst.ServerLogicURL, clsProgress, SerializationModesEnum.Protocore, clsRequest);

                    // The continuation goes to DownloadComplete on success and to DownloadFailed
                    // on failure.
                    CTask.TaskContinue(this, TaskThreadingTypesEnum.AsyncLockFreeUnordered, clsResult, DownloadComplete, DownloadFailed);
                }
                else
                {
                    // An empty queue is the normal end of a session, so no exception is recorded.
                    this.SessionFinish(null);
                }
            }
            catch (Exception exc)
            {
                IExceptionHandleMethod Owner = this;
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.PrivateMethod, Owner, typeof(CDataLoader), null, exc);
            }
        }

        /// <summary>
        /// Sets Status to Idle first, so completions that arrive later are ignored. The handler
        /// gets (this, null, null) and reads Session.Exception to learn the outcome; it is null
        /// after a normal end.
        /// </summary>
        private void SessionFinish(CException iException)
        {
            try
            {
                this.mclsSession.Status = DataLoaderStatusesEnum.Idle;
                this.mclsSession.FinishTimestamp = DateTime.UtcNow;
                this.mclsSession.Exception = iException;

                if (this.mclsResultHandler != null)
                {
                    CThreadingManager.WorkThreadCodeExecute
                    (
                        this.mclsResultHandler.Target,
                        () =>
                        {
                            CExceptionService.CodeInCompositeErrorExecute
                            (
                                () =>
                                {
                                    this.mclsResultHandler(this, null, null);
                                }
                            );
                        }
                    );
                }
            }
            catch (Exception exc)
            {
                IExceptionHandleMethod Owner = this;
                object[,] Params = { { nameof(iException), iException } };
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.PrivateMethod, Owner, typeof(CDataLoader), Params, exc);
            }
        }

        private void DownloadComplete(object iOwner, SUniqueRequestPackageResponse iResult)
        {
            try
            {
                // Results arriving when the session is not Running are dropped.
                if (this.mclsSession.Status == DataLoaderStatusesEnum.Running)
                {
                    this.RequestComplete(iResult);
                }
            }
            catch (Exception exc)
            {
                IExceptionHandleMethod Owner = this;
                object[,] Params = { { nameof(iOwner), iOwner }, { nameof(iResult), iResult } };
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.PrivateAsyncCompleteMethod, Owner, typeof(CDataLoader), Params, exc);
            }
        }

        private void DownloadFailed(object iOwner, Task<SUniqueRequestPackageResponse> iTask, CException iException)
        {
            try
            {
                // A failed task ends a running session with that task's exception.
                if (this.mclsSession.Status == DataLoaderStatusesEnum.Running)
                {
                    this.SessionFinish(iException);
                }
            }
            catch (Exception exc)
            {
                IExceptionHandleMethod Owner = this;
                object[,] Params = { { nameof(iOwner), iOwner }, { nameof(iTask), iTask }, { nameof(iException), iException } };
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.PrivateAsyncCompleteMethod, Owner, typeof(CDataLoader), Params, exc);
            }
        }
        private void OnProgress(CProgress iProgress)
        {
            try
            {
                // Replaces the snapshot with the latest progress; RequestComplete later adds its
                // Value to DownloadedBytes.
                this.mclsSession.CurrentProgress = iProgress.DataGet();
            }
            catch (Exception exc)
            {
                IExceptionHandleMethod Owner = this;
                object[,] Params = { { nameof(iProgress), iProgress } };
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.PrivateAsyncCompleteMethod, Owner, typeof(CDataLoader), Params, exc);
            }
        }

        /// <summary>
        /// A running session ends with the error and the handler is notified. Otherwise the
        /// exception is rethrown, caught below, and passed on as PublicExceptionHandleMethod.
        /// </summary>
        void IExceptionHandleMethod.ExceptionHandle(CException iException)
        {
            try
            {
                // The null check covers a constructor that failed before the session was assigned.
                if (this.mclsSession != null && this.mclsSession.Status == DataLoaderStatusesEnum.Running)
                {
                    this.SessionFinish(iException);
                }
                else
                {
                    throw iException;
                }
            }
            catch (Exception exc)
            {
                IExceptionHandleMethod Owner = this;
                object[,] Params = { { nameof(iException), iException } };
                CExceptionService.ExceptionHandle(MethodErrorHandleTypesEnum.PublicExceptionHandleMethod, Owner, typeof(CDataLoader), Params, exc);
            }
        }

        #endregion
    }
}
