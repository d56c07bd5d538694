/*
 * Drives a time-based linear animation. Start records a minimum and maximum value, a total
 * interval and a UTC start time, then arms an inner CPortableTimer. Each timer tick computes the
 * value reached so far, raises OnAnimationProcess and re-arms the timer for at most 50 ms. When
 * the interval runs out, the tick clears the state and raises OnAnimationFinish. The nullable
 * fields are the shared animation state: Start fills them, AnimationDispose clears them (called
 * from Stop or from the finishing tick), and IsStarted reads them. Most members run their body
 * between CExceptionService.BeforeBodyProcess and AfterBodyProcess, catching any exception and
 * passing it to AfterBodyProcess.
 */
namespace PGDictionaryPage3 {
	using System;

	using GalroRio;
	using AIPortableTimer1;

	public class CAnimationTimer : IExceptionHandle, IDisposable, IChildObjectsDisposeMethod {
		#region Поля

		/// <summary>
		/// Guards Dispose: disposal through CExceptionService.DisposeProcess runs only when this is
		/// true, and within this class only the IsInitialized setter changes it.
		/// </summary>
		private bool mblnIsInitialized;

		/// <summary>
		/// Inner timer that raises Timer_OnTimeoutElapsed; it gets a new interval and is started
		/// again on each tick that does not finish the animation, and it is released in
		/// ChildObjectsDispose.
		/// </summary>
		private CPortableTimer mclsTimer;
		/// <summary>
		/// Upper bound on each timer wait, so OnAnimationProcess fires roughly every 50 ms; Start
		/// and the tick handler shorten the wait when less time remains.
		/// </summary>
		private TimeSpan ANIMATION_RATE = TimeSpan.FromMilliseconds(50);

		/// <summary>
		/// Animation state: all four fields are null while no animation runs, and the tick handler
		/// reads them with .Value, so Start must have set them before a tick arrives.
		/// </summary>
		private double? mdblMinValue;
		private double? mdblMaxValue;
		private TimeSpan? mdtmInterval;
		/// <summary>
		/// UTC moment Start was called; both the elapsed time and the remaining wait are measured
		/// from it, and IsStarted tests only whether it has a value.
		/// </summary>
		private DateTime? mdtmBeginDate;

		#endregion


		#region Свойства

		public bool IsInitialized {
			get { return mblnIsInitialized; }
			set { mblnIsInitialized = value; }
		}

		#endregion


		#region События

