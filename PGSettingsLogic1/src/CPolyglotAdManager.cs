/*
 * Keeps a list of ads fetched from the server and picks the next one to show, skipping any ad
 * whose show interval has not yet passed since its last showing. ApplicationDataSet stores the
 * user and device identity, and AdsDataLoad uses it to ask the server for ads. IsAdsLoaded reports
 * whether a list has been stored, and NextAdDataGet returns one ad and records the time it was
 * shown. Every member wraps its body in the CExceptionService BeforeBodyProcess and
 * AfterBodyProcess (or AfterFinalizerProcess) pattern. The ManualResetEvent is reset while work is
 * in progress and set again afterwards, so that ChildObjectsDispose can wait for running work
 * before disposal goes on.
 */
using System.Collections.Generic;
using System.Threading;
using GalroRio;
using AIThreadingManager1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using ElvaNix;
using System;

namespace PGSettingsLogic1
{
    /// <summary>
    /// Класс PolyglotAdManager
    /// v1.0.0
    /// </summary>
    public class CPolyglotAdManager : IExceptionHandle, IDisposable, IChildObjectsDisposeMethod
    {
        #region Delegates & Events

        /// <summary>
        /// Raised through IExceptionHandle when CExceptionService reports an error for this
        /// instance; the interface members below give that service a way to invoke, read, add and
        /// remove handlers.
        /// </summary>
        public event OnErrorOccurredDelegate OnErrorOccurred;

        /// <summary>
        /// Calls the event directly, so whoever triggers this must make sure a handler is attached.
        /// </summary>
        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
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

        #region Class fields

        /// <summary>
        /// Поле IsInitialized класса PolyglotAdManager
        /// v1.0.0
        /// </summary>
        private bool mblnIsInitialized = false;
        /// <summary>
        /// Поле IsInitialized класса PolyglotAdManager
        /// v1.0.0
        /// </summary>
        public bool IsInitialized
        {
            // A plain flag with no side effects, but Dispose checks it, and nothing in this class
            // sets it to true, so the owner has to set it for disposal to run.
            get { return mblnIsInitialized; }
            set { mblnIsInitialized = value; }
        }

        /// <summary>
        /// Объект PolyglotAdManager
        /// v1.0.0
        /// </summary>
        private static CPolyglotAdManager mclsPolyglotAdManager;
        /// <summary>
        /// A process-wide holder for a shared instance that the caller assigns. It is never filled
        /// automatically, so the getter returns null until something sets it.
        /// </summary>
        public static CPolyglotAdManager Current
        {
            get
            {
                IExceptionHandle interfaceValue = null;
                object[,] paramsValue = null;
                Type type = typeof(CPolyglotAdManager);
                string methodName = "get_Current()";
                CPolyglotAdManager getResult = default(CPolyglotAdManager);

                Exception bodyException = null;
                CException methodException = null;

                CException bodyComposite = null;

                try
                {
                    // The interface value is null here because the accessor is static and has no
                    // instance to report errors against.
                    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StandartMethods, interfaceValue, type, methodName, ref bodyComposite);

                    getResult = mclsPolyglotAdManager;
                }
                catch (Exception e)
                {
                    bodyException = e;
                }

                // Any exception from the body is not rethrown here but handed to AfterBodyProcess,
                // so on failure the getter returns the default null.
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StandartMethods, interfaceValue, bodyException, bodyComposite, paramsValue, methodException);

