/*
 * Runs a value animation between a minimum and a maximum on a Xamarin.Forms owner, with optional
 * ping-pong reversal and a repeat count. Start commits a Xamarin.Forms Animation named by a fresh
 * GUID and also arms a CPortableTimer that computes progress from wall-clock time. Both sources
 * feed InternalProcessCallback, which reports only rising progress within a pass and raises
 * OnAnimationProcess. The timer handler alone decides when a pass ends, then starts the next pass
 * or stops the timer, clears the shared state and raises OnAnimationFinish. Stop and
 * ChildObjectsDispose end a running animation early.
 */
using GalroRio;
using AIPortableApplicationService1;
using AIPortableTimer1;
using System;
using Xamarin.Forms;

namespace SolneDex
{
    public class CAnimation : IExceptionHandle, IDisposable, IChildObjectsDisposeMethod
    {
        #region Общая часть
        private bool mblnIsInitialized = false;
        public bool IsInitialized { get { return mblnIsInitialized; } set { mblnIsInitialized = value; } }
        #region Установка обработчика ошибок
        /// <summary>
        /// The explicit IExceptionHandle members let outside error-service code read, raise and
        /// (un)subscribe this event.
        /// </summary>
        public event OnErrorOccurredDelegate OnErrorOccurred;
        void IExceptionHandle.OnErrorOccuredInvoke(CException iException) { OnErrorOccurred(this, iException); }
        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet() { return OnErrorOccurred; }
        void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler) { OnErrorOccurred += iOnErrorOccurredHandler; }
        void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler) { OnErrorOccurred -= iOnErrorOccurredHandler; }
        #endregion
        /// <summary>
        /// Disposal goes through the exception service only once IsInitialized has been set;
        /// otherwise nothing is done here.
        /// </summary>
        public void Dispose()
        {
            if (mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this, null);
            }            
        }

        ~CAnimation()
        {
            CExceptionService.DestructorProcess(this);
        }
        #endregion
        #region Методы предотвращения ошибок
        #endregion
        #region Свойства
        #endregion

        /// <summary>
        /// Milliseconds between ticks, used both as the timer interval and as the Xamarin.Forms
        /// frame rate; 1000 / 16 gives about 62 ticks per second.
        /// </summary>
        private const uint ANIMATION_RATE = 16;

        private Animation mclsAnimation = null;
        private Easing mclsAnimationEasing = null;        
        
        /// <summary>
        /// Created on first Value access, which happens in Start; the stop paths test
        /// IsValueCreated so they never create a timer just to stop it.
        /// </summary>
        private Lazy<CPortableTimer> mclsAnimationTimeoutTimer = null;
        /// <summary>
        /// A value here means an animation is running; IsStarted, the tick handler and every
        /// internal step test it, and its string form is the animation name passed to Commit and
        /// AbortAnimation.
        /// </summary>
        private Guid? muidAnimationID = null;
        private IAnimatable mclsOwner = null;
        private double? mdblMinValue = null;
        /// <summary>
        /// Highest progress reported in the current pass; lower or equal later values are dropped
        /// so the two tick sources cannot report out of order.
        /// </summary>
        private double? mdblCurrentValue = null;
        private double? mdblMaxValue = null;
        private TimeSpan? mdtmInterval = null;
        private long? mlngRepeatCount = null;
        private bool? mblnAutoReverse = null;
        /// <summary>
        /// UTC start time of the current pass, from which the timer handler computes elapsed
        /// progress.
        /// </summary>
        private DateTime? mdtmLastRepeatStartDate = null;
        /// <summary>
        /// One-based pass number; with auto-reverse each forward and each backward run counts as a
        /// separate pass.
        /// </summary>
        private long? mlngCurrentRepeatCount = null;
        /// <summary>
        /// Set when a new pass begins so the first progress call afterwards can discard a leftover
        /// value of 1 from the previous pass.
        /// </summary>
        private bool mblnNewRepeatBeforeFirstProcess = false;
        /// <summary>
        /// True only while the timer is being stopped; a tick that arrives in that window is
        /// reported instead of processed.
        /// </summary>
        private bool mblnDebugTimerStopBegin = false;

        #region События и обработчики событий
        /// <summary>
        /// iPercentValue carries the value interpolated between min and max, not the raw 0–1
        /// progress.
        /// </summary>
        public delegate void AnimationProcessDelegate(CAnimation iSender, IAnimatable iOwner, double iPercentValue, TimeSpan iElapsedTime, bool iIsReverse, long iCurrentRepeatCount);
        
        public event AnimationProcessDelegate OnAnimationProcess;
        
        public delegate void AnimationFinishDelegate(CAnimation iSender, IAnimatable iOwner);
        
        public event AnimationFinishDelegate OnAnimationFinish;
        #endregion
        #region Конструктор
        public CAnimation()
            : base()
        {
            CException lclsErrorException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, this, typeof(CAnimation), "CAnimation()", out lclsErrorException);
                #region Тело конструктора
                // The timer forwards its errors to this object and sends each elapsed tick to the
                // handler below.
                mclsAnimationTimeoutTimer = new Lazy<CPortableTimer>(() => 
                {
                    CPortableTimer lclsResult = new CPortableTimer(TimeSpan.FromMilliseconds(ANIMATION_RATE), false, PortableTimerEventThreadingTypesEnum.TimerThreadIndependent
                        , true, false);
                    lclsResult.OnErrorOccurred += Handler_OnErrorOccurred;
                    lclsResult.OnTimeoutElapsed += AnimationTimeoutTimer_OnTimeoutElapsed;

                    return lclsResult;
                }, true);

                // Linear easing is the default until the Easing property is set.
                mclsAnimationEasing = Easing.Linear;
                #endregion
            }
            catch (Exception lclsException) { CExceptionLogic.ExceptionDataSend(lclsException); throw; }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, this, lclsErrorException, null);
        }
        #endregion
        #region Методы-свойства
        public Easing Easing
        {
            get
            {
                Easing lclsResult = null;

                CException lclsErrorException = null;
                try
                {
                    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, typeof(CAnimation), "get_Easing()", out lclsErrorException);
                    #region Тело метода
                    lclsResult = mclsAnimationEasing;
                    #endregion
                }
                catch (Exception lclsException) { CExceptionLogic.ExceptionDataSend(lclsException); throw; }
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, lclsErrorException, null, lclsResult);
                return lclsResult;
            }
            set
            {
                CException lclsErrorException = null;
                try
                {
                    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, typeof(CAnimation), "set_Easing(Xamarin.Forms.Easing)", out lclsErrorException);
                    #region Тело метода
                    // The new easing applies to later Commits and to timer progress; an already
                    // committed Animation keeps the easing it was given.
                    mclsAnimationEasing = value;
                    #endregion
                }
                catch (Exception lclsException) { CExceptionLogic.ExceptionDataSend(lclsException); throw; }
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, lclsErrorException, null, new object[,] { { "value", value } });
            }
        }
        #endregion
        #region Обработка событий
        /// <summary>
        /// Timer tick: turns time since the pass started into progress, reports it, then either
        /// re-arms the timer, starts the next pass or finishes the animation.
        /// </summary>
        private void AnimationTimeoutTimer_OnTimeoutElapsed(CPortableTimer iSender)
        {
            CException lclsErrorException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, typeof(CAnimation), "AnimationTimeoutTimer_OnTimeoutElapsed(AIPortableTimer1.CPortableTimer)", out lclsErrorException);
                #region Тело метода-обработчика
                CException lclsDebugTimeoutTimerExceptionOnStop = null;
                // A tick during a timer stop, or after the state was cleared, is sent as a
                // diagnostic exception and the rest of the handler is skipped.
                if (mblnDebugTimerStopBegin || !muidAnimationID.HasValue)
                {
                    bool lblnIsTimerStarted = false;
                    if (mclsAnimationTimeoutTimer.IsValueCreated)
                    {
                        lblnIsTimerStarted = mclsAnimationTimeoutTimer.Value.IsStarted;
                    }
                    lclsDebugTimeoutTimerExceptionOnStop = CExceptionService.SystemExceptionCreate("Событие таймера пришло, когда его не ждали.");
                    lclsDebugTimeoutTimerExceptionOnStop.ParameterAdd("mblnDebugTimerStopBegin", mblnDebugTimerStopBegin);
                    lclsDebugTimeoutTimerExceptionOnStop.ParameterAdd("muidAnimationID", muidAnimationID);
                    lclsDebugTimeoutTimerExceptionOnStop.ParameterAdd("mclsAnimationTimeoutTimer.IsStarted", lblnIsTimerStarted);

                    CExceptionLogic.ExceptionDataSend(CApplicationService.Current.Application, lclsDebugTimeoutTimerExceptionOnStop);
                }

                if (lclsDebugTimeoutTimerExceptionOnStop == null)
                {
                    DateTime ldtmNow;
                    ldtmNow = DateTime.UtcNow;
                    // Progress is elapsed ticks over interval ticks, clamped at 1; with a 500 ms
                    // interval and 250 ms passed this is 0.5.
                    double ldblPassedTicks = Convert.ToDouble(ldtmNow.Subtract(mdtmLastRepeatStartDate.Value).Ticks);
                    double ldblInterval = Convert.ToDouble(mdtmInterval.Value.Ticks);
                    double ldblValue = ldblPassedTicks / ldblInterval;
                    if (ldblValue > 1) ldblValue = 1;
                    double ldblRawValue = ldblValue;
                    // Easing is applied here because this value goes straight to the progress
                    // report. The end-of-pass check below uses the raw progress.
                    ldblValue = mclsAnimationEasing.Ease(ldblValue);
                    // The progress is reported before any repeat step so a final value of 1 is
                    // counted under the pass that produced it.
                    InternalProcessCallback(ldblValue);
                    bool lblnStartNextIntervalAnimation = false;
                    bool lblnIsRepeatCallbackSuccess = false;
                    if (ldblRawValue < 1)
                    {//Анимация ещё не окончима
                        lblnStartNextIntervalAnimation = true;
                    }
                    else
                    {//Возможно анимация окончина и не нужно запускать анимацию повторно
                        // Reaching 1 asks whether another pass remains; the call also advances the
                        // pass counter either way.
                        lblnIsRepeatCallbackSuccess = InternalAnimationRepeatCallback();
                        if (lblnIsRepeatCallbackSuccess)
                        {//Будет запущена анимация повторно
                            lblnStartNextIntervalAnimation = true;
                            // The next pass is timed from this tick and its highest-value record
                            // is cleared so its small values are reported again.
                            mdtmLastRepeatStartDate = ldtmNow;
                            mdblCurrentValue = null;
                        }
                        else
                        {//На этом анимация окончена
                            // No pass remains, so this stops the timer and clears the state once
                            // the counter is past the last pass.
                            InternalAnimationFinishCallback();
                        }
                    }

                    // The ID is checked again because the finish step or an event subscriber may
                    // have cleared the state; the timer is then not re-armed.
                    if (muidAnimationID.HasValue)
                    {
                        if(lblnStartNextIntervalAnimation)
                        {
                            // The timer is started again on each tick that should continue the
                            // pass.
                            mclsAnimationTimeoutTimer.Value.Start();

                            if (lblnIsRepeatCallbackSuccess)
                            {
                                //!!! Ошибка в Xamarin.Forms. При повторении вызывать Commit нельзя. Идентификатор запроса не уникальный.
                                //!!!    Должен добавляться идентификатор по количеству повторений. Или клиент должен позаботиться.
                                mclsAnimation = new Animation(AnimationProcessCallback, 0, 1, mclsAnimationEasing);
                                // Each new pass is committed under the same GUID name, at the same
                                // rate and with the same duration as in Start.
                                mclsAnimation.Commit(mclsOwner, muidAnimationID.Value.ToString(), ANIMATION_RATE, Convert.ToUInt32(mdtmInterval.Value.TotalMilliseconds)
                                    , mclsAnimationEasing, AnimationFinishCallback, AnimationRepeatCallback);
                            }
                        }
                    }
                }
                #endregion
            }
            catch (Exception lclsException) { CExceptionLogic.ExceptionDataSend(lclsException); throw; }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, lclsErrorException, null, new object[,] { { "iSender", iSender } });
        }
        /// <summary>
        /// Routes errors raised by the timer into this object's own error handling.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            CException lclsErrorException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, typeof(CAnimation), "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)", out lclsErrorException);
                #region Тело метода-обработчика                        
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
                #endregion
            }
            catch (Exception lclsException) { CExceptionLogic.ExceptionDataSend(lclsException); throw; }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, lclsErrorException, null, new object[,] { { "iSender", iSender }, { "iException", iException } });    
        }
        #endregion
        #region Инициализирующие методы
        #endregion
        #region Определение обработчиков события анимации анимации
        protected void OnAnimationProcessInvoke(IAnimatable iOwner, double iPercentValue, TimeSpan iElapsedTime, bool iIsReverse, long iCurrentRepeatCount)
        {
            CException lclsErrorException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventInvoke, this, typeof(CAnimation), "OnAnimationProcessInvoke(Xamarin.Forms.IAnimatable, System.Double, System.TimeSpan, System.Boolean, System.Int64)", out lclsErrorException);
                #region Тело метода-обработчика
                // With no subscribers nothing is raised; otherwise the handler runs inside
                // CodeInCompositeErrorExecute.
                if (OnAnimationProcess != null)
                {
                    CExceptionService.CodeInCompositeErrorExecute(() => { OnAnimationProcess(this, iOwner, iPercentValue, iElapsedTime, iIsReverse, iCurrentRepeatCount); });
                }
                #endregion
            }
            catch (Exception lclsException) { CExceptionLogic.ExceptionDataSend(lclsException); throw; }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventInvoke, this, lclsErrorException, null
                , new Object[,] { { "iOwner", iOwner }, { "iPercentValue", iPercentValue }, { "iElapsedTime", iElapsedTime }, { "iIsReverse", iIsReverse }, { "iCurrentRepeatCount", iCurrentRepeatCount } });
        }
        protected void OnAnimationFinishInvoke(IAnimatable iOwner)
        {
            CException lclsErrorException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventInvoke, this, typeof(CAnimation), "OnAnimationFinishInvoke(Xamarin.Forms.IAnimatable)", out lclsErrorException);
                #region Тело метода-обработчика
                if (OnAnimationFinish != null)
                {
                    CExceptionService.CodeInCompositeErrorExecute(() => { OnAnimationFinish(this, iOwner); });
                }
                #endregion
            }
            catch (Exception lclsException) { CExceptionLogic.ExceptionDataSend(lclsException); throw; }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventInvoke, this, lclsErrorException, null, new object[,] { { "iOwner", iOwner } });
        }
        #endregion
        #region Методы обработки
        #region AnimationProcessCallback
        /// <summary>
        /// Xamarin.Forms progress ticks are ignored until IsInitialized is true; timer ticks do not
        /// check this flag.
        /// </summary>
        private void AnimationProcessCallback(double iValue)
        {
            if (mblnIsInitialized)
            {
                InternalAnimationProcessCallback(iValue);
            }
        }
        private void InternalAnimationProcessCallback(double iValue)
        {
            CException lclsErrorException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, typeof(CAnimation), "InternalAnimationProcessCallback(System.Double)", out lclsErrorException);
                #region Тело метода-обработчика
                InternalProcessCallback(iValue);
                #endregion
            }
            catch (Exception lclsException) { CExceptionLogic.ExceptionDataSend(lclsException); throw; }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, lclsErrorException, null, new object[,] { { "iValue", iValue } });
        }
        #endregion
        #region InternalProcessCallback
        /// <summary>
        /// Shared by both tick sources: filters the progress, maps it onto the min–max range and
        /// direction and raises OnAnimationProcess.
        /// </summary>
        private void InternalProcessCallback(double iValue)
        {
            CException lclsErrorException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventInvoke, this, typeof(CAnimation), "InternalProcessCallback(System.Double)", out lclsErrorException);
                #region Тело метода-обработчика
                bool lblnIsNewRepeatStartBeforeFirstAnimationProcessed = false;
                if (mblnNewRepeatBeforeFirstProcess)
                {//Первый запуск анимации сразу после повтора анимации.
                    //Если срабатывание таймера происходит строго для коннца анимации, то фиксируем значение процент выполнения анимации.
                    //А при запуске повтора анимации фиксируем время.
                    //При повторном запуске значение процент выполнения анимации должно быть сброшено, т.к. может быть меньше фиксированного.
                    //Но каким-то чудом анимация запускается уже после срабатывания таймера и значение процента выполнения отличное от 1.
                    //В случае, когда анимация запускается раньше срабатывания таймера, то процент выполнения анимации также равен 1.
                    mblnNewRepeatBeforeFirstProcess = false;
                    // Only an exact 1 right after a new pass starts is discarded; any other first
                    // value is processed normally and the flag is cleared in both cases.
                    if (iValue == 1)
                    {
                        lblnIsNewRepeatStartBeforeFirstAnimationProcessed = true;
                    }
                }

                if (muidAnimationID.HasValue && !lblnIsNewRepeatStartBeforeFirstAnimationProcessed)
                {
                    // A value is reported only when it exceeds the last one in this pass, so equal
                    // or backward readings from the second source are dropped.
                    if (!mdblCurrentValue.HasValue || iValue > mdblCurrentValue.Value)
                    {
                        mdblCurrentValue = iValue;                        
                        long lngRepeats;
                        // With auto-reverse the total number of passes is doubled, since each
                        // repeat has a forward and a backward run; repeat count 3 gives 6 passes.
                        if (mblnAutoReverse.Value)
                        {
                            lngRepeats = 2 * mlngRepeatCount.Value;
                        }
                        else
                        {
                            lngRepeats = mlngRepeatCount.Value;
                        }
                        // Once the counter has moved past the last pass, later ticks report
                        // nothing.
                        if (mlngCurrentRepeatCount <= lngRepeats)
                        {
                            DateTime ldtmNow;
                            ldtmNow = DateTime.UtcNow;
                            // Total elapsed time across passes: with a 1 s interval, pass 2 and
                            // value 0.25 this gives 1.25 s.
                            TimeSpan ldtmElapsedTime = TimeSpan.FromTicks(Convert.ToInt64(mdtmInterval.Value.Ticks * (iValue + mlngCurrentRepeatCount.Value - 1)));
                            double ldblValue;
                            bool lblnIsReverse;
                            long lngCurrentRepeatCount;
                            if (mblnAutoReverse.Value)
                            {//PingPong
                                // Checks whether the pass number is even; the even passes run from
                                // max back to min.
                                if (Math.Round(0.5 * mlngCurrentRepeatCount.Value) == 0.5 * mlngCurrentRepeatCount.Value)
                                {//Четный номер повтора анимации
                                    // For min 0, max 10 and value 0.3 on pass 2 this gives 10 -
                                    // 0.3 * 10 = 7.
                                    ldblValue = mdblMaxValue.Value - iValue * (mdblMaxValue.Value - mdblMinValue.Value);
                                    lblnIsReverse = true;
                                }
                                else
                                {//Нечетный номер повтора анимации
                                    ldblValue = mdblMinValue.Value + iValue * (mdblMaxValue.Value - mdblMinValue.Value);
                                    lblnIsReverse = false;
                                }
                                // The reported repeat count is half the pass number rounded down:
                                // passes 1, 2, 3, 4 report 0, 1, 1, 2.
                                lngCurrentRepeatCount = Convert.ToInt64(Math.Floor(0.5*mlngCurrentRepeatCount.Value));
                            }
                            else
                            {//Simple
                                ldblValue = mdblMinValue.Value + iValue * (mdblMaxValue.Value - mdblMinValue.Value);
                                lblnIsReverse = false;
                                // Without auto-reverse the reported count is the one-based pass
                                // number itself.
                                lngCurrentRepeatCount = mlngCurrentRepeatCount.Value;
                            }

                            OnAnimationProcessInvoke(mclsOwner, ldblValue, ldtmElapsedTime, lblnIsReverse, lngCurrentRepeatCount);
                        }
                    }
                }
                #endregion
            }
            catch (Exception lclsException) { CExceptionLogic.ExceptionDataSend(lclsException); throw; }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventInvoke, this, lclsErrorException, null, new object[,] { { "iValue", iValue } });
        }
        #endregion
        #region AnimationFinishCallback
        /// <summary>
        /// Xamarin.Forms' own end notification does nothing; the end of the animation is decided by
        /// the timer handler.
        /// </summary>
        private void AnimationFinishCallback(double iDouble, bool iFinish)
        { }
        private void InternalAnimationFinishCallback()
        {
            CException lclsErrorException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, typeof(CAnimation), "InternalAnimationFinishCallback()", out lclsErrorException);
                #region Тело метода-обработчика
                if(muidAnimationID.HasValue)
                {
                    long lngRepeats;
                    if (mblnAutoReverse.Value)
                    {
                        lngRepeats = 2 * mlngRepeatCount.Value;
                    }
                    else
                    {
                        lngRepeats = mlngRepeatCount.Value;
                    }
                    // Finishing happens only after InternalAnimationRepeatCallback has moved the
                    // counter past the last pass; for 2 passes that means a count of 3.
                    if (mlngCurrentRepeatCount > lngRepeats)
                    {
                        //Ошибка в перечислении подписчиков события, когда их несколько. В этом проблема, т.к. если останавливать таймер, то другие
                        //   подписчики обработку не выполняют. Чтобы выполнить этот метод, он должен быть единственным.

                        Xamarin.Forms.IAnimatable lclsOwnerCopy = mclsOwner;

                        //Здесь останавливается таймер при разработке и языка и трансляции HTML и для Android и IOS мобильных операцинных систем.
                        mblnDebugTimerStopBegin = true;
                        if (mclsAnimationTimeoutTimer.IsValueCreated)
                        {
                            mclsAnimationTimeoutTimer.Value.Stop();
                        }
                        mblnDebugTimerStopBegin = false;

                        // State is cleared before the finish event so a subscriber sees IsStarted
                        // false and can call Start again.
                        AnimationDispose();

                        OnAnimationFinishInvoke(lclsOwnerCopy);
                    }
                }
                #endregion
            }
            catch (Exception lclsException) { CExceptionLogic.ExceptionDataSend(lclsException); throw; }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, lclsErrorException, null);

        }
        #endregion
        #region AnimationDispose
        /// <summary>
        /// Resets every run-time field, which makes IsStarted false and leaves the Easing setting
        /// and the timer object in place.
        /// </summary>
        private void AnimationDispose()
        {
            CException lclsErrorException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventInvoke, this, typeof(CAnimation), "AnimationDispose()", out lclsErrorException);
                #region Тело метода-обработчика
                mclsOwner = null;

                muidAnimationID = null;
                mdtmInterval = null;
                
                mlngCurrentRepeatCount = null;
                mlngRepeatCount = null;

                mdblMinValue = null;
                mdblCurrentValue = null;
                mdblMaxValue = null;
                mblnAutoReverse = null;
                mclsAnimation = null;

                mdtmLastRepeatStartDate = null;
                mblnNewRepeatBeforeFirstProcess = false;

                mblnDebugTimerStopBegin = false;
                #endregion
            }
            catch (Exception lclsException) { CExceptionLogic.ExceptionDataSend(lclsException); throw; }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventInvoke, this, lclsErrorException, null);
        }
        #endregion
        #endregion
        #region Методы запуска задачи анимации
        public bool IsStarted
        {
            #region Get
            get
            {
                bool lblnResult = false;

                CException lclsErrorException = null;
                try
                {
                    CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, typeof(CAnimation), "get_IsStarted()", out lclsErrorException);
                    #region Тело метода
                    // Started means an animation ID exists; it is cleared on finish, on Stop and
                    // on disposal.
                    lblnResult = muidAnimationID.HasValue;
                    #endregion
                }
                catch (Exception lclsException) { CExceptionLogic.ExceptionDataSend(lclsException); throw; }
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, lclsErrorException, null, lblnResult);

                return lblnResult;
            }
            #endregion
        }

        /// <summary>
        /// Start with a single pass (iRepeatCount = 1).
        /// </summary>
        public void Start(IAnimatable iOwner, TimeSpan iInterval, double iMinValue, double iMaxValue, bool iAutoReverse)
        {
            Start(iOwner, iInterval, iMinValue, iMaxValue, iAutoReverse, 1);
        }

        public void Start(IAnimatable iOwner, TimeSpan iInterval, double iMinValue, double iMaxValue, bool iAutoReverse, long iRepeatCount)
        {
            CException lclsErrorException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, typeof(CAnimation), "Start(Xamarin.Forms.IAnimatable, System.TimeSpan, System.Double, System.Double, System.Boolean, System.Int64)", out lclsErrorException);
                #region Тело метода
                // A second Start while an ID exists is passed to SystemExceptionThrow before any
                // field is overwritten.
                if (muidAnimationID.HasValue)
                {//Проверка уже запущенной анимации.
                    CExceptionService.SystemExceptionThrow("Анимация уже запущена.");
                }

                mclsOwner = iOwner;
                mdtmInterval = iInterval;
                muidAnimationID = Guid.NewGuid();                
                mblnAutoReverse = iAutoReverse;                
                //Параметрам запуска анимации.
                mlngRepeatCount = iRepeatCount;
                // Passes are counted from 1, matching the odd forward run in ping-pong mode.
                mlngCurrentRepeatCount = 1;                
                mdblMinValue = iMinValue;
                mdblMaxValue = iMaxValue;
                
                // The Xamarin.Forms animation always runs 0 to 1 with easing; mapping onto min and
                // max is done in InternalProcessCallback.
                mclsAnimation = new Animation(AnimationProcessCallback, 0, 1, mclsAnimationEasing);
                
                mdtmLastRepeatStartDate = DateTime.UtcNow;
                mdblCurrentValue = null;                
                
                // The timer is armed before Commit, and its first Value access creates it and
                // wires its handlers.
                mclsAnimationTimeoutTimer.Value.Start();
                //!!! Ошибка в Xamarin.Forms. При повторении вызывать Commit нельзя. Идентификатор запроса не уникальный.
                //!!!    Должен добавляться идентификатор по количеству повторений. Или клиент должен позаботиться.
                mclsAnimation.Commit(mclsOwner, muidAnimationID.Value.ToString(), ANIMATION_RATE, Convert.ToUInt32(iInterval.TotalMilliseconds)
                    , mclsAnimationEasing, AnimationFinishCallback, AnimationRepeatCallback);
                #endregion
            }
            catch (Exception lclsException) { CExceptionLogic.ExceptionDataSend(lclsException); throw; }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, lclsErrorException, null, new object[,] { { "iOwner", iOwner }, { "iInterval", iInterval }, { "iMinValue", iMinValue }, { "iMaxValue", iMaxValue }, { "iAutoReverse", iAutoReverse }, { "iRepeatCount", iRepeatCount } });

        }
        #region AnimationRepeatCallback
        /// <summary>
        /// Returning false means Xamarin.Forms never repeats the committed animation itself; each
        /// pass is a new Commit from the timer handler.
        /// </summary>
        private bool AnimationRepeatCallback()
        { return false; }            
        /// <summary>
        /// Advances the pass counter and says whether another pass should run: with 2 passes, after
        /// pass 1 it returns true (count 2), after pass 2 it returns false (count 3).
        /// </summary>
        private bool InternalAnimationRepeatCallback()
        {
            bool lblnResult = false;

            CException lclsErrorException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, typeof(CAnimation), "InternalAnimationRepeatCallback()", out lclsErrorException);
                #region Тело метода-обработчика
                if (muidAnimationID.HasValue)
                {
                    long lngRepeats;
                    if (mblnAutoReverse.Value)
                    {
                        lngRepeats = 2 * mlngRepeatCount.Value;
                    }
                    else
                    {
                        lngRepeats = mlngRepeatCount.Value;
                    }
                    if (mlngCurrentRepeatCount < lngRepeats)
                    {
                        lblnResult = true;
                    }
                    mlngCurrentRepeatCount = mlngCurrentRepeatCount + 1;                        

                    if (lblnResult)
                    {
                        // Marks the new pass so a stale progress value of 1 is not taken as its
                        // first reading.
                        mblnNewRepeatBeforeFirstProcess = true;
                    }
                }
                #endregion
            }
            catch (Exception lclsException) { CExceptionLogic.ExceptionDataSend(lclsException); throw; }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, this, lclsErrorException, null, true);

            return lblnResult;
        }
        #endregion
        public void Stop()
        {
            CException lclsErrorException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Method, this, typeof(CAnimation), "Stop()", out lclsErrorException);
                #region Тело метода
                AnimationStop();
                #endregion
            }
            catch (Exception lclsException) { CExceptionLogic.ExceptionDataSend(lclsException); throw; }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Method, this, lclsErrorException, null);

        }
        #region AnimationStop
        /// <summary>
        /// With nothing running this does nothing; otherwise it stops the timer, clears the state
        /// and aborts the named Xamarin.Forms animation.
        /// </summary>
        private void AnimationStop()
        {
            CException lclsErrorException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventInvoke, this, typeof(CAnimation), "AnimationStop()", out lclsErrorException);
                #region Тело метода
                if (muidAnimationID.HasValue)
                {
                    //Здесь останавливается таймер при разработке и языка и трансляции HTML и для Android и IOS мобильных операцинных систем.
                    mblnDebugTimerStopBegin = true;
                    if (mclsAnimationTimeoutTimer.IsValueCreated)
                    {
                        mclsAnimationTimeoutTimer.Value.Stop();
                    }
                    mblnDebugTimerStopBegin = false;

                    // The ID and owner are captured first because AnimationDispose clears both
                    // fields.
                    string lstrAnimationID = muidAnimationID.Value.ToString();
                    // The cast requires the owner passed to Start to be a VisualElement, since
                    // AbortAnimation is called on that type.
                    VisualElement lclsOwner = (VisualElement)mclsOwner;
                    AnimationDispose();
                    
                    //Сначала встало обнуление анимации, чтобы не вылезало "Событие таймера пришло, когда его не ждали.",
                    //   но ещё и такая строка помогает.
                    lclsOwner.AbortAnimation(lstrAnimationID);
                }
                #endregion

            }
            catch (Exception lclsException) { CExceptionLogic.ExceptionDataSend(lclsException); throw; }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventInvoke, this, lclsErrorException, null);
        }

        #endregion
        #endregion
        #region Методы существующих объектов
        /// <summary>
        /// Each cleanup step has its own try, so a failure is added to the composite error and the
        /// next step still runs.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {            
            CException lclsErrorException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodOfExistingObject, this, typeof(CAnimation), "IChildObjectsDisposeMethod.ChildObjectsDispose()", out lclsErrorException);
                #region Тело метода
                try
                {
                    AnimationStop();
                }
                catch (Exception lclsInternalException)
                {
                    CExceptionService.CompositeExceptionElementAdd(lclsErrorException, lclsInternalException);
                }

                try
                {
                    // After the timer is disposed the field is set to null, so this instance
                    // cannot start again.
                    if (mclsAnimationTimeoutTimer != null && mclsAnimationTimeoutTimer.IsValueCreated)
                    {
                        CExceptionService.ObjectDispose(mclsAnimationTimeoutTimer.Value, true);
                        mclsAnimationTimeoutTimer = null;
                    }
                }
                catch (Exception lclsInternalException)
                {
                    CExceptionService.CompositeExceptionElementAdd(lclsErrorException, lclsInternalException);
                }

                
                #endregion
            }
            catch (Exception lclsException) { CExceptionLogic.ExceptionDataSend(lclsException); throw; }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodOfExistingObject, this, null, lclsErrorException);

        }
        #endregion
    }
}