		public event OnErrorOccurredDelegate OnErrorOccurred;
		/// <summary>
		/// Lets CExceptionService raise OnErrorOccurred on this object's behalf; the Subscribe and
		/// UnSubscribe members below add and remove handlers on the same event.
		/// </summary>
		void IExceptionHandle.OnErrorOccuredInvoke(CException iException) {
			this.OnErrorOccurred(this, iException);
		}
		OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet() {
			return this.OnErrorOccurred;
		}
		void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler) {
			this.OnErrorOccurred += iOnErrorOccurredHandler;
		}
		void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler) {
			this.OnErrorOccurred -= iOnErrorOccurredHandler;
		}



		#endregion


		#region Конструкторы, деструкторы, финализаторы

		public CAnimationTimer() {
			IExceptionHandle lthis = this;
			object[,] lParams = null;
			Type lMethodType = typeof(CAnimationTimer);
			Exception lthrownException = null;
			CException lExceptionForDelegate = null, lExceptionResult = null;


			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, lthis, lMethodType, "CAnimationTimer()", ref lExceptionForDelegate);

				// The timer is created with a zero interval; Start sets the real interval before
				// each run.
				mclsTimer = new CPortableTimer(TimeSpan.Zero, false, PortableTimerEventThreadingTypesEnum.LastCallExecuting, true, false);
				// Errors from the inner timer go to Handler_OnErrorOccurred, which passes them on
				// to this object's own error subscribers.
				mclsTimer.OnErrorOccurred += this.Handler_OnErrorOccurred;
				mclsTimer.OnTimeoutElapsed += this.Timer_OnTimeoutElapsed;
			}
			catch (Exception exc) {
				lthrownException = exc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, lthis, lthrownException, lExceptionForDelegate, lParams, lExceptionResult);
		}

		~CAnimationTimer() {
			CExceptionService.DestructorProcess(this);
		}


		#endregion


		#region Внутренние обработчики событий
		
		private void Timer_OnTimeoutElapsed(CPortableTimer iSender) {
			IExceptionHandle lthis = this;
			object[,] lParams = new object[,] { { "iSender", iSender } };
			Type lMethodType = typeof(CAnimationTimer);
			Exception lthrownException = null;
			CException lExceptionForDelegate = null, lExceptionResult = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InnerHandlerWithoutDispose, this, lMethodType, "Timer_OnTimeoutElapsed(AIPortableTimer1.CPortableTimer)", ref lExceptionForDelegate);

				// Elapsed time is measured from the Start call rather than from the previous tick,
				// so late ticks do not accumulate drift in the computed value.
				TimeSpan ltsElapsedTime = (DateTime.UtcNow - this.mdtmBeginDate.Value);
				// Linear interpolation from min to max over the interval: with min 0, max 100 and
				// a 1000 ms interval, a tick 250 ms after Start yields 0 + (100 * 250) / 1000 =
				// 25.
				double ldblValue = this.mdblMinValue.Value + (((this.mdblMaxValue.Value - this.mdblMinValue.Value) * ltsElapsedTime.TotalMilliseconds) / this.mdtmInterval.Value.TotalMilliseconds);
				// The state is cleared before OnAnimationFinish is raised, so finish handlers
				// already see IsStarted as false.
				if (ldblValue >= this.mdblMaxValue.Value) {//Период анимации закончился
					this.AnimationDispose();
					this.OnAnimationFinishInvoke(ltsElapsedTime);
				}
				else {
					this.OnAnimationProcessInvoke(ldblValue, ltsElapsedTime);

					// Time left until the interval ends, clamped to between zero and
					// ANIMATION_RATE. With a 1000 ms interval and 980 ms elapsed, the next wait is
					// 20 ms, landing the last tick on the end. With 300 ms elapsed, the wait is
					// capped at 50 ms.
					TimeSpan ltsNextWaitTime = (this.mdtmBeginDate.Value + this.mdtmInterval.Value) - DateTime.UtcNow;
					if (ltsNextWaitTime < TimeSpan.Zero) {
						ltsNextWaitTime = TimeSpan.Zero;
					}
					else if(ltsNextWaitTime > this.ANIMATION_RATE) {
						ltsNextWaitTime = this.ANIMATION_RATE;
					}

					// A remaining time of zero means the interval has run out, so the animation
					// finishes here with a freshly measured elapsed time instead of scheduling a
					// zero-length wait.
					if (ltsNextWaitTime > TimeSpan.Zero) {
						this.mclsTimer.IntervalSet(ltsNextWaitTime);
						this.mclsTimer.Start();
					}
					else {
						ltsElapsedTime = (DateTime.UtcNow - this.mdtmBeginDate.Value);
						this.AnimationDispose();
						this.OnAnimationFinishInvoke(ltsElapsedTime);
					}
				}
			}
			catch (Exception exc) {
				lthrownException = exc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InnerHandlerWithoutDispose, lthis, lthrownException, lExceptionForDelegate, lParams, lExceptionResult);
		}

		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException) {
			IExceptionHandle lthis = this;
			object[,] lParams = new object[,] { { "iSender", iSender }, { "iException", iException } };
			Type lMethodType = typeof(CAnimationTimer);
			Exception lthrownException = null;
			CException lExceptionForDelegate = null, lExceptionResult = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InnerHandlerWithoutDispose, this, lMethodType, "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)", ref lExceptionForDelegate);

				// Forwards the inner timer's exception to this object's OnErrorOccurred
				// subscribers through the exception service.
				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			}
			catch (Exception exc) {
				lthrownException = exc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InnerHandlerWithoutDispose, lthis, lthrownException, lExceptionForDelegate, lParams, lExceptionResult);
		}


		#endregion


		#region События обработчика

		public delegate void AnimationProcessDelegate(CAnimationTimer iSender, double iValue, TimeSpan iElapsedTime);
		public delegate void AnimationFinishDelegate(CAnimationTimer iSender, TimeSpan iElapsedTime);

		public event AnimationProcessDelegate OnAnimationProcess;
		public event AnimationFinishDelegate OnAnimationFinish;

		private void OnAnimationProcessInvoke(double iValue, TimeSpan iElapsedTime) {
			IExceptionHandle lthis = this;
			object[,] lParams = new object[,] { { "iValue", iValue }, { "iElapsedTime", iElapsedTime } };
			Type lMethodType = typeof(CAnimationTimer);
			Exception lthrownException = null;
			CException lExceptionForDelegate = null, lExceptionResult = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InternalProcess, lthis, lMethodType, "OnAnimationProcessInvoke(System.Double, System.TimeSpan)", ref lExceptionForDelegate);

				// Subscribers are checked for first, and the handlers run inside
				// CodeInCompositeErrorExecute.
				if (this.OnAnimationProcess != null) {
					CExceptionService.CodeInCompositeErrorExecute(() => {
						this.OnAnimationProcess.Invoke(this, iValue, iElapsedTime);
					});
				}
			}
			catch (Exception exc) {
				lthrownException = exc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InternalProcess, lthis, lthrownException, lExceptionForDelegate, lParams, lExceptionResult);
		}

		private void OnAnimationFinishInvoke(TimeSpan iElapsedTime) {
			IExceptionHandle lthis = this;
			object[,] lParams = new object[,] { { "iElapsedTime", iElapsedTime } };
			Type lMethodType = typeof(CAnimationTimer);
			Exception lthrownException = null;
			CException lExceptionForDelegate = null, lExceptionResult = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InternalProcess, lthis, lMethodType, "OnAnimationFinishInvoke(System.TimeSpan)", ref lExceptionForDelegate);

				// Same pattern as OnAnimationProcessInvoke, with the elapsed time as the only
				// payload.
				if (this.OnAnimationFinish != null) {
					CExceptionService.CodeInCompositeErrorExecute(() => {
						this.OnAnimationFinish.Invoke(this, iElapsedTime);
					});
				}
			}
			catch (Exception exc) {
				lthrownException = exc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InternalProcess, lthis, lthrownException, lExceptionForDelegate, lParams, lExceptionResult);
		}


		#endregion


		#region Методы

		/// <summary>
		/// Resets the four animation fields to null, which ends what IsStarted reports; it does not
		/// stop the timer, so Stop calls the timer's Stop itself.
		/// </summary>
		private void AnimationDispose() {
			IExceptionHandle lthis = this;
			object[,] lParams = null;
			Type lMethodType = typeof(CAnimationTimer);
			Exception lthrownException = null;
			CException lExceptionForDelegate = null, lExceptionResult = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InternalProcess, lthis, lMethodType, "AnimationDispose()", ref lExceptionForDelegate);
				
				this.mdtmInterval = null;
				this.mdblMinValue = null;
				this.mdblMaxValue = null;
				this.mdtmBeginDate = null;
			}
			catch (Exception exc) {
				lthrownException = exc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InternalProcess, lthis, lthrownException, lExceptionForDelegate, lParams, lExceptionResult);
		}

		/// <summary>
		/// True from Start until Stop or the finishing tick clears the begin date; it does not look
		/// at whether the inner timer is currently armed.
		/// </summary>
		public bool IsStarted {
			get {
				IExceptionHandle lthis = this;
				object[,] lParams = null;
				Type lMethodType = typeof(CAnimationTimer);
				bool lblnResult = default(bool);
				Exception lthrownException = null;
				CException lExceptionForDelegate = null, lExceptionResult = null;

				try {
					CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lthis, lMethodType, "get_IsStarted()", ref lExceptionForDelegate);

					if (this.mdtmBeginDate.HasValue) {
						lblnResult = true;
					}
				}
				catch (Exception exc) {
					lthrownException = exc;
				}

				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lthis, lthrownException, lExceptionForDelegate, lParams, lExceptionResult);

				return lblnResult;
			}
		}

		public void Start(TimeSpan iInterval, double iMinValue, double iMaxValue) {
			IExceptionHandle lthis = this;
			object[,] lParams = new object[,] { { "iInterval", iInterval }, { "iMinValue", iMinValue }, { "iMaxValue", iMaxValue } };
			Type lMethodType = typeof(CAnimationTimer);
			Exception lthrownException = null;
			CException lExceptionForDelegate = null, lExceptionResult = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lthis, lMethodType, "Start(System.TimeSpan, System.Double, System.Double)", ref lExceptionForDelegate);

				// A second Start while the inner timer runs is rejected through
				// CExceptionService.SystemExceptionThrow; this check uses the timer, not the begin
				// date.
				if (this.mclsTimer.IsStarted) {
					CExceptionService.SystemExceptionThrow("Анимация уже запущена.");
				}

				this.mdtmInterval = iInterval;
				this.mdblMinValue = iMinValue;
				this.mdblMaxValue = iMaxValue;
				this.mdtmBeginDate = DateTime.UtcNow;


				// The first wait is ANIMATION_RATE, or the whole interval if that is shorter: a 30
				// ms interval gives a single 30 ms wait, after which the first tick normally
				// finishes the animation.
				TimeSpan ltsNextWaitTime = this.ANIMATION_RATE;
				if(ltsNextWaitTime > this.mdtmInterval.Value) {
					ltsNextWaitTime = this.mdtmInterval.Value;
				}
				this.mclsTimer.IntervalSet(ltsNextWaitTime);
				this.mclsTimer.Start();
			}
			catch (Exception exc) {
				lthrownException = exc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lthis, lthrownException, lExceptionForDelegate, lParams, lExceptionResult);
		}

		public void Stop() {
			IExceptionHandle lthis = this;
			object[,] lParams = null;
			Type lMethodType = typeof(CAnimationTimer);
			Exception lthrownException = null;
			CException lExceptionForDelegate = null, lExceptionResult = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lthis, lMethodType, "Stop()", ref lExceptionForDelegate);

				// The timer is stopped before the state is cleared, and no OnAnimationFinish is
				// raised for an animation ended this way.
				this.mclsTimer.Stop();
				this.AnimationDispose();
			}
			catch (Exception exc) {
				lthrownException = exc;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, lthis, lthrownException, lExceptionForDelegate, lParams, lExceptionResult);
		}

		void IChildObjectsDisposeMethod.ChildObjectsDispose() {
			IExceptionHandle lthis = this;
			object[,] lParams = null;
			Type lMethodType = typeof(CAnimationTimer);
			Exception lthrownException = null;
			CException lExceptionForDelegate = null, lExceptionResult = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Dispose, lthis, lMethodType, "IChildObjectsDisposeMethod.ChildObjectsDispose()", ref lExceptionForDelegate);

				// Disposes the inner timer through the exception service and drops the reference
				// to it.
				CExceptionService.ObjectDispose(this.mclsTimer, true);
				this.mclsTimer = null;
			}
			catch (Exception exc) {
				lthrownException = exc;
			}
	
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Dispose, lthis, lthrownException, lExceptionForDelegate, lParams, lExceptionResult);
		}

		public void Dispose() {
			// Skips disposal entirely when IsInitialized is false.
			if (this.mblnIsInitialized) {
				CExceptionService.DisposeProcess(this, null);
			}
		}

		#endregion
	}
}