                return getResult;
            }
            set
            {
                IExceptionHandle interfaceValue = null;
                object[,] paramsValue = new object[, ]
                {
                    {
                        "value", value
                    }
                };
                Type type = typeof(CPolyglotAdManager);
                string methodName = "set_Current(PGSettingsLogic1.CPolyglotAdManager)";

                Exception bodyException = null;
                CException methodException = null;

                CException bodyComposite = null;

                try
                {
                    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StandartMethods, interfaceValue, type, methodName, ref bodyComposite);

                    // Replaces the shared instance without disposing the previous one.
                    mclsPolyglotAdManager = value;
                }
                catch (Exception e)
                {
                    bodyException = e;
                }

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StandartMethods, interfaceValue, bodyException, bodyComposite, paramsValue, methodException);
            }
        }

        /// <summary>
        /// Поле Random класса PolyglotAdManager
        /// v1.0.0
        /// </summary>
        private Random mclsRandom;

        /// <summary>
        /// Поле ApplicationData класса PolyglotAdManager
        /// v1.0.0
        /// </summary>
        private SApplicationData mclsApplicationData = default(SApplicationData);

        /// <summary>
        /// Поле AdsData класса CPolyglotAdManager
        /// v1.0.0
        /// </summary>
        private List<SPolyglotAdInfo> mlstAdsData = null;

        /// <summary>
        /// Поле DisposeBeginning класса PolyglotAdManager
        /// v1.0.0
        /// </summary>
        private bool mblnDisposeBeginning = false;
        /// <summary>
        /// Поле DisposeEvent класса PolyglotAdManager
        /// v1.0.0
        /// </summary>
        private ManualResetEvent mclsDisposeEvent;

        #endregion

        #region Constructor & Destructor

        /// <summary>
        /// Constructor класса PolyglotAdManager
        /// v1.0.0
        /// </summary>
        public CPolyglotAdManager()
        {
            IExceptionHandle interfaceValue = this;
            object[,] paramsValue = null;
            Type type = typeof(CPolyglotAdManager);
            string methodName = "CPolyglotAdManager()";

            Exception bodyException = null;
            CException methodException = null;

            CException bodyComposite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StandartConstructorMethods, interfaceValue, type, methodName, ref bodyComposite);

                // The event starts signalled, so a dispose that happens before any load or
                // selection does not wait.
                mclsDisposeEvent = new ManualResetEvent(true);
                mclsRandom = new Random();
            }
            catch (Exception e)
            {
                bodyException = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StandartConstructorMethods, interfaceValue, bodyException, bodyComposite, paramsValue, methodException);
        }

        /// <summary>
        /// Destructor класса PolyglotAdManager
        /// v1.0.0
        /// </summary>
        ~CPolyglotAdManager()
        {
            IExceptionHandle interfaceValue = this;

            // The finalizer hands only the instance to CExceptionService and does not touch the
            // event or the ad list.
            CExceptionService.DestructorProcess(interfaceValue);
        }

        #endregion

        #region Interface implementations

        #region IDisposable
        /// <summary>
        /// Метод Dispose Класса PolyglotAdManager
        /// v1.0.0
        /// </summary>
        public void Dispose()
        {
            // Disposal runs only when IsInitialized is true; otherwise the call does nothing.
            if (mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this, null);
            }
        }
        #endregion
        #region IChildObjectsDisposeMethod
        /// <summary>
        /// Метод ChildObjectsDispose класса PolyglotAdManager
        /// v1.0.0
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            IExceptionHandle interfaceValue = this;
            object[,] paramsValue = null;
            Type type = typeof(CPolyglotAdManager);
            string methodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";

            Exception bodyException = null;
            CException methodException = null;

            CException bodyComposite = null;

            try
            {
                CExceptionService.BeforeBodyProcess
                (
                    MethodErrorHandleTypesEnum.StandartDisposeMethods,
                    interfaceValue,
                    type,
                    methodName,
                    ref bodyComposite
                );
                try
                {
                    // Raising this flag first stops a later AsyncAdsDataLoad from sending a
                    // request. The same field is also passed by reference into the server request,
                    // so a request already running can see it.
                    mblnDisposeBeginning = true;

                    // Waits until the running load or selection sets the event, but no longer than
                    // CPolyglotConst.ServerRequestTimeout. If the wait times out, disposal
                    // continues anyway.
                    mclsDisposeEvent.WaitOne(CPolyglotConst.ServerRequestTimeout);
                }
                catch (Exception methodCompositeException)
                {
                    // A failure during the wait is added to the composite exception, so the outer
                    // catch and AfterBodyProcess still run in their usual order.
                    CExceptionService.CompositeExceptionElementAdd(bodyComposite, methodCompositeException);
                }
            }
            catch (Exception e)
            {
                bodyException = e;
            }

            // Body and composite errors are reported together here once the dispose steps are
            // done.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StandartDisposeMethods, interfaceValue, bodyException, bodyComposite, paramsValue, methodException);
        }
        #endregion

        #endregion

        #region Public methods

        /// <summary>
        /// Метод ApplicationDataSet класса PolyglotAdManager
        /// v1.0.0
        /// </summary>
        public void ApplicationDataSet(SApplicationData iApplicationData)
        {
            IExceptionHandle interfaceValue = this;
            object[,] paramsValue = new object[, ]
            {
                {
                    "iApplicationData", iApplicationData
                }
            };
            Type type = typeof(CPolyglotAdManager);
            string methodName = "ApplicationDataSet(GarviViaCommonLogicDecl1.SApplicationData)";

            Exception bodyException = null;
            CException methodException = null;

            CException bodyComposite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StandartMethods, interfaceValue, type, methodName, ref bodyComposite);

                // The stored data supplies CurrentUser.ID and DeviceID to the request in
                // AsyncAdsDataLoad, so call this before AdsDataLoad.
                mclsApplicationData = iApplicationData;
            }
            catch (Exception e)
            {
                bodyException = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StandartMethods, interfaceValue, bodyException, bodyComposite, paramsValue, methodException);
        }

        /// <summary>
        /// Метод AdsDataLoad класса PolyglotAdManager
        /// v1.0.0
        /// </summary>
        public void AdsDataLoad()
        {
            IExceptionHandle interfaceValue = this;
            object[,] paramsValue = null;
            Type type = typeof(CPolyglotAdManager);
            string methodName = "AdsDataLoad()";

            CException methodException = null;

            CException finalizerComposite = null;
            Exception finalizerException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StandartMethods, interfaceValue, type, methodName, ref finalizerComposite);
                // Resetting marks work as in progress so that ChildObjectsDispose waits for the
                // handoff to the worker code.
                mclsDisposeEvent.Reset();

                // The request itself runs in AsyncAdsDataLoad through CThreadingManager. That
                // method resets and sets the same event on its own, so it does not rely on this
                // method's finally block.
                CThreadingManager.WorkThreadCodeExecute
                (
                    this,
                    () =>
                    {
                        AsyncAdsDataLoad();
                    }
                );
            }
            catch (Exception e)
            {
                methodException = CExceptionService.MethodExceptionCreate(interfaceValue, e);
            }
            finally
            {
                try
                {
                    // The finalizer opens a new composite so that a failure while setting the
                    // event is collected rather than lost, and the error from the body stays in
                    // methodException.
                    finalizerComposite = CExceptionService.CompositeExceptionOpen();
                    try
                    {
                        mclsDisposeEvent.Set();
                    }

                    catch (Exception e)
                    {
                        CExceptionService.CompositeExceptionElementAdd(finalizerComposite, e);
                    }
                }
                catch (Exception e)
                {
                    finalizerException = e;
                }

                // AfterFinalizerProcess receives the body error and the finalizer errors
                // separately, so a failure in either one is reported.
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.StandartMethods, interfaceValue, methodException, finalizerComposite, finalizerException, paramsValue);
            }
        }
        /// <summary>
        /// Метод AsyncAdsDataLoad класса PolyglotAdManager
        /// v1.0.0
        /// </summary>
        private void AsyncAdsDataLoad()
        {
            IExceptionHandle interfaceValue = this;
            object[,] paramsValue = null;
            Type type = typeof(CPolyglotAdManager);
            string methodName = "AsyncAdsDataLoad()";

            CException methodException = null;

            CException finalizerComposite = null;
            Exception finalizerException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OpenMethodProcess, interfaceValue, type, methodName, ref finalizerComposite);
                // Resets again on the worker path, so a dispose that starts during the server
                // request waits for it up to the timeout.
                mclsDisposeEvent.Reset();

                // When disposal has already begun, no request is sent and the stored list is left
                // as it is.
                if (mblnDisposeBeginning == false)
                {
                    // The request names the constant application ID, converts the runtime type to
                    // a platform value, and takes the user and device IDs from the data stored by
                    // ApplicationDataSet.
                    SAdsGet1Params clsAdsGet1Params = new SAdsGet1Params
                    {
                        ApplicationID = CPolyglotConst.APPLICATION_ID,
                        PlatformType = CEnumConvert.PlatformType4Convert(CExceptionService.RuntimeType),
                        UserID = mclsApplicationData.CurrentUser.ID,
                        DeviceID = mclsApplicationData.DeviceID,
                    };
                    
                    // Runs a server request by assembly name and request class name, passing the
                    // event and the dispose flag by reference so the request can react to a
                    // dispose that starts while it runs.
                    SAdsGet1Result clsResult = CCommon.UniqueRequestExecute<SAdsGet1Result>("GarviViaServerLogic1", "GarviViaServerLogic1.CAdsGet1UniqueRequest", clsAdsGet1Params, mclsDisposeEvent, null, ref mblnDisposeBeginning);

                    // A null result leaves any earlier list in place, so IsAdsLoaded keeps
                    // reporting whatever was loaded before.
                    if (clsResult != null)
                    {
                        // The items are built into a local list first, and the field is assigned
                        // only after every item has been copied. Readers therefore see either the
                        // old list or the complete new one.
                        List<SPolyglotAdInfo> lstAdsData = new List<SPolyglotAdInfo>();

                        foreach (SAdsGet1AdData clsItem in clsResult.Ads)
                        {
                            SPolyglotAdInfo clsAd = new SPolyglotAdInfo();
                            clsAd.ID = clsItem.ID;
                            clsAd.ShowInterval = clsItem.ShowInterval;
                            clsAd.AdData = new SAdData();
                            clsAd.AdData.MainFileName = clsItem.MainFileName;
                            clsAd.AdData.Files = clsItem.Files;

                            lstAdsData.Add(clsAd);
                        }

                        // The new items are fresh SPolyglotAdInfo objects, so show dates recorded
                        // on items of the old list are not carried over.
                        mlstAdsData = lstAdsData;
                    }
                }
            }
            catch (Exception e)
            {
                methodException = CExceptionService.MethodExceptionCreate(interfaceValue, e);
            }
            finally
            {
                try
                {
                    finalizerComposite = CExceptionService.CompositeExceptionOpen();
                    try
                    {
                        mclsDisposeEvent.Set();
                    }

                    catch (Exception e)
                    {
                        CExceptionService.CompositeExceptionElementAdd(finalizerComposite, e);
                    }
                }

                catch (Exception e)
                {
                    finalizerException = e;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.OpenMethodProcess, interfaceValue, methodException, finalizerComposite, finalizerException, paramsValue);
            }
        }

        /// <summary>
        /// Метод IsAdsLoaded класса PolyglotAdManager
        /// v1.0.0
        /// </summary>
        public bool IsAdsLoaded()
        {
            IExceptionHandle interfaceValue = this;
            object[,] paramsValue = null;
            Type type = typeof(CPolyglotAdManager);
            string methodName = "IsAdsLoaded()";
            bool getResult = false;

            Exception bodyException = null;
            CException methodException = null;

            CException bodyComposite = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StandartMethods, interfaceValue, type, methodName, ref bodyComposite);

                // Returns true whenever a list is stored, even an empty one from a reply with no
                // ads.
                if (mlstAdsData != null)
                {
                    getResult = true;
                }
            }
            catch (Exception e)
            {
                bodyException = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StandartMethods, interfaceValue, bodyException, bodyComposite, paramsValue, methodException);

            return getResult;
        }

        public SAdData NextAdDataGet()
        {
            IExceptionHandle interfaceValue = this;
            object[,] paramsValue = null;
            Type type = typeof(CPolyglotAdManager);
            string methodName = "NextAdDataGet()";
            SAdData clsGetResult = default(SAdData);

            CException methodException = null;

            CException finalizerComposite = null;
            Exception finalizerException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StandartMethods, interfaceValue, type, methodName, ref finalizerComposite);
                // Resetting during selection makes a dispose wait until the show date has been
                // recorded.
                mclsDisposeEvent.Reset();

                if (mlstAdsData != null)
                {
                    // The list is replaced by the arrangement returned by RandomArrangeElementsGet
                    // using the shared Random, and the scan below walks that order. Which ad wins
                    // among several eligible ones therefore depends on this arrangement.
                    mlstAdsData = CPolyglotCommonLogic.RandomArrangeElementsGet(mclsRandom, mlstAdsData);

                    foreach (SPolyglotAdInfo clsItem in mlstAdsData)
                    {
                        // Negating the comparison sorts the dates newest first after converting
                        // them to UTC, so index 0 holds the most recent showing.
                        clsItem.ShowDates.Sort((iFirstValue, iSecondValue) =>
                        {
                            return -1 * iFirstValue.ToUniversalTime().CompareTo(iSecondValue.ToUniversalTime());
                        });

                        DateTime dtmNowTime = DateTime.UtcNow;

                        // An ad that has never been shown is chosen at once, whatever its
                        // interval.
                        if (clsItem.ShowDates.Count > 0)
                        {
                            // An ad that has been shown but has no interval is never chosen again,
                            // which makes it a one-time ad.
                            if (clsItem.ShowInterval == null)
                            {
                                continue;
                            }

                            // Because of the descending sort, this is the latest show time.
                            DateTime dtmLastShowDate = clsItem.ShowDates[0];

                            dtmLastShowDate = dtmLastShowDate.ToUniversalTime();
                            // Skips the ad while the last show plus the interval has not yet
                            // passed. Example: shown at 10:00 UTC with a 30-minute interval, the
                            // ad is skipped at 10:20 and at exactly 10:30, and becomes eligible at
                            // 10:31.
                            if (dtmLastShowDate.Add((TimeSpan) clsItem.ShowInterval) >= dtmNowTime)
                            {
                                continue;
                            }
                        }

                        // The first eligible ad in the arranged order wins. Its current UTC time
                        // is appended to its show dates, so the interval check starts counting
                        // from now on the next call.
                        clsGetResult = clsItem.AdData;
                        clsItem.ShowDates.Add(dtmNowTime);

                        // Stops after one ad, so each call records at most one showing.
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                methodException = CExceptionService.MethodExceptionCreate(interfaceValue, e);
            }
            finally
            {
                try
                {
                    finalizerComposite = CExceptionService.CompositeExceptionOpen();
                    try
                    {
                        mclsDisposeEvent.Set();
                    }

                    catch (Exception e)
                    {
                        CExceptionService.CompositeExceptionElementAdd(finalizerComposite, e);
                    }
                }
                catch (Exception e)
                {
                    finalizerException = e;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.StandartMethods, interfaceValue, methodException, finalizerComposite, finalizerException, paramsValue);
            }

            // Returns default(SAdData) when no list is loaded, when no ad is eligible, or when the
            // body failed, because exceptions are reported but not rethrown.
            return clsGetResult;
        }

        #endregion
    }
}
