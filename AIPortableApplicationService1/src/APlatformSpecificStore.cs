/*
 * Provides an abstract base for a platform app store that keeps one shared license record,
 * `mclsLicenseInfo`, and lets derived classes supply the platform calls through abstract hooks.
 * `SettingsApply` must run first because it creates that record and the product table that the
 * other members lock and read. Derived classes launch store tasks through `TaskCompletionSetup`,
 * which logs each task into the record and runs a success action when the task completes. They
 * also persist the record through `LicenseCacheCreate` and restore it through
 * `CachedApplicationLicenseGet`. Events are raised on the main thread, and nearly every public
 * call runs inside `CExceptionService.ErrorHandle`.
 */
using GalroRio;
using AIPortableService2;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using AIThreadingManager1;

namespace AIPortableApplicationService1
{
    /// <summary>
    /// Also takes part in the shared error and dispose framework through `IExceptionHandle` and
    /// `IChildObjectsDisposeMethod`.
    /// </summary>
    public abstract class APlatformSpecificStore: IChildObjectsDisposeMethod, IExceptionHandle, IDisposable
    {
        #region Constructors, destructors and initialization...
        public APlatformSpecificStore()
        {
        }
        #endregion
        #region Constructors, destructors and initialization...
        /// <summary>
        /// Gates `Dispose`: if this is still false, `Dispose` does nothing.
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
        private bool mblnIsInitialized;

