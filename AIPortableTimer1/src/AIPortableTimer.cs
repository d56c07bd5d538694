/*
 * Wraps System.Threading.Timer in a timer that can be started, stopped and given a new interval,
 * and that delivers each tick to the thread pool, to the main thread or to a worker thread through
 * CThreadingManager. Every start stamps the underlying Timer with a session Guid kept in the
 * shared SPortableTimerState. A tick runs user code only while that Guid still matches, so Stop
 * and IntervalSet cut off ticks already queued. Single-event and delay modes both build a one-shot
 * Timer, and delay mode re-arms it after the handler returns. A registry of dispatching threads
 * and a counted ManualResetEvent let disposal and TimerEventFinishWait wait for running callbacks,
 * and every method runs inside the CExceptionService prologue and epilogue pattern.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.Serialization;
using GalroRio;
using AIThreadingManager1;

namespace AIPortableTimer1
{
    /// <summary>
    /// Направление создания событий таймера
    /// </summary>
    [DataContract]
    public enum PortableTimerEventThreadingTypesEnum
    {
        /// <summary>
        /// Нумератор не определен
        /// </summary>
        [EnumMember]
        None = 0,
        /// <summary>
        /// В отдельном рабочем потоке
        /// </summary>
        [EnumMember]
        WorkerThread = 1,
        /// <summary>
        /// В основном потоке
        /// </summary>
        [EnumMember]
        MainThread =2,
        /// <summary>
        /// В любом потоке (идентификатор потока не определен)
        /// </summary>
        [EnumMember]
        AnyThread=3,
        /// <summary>
        /// Names the parts use; every handler of these timers works on the UI (and none passes the
        /// BlockUI flag that WorkerThread requires), so all stand for MainThread.
        /// </summary>
        BACK_THREAD_INVOKE = MainThread,
        /// <summary>
        /// These names carry the value 2, so they compare equal to MainThread and take the
        /// MainThread branch of the switch in TimerCallback. For the five-argument constructor they
        /// also count as not WorkerThread, so iBlockUIEventsInWorkerThreadMode is passed there as
        /// null.
        /// </summary>
        DEDICATED_THREAD = MainThread,
        EventBeingRaisedBackgroundThread = MainThread,
        EventThreadInSender = MainThread,
        Foreground = MainThread,
        LastCallExecuting = MainThread,
        SPECIFIED = MainThread,
        Thread = MainThread,
        TimerThreadIndependent = MainThread,
        UIThread = MainThread,
    }
    /// <summary>
    /// Класс, описывающий состояние таймера
    /// </summary>
    [DataContract(IsReference = true)]
    internal class SPortableTimerState
    {
        /// <summary>
        /// Таймер запущен
        /// </summary>
        [DataMember]
        public bool IsStarted;
        /// <summary>
        /// Идентификатор сессии таймера
        /// </summary>
        [DataMember]
        public Guid? SessionID;
        /// <summary>
        /// Интервал таймера
        /// </summary>
        [DataMember]
        public TimeSpan Interval;
        /// <summary>
        /// Определение метода, обратного вызова таймера
        /// </summary>
        public TimerCallback TickHandler;
        /// <summary>
        /// Таймер
        /// </summary>
        public Timer Timer;
        /// <summary>
        /// Владелец сессии
        /// </summary>
        [DataMember]
        public string SessionOwner;
        /// <summary>
        /// Отметка времени последнего запуска
        /// </summary>
        [DataMember]
        public DateTime? LastStartTimestamp;
        /// <summary>
        /// Отметка времени последней остановки
        /// </summary>
        [DataMember]
        public DateTime? LastStopTimestamp;
        /// <summary>
        /// Делегат пользовательского кода, вызываемого таймером
        /// </summary>
        public Action UserDelegate;
    }
    /// <summary>
    /// Shared between TimerCallback and ChildObjectsDispose, which lock on the instance itself; the
    /// same instance is the Monitor object for Wait and PulseAll between them.
    /// </summary>
    internal class SPortableTimerDisposeSynchronizationState
    {
        /// <summary>
        /// Threads currently inside the dispatch part of TimerCallback. A thread is added when it
        /// is accepted and removed in that method's finally, matched by identity.
        /// </summary>
        public HashSet<Thread> ProcessingThreads;
        /// <summary>
        /// Once true, TimerCallback stops registering threads and the queued handlers decline to
        /// run. Only ChildObjectsDispose sets it, and no shown code clears it.
        /// </summary>
        public bool Disposing;
        /// <summary>
        /// Creates the empty set at construction, so the callback and dispose paths never find the
        /// set missing once this object exists.
        /// </summary>
        public SPortableTimerDisposeSynchronizationState()
        {
            ProcessingThreads = new HashSet<Thread>();
        }
    }
    /// <summary>
    /// Переносимый таймер. Описание: http://referencesource.microsoft.com/#System.Silverlight/system/Threading/systemthreadingtimer.cs,a5e9c1a0dffb533b
    /// </summary>
    public class CPortableTimer:IChildObjectsDisposeMethod, IExceptionParametersProvider, IExceptionHandle, IDisposable
    {
        /// <summary>
        /// Флаг, показывающий, что объект был инициализирован.
        /// </summary>
        private Boolean mblnIsInitialized=false;
        /// <summary>
        /// Флаг, показывающий, что объект был инициализирован
        /// </summary>
        public Boolean IsInitialized { get { return mblnIsInitialized; } set { mblnIsInitialized = value; } }

        /// <summary>
        /// Состояние таймера
        /// </summary>
        private SPortableTimerState mclsState;
        /// <summary>
        /// Состояние синхронизации очистки
        /// </summary>
        private SPortableTimerDisposeSynchronizationState mclsDisposeSynchronization;
        /// <summary>
        /// Тип потока, в котором будут создаваться события таймера
        /// </summary>
        private PortableTimerEventThreadingTypesEnum menmThreadingModel;
        /// <summary>
        /// Таймер факультативен на режим единичного события. После вызова делегата таймер переводится
        /// в состояния остановки.
        /// </summary>
        private Boolean mblnSingleEventMode;
        /// <summary>
        /// Флаг выполнения задержки таймера на время выполнения пользовательского кода.
        /// Отсчет прекращается с момент создания события в каждом из потоков и возобновляется опосля
        /// завершения пользовательского кода (вызова делегата) в соответсвующих потоках.
        /// </summary>
        private Boolean mblnDelayMode;

        /// <summary>
        /// Описание создателя экземпляра объекта
        /// </summary>
        private String mstrOwnerInfo;

        /// <summary>
        /// Блокировать вызов собственных событий для режима генерации событий таймера в рабочем потоке
        /// </summary>
        Nullable<Boolean> mblnBlockUIEventsInWorkerThreadMode;

        /// <summary>
        /// Событие завершения всех активных вызовов пользовательских событий 
        /// </summary>
        private ManualResetEvent mclsTimerEventProcessingEvent;

        /// <summary>
        /// Количество текущих выполняемых обработчиков событий таймера
        /// </summary>
        private Int64 mlngTimerEventInProgressCount;
        /// <summary>
        /// Сгенерировать ошибку
        /// </summary>
        public event OnErrorOccurredDelegate OnErrorOccurred;
        /// <summary>
        /// The four explicit IExceptionHandle members only forward to the public OnErrorOccurred
        /// event: they raise it, return its current delegate, or add or remove a handler.
        /// </summary>
        void IExceptionHandle.OnErrorOccuredInvoke(CException iException) { OnErrorOccurred(this, iException); }
        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet() { return OnErrorOccurred; }
        void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler) { OnErrorOccurred += iOnErrorOccurredHandler; }
        void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler) { OnErrorOccurred -= iOnErrorOccurredHandler; }
        /// <summary>
        /// Очистить ресурсы
        /// </summary>
        public void Dispose()
        {
            // Dispose does nothing while IsInitialized is false. When it is true, the work goes
            // through CExceptionService.DisposeProcess with this object.
            if (mblnIsInitialized == true)
            {
                CExceptionService.DisposeProcess(this, null);
            }
        }
        /// <summary>
        /// Деструктор
        /// </summary>
        ~CPortableTimer()
        {
            // The finalizer hands the object to CExceptionService.DestructorProcess and does not
            // touch the Timer itself.
            CExceptionService.DestructorProcess(this);
        }
        /// <summary>
        /// Делегат обратного вызова для события таймаута
        /// </summary>
        /// <param name="iSender">This</param>
        public delegate void TimeoutElapsed(CPortableTimer iSender);
        /// <summary>
        /// Событие таймаута
        /// </summary>
        public event TimeoutElapsed OnTimeoutElapsed;
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="iInterval">Интервал таймера</param>
        /// <param name="iStart">Запустить таймер</param>
        /// <param name="iThreadingModel">Модель потока, в котором генерируются события таймера</param>
        /// <param name="iSingleEventMode">Режим однократного вызова события</param>
        /// <param name="iBlockUIEventsInWorkerThreadMode">Блокировать вызов пользовательских событий
        /// интерфейса (применимо только для режима генерации событий таймера в работающем потоке)
        /// </param>
        public CPortableTimer(TimeSpan iInterval, Boolean iStart, 
            PortableTimerEventThreadingTypesEnum iThreadingModel, 
            Boolean iSingleEventMode, Boolean iDelayMode,
            Nullable<Boolean> iBlockUIEventsInWorkerThreadMode)
        {
            #region Стандартный прогон
            // Standard prologue: the error handle, a name-value table of the arguments, the type
            // and the signature string are prepared for CExceptionService, so a failure can be
            // reported together with the call's parameters.
            IExceptionHandle lclsErrorHandle = this;
            Object[,] lclsParameters = new Object[,] { 
                      { "iInterval", iInterval }, {"iStart", iStart},
                      {"iThreadingModel", iThreadingModel}, {"iSingleEventMode", iSingleEventMode},
                      {"iDelayMode", iDelayMode},
                      {"iBlockUIEventsInWorkerThreadMode", iBlockUIEventsInWorkerThreadMode}};
            Type lclsType = typeof(CPortableTimer);
            String lstrProcedureName = "CPortableTimer(System.TimeSpan, System.Boolean, AIPortableTimer1.PortableTimerEventThreadingTypesEnum, System.Boolean, System.Boolean, System.Nullable<System.Boolean>)";
            Exception lclsProcessException = null;
            CException lclsFinalizerCompositeException = null;
            CException lclsCompositeMethodException = null;
            #endregion
            // Any exception from the body is caught and stored, then handed to AfterBodyProcess in
            // the epilogue instead of leaving the constructor here.
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsErrorHandle, lclsType,
                     lstrProcedureName, ref lclsCompositeMethodException);
                // A text view of the creating call stack. It is later offered to exception
                // reporting through IExceptionParametersProvider.ParametersGet.
                mstrOwnerInfo = CExceptionService.CurrentStackStringViewGet();
                // Created non-signalled. OnTimeoutElapsedInvoke resets it when a handler begins
                // and sets it when the running count returns to zero, so TimerEventFinishWait
                // returns true only after at least one handler run has completed.
                mclsTimerEventProcessingEvent = new ManualResetEvent(false);

                // The blocking flag must be given exactly when the model is WorkerThread. A value
                // with any other model is rejected here.
                if (iBlockUIEventsInWorkerThreadMode.HasValue == true &&
                    iThreadingModel != PortableTimerEventThreadingTypesEnum.WorkerThread)
                {
                    CExceptionService.SystemExceptionThrow(
                        "Параметр iBlockUIEventsInWorkerThreadMode предназначен для использования только в режиме генерации событий таймера в рабочем потоке.",
                        "iBlockUIEventsInWorkerThreadMode", iBlockUIEventsInWorkerThreadMode, "iThreadingModel",
                        iThreadingModel);
                }
                // WorkerThread without a value is rejected, because the WorkerThread branch of
                // TimerCallback reads .Value of this flag.
                if (iThreadingModel == PortableTimerEventThreadingTypesEnum.WorkerThread &&
                    iBlockUIEventsInWorkerThreadMode.HasValue == false)
                {
                    CExceptionService.SystemExceptionThrow(
                        "Для режима генерации событий таймера в рабочем потоке параметр iBlockUIEventsInWorkerThreadMode является обязательным.",
                        "iBlockUIEventsInWorkerThreadMode", iBlockUIEventsInWorkerThreadMode, "iThreadingModel",
                        iThreadingModel);
                }
                // Both modes build a one-shot Timer, but delay mode re-arms it after every handler
                // while single-event mode leaves it stopped, so they cannot be combined.
                if (iDelayMode == true && iSingleEventMode == true)
                {
                    CExceptionService.SystemExceptionThrow("Режимы iDelayMode и iSingleEventMode являются взаимно исключающими.");
                }
                // Mode fields are assigned only after all three checks pass. They are never
                // changed afterwards, so TimerCallback and OnTimeoutElapsedInvoke read them
                // without locking.
                mblnDelayMode = iDelayMode;
                menmThreadingModel = iThreadingModel;
                mblnSingleEventMode = iSingleEventMode;
                mblnBlockUIEventsInWorkerThreadMode = iBlockUIEventsInWorkerThreadMode;
                // The state object is also the lock shared by starts, stops, interval changes and
                // the session checks in every tick.
                mclsState = new SPortableTimerState();
                mclsState.Interval = iInterval;
                // TickHandler is TimerCallback bound to this instance. It is stored once so that
                // every Timer created by InternalStart calls back into the same method.
                mclsState.TickHandler = this.TimerCallback;
                // The timer starts out stopped with no session Guid; the first InternalStart
                // creates the Guid.
                mclsState.IsStarted = false;

                // Must exist before InternalStart can create a Timer, since the first tick locks
                // this object.
                mclsDisposeSynchronization = new SPortableTimerDisposeSynchronizationState();

                // With iStart the timer is armed with no user delegate, so ticks raise
                // OnTimeoutElapsed until Start(Action) supplies a delegate while the timer is
                // stopped.
                if (iStart == true)
                {
                    this.InternalStart(false, null);
                }
            }
            catch (Exception exc)
            {
                lclsProcessException = exc;
            }
            #region Стандартный эпилог
            // Standard epilogue: the caught exception, if any, and the argument table go to
            // AfterBodyProcess. The same pattern closes each public and private method below.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsErrorHandle, lclsProcessException,
                 lclsCompositeMethodException, lclsParameters, lclsFinalizerCompositeException);
            #endregion
        }
        /// <summary>
        /// Конструктор без режимов: таймер не запущен, события в основном потоке.
        /// </summary>
        /// <param name="iInterval">Интервал таймера</param>
        public CPortableTimer(TimeSpan iInterval)
            : this(iInterval, false, PortableTimerEventThreadingTypesEnum.MainThread, false, false)
        {
        }
        /// <summary>
        /// Конструктор без режимов однократного вызова и задержки.
        /// </summary>
        /// <param name="iInterval">Интервал таймера</param>
        /// <param name="iStart">Запустить таймер</param>
        /// <param name="iThreadingModel">Модель потока, в котором генерируются события таймера</param>
        public CPortableTimer(TimeSpan iInterval, Boolean iStart,
            PortableTimerEventThreadingTypesEnum iThreadingModel)
            : this(iInterval, iStart, iThreadingModel, false, false)
        {
        }
        /// <summary>
        /// Конструктор без режима задержки.
        /// </summary>
        /// <param name="iInterval">Интервал таймера</param>
        /// <param name="iStart">Запустить таймер</param>
        /// <param name="iThreadingModel">Модель потока, в котором генерируются события таймера</param>
        /// <param name="iSingleEventMode">Режим однократного вызова события</param>
        public CPortableTimer(TimeSpan iInterval, Boolean iStart,
            PortableTimerEventThreadingTypesEnum iThreadingModel, Boolean iSingleEventMode)
            : this(iInterval, iStart, iThreadingModel, iSingleEventMode, false)
        {
        }
        /// <summary>
        /// Конструктор без режима блокировки событий интерфейса: в рабочем потоке события
        /// интерфейса не блокируются, в остальных моделях параметр не задается.
        /// </summary>
        /// <param name="iInterval">Интервал таймера</param>
        /// <param name="iStart">Запустить таймер</param>
        /// <param name="iThreadingModel">Модель потока, в котором генерируются события таймера</param>
        /// <param name="iSingleEventMode">Режим однократного вызова события</param>
        /// <param name="iDelayMode">Режим задержки</param>
        public CPortableTimer(TimeSpan iInterval, Boolean iStart,
            PortableTimerEventThreadingTypesEnum iThreadingModel,
            Boolean iSingleEventMode, Boolean iDelayMode)
            : this(iInterval, iStart, iThreadingModel, iSingleEventMode, iDelayMode,
                  iThreadingModel == PortableTimerEventThreadingTypesEnum.WorkerThread ? (Nullable<Boolean>)false : null)
        {
        }
        /// <summary>
        /// Запуск таймера
        /// </summary>
        /// <param name="iForceRestart">Перезапустить, если таймер запущен</param>
        /// <param name="iDelegate">Метод, обратного вызова таймера</param>
        private void InternalStart(Boolean iForceRestart, Action iDelegate)
        {
            #region Стандартный прогон
            IExceptionHandle lclsErrorHandle = this;
            Object[,] lclsParameters = new Object[,] { 
                      { "iForceRestart", iForceRestart }, 
                      {"iDelegate", iDelegate}};
            Type lclsType = typeof(CPortableTimer);
            String lstrProcedureName = "InternalStart(System.Boolean, System.Action)";
            Exception lclsProcessException = null;
            CException lclsFinalizerCompositeException = null;
            CException lclsCompositeMethodException = null;
            #endregion
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsErrorHandle, lclsType,
                     lstrProcedureName, ref lclsCompositeMethodException);
                // Locking mclsState serialises starts with Stop, IntervalSet and the tick checks.
                // Monitor locks are re-entrant, so IntervalSet and the delay-mode restart can call
                // this while they already hold the lock.
                lock (mclsState)
                {
                    // Without iForceRestart a running timer is left alone, so Start(Action) on a
                    // started timer does not replace the delegate. The delay-mode restart passes
                    // true to re-arm a timer that is still marked started. The non-short-circuit |
                    // gives the same result as || for two bools.
                    if (mclsState.IsStarted == false | iForceRestart==true)
                    {
                        mclsState.IsStarted = true;
                        // A period of -1 ms disables periodic signalling, so single-event and
                        // delay modes get one tick per Timer. Otherwise the period equals the
                        // interval: 500 ms gives ticks at 500, 1000 and 1500 ms.
                        TimeSpan lclsPeriod = mblnSingleEventMode==true || mblnDelayMode==true 
                            ? TimeSpan.FromMilliseconds(-1) : mclsState.Interval;
                        // The session Guid is kept across restarts and is created only after
                        // InternalStop has cleared it. A forced restart in delay mode therefore
                        // keeps queued ticks valid, while Stop or IntervalSet invalidate them.
                        if (mclsState.SessionID.HasValue == false)
                        {
                            mclsState.SessionID = Guid.NewGuid();
                            // The owner is recorded once per session, as the call stack of the
                            // start that created the Guid.
                            mclsState.SessionOwner = CExceptionService.CurrentStackStringViewGet();
                        }
                        // The previous Timer, if any, goes to CExceptionService.ObjectDispose
                        // before the field is overwritten with a new one.
                        CExceptionService.ObjectDispose(mclsState.Timer, false);
                        // The start time is recorded in UTC on each actual start, forced restarts
                        // included.
                        mclsState.LastStartTimestamp = DateTime.UtcNow;
                        // The delegate is overwritten on every actual start, including with null,
                        // which makes OnTimeoutElapsedInvoke fall back to the OnTimeoutElapsed
                        // event.
                        mclsState.UserDelegate = iDelegate;
                        // The session Guid becomes the Timer's state object, which TimerCallback
                        // receives as iState and compares with the current session. The due time
                        // is always the full interval.
                        mclsState.Timer = new Timer(mclsState.TickHandler, mclsState.SessionID.Value,
                            mclsState.Interval, lclsPeriod);
                    }
                }
            }
            catch (Exception exc)
            {
                lclsProcessException = exc;
            }
            #region Стандартный эпилог
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsErrorHandle, lclsProcessException,
                 lclsCompositeMethodException, lclsParameters, lclsFinalizerCompositeException);
            #endregion
        }
        /// <summary>
        /// Обработчик события Tick объекта System.Threading.Timer. Использовать для вызова пользовательских
        /// обработчиков событий таймера.
        /// </summary>
        /// <param name="iState">Идентификатор сессии таймера</param>
        private void TimerCallback(Object iState)
        {
            // Ticks do nothing until IsInitialized is true, including the thread registration and
            // session checks below.
            if (mblnIsInitialized == true)
            {
                #region Стандартный прогон
                IExceptionHandle lclsErrorHandle = this;
                Object[,] lclsParameters = new Object[,] { 
                      { "iState", iState }};
                Type lclsType = typeof(CPortableTimer);
                String lstrProcedureName = "TimerCallback(System.Object)";
                Boolean lblnIsProcessing = false;
                Exception lclsProcessException = null;
                CException lclsCompositeMethodException = null;
                CException lclsFinalizerCompositeException = null;
                #endregion
                try
                {
                    // A failure in the prologue lands in the catch below like any body failure,
                    // and the finally still runs.
                    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CallbackMethod, lclsErrorHandle, lclsType,
                         lstrProcedureName, ref lclsFinalizerCompositeException);
                    // Registering the thread under the dispose lock lets ChildObjectsDispose wait
                    // until this dispatch has finished. Once Disposing is set, the tick is dropped
                    // without registering.
                    lock (mclsDisposeSynchronization)
                    {
                        if (mclsDisposeSynchronization.Disposing == false)
                        {
                            lblnIsProcessing = true;
                            // lblnIsProcessing records whether this thread was added, so the
                            // finally removes only a thread that this call registered.
                            mclsDisposeSynchronization.ProcessingThreads.Add(Thread.CurrentThread);
                        }
                    }
                    if (lblnIsProcessing == true)
                    {
                        // Объявляем и сохраняем идентификатор сессии вызова события таймера.
                        Guid luidCallSessionID = (Guid) iState;
                        Boolean lblnInvokeRequired = false;
                        // A tick from a Timer whose session was cleared by Stop, or replaced by
                        // IntervalSet, carries an old Guid and is ignored here.
                        lock (mclsState)
                        {
                            if (mclsState.SessionID.HasValue == true && mclsState.SessionID.Value == luidCallSessionID)
                            {
                                // In single-event mode the timer is marked stopped as soon as its
                                // one tick is accepted and before the handler runs, so IsStarted
                                // reads false during the handler and Start() can arm it again with
                                // the same session.
                                if (mblnSingleEventMode == true)
                                {
                                    mclsState.IsStarted = false;
                                }
                                lblnInvokeRequired = true;
                            }
                        }
                        if (lblnInvokeRequired == true)
                        {
                            // The switch only schedules the handler. Each branch checks the
                            // session and Disposing again when the scheduled code actually runs,
                            // because Stop or disposal may happen between scheduling and
                            // execution.
                            switch (menmThreadingModel)
                            {
                                case PortableTimerEventThreadingTypesEnum.AnyThread:
                                    // AnyThread queues the handler as a .NET thread-pool work
                                    // item, so ticks can overlap if handlers take longer than the
                                    // period.
                                    ThreadPool.QueueUserWorkItem((g) =>
                                    {
                                        // The check and the decision are made under the state
                                        // lock, so a concurrent Stop either happens before it and
                                        // the handler is skipped, or after it.
                                        lock (mclsState)
                                        {
                                            if (mclsState.SessionID.HasValue == true && mclsState.SessionID.Value == luidCallSessionID
                                                && mclsDisposeSynchronization.Disposing == false)
                                            {
                                                lblnInvokeRequired = true;
                                            }
                                            else { lblnInvokeRequired = false; }
                                        }
                                        if (lblnInvokeRequired) { OnTimeoutElapsedInvoke(luidCallSessionID); }
                                    });
                                    break;
                                case PortableTimerEventThreadingTypesEnum.MainThread:
                                    // MainThread, and every enum alias with value 2, hands the
                                    // handler to CThreadingManager.AsyncMainThreadCodeExecute.
                                    CThreadingManager.AsyncMainThreadCodeExecute(this, true, () =>
                                        {
                                            lock (mclsState)
                                            {
                                                if (mclsState.SessionID.HasValue == true && mclsState.SessionID.Value == luidCallSessionID
                                                     && mclsDisposeSynchronization.Disposing == false)
                                                {
                                                    lblnInvokeRequired = true;
                                                }
                                                else { lblnInvokeRequired = false; }
                                            }
                                            if (lblnInvokeRequired) { OnTimeoutElapsedInvoke(luidCallSessionID); }

                                        });
                                    break;
                                case PortableTimerEventThreadingTypesEnum.WorkerThread:
                                    // WorkerThread passes the constructor's blocking flag. Its
                                    // .Value is present because the constructor rejects
                                    // WorkerThread without it.
                                    CThreadingManager.WorkThreadCodeExecute(this,
                                        mblnBlockUIEventsInWorkerThreadMode.Value, true,
                                        () =>
                                        {
                                            lock (mclsState)
                                            {
                                                if (mclsState.SessionID.HasValue == true && mclsState.SessionID.Value == luidCallSessionID
                                                     && mclsDisposeSynchronization.Disposing == false)
                                                {
                                                    lblnInvokeRequired = true;
                                                }
                                                else { lblnInvokeRequired = false; }
                                            }
                                            if (lblnInvokeRequired) { OnTimeoutElapsedInvoke(luidCallSessionID); }

                                        });
                                    break;
                                // None, or any value not matched above, is reported through
                                // CExceptionService.SystemExceptionThrow inside the try, so the
                                // catch below handles it.
                                default:
                                    CExceptionService.SystemExceptionThrow(
                                        "Указано нераспознанное значение нумератора PortableTimerEventThreadingTypesEnum.",
                                        "menmThreadingModel", menmThreadingModel);
                                    break;
                            };
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Callback failures become a method exception object that is passed to
                    // AfterFinalizerProcess, instead of leaving this catch directly.
                    lclsCompositeMethodException = CExceptionService.MethodExceptionCreate(lclsErrorHandle, exc);
                }
                finally
                {
                    #region Cтандартный финализатор
                    try
                    {
                        // A composite collects errors from each cleanup step, so a failing step
                        // does not skip the next one.
                        lclsFinalizerCompositeException = CExceptionService.CompositeExceptionOpen();
                        try
                        {
                            // The thread is removed and all waiters are woken even when the body
                            // failed or the tick was dropped.
                            lock (mclsDisposeSynchronization)
                            {
                                if (lblnIsProcessing == true)
                                {
                                    mclsDisposeSynchronization.ProcessingThreads.Remove(Thread.CurrentThread);
                                }
                                // PulseAll wakes ChildObjectsDispose so it re-tests whether other
                                // registered threads are still dispatching.
                                Monitor.PulseAll(mclsDisposeSynchronization);
                            }
                        }
                        catch (Exception exc)
                        {
                            CExceptionService.CompositeExceptionElementAdd(lclsFinalizerCompositeException, exc);
                        }
                    }
                    catch (Exception exc)
                    {
                        lclsProcessException = exc;
                    }
                    CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.CallbackMethod, lclsErrorHandle,
                         lclsCompositeMethodException, lclsFinalizerCompositeException, lclsProcessException, lclsParameters);
                    #endregion
                }
            }
        }
        /// <summary>
        /// Ожидать завершение события таймера по сессии. Метод применим, если блокировка UI делегата событий
        /// не установлена.
        /// </summary>
        /// <param name="iTimeout">Таймаут ожидания</param>
        public Boolean TimerEventFinishWait(Nullable<TimeSpan> iTimeout)
        {
            // A null timeout becomes -1 ms, which WaitOne treats as waiting without limit.
            TimeSpan lclsTimeout;
            if (iTimeout.HasValue)
            {
                lclsTimeout = iTimeout.Value;
            }
            else { lclsTimeout = TimeSpan.FromMilliseconds(-1); }
            // Returns true once the event is signalled, that is once no handler counted in
            // OnTimeoutElapsedInvoke is running, and false if the timeout passes first.
            return mclsTimerEventProcessingEvent.WaitOne(lclsTimeout);
        }
        /// <summary>
        /// Сгенерировать событие таймаута
        /// </summary>
        /// <param name="iSessionID">Идентификатор сессии вызова события таймера</param>
        private void OnTimeoutElapsedInvoke(Guid iSessionID)
        {
            #region Стандартный прогон
            IExceptionHandle lclsErrorHandle = this;
            Object[,] lclsParameters = new Object[,] {  {"iSessionID", iSessionID}};
            Type lclsType = typeof(CPortableTimer);
            String lstrProcedureName = "OnTimeoutElapsedInvoke(System.Guid)";
            Boolean lblnIsProcessing = false;
            Exception lclsProcessException = null;
            CException lclsCompositeMethodException = null;
            CException lclsFinalizerCompositeException = null;
            #endregion
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsErrorHandle, lclsType,
                     lstrProcedureName, ref lclsFinalizerCompositeException);
                // If neither a delegate nor a subscriber exists, the counter and event stay
                // untouched, and only the delay-mode restart in the finally runs.
                if (mclsState.UserDelegate!=null || (OnTimeoutElapsed != null))
                {
                    // Counter and event change together under one lock so a finishing handler
                    // cannot Set the event between another's increment and Reset. Example: two
                    // overlapping handlers move the count 0→1→2, the first finish leaves 1 with
                    // the event reset, and the second brings 0 and sets it.
                    lock (mclsTimerEventProcessingEvent)
                    {
                        lblnIsProcessing = true;
                        mlngTimerEventInProgressCount++;
                        mclsTimerEventProcessingEvent.Reset();
                    }
                    // The user delegate has priority: when one is stored, OnTimeoutElapsed
                    // subscribers are not called for this tick.
                    CExceptionService.CodeInCompositeErrorExecute(() =>
                    {
                        if (mclsState.UserDelegate != null)
                        {
                            mclsState.UserDelegate();
                        }
                        else if (OnTimeoutElapsed != null)
                        {
                            OnTimeoutElapsed(this);
                        }
                    });
                }
            }
            catch (Exception exc)
            {
                // Handler failures are caught here, and the finally below still updates the
                // counter and re-arms delay mode.
                lclsCompositeMethodException = CExceptionService.MethodExceptionCreate(lclsErrorHandle, exc);
            }
            finally
            {
                #region Cтандартный финализатор
                try
                {
                    lclsFinalizerCompositeException = CExceptionService.CompositeExceptionOpen();
                    try
                    {
                        // Only a run that incremented the counter decrements it, so ticks without
                        // any handler cannot push the count below zero.
                        if (lblnIsProcessing == true)
                        {
                            lock (mclsTimerEventProcessingEvent)
                            {
                                mlngTimerEventInProgressCount--;
                                if (mlngTimerEventInProgressCount == 0)
                                {
                                    // The event is set only when the last running handler
                                    // finishes; while any handler is still running it stays reset.
                                    mclsTimerEventProcessingEvent.Set();
                                }
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        CExceptionService.CompositeExceptionElementAdd(lclsFinalizerCompositeException, exc);
                    }
                    try
                    {
                        // Delay mode re-arms the one-shot Timer only after the handler has
                        // returned, even if it threw, so the interval is measured from the
                        // handler's end. With a 5 s interval and a 2 s handler, ticks fall at 5 s,
                        // 12 s and 19 s.
                        if (mblnIsInitialized == true)
                        {
                            if (mblnDelayMode == true)
                            {
                                lock (mclsState)
                                {
                                    // The session test keeps a stopped timer from being revived.
                                    // InternalStop has set SessionID to null, and IntervalSet has
                                    // created a new Guid with its own Timer already armed.
                                    if (mclsState.SessionID.HasValue == true && mclsState.SessionID.Value == iSessionID)
                                    {
                                        // iForceRestart is true because IsStarted stays true in
                                        // delay mode. The current delegate is passed back so that
                                        // it is kept.
                                        InternalStart(true, mclsState.UserDelegate);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        CExceptionService.CompositeExceptionElementAdd(lclsFinalizerCompositeException, exc);
                    }
                }
                catch (Exception exc)
                {
                    lclsProcessException = exc;
                }
                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsErrorHandle,
                     lclsCompositeMethodException, lclsFinalizerCompositeException, lclsProcessException, lclsParameters);
                #endregion
            }
        }
        /// <summary>
        /// Запустить таймер.
        /// </summary>
        public void Start()
        {
            #region Стандартный прогон
            IExceptionHandle lclsErrorHandle = this;
            Object[,] lclsParameters = null;
            Type lclsType = typeof(CPortableTimer);
            String lstrProcedureName = "Start()";
            Exception lclsProcessException = null;
            CException lclsFinalizerCompositeException = null;
            CException lclsCompositeMethodException = null;
            #endregion
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsErrorHandle, lclsType,
                     lstrProcedureName, ref lclsCompositeMethodException);
                // Restarts with whatever delegate was stored last. The call has no effect if the
                // timer is already started.
                this.InternalStart(false, this.mclsState.UserDelegate);
            }
            catch (Exception exc)
            {
                lclsProcessException = exc;
            }
            #region Стандартный эпилог
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsErrorHandle, lclsProcessException,
                 lclsCompositeMethodException, lclsParameters, lclsFinalizerCompositeException);
            #endregion
        }
        /// <summary>
        /// Запустить таймер с новым делегатом таймера
        /// </summary>
        /// <param name="iDelegate">Новый делегат таймера</param>
        public void Start(Action iDelegate)
        {
            #region Стандартный прогон
            IExceptionHandle lclsErrorHandle = this;
            Object[,] lclsParameters = new Object[,] { {"iDelegate", iDelegate}};
            Type lclsType = typeof(CPortableTimer);
            String lstrProcedureName = "Start(System.Action)";
            Exception lclsProcessException = null;
            CException lclsFinalizerCompositeException = null;
            CException lclsCompositeMethodException = null;
            #endregion
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsErrorHandle, lclsType,
                     lstrProcedureName, ref lclsCompositeMethodException);
                // The new delegate is stored only if the timer is not running. On a running timer
                // the call changes nothing, so call Stop first to swap the delegate.
                this.InternalStart(false, iDelegate);
            }
            catch (Exception exc)
            {
                lclsProcessException = exc;
            }
            #region Стандартный эпилог
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsErrorHandle, lclsProcessException,
                 lclsCompositeMethodException, lclsParameters, lclsFinalizerCompositeException);
            #endregion

        }
        /// <summary>
        /// Остановить таймер
        /// </summary>
        public void Stop()
        {
            #region Стандартный прогон
            IExceptionHandle lclsErrorHandle = this;
            Object[,] lclsParameters = null;
            Type lclsType = typeof(CPortableTimer);
            String lstrProcedureName = "Stop()";
            Exception lclsProcessException = null;
            CException lclsFinalizerCompositeException = null;
            CException lclsCompositeMethodException = null;
            #endregion
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsErrorHandle, lclsType,
                     lstrProcedureName, ref lclsCompositeMethodException);
                // Stop goes through InternalStop, which ChildObjectsDispose and IntervalSet also
                // use.
                this.InternalStop();
            }
            catch (Exception exc)
            {
                lclsProcessException = exc;
            }
            #region Стандартный эпилог
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsErrorHandle, lclsProcessException,
                 lclsCompositeMethodException, lclsParameters, lclsFinalizerCompositeException);
            #endregion

        }
        /// <summary>
        /// Остановить таймер
        /// </summary>
        private void InternalStop()
        {
            #region Стандартный прогон
            IExceptionHandle lclsErrorHandle = this;
            Object[,] lclsParameters = null;
            Type lclsType = typeof(CPortableTimer);
            String lstrProcedureName = "InternalStop()";
            Exception lclsProcessException = null;
            CException lclsFinalizerCompositeException = null;
            CException lclsCompositeMethodException = null;
            #endregion
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsErrorHandle, lclsType,
                     lstrProcedureName, ref lclsCompositeMethodException);
                // Clearing SessionID under the lock used by every tick check invalidates all ticks
                // already queued or scheduled, and the next start creates a fresh Guid.
                lock (mclsState)
                {
                    mclsState.IsStarted = false;
                    mclsState.SessionID = null;
                    // The stop time is recorded in UTC on every call, even when the timer was
                    // already stopped.
                    mclsState.LastStopTimestamp = DateTime.UtcNow;
                    CExceptionService.ObjectDispose(mclsState.Timer, false);
                    // The field is nulled after ObjectDispose, so it no longer refers to the
                    // disposed Timer before a later start replaces it.
                    mclsState.Timer = null;
                }
            }
            catch (Exception exc)
            {
                lclsProcessException = exc;
            }
            #region Стандартный эпилог
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, lclsErrorHandle, lclsProcessException,
                 lclsCompositeMethodException, lclsParameters, lclsFinalizerCompositeException);
            #endregion

        }
        /// <summary>
        /// Интервал таймера
        /// </summary>
        public TimeSpan Interval
        {
            get
            {
                #region Стандартный прогон
                IExceptionHandle lclsErrorHandle = this;
                Object[,] lclsParameters = null;
                Type lclsType = typeof(CPortableTimer);
                String lstrProcedureName = "get_Interval()";
                TimeSpan lclsResult = new TimeSpan();
                Exception lclsProcessException = null;
                CException lclsFinalizerCompositeException = null;
                CException lclsCompositeMethodException = null;
                #endregion
                try
                {
                    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsErrorHandle, lclsType,
                         lstrProcedureName, ref lclsCompositeMethodException);
                    // Reads without locking mclsState and returns whatever the constructor or
                    // IntervalSet last stored.
                    lclsResult = mclsState.Interval;
                }
                catch (Exception exc)
                {
                    lclsProcessException = exc;
                }
                #region Стандартный эпилог
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsErrorHandle, lclsProcessException,
                     lclsCompositeMethodException, lclsParameters, lclsFinalizerCompositeException);
                #endregion
                return lclsResult;
            }
        }
        /// <summary>
        /// Установить новый интервал таймера. Если таймер был запущен, то он будет перезапущен с новым
        /// интервалом..
        /// </summary>
        /// <param name="iNewInterval">Новый интервал таймера</param>
        public void IntervalSet(TimeSpan iNewInterval)
        {
            #region Стандартный прогон
            IExceptionHandle lclsErrorHandle = this;
            Object[,] lclsParameters = new Object[,] {{"iNewInterval", iNewInterval}};
            Type lclsType = typeof(CPortableTimer);
            String lstrProcedureName = "IntervalSet(System.TimeSpan)";
            Exception lclsProcessException = null;
            CException lclsFinalizerCompositeException = null;
            CException lclsCompositeMethodException = null;
            #endregion
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsErrorHandle, lclsType,
                     lstrProcedureName, ref lclsCompositeMethodException);
                // The whole change runs under the state lock, so no tick's session check can
                // interleave with the stop and start pair.
                lock (mclsState)
                {
                    // Setting the same interval does nothing and does not restart the count.
                    if (iNewInterval != mclsState.Interval)
                    {
                        mclsState.Interval = iNewInterval;
                        // A stopped timer only records the interval for the next Start. A started
                        // one is stopped and started again with a new session Guid and counts from
                        // zero: at 8 s into a 10 s interval, setting 3 s fires 3 s later.
                        if (mclsState.IsStarted == true)
                        {
                            this.InternalStop();
                            // The stored delegate is passed back, so changing the interval keeps
                            // it.
                            this.InternalStart(false, mclsState.UserDelegate);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                lclsProcessException = exc;
            }
            #region Стандартный эпилог
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsErrorHandle, lclsProcessException,
                 lclsCompositeMethodException, lclsParameters, lclsFinalizerCompositeException);
            #endregion
        }
        /// <summary>
        /// Таймер запущен
        /// </summary>
        public Boolean IsStarted
        {
            get
            {
                #region Стандартный прогон
                IExceptionHandle lclsErrorHandle = this;
                Object[,] lclsParameters = null;
                Type lclsType = typeof(CPortableTimer);
                String lstrProcedureName = "get_IsStarted()";
                Boolean lblnResult = false;
                Exception lclsProcessException = null;
                CException lclsFinalizerCompositeException = null;
                CException lclsCompositeMethodException = null;
                #endregion
                try
                {
                    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsErrorHandle, lclsType,
                         lstrProcedureName, ref lclsCompositeMethodException);
                    // In single-event mode this turns false as soon as the tick is accepted, even
                    // while the handler is still running.
                    lblnResult = mclsState.IsStarted;
                }
                catch (Exception exc)
                {
                    lclsProcessException = exc;
                }
                #region Стандартный эпилог
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lclsErrorHandle, lclsProcessException,
                     lclsCompositeMethodException, lclsParameters, lclsFinalizerCompositeException);
                #endregion
                return lblnResult;
            }
        }

        #region Standart exceptions handlers and other features
        /// <summary>
        /// Дополнительные параметры для исключения
        /// </summary>
        List<SExceptionParameter> IExceptionParametersProvider.ParametersGet()
        {
            // Offers the creator's stack view, captured in the constructor, as an extra parameter
            // for exception reporting.
            List<SExceptionParameter> lclsResult = new List<SExceptionParameter>();
            lclsResult.Add(new SExceptionParameter("mstrOwnerInfo", mstrOwnerInfo));
            return lclsResult;
        }
        /// <summary>
        /// Убить дочерние объекты IDisposable
        ///  </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            #region Стандартный прогон
            IExceptionHandle lclsErrorHandle = this;
            Object[,] lclsParameters = null;
            Type lclsType = typeof(CPortableTimer);
            String lstrProcedureName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
            Exception lclsProcessException = null;
            CException lclsFinalizerCompositeException = null;
            CException lclsCompositeMethodException = null;
            #endregion
            try
            {
                // Errors from the waiting step and the stopping step are added to the method's
                // composite exception, so a failure in one does not skip the other.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDispose, lclsErrorHandle, lclsType,
                     lstrProcedureName, ref lclsCompositeMethodException);
                try
                {
                    // The null check covers a constructor that failed before the synchronisation
                    // state was created.
                    if (mclsDisposeSynchronization != null)
                    {
                        lock (mclsDisposeSynchronization)
                        {
                            // Setting Disposing first stops new ticks from registering, and the
                            // loop then waits until every other registered thread has left
                            // TimerCallback's dispatch.
                            mclsDisposeSynchronization.Disposing = true;
                            while (mclsDisposeSynchronization.ProcessingThreads.Count > 0)
                            {
                                // The current thread is excluded so that disposing from inside a
                                // tick dispatch does not wait on itself. With {T1, current}
                                // registered, only T1 is waited for.
                                HashSet<Thread> lst = new HashSet<Thread>(mclsDisposeSynchronization.ProcessingThreads);
                                lst.Remove(Thread.CurrentThread);
                                if (lst.Count == 0)
                                {
                                    break;
                                }
                                // Wait releases the lock until the finally in TimerCallback calls
                                // PulseAll, and then the set is checked again.
                                Monitor.Wait(mclsDisposeSynchronization);
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    CExceptionService.CompositeExceptionElementAdd(lclsCompositeMethodException, exc);
                }
                // The timer is stopped after the wait, which clears the session so that any
                // handler still queued declines to run.
                if (mclsState != null)
                {
                    try
                    {
                        this.InternalStop();
                    }
                    catch (Exception exc)
                    {
                        CExceptionService.CompositeExceptionElementAdd(lclsCompositeMethodException, exc);
                    }
                }
                
            }
            catch (Exception exc)
            {
                lclsProcessException = exc;
            }
            #region Стандартный эпилог
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDispose, lclsErrorHandle, lclsProcessException,
                 lclsCompositeMethodException, lclsParameters, lclsFinalizerCompositeException);
            #endregion
        }
        #endregion
    }
}