        public event OnErrorOccurredDelegate OnErrorOccurred;
        /// <summary>
        /// Raises `OnErrorOccurred` directly, with no null check on the event.
        /// </summary>
        void IExceptionHandle.OnErrorOccuredInvoke(CException iException) { OnErrorOccurred(this, iException); }
        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet() { return OnErrorOccurred; }
        void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler) { OnErrorOccurred += iOnErrorOccurredHandler; }
        void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler) { OnErrorOccurred -= iOnErrorOccurredHandler; }

        /// <summary>
        /// Hands cleanup to `CExceptionService` only for an initialized instance, so disposing an
        /// uninitialized store is a no-op.
        /// </summary>
        public void Dispose()
        {
            if (mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this);
            }
        }

        /// <summary>
        /// The finalizer always goes through `DestructorProcess`, whether or not the instance was
        /// initialized.
        /// </summary>
        ~APlatformSpecificStore()
        {
            CExceptionService.DestructorProcess(this);
        }
        #endregion
        #region Static members...
        /// <summary>
        /// Fixed name for the license cache store, left for derived classes to use when persisting.
        /// </summary>
        protected const string LICENSE_CACHE_STORE_NAME = "C89B2DA1-FF7A-43C0-8913-5B48A5E645F7.cache";
        /// <summary>
        /// Caps both the `StoreMessages` and `StoreTasksInfo` histories; once an append makes a
        /// list longer than 10, its oldest entry is dropped.
        /// </summary>
        protected const int INFORMATION_ITEM_COUNT_LIMIT = 10;
        #endregion

        #region License caching...
        /// <summary>
        /// Persists the given license record; `Promote` and `DiscountCodeSave` call it on a work
        /// thread with the shared record.
        /// </summary>
        protected abstract void LicenseCacheCreate(SApplicationLicenseInfo iLicenseInfo);

        /// <summary>
        /// Serializes the record in data mode so a derived class can write it to its cache;
        /// `CachedApplicationLicenseGet` reads the bytes back.
        /// </summary>
        protected static byte[] ApplicationLicenseCacheGet(SApplicationLicenseInfo iLicenseInfo)
        {
            byte[] retResult = default(byte[]);

            retResult = CSerializer.ObjectSerialize(iLicenseInfo, SerializationModesEnum.Data);

            return retResult;
        }

        /// <summary>
        /// Appends the exception's description to the message. If describing the exception throws,
        /// the text of that second exception is appended instead, so a message is still stored.
        /// </summary>
        protected static void StoreMessageAppend(SApplicationLicenseInfo iTargetLicenseInfo, String iMessage, Exception iException)
        {
            String message = iMessage;
            try
            {
                message += Environment.NewLine + "exception: " + Environment.NewLine + CExtensions.SafeDescriptionGet(iException);
            }
            catch (Exception exc)
            {
                message += Environment.NewLine + "iException.ToString() problem: " + Environment.NewLine + exc.ToString();
            }

            StoreMessageAppend(iTargetLicenseInfo, message);
        }

        /// <summary>
        /// Stamps the message with UTC time, the current stack view and the managed thread id under
        /// the record's lock. Adding an 11th entry removes entry 0, leaving 10.
        /// </summary>
        protected static void StoreMessageAppend(SApplicationLicenseInfo iTargetLicenseInfo, String iMessage)
        {
            lock (iTargetLicenseInfo)
            {
                SStoreMessage StoreMessage = new SStoreMessage();
                StoreMessage.Timestamp = DateTime.UtcNow;
                StoreMessage.Source = CExceptionService.CurrentStackStringViewGet();
                StoreMessage.ThreadID = Thread.CurrentThread.ManagedThreadId;
                StoreMessage.Message = iMessage;

                iTargetLicenseInfo.StoreMessages.Add(StoreMessage);

                if (iTargetLicenseInfo.StoreMessages.Count > INFORMATION_ITEM_COUNT_LIMIT)
                {
                    iTargetLicenseInfo.StoreMessages.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Restores a cached record into the target and returns true. If the bytes fail to
        /// deserialize, the exception is swallowed, the target is left untouched and the method
        /// returns false.
        /// </summary>
        protected static Boolean CachedApplicationLicenseGet(Byte[] iData, SApplicationLicenseInfo iTargetLicenseInfo)
        {
            Boolean retValid = default(Boolean);

            SApplicationLicenseInfo clsCachedLicenceInfo = null;
            try
            {
                clsCachedLicenceInfo = CSerializer.SerializedObjectGet<SApplicationLicenseInfo>(iData, SerializationModesEnum.Data);
            }
            catch
            {
            }

            if (clsCachedLicenceInfo != null)
            {
                lock (iTargetLicenseInfo)
                {
                    // Scalar fields are overwritten wholesale, including nulls from the cache.
                    iTargetLicenseInfo.Promoted = clsCachedLicenceInfo.Promoted;
                    iTargetLicenseInfo.PromotionDate = clsCachedLicenceInfo.PromotionDate;
                    iTargetLicenseInfo.PromotionReason = clsCachedLicenceInfo.PromotionReason;
                    iTargetLicenseInfo.AcquirementDate = clsCachedLicenceInfo.AcquirementDate;
                    iTargetLicenseInfo.DiscountCode = clsCachedLicenceInfo.DiscountCode;

                    iTargetLicenseInfo.ApplicationLicense = clsCachedLicenceInfo.ApplicationLicense;

                    // Purchase names and prices are cleared on restored entries, so cached data
                    // never supplies them.
                    if (iTargetLicenseInfo.ApplicationLicense != null)
                    {
                        iTargetLicenseInfo.ApplicationLicense.PurchaseName = null;
                        iTargetLicenseInfo.ApplicationLicense.PurchasePrice = null;
                    }

                    // Products are merged by key: a cached product replaces a target entry with
                    // the same id, and target entries absent from the cache stay in place.
                    foreach (KeyValuePair<String, SProductLicenseInfo> pair in clsCachedLicenceInfo.Products)
                    {
                        pair.Value.PurchaseName = null;
                        pair.Value.PurchasePrice = null;
                        iTargetLicenseInfo.Products[pair.Key] = pair.Value;
                    }
                }

                retValid = true;
            }

            return retValid;
        }

        /// <summary>
        /// Parses the universal sortable pattern "u" (a space between date and time, trailing Z) as
        /// UTC. Null or any other format yields null instead of throwing.
        /// </summary>
        protected static DateTime? CachedDateTimeGet(String iValue)
        {
            DateTime? retDate = default(DateTime?);

            DateTime dtValue;
            if (DateTime.TryParseExact(iValue, "u", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out dtValue))
            {
                retDate = dtValue;
            }

            return retDate;
        }
        #endregion

        #region Platfrom independent - control...
        /// <summary>
        /// Derived-class setup hook, run by `SettingsApply` after the shared state is reset.
        /// </summary>
        protected abstract void InternalSettingsApply();
        #endregion
        #region Platfrom independent - settings...
        /// <summary>
        /// Product table handed to the retry hook; replaced on each `SettingsApply` and on each
        /// retry that passes products.
        /// </summary>
        protected Dictionary<String, SProductInfo> mdicProducts;
        /// <summary>
        /// Resets the products and the license record before calling the hook, so the hook always
        /// starts from empty state. Calling it again discards any license data gathered so far, and
        /// the other members lock `mclsLicenseInfo`, so nothing else should run before it.
        /// </summary>
        public void SettingsApply()
        {
            CCodeProcessDelegate callCodeDelegate = delegate ()
            {
                mdicProducts = new Dictionary<string, SProductInfo>();
                mclsLicenseInfo = new SApplicationLicenseInfo();
                InternalSettingsApply();
            };

            CExceptionService.ErrorHandle(this, MethodErrorHandleTypesEnum.Default, callCodeDelegate);
        }
        #endregion
        #region Platfrom independent - receiving license information...
        /// <summary>
        /// Held for derived classes to track their store-information request.
        /// </summary>
        protected System.Threading.Tasks.Task mclsStoreInformationTask;

        /// <summary>
        /// Retries with the product table kept from the last call.
        /// </summary>
        public void LicenseInfoGetRetry()
        {
            CCodeProcessDelegate callCodeDelegate = delegate ()
            {
                InternalLicenseInfoGetRetry(mdicProducts);
            };

            CExceptionService.ErrorHandle(this, MethodErrorHandleTypesEnum.Default, callCodeDelegate);
        }

        /// <summary>
        /// Copies the caller's dictionary, so later changes made by the caller do not reach the
        /// stored table or the hook.
        /// </summary>
        public void LicenseInfoGetRetry(Dictionary<String, SProductInfo> iProducts)
        {
            CCodeProcessDelegate callCodeDelegate = delegate ()
            {
                mdicProducts = new Dictionary<string, SProductInfo>(iProducts);
                InternalLicenseInfoGetRetry(mdicProducts);
            };

            CExceptionService.ErrorHandle(this, MethodErrorHandleTypesEnum.Default, callCodeDelegate);
        }

        protected abstract void InternalLicenseInfoGetRetry(Dictionary<String, SProductInfo> iProducts);

        /// <summary>
        /// Waits up to the timeout for license information; the result meaning is defined by
        /// derived classes.
        /// </summary>
        public abstract bool LicenseInfoGetWait(TimeSpan iTimeout);
        #endregion
        #region Platfrom independent - events...
        public delegate void LicenseAquiredDelegate(PurchaseStatesEnum? iPurchaseState);
        public event LicenseAquiredDelegate OnLicenseAquired;
        /// <summary>
        /// Queues the event onto the main thread asynchronously, so the caller returns before
        /// handlers run. The null check happens there, so handlers subscribed up to that moment are
        /// called.
        /// </summary>
        protected void OnLicenseAquiredInvoke(PurchaseStatesEnum? iPurchaseState)
        {
            CCodeProcessDelegate callCodeDelegate = delegate ()
            {
                AIThreadingManager1.CThreadingManager.AsyncMainThreadCodeExecute(this, true, delegate ()
                {
                    if (OnLicenseAquired != null)
                    {
                        // Handler failures are gathered by the composite error path instead of
                        // escaping into the main-thread loop.
                        CExceptionService.CodeInCompositeErrorExecute(delegate ()
                        {
                            OnLicenseAquired(iPurchaseState);
                        });
                    }
                });
            };

            CExceptionService.ErrorHandle(this, MethodErrorHandleTypesEnum.Default, callCodeDelegate);
        }
        public delegate void LicenseRestoreFinishedDelegate();
        public event LicenseRestoreFinishedDelegate OnLicenseRestoreFinished;

        /// <summary>
        /// Same main-thread, asynchronous dispatch as `OnLicenseAquiredInvoke`, with no arguments.
        /// </summary>
        protected void OnLicenseRestoreFinishedInvoke()
        {
            CCodeProcessDelegate callCodeDelegate = delegate ()
            {
                AIThreadingManager1.CThreadingManager.AsyncMainThreadCodeExecute(this, true, delegate ()
                {
                    if (OnLicenseRestoreFinished != null)
                    {
                        CExceptionService.CodeInCompositeErrorExecute(delegate ()
                        {
                            OnLicenseRestoreFinished();
                        });
                    }
                });
            };

            CExceptionService.ErrorHandle(this, MethodErrorHandleTypesEnum.Default, callCodeDelegate);
        }

        public delegate void ProductConsumptionFinishedDelegate(APlatformSpecificStore iSender, String iProductID, String iTransactionID, ProductConsumptionResultsEnum iResult);
        public event ProductConsumptionFinishedDelegate OnProductConsumptionFinished;

        /// <summary>
        /// Same dispatch again; this store is passed as the sender together with the product,
        /// transaction and result.
        /// </summary>
        protected void OnProductConsumptionFinishedInvoke(string iProductID, string iTransactionID, ProductConsumptionResultsEnum iResult)
        {
            CCodeProcessDelegate callCodeDelegate = delegate ()
            {
                AIThreadingManager1.CThreadingManager.AsyncMainThreadCodeExecute(this, true, delegate ()
                {
                    if (OnProductConsumptionFinished != null)
                    {
                        CExceptionService.CodeInCompositeErrorExecute(delegate ()
                        {
                            OnProductConsumptionFinished(this, iProductID, iTransactionID, iResult);
                        });
                    }
                });
            };

            CExceptionService.ErrorHandle(this, MethodErrorHandleTypesEnum.Default, callCodeDelegate);
        }
        #endregion


        #region IChildObjectsDisposeMethod methods...
        /// <summary>
        /// Drops subscribers of two of the events on disposal; each is cleared in its own try block
        /// so one failure does not stop the other.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            CException compositeException = null;

            try
            {
                if (OnLicenseAquired != null)
                {
                    OnLicenseAquired = null;
                }
            }
            catch (Exception exc)
            {
                CExceptionService.CompositeExceptionElementAdd(compositeException, exc);
            }

            try
            {
                if (OnLicenseRestoreFinished != null)
                {
                    OnLicenseRestoreFinished = null;
                }
            }
            catch (Exception exc)
            {
                CExceptionService.CompositeExceptionElementAdd(compositeException, exc);
            }
        }
        #endregion
        
        #region Platform specific methods, like...
        /// <summary>
        /// Platform lifecycle hooks; empty by default.
        /// </summary>
        public virtual void Suspending()
        {
        }

        public virtual void Resuming()
        {
        }

        /// <summary>
        /// Default answer is false for platforms that do not override it.
        /// </summary>
        public virtual bool StorePageShow(String iAppID, StorePageModesEnum iMode)
        {
            bool retResult = default(bool);

            return retResult;
        }

        public virtual void PurchasesRecover()
        {
        }

        /// <summary>
        /// Marks the record promoted with the reason and the current UTC time on a work thread,
        /// then rewrites the cache. The cache write runs outside the lock.
        /// </summary>
        public void Promote(String iReason)
        {
            CCodeProcessDelegate callCodeDelegate = delegate ()
            {

                //... Store the promotion reason
                CThreadingManager.WorkThreadCodeExecute(this, delegate ()
                {
                    lock (mclsLicenseInfo)
                    {
                        mclsLicenseInfo.Promoted = true;
                        mclsLicenseInfo.PromotionDate = DateTime.UtcNow;
                        mclsLicenseInfo.PromotionReason = iReason;
                    }

                    LicenseCacheCreate(mclsLicenseInfo);
                });
            };

            CExceptionService.ErrorHandle(this, MethodErrorHandleTypesEnum.Default, callCodeDelegate);
        }

        /// <summary>
        /// The discount code is set on the calling thread, but the cache is written later on a work
        /// thread.
        /// </summary>
        public void DiscountCodeSave(String iDiscountCode)
        {
            CCodeProcessDelegate callCodeDelegate = delegate ()
            {
                //... Store discount code
                mclsLicenseInfo.DiscountCode = iDiscountCode;

                CThreadingManager.WorkThreadCodeExecute(this, delegate ()
                {
                    LicenseCacheCreate(mclsLicenseInfo);
                });
            };

            CExceptionService.ErrorHandle(this, MethodErrorHandleTypesEnum.Default, callCodeDelegate);
        }
        #endregion
        #region Platform independent - tasks...
        /// <summary>
        /// Shared license record. Members lock on this object, and `SettingsApply` replaces it with
        /// a new one.
        /// </summary>
        protected SApplicationLicenseInfo mclsLicenseInfo;

        /// <summary>
        /// Returns a clone taken under the lock, so callers get a consistent snapshot that later
        /// store updates do not change.
        /// </summary>
        public SApplicationLicenseInfo LicenseInfoGet()
        {
            SApplicationLicenseInfo retInfo = default(SApplicationLicenseInfo);

            lock (mclsLicenseInfo)
            {
                retInfo = CSerializer.ObjectClone<SApplicationLicenseInfo>(mclsLicenseInfo);
            }

            return retInfo;
        }

        /// <summary>
        /// Adapts an `Action` to the generic overload by returning true. The returned task is that
        /// overload's `Task&lt;bool&gt;`, typed as `Task`.
        /// </summary>
        protected Task TaskCompletionSetup<TInput>(String iTaskDescription, Task<TInput> iTask, SApplicationLicenseInfo iLicenseInfo, Action<SApplicationLicenseInfo, TInput> iSuccessAction)
        {
            Task retTask = default(Task);

            CCodeProcessFuncDelegate<Task> callCodeDelegate = () => TaskCompletionSetup<TInput, bool>(iTaskDescription, iTask, iLicenseInfo, (SApplicationLicenseInfo clsLicenseInfo, TInput iTaskResult) =>
            {
                iSuccessAction(clsLicenseInfo, iTaskResult);
                return true;
            });

            retTask = CExceptionService.ErrorHandle(this, MethodErrorHandleTypesEnum.Default, callCodeDelegate);

            return retTask;
        }

        /// <summary>
        /// Records the task in the license history before attaching the continuation, so the task
        /// appears as the recent one while it runs. Returns the continuation task, whose result
        /// comes from `TaskCompletionExecute`.
        /// </summary>
        protected Task<TResult> TaskCompletionSetup<TInput, TResult>(String iTaskDescription, Task<TInput> iTask, SApplicationLicenseInfo iLicenseInfo, Func<SApplicationLicenseInfo, TInput, TResult> iSuccessAction)
        {
            Task<TResult> retTask = default(Task<TResult>);

            CCodeProcessFuncDelegate<Task<TResult>> callCodeDelegate = delegate ()
            {
                // The state is read once here; `TaskCompletionExecute` overwrites it with the
                // final status.
                SLicenseInformationAquirementTaskInfo clsTaskInfo = new SLicenseInformationAquirementTaskInfo();
                clsTaskInfo.CreationDate = DateTime.UtcNow;
                clsTaskInfo.State = iTask.Status.ToString();
                clsTaskInfo.Description = iTaskDescription;

                lock (iLicenseInfo)
                {
                    iLicenseInfo.RecentLicenseInformationTaskInfo = clsTaskInfo;
                    iLicenseInfo.StoreTasksInfo.Add(clsTaskInfo);

                    if (iLicenseInfo.StoreTasksInfo.Count > INFORMATION_ITEM_COUNT_LIMIT)
                    {
                        iLicenseInfo.StoreTasksInfo.RemoveAt(0);
                    }
                }

                // The continuation runs on the default scheduler with the threading manager's
                // token. If that token is cancelled before the continuation starts, the
                // continuation is cancelled and the success action never runs.
                retTask = iTask.ContinueWith(iInitialTask => TaskCompletionExecute(iInitialTask, iLicenseInfo, clsTaskInfo, iSuccessAction), CThreadingManager.CancellationTokenGet(), System.Threading.Tasks.TaskContinuationOptions.PreferFairness, System.Threading.Tasks.TaskScheduler.Default);

                return retTask;
            };

            retTask = CExceptionService.ErrorHandle(this, MethodErrorHandleTypesEnum.Default, callCodeDelegate);

            return retTask;
        }

        /// <summary>
        /// Writes the task's outcome into its history entry, clears the recent-task marker, and
        /// returns the success action's result. For cancelled, faulted or failing cases it returns
        /// `default(TResult)`, such as false for the bool path.
        /// </summary>
        private TResult TaskCompletionExecute<TInput, TResult>(Task<TInput> iInitialTask, SApplicationLicenseInfo iLicenseInfo, SLicenseInformationAquirementTaskInfo iTaskInfo, Func<SApplicationLicenseInfo, TInput, TResult> iSuccessAction)
        {
            TResult retResult = default(TResult);

            CCodeProcessDelegate callCodeDelegate = delegate ()
            {
                bool blnSuccess = false;

                //... Defining status
                String strOutcome = null;
                // Check order matters: `IsCompleted` is also true for cancelled and faulted tasks,
                // so the completed branch is reached only for a task that ran to completion.
                if (iInitialTask.IsCanceled)
                {
                    strOutcome = "IsCanceled";
                }
                else if (iInitialTask.IsFaulted)
                {
                    // A faulted task stores its exception description as the outcome text.
                    strOutcome = CExtensions.SafeDescriptionGet(iInitialTask.Exception);
                }
                else if (iInitialTask.IsCompleted)
                {
                    strOutcome = "IsCompleted";
                    blnSuccess = true;
                }
                else
                {
                    // Fallback text for a task that has not finished.
                    strOutcome = "неопределённый результат";
                }

                lock (iLicenseInfo)
                {
                    iTaskInfo.StateDescription = strOutcome;
                    iTaskInfo.State = iInitialTask.Status.ToString();
                    iTaskInfo.CompleteDate = DateTime.UtcNow;

                    // Cleared whatever the outcome, so a finished task is never reported as the
                    // current one.
                    iLicenseInfo.RecentLicenseInformationTaskInfo = null;
                }


                // The success action runs outside the lock and only for a task that ran to
                // completion, so reading `Result` here does not throw.
                if (blnSuccess)
                {
                    retResult = iSuccessAction(iLicenseInfo, iInitialTask.Result);
                }
            };

            // Logging mode is used here, unlike the default mode elsewhere.
            CExceptionService.ErrorHandle(this, MethodErrorHandleTypesEnum.Logging, callCodeDelegate);

            return retResult;

        }
        #endregion
        #region Platfrom independent - processing...
        /// <summary>
        /// Platform-specific purchase and consumption requests; consumption results are reported
        /// through `OnProductConsumptionFinishedInvoke`.
        /// </summary>
        public abstract void ProductPurchaseRequest(String iProductID);
        public abstract void ProductConsumptionRequest(String iProductID);
        #endregion
    }
}
