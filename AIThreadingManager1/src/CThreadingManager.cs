using System;
using System.Collections.Generic;
using System.Threading;
using GalroRio;
using System.Threading.Tasks;
using System.ComponentModel;


namespace AIThreadingManager1
	{
	/// <summary>
	/// Класс для управления потоками
	/// </summary>
	public static class CThreadingManager
		{

		/// <summary>
		/// событие дисптчера, сообщающее о переключении признака занятости 
		/// рабочего потока
		/// </summary>
		/// <param name="iIsBusy">состояние потока - занят или нет</param>
		public delegate void WorkerThreadActivityChangeDelegate( bool iIsBusy );
		/// <summary>
		/// событие дисптчера, сообщающее о переключении признака занятости 
		/// рабочего потока
		/// </summary>
		public static event WorkerThreadActivityChangeDelegate OnWorkerThreadActivityChange;

		/// <summary>
		/// таймаут (мс) для проверки состояния занятости рабочего потока
		/// </summary>
		public const int WORK_THREAD_BUSY_CHANGE_TIMEOUT = 300;



		#region Делегаты
		
		/// <summary>
		/// функция создания рабочего потока
		/// </summary>
		private static Func<Action<object>, long, SThread> mclsWorkerThreadCreateCallback;


		/// <summary>
		/// функция получения идентификатора текущего потока
		/// </summary>
		private static Func<long> mclsManagedThreadIDGetCallback;

		/// <summary>
		/// функция блокировки потока на заданное время (микросекунды)
		/// </summary>
		private static Action<int> mclsSleepCallback;

		#endregion



		#region Константные поля

		/// <summary>
		/// максимальное время (мкс), в течении которого вызывающий поток будет ждать 
		/// корректного завершения рабочих потоков
		/// </summary>
		private const int TIMEOUT_WORKER_THREAD_FINISH = 200;

		/// <summary>
		/// период проверки очереди главного потока (мс), при условии ожидания главным потоком события UI-потока 
		/// </summary>
		private const int PERIOD_MAIN_THREAD_QUEUE_WATCH = 10;

		#endregion



		#region Списки статических ссылок

		/// <summary>
		/// список подготовленных к использованию рабочих потоков
		/// </summary>
		private static System.Collections.Generic.List<SThread> mlstAvailableWorkerThreads;

		/// <summary>
		/// очередь задач на выполнение в главном потоке
		/// </summary>
		private static System.Collections.Generic.Queue<SCodeInfo> mclsMainThreadQueue;

		/// <summary>
		/// очередь задач на выполнение в рабочих потоках
		/// </summary>
		private static System.Collections.Generic.Queue<SCodeInfo> mclsWorkerThreadQueue;

		/// <summary>
		/// список рабочих потоков, которые  еще не корректно завершили работу
		/// </summary>
		private static System.Collections.Generic.List<SThread> mlstAliveWorkerThreads;

		/// <summary>
		/// список заданий, выполненных в главном потоке с исключениями
		/// </summary>
		private static System.Collections.Generic.List<SCodeInfo> mlstMainThreadTasksExecutedWithException;

		/// <summary>
		/// список заданий, выполненных в рабочих потоках с исключениями
		/// </summary>
		private static System.Collections.Generic.List<SCodeInfo> mlstWorkThreadTasksExecutedWithException;

		#endregion



		#region Статические поля

		/// <summary>
		/// событие, сигнализирующее о том, что все рабочие потоки завершили работу
		/// </summary>
		private static ManualResetEvent mclsWorkerThreadsFinishedEvent;

		/// <summary>
		/// логический признак того, что дипетчер находится в процессе ожидания события UI-потока (EventFromMainThreadWait)
		/// </summary>
		private static bool mblnIsEventFromMainThreadWaitInProgress;

		/// <summary>
		/// поток, использующийся по умолчанию
		/// </summary>
		private static SThread mclsImplicitThread;

		/// <summary>
		/// задание, обрабатываемое в данный момент на рабочем потоке
		/// </summary>
		[ThreadStatic]
		private static SCodeInfo mclsThreadCurrentTask;

		/// <summary>
		/// логический признак инициализации диспетчера
		/// </summary>
		private static bool mblnIsInitialized;

		/// <summary>
		/// таймер отслеживания активности рабочих потоков 
		/// (предотвращения мерцания сообщений о занятости рабочего потока)
		/// </summary>
		private static System.Threading.Timer mclsWorkThreadActivityTimer;

		/// <summary>
		/// логическое значение, показывающее, что рабочий поток занят обработкой задания
		/// </summary>
		private static bool mblnIsWorkerThreadBusy;

		/// <summary>
		/// BlockUIEvents
		/// </summary>
		private static bool mblnBlockUIEvents;

		/// <summary>
		/// состояние занятости рабочего потока, о котором уже было сообщено
		/// </summary>
		private static bool mblnIsWorkerThreadBusyNotified;

		/// <summary>
		/// статус таймера по отслеживанию активности рабочих потоков
		/// </summary>
		private static bool mblnTimerIsStarted;

		/// <summary>
		/// счетчик индексов созданных рабочих потоков
		/// </summary>
		private static long mlngThreadIndex;

		/// <summary>
		/// событие, предназначенное для блокировки потоков на определенное время
		/// </summary>
		private static ManualResetEvent mclsThreadSleepEvent;

		/// <summary>
		/// диспетчер, выполняющий вызовы UI-потока
		/// </summary>
		private static IDispatcher mclsDispatcher;
		
		/// <summary>
		/// словарь, содержащий учетные записи коллекций, используемых в классах
		/// (в качестве ключа используется идентификатор потока)
		/// </summary>
		private static Dictionary<int, SThreadLockProfile> mdicThreadLockProfiles;

		#endregion

		#region Потоковые поля

		/// <summary>
		/// учетная запись коллекций, используемых в классах
		/// </summary>
		[ThreadStatic]
		private static SThreadLockProfile mclsThreadLockProfile;

		#endregion



		#region Поля для управления асинхронными заданиями

		/// <summary>
		/// ссылка на объект, управляющий отменой асинхронных заданий
		/// </summary>
		private static CancellationTokenSource mclsCancellationTokenSource;

		/// <summary>
		/// объект для синхронизации доступа к элементу mclsCancellationTokenSource
		/// </summary>
		private static Object mclsCancellationTokenSourceLock;

		#endregion

		/// <summary>
		/// учетные записи применения блокировок по потокам
		/// (в качестве ключа используется идентификатор потока)
		/// </summary>
		public static Dictionary<int, SThreadLockProfile> ThreadLockProfiles
			{
			get
				{
				IExceptionHandle clsExceptionHandle = null;
				Object[,] arrParametersName = null;
				Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
				string strWrappedMethodName = "get_ThreadLockProfiles()";
				Dictionary<int, SThreadLockProfile> ThreadLockProfiles = null;
				System.Exception clsException = null;
				CException clsCompositeExceptionLocal = null;
				CException clsExceptionFromBeforeBodyProcessMethod = null;
				try
					{
					CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
						clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
					ThreadLockProfiles = mdicThreadLockProfiles;
	
					}
				catch ( System.Exception clsExceptionLocal )
					{
					clsException = clsExceptionLocal;
					}
				CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
					clsCompositeExceptionLocal );
				return ThreadLockProfiles;
				}
			}




		/// <summary>
		/// конструктор
		/// </summary>
		static CThreadingManager()
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = null;
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "CThreadingManager()";
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.StaticConstructorHandle,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				mdicThreadLockProfiles = new Dictionary<int, SThreadLockProfile>();

				mclsCancellationTokenSourceLock = new Object();
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.StaticConstructorHandle,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			}




		/// <summary>
		/// получение ссылки на объект, управляющий отменой асинхронных заданий
		/// </summary>
		/// <returns></returns>
		public static CancellationToken CancellationTokenGet()
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = null;
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "CancellationTokenGet()";
			CancellationToken mclsCancellationToken = new CancellationToken();
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				lock (mclsCancellationTokenSourceLock)
					{
					// The source is created lazily, so tokens taken after a cancel belong to a
					// fresh, uncancelled source.
					if ( mclsCancellationTokenSource == null )
						mclsCancellationTokenSource = new CancellationTokenSource();
					mclsCancellationToken = mclsCancellationTokenSource.Token;
					}
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			return mclsCancellationToken;
			}


		/// <summary>
		/// отмена всех асинхронных заданий
		/// </summary>
		/// <returns></returns>
		public static CException AsyncTasksCancel()
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = null;
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "AsyncTasksCancel()";
			CException clsResult = null;
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				lock ( mclsCancellationTokenSourceLock )
					{
					if ( mclsCancellationTokenSource != null )
						{
						try
							{
							mclsCancellationTokenSource.Cancel();
							}
						catch ( Exception e )
							{
							clsResult = CExceptionService.SystemExceptionCreate( "В процессе отмены асинхронных заданий произошла ошибка." );
							clsResult.ChildExceptionAdd( e );
							}
						finally
							{
							// The source is disposed and dropped even if cancel threw, so the next
							// token request always creates a new one.
							CExceptionService.ObjectDispose( mclsCancellationTokenSource, false );
							mclsCancellationTokenSource = null;
							}
						}
					}
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			return clsResult;
			}


		/// <summary>
		/// блокировка стандартными методами
		/// </summary>
		/// <param name="iLockTarget"></param>
		/// <param name="iCode"></param>
		public static void LockedCodeExecute( Object iLockTarget, Action iCode )
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "iLockTarget", iLockTarget }, { "iCode", iCode } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "LockedCodeExecute(System.Object, System.Action)";
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				if ( iLockTarget == null )
					CExceptionService.SystemExceptionThrow( "Не указана ссылка на объект для синхронизации." );
				if ( iCode == null )
					CExceptionService.SystemExceptionThrow( "Не указана ссылка на код для выполнения с синхронизацией." );

				//----регистрация блокировки
				if (mclsThreadLockProfile == null)
					{
					lock (mdicThreadLockProfiles)
						{
						// The dictionary lock is taken only on the first call per thread;
						// afterwards the thread-static reference is used.
						if (! mdicThreadLockProfiles.TryGetValue( Thread.CurrentThread.ManagedThreadId, out mclsThreadLockProfile ))
							{
							mclsThreadLockProfile = new SThreadLockProfile();
							mdicThreadLockProfiles.Add( Thread.CurrentThread.ManagedThreadId, mclsThreadLockProfile );
							}
						}
					}
				// The profile is per thread and only this thread writes it, so the counters are
				// updated without locking.
				mclsThreadLockProfile.Count++;
				mclsThreadLockProfile.EnterTimestamp = DateTime.UtcNow;



				//---выполнение кода с блокировкой объекта
				lock ( iLockTarget )
					{
					// The wait is measured from just before the lock until it is acquired and
					// excludes the time spent running the code.
					mclsThreadLockProfile.ExitTimestamp = DateTime.UtcNow;
					TimeSpan dtmpWaitDuration = mclsThreadLockProfile.ExitTimestamp.Value.Subtract( mclsThreadLockProfile.EnterTimestamp.Value );
					// UTC clock adjustments can make exit earlier than entry; negative waits are
					// clamped to zero so the total never decreases.
					if ( dtmpWaitDuration.Ticks < 0 )
						dtmpWaitDuration = TimeSpan.Zero;
					mclsThreadLockProfile.WaitDuration += dtmpWaitDuration;
					iCode();
					}
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsCompositeExceptionLocal = CExceptionService.MethodExceptionCreate( clsExceptionHandle, clsExceptionLocal );
				}
			finally
				{
				try
					{
					clsExceptionFromBeforeBodyProcessMethod = CExceptionService.CompositeExceptionOpen();
					}
				catch ( System.Exception clsExceptionLocal )
					{
					clsException = clsExceptionLocal;
					}
				CExceptionService.AfterFinalizerProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsCompositeExceptionLocal, clsExceptionFromBeforeBodyProcessMethod, clsException,
					arrParametersName );
				}
			}



		/// <summary>
		/// признак работы диспетчера в тестовом режиме
		/// (в этом режиме диспетчер блокирует события GUI)
		/// </summary>
		public static bool BlockUIEvents
			{
			get
				{
				IExceptionHandle clsExceptionHandle = null;
				Object[,] arrParametersName = null;
				Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
				string strWrappedMethodName = "get_BlockUIEvents()";
				bool blnResult = false;
				System.Exception clsException = null;
				CException clsCompositeExceptionLocal = null;
				CException clsExceptionFromBeforeBodyProcessMethod = null;
				try
					{
					CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
						clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
					blnResult = mblnBlockUIEvents;
					}
				catch ( System.Exception clsExceptionLocal )
					{
					clsException = clsExceptionLocal;
					}
				CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
					clsCompositeExceptionLocal );
				return blnResult;
				}
			set
				{
				IExceptionHandle clsExceptionHandle = null;
				Object[,] arrParametersName = new Object[,] { { "value", value } };
				Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
				string strWrappedMethodName = "set_BlockUIEvents(System.Boolean)";
				System.Exception clsException = null;
				CException clsCompositeExceptionLocal = null;
				CException clsExceptionFromBeforeBodyProcessMethod = null;
				try
					{
					CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
						clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
					mblnBlockUIEvents = value;
					}
				catch ( System.Exception clsExceptionLocal )
					{
					clsException = clsExceptionLocal;
					}
				CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
					clsCompositeExceptionLocal );
				}
			}


		/// <summary>
		/// ссылка на диспетчер, сопоставляющий потоки приложения
		/// </summary>
		public static IDispatcher Dispatcher
			{
			get
				{
				IExceptionHandle clsExceptionHandle = null;
				Object[,] arrParametersName = null;
				Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
				string strWrappedMethodName = "get_Dispatcher()";
				IDispatcher clsResult = null;
				System.Exception clsException = null;
				CException clsCompositeExceptionLocal = null;
				CException clsExceptionFromBeforeBodyProcessMethod = null;
				try
					{
					CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
						clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
					if ( !mblnIsInitialized )
						throw new Exception( "Класс не проинициализирован." );
					clsResult = mclsDispatcher;
					}
				catch ( System.Exception clsExceptionLocal )
					{
					clsException = clsExceptionLocal;
					}
				CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
					clsCompositeExceptionLocal );
				return clsResult;
				}
			}



		/// <summary>
		/// определение текущего потока
		/// </summary>
		/// <returns></returns>
		private static bool InternalIsUIThread()
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = null;
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "InternalIsUIThread()";
			bool blnResult = false;
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.MethodOnlyBodySafeNonJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				// Called before initialisation, the dispatcher is null and the error is absorbed,
				// giving false.
				blnResult = mclsDispatcher.CheckAccess();
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.MethodOnlyBodySafeNonJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			return blnResult;
			}

		/// <summary>
		/// определение текущего потока
		/// </summary>
		/// <returns></returns>
		public static bool IsUIThread()
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = null;
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "IsUIThread()";
			bool blnResult = false;
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				if ( !mblnIsInitialized )
					throw new Exception( "Класс не проинициализирован." );
				blnResult = InternalIsUIThread();

				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			return blnResult;
			}


		/// <summary>
		/// обработка таймера по отслеживанию активности рабочих потоков
		/// </summary>
		/// <param name="iState"></param>
		private static void OnWorkThreadActivityTimer(Object iState)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "iState", iState } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "OnWorkThreadActivityTimer(System.Object)";
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicHandle,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				Nullable<bool> IsWorkerThreadBusy = null;
				lock (mclsWorkThreadActivityTimer)
					{
					mblnTimerIsStarted = false;
					// Only a change against the last reported value is raised; a flip to busy and
					// back to idle inside one timer period raises nothing at all.
					if (mblnIsWorkerThreadBusyNotified != mblnIsWorkerThreadBusy)
						{
						mblnIsWorkerThreadBusyNotified = mblnIsWorkerThreadBusy;
						IsWorkerThreadBusy = mblnIsWorkerThreadBusy;
						}
					}
				// The event is raised outside the timer lock so subscribers that enqueue work,
				// which takes the same lock, cannot deadlock against this callback.
				if (IsWorkerThreadBusy != null)
					OnWorkerThreadActivityChangeInvoke( IsWorkerThreadBusy.Value );
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicHandle,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			}

		
		/// <summary>
		/// инициализация диспетчера
		/// </summary>
		/// <param name="iDispatcher">диспетчер</param>
		/// <param name="iWorkThreadCreateCallback"></param>
		/// <param name="iManagedThreadIDGetCallback"></param>
		/// <param name="iSleepCallback"></param>
		public static void Init(IDispatcher iDispatcher,
			Func<Action<object>, long, SThread> iWorkThreadCreateCallback, Func<long> iManagedThreadIDGetCallback,
			Action<int> iSleepCallback)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "iDispatcher", iDispatcher }, { "iWorkThreadCreateCallback", iWorkThreadCreateCallback }, { "iManagedThreadIDGetCallback", iManagedThreadIDGetCallback }, { "iSleepCallback", iSleepCallback } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "Init(AIThreadingManager1.IDispatcher, System.Func<System.Action<System.Object>,System.Int64,AIThreadingManager1.SThread>, System.Func<System.Int64>, System.Action<System.Int32>)";
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				if ( mblnIsInitialized )
					throw new Exception( "Инициализация уже выполнена." );

				mclsDispatcher = iDispatcher;
				mclsWorkerThreadCreateCallback = iWorkThreadCreateCallback;
				mclsSleepCallback = iSleepCallback;
				mclsManagedThreadIDGetCallback = iManagedThreadIDGetCallback;
				mclsThreadSleepEvent = new ManualResetEvent( false );


				//---инициализация списков
				mlstMainThreadTasksExecutedWithException = new List<SCodeInfo>();
				mlstWorkThreadTasksExecutedWithException = new List<SCodeInfo>();
				mlstAliveWorkerThreads = new List<SThread>();
				mclsMainThreadQueue = new System.Collections.Generic.Queue<SCodeInfo>();
				mclsWorkerThreadQueue = new System.Collections.Generic.Queue<SCodeInfo>();
				mlstAvailableWorkerThreads = new List<SThread>();


				//---событие, сигнализирующее о том, что все рабочие потоки завершили работу
				mclsWorkerThreadsFinishedEvent = new System.Threading.ManualResetEvent( true );


				//---таймер отслеживания активности рабочих потоков 
				//(предотвращения мерцания сообщений о занятости рабочего потока)
				mclsWorkThreadActivityTimer = new System.Threading.Timer( OnWorkThreadActivityTimer, null, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite );
				mblnTimerIsStarted = false;
				//--создание потока по умолчанию
				mclsImplicitThread = InternalWorkerThreadStart();
				// The initialised flag is set last, so a failure during setup leaves the manager
				// uninitialised.
				mblnIsInitialized = true;
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			}


		/// <summary>
		/// вызов события диспетчера, сообщающего о переключении признака занятости 
		/// потока обработки данных
		/// </summary>
		/// <param name="iValue">состояние потока - занят или нет</param>
		private static void OnWorkerThreadActivityChangeInvoke(bool iValue)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "iValue", iValue } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "OnWorkerThreadActivityChangeInvoke(System.Boolean)";
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.MethodOnlyBodySafeNonJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				if ( OnWorkerThreadActivityChange != null )
					OnWorkerThreadActivityChange( iValue );
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.MethodOnlyBodySafeNonJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			}


		/// <summary>
		/// событие, сигнализирующее о том, что все рабочие потоки завершили работу
		/// </summary>
		public static ManualResetEvent WorkerThreadsFinishedEvent
			{
			get
				{
				IExceptionHandle clsExceptionHandle = null;
				Object[,] arrParametersName = null;
				Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
				string strWrappedMethodName = "get_WorkerThreadsFinishedEvent()";
				ManualResetEvent clsResult = null;
				System.Exception clsException = null;
				CException clsCompositeExceptionLocal = null;
				CException clsExceptionFromBeforeBodyProcessMethod = null;
				try
					{
					CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
						clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
					if ( !mblnIsInitialized )
						CExceptionService.SystemExceptionThrow( "Класс не проинициализирован." );
					clsResult = mclsWorkerThreadsFinishedEvent;
					}
				catch ( System.Exception clsExceptionLocal )
					{
					clsException = clsExceptionLocal;
					}
				CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
					clsCompositeExceptionLocal );
				return clsResult;
				}
			}


		/// <summary>
		/// определение текущего потока
		/// </summary>
		/// <returns></returns>
		public static SThread CurrentThreadInfoGet()
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = null;
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "CurrentThreadInfoGet()";
			SThread clsResult = null;
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				if ( !mblnIsInitialized )
					CExceptionService.SystemExceptionThrow( "Класс не проинициализирован." );
				clsResult = InternalCurrentThreadInfoGet();

				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			return clsResult;
			}


		/// <summary>
		/// определение текущего потока
		/// </summary>
		/// <returns></returns>
		private static SThread InternalCurrentThreadInfoGet()
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = null;
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "InternalCurrentThreadInfoGet()";
			SThread clsResult = null;
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.MethodOnlyBodySafeNonJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );

				//определение текущего потока (Thread.CurrentThread.ManagedThreadId)
				Nullable<long> lngCurrentManagedThreadID = null;
				CExceptionService.CodeInCompositeErrorExecute( delegate
					{
					lngCurrentManagedThreadID = mclsManagedThreadIDGetCallback.Invoke();
					} );

				//0--выполняется на имеющемся потоке
				lock (mlstAvailableWorkerThreads)
					{
					foreach (SThread clsThread in mlstAvailableWorkerThreads)
						if (clsThread.ThreadID == lngCurrentManagedThreadID.Value)
							{
							clsResult = clsThread;
							break;
							}
					}
				if (clsResult == null)
					{
					//1--выполняется на потоке, не готовом к использованию, т.к. он есть в списке занятых потоков
					lock (mlstAliveWorkerThreads)
						{
						foreach (SThread clsThread in mlstAliveWorkerThreads)
							if (clsThread.ThreadID == lngCurrentManagedThreadID.Value)
								{
								clsResult = clsThread;
								break;
								}
						}
					}
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.MethodOnlyBodySafeNonJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			return clsResult;
			}


		/// <summary>
		/// закрепление блокирующего UI-поток метода
		/// </summary>
		/// <param name="iExpectedEvent">ссылка на ожидаемое событие</param>
		/// <param name="iTimeout">максимальное время ожидания</param>
		public static bool EventFromMainThreadWait(WaitHandle iExpectedEvent, TimeSpan iTimeout)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "iExpectedEvent", iExpectedEvent }, { "iTimeout", iTimeout } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "EventFromMainThreadWait(System.Threading.WaitHandle, System.TimeSpan)";
			bool blnResult = false;
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				if ( !mblnIsInitialized )
					CExceptionService.SystemExceptionThrow( "Класс не проинициализирован." );
				// The flag is static and unsynchronised; it guards only against reentry from the
				// same UI thread, such as queued code calling this method again.
				if ( mblnIsEventFromMainThreadWaitInProgress )
					throw CExceptionService.SystemExceptionCreate( "Обнаружен рекурсивный вход в метод EventFromMainThreadWait. Такая конструкция не поддерживается." );
				try
					{
					mblnIsEventFromMainThreadWaitInProgress = true;
					if (!InternalIsUIThread())
						throw CExceptionService.SystemExceptionCreate( "Метод можно вызывать только из главного потока." );

					//--выполнение цикла погружения главного текущего потока в ожидание
					DateTime dtmpStartDateTime = DateTime.UtcNow;
					bool blnEventFromMainThread = false;
					bool blnEventFromMainThreadWaitTimeout = false;
					// The UI thread keeps draining its own queue while it waits, so workers that
					// post synchronously to it can finish and signal the expected event.
					while ( !blnEventFromMainThread && !blnEventFromMainThreadWaitTimeout )
						{
						//0--проверка условия блокировки главного потока
						bool blnMainThreadQueueNotEmpty = false;
						lock (mclsMainThreadQueue)
							{
							if (mclsMainThreadQueue.Count > 0)
								blnMainThreadQueueNotEmpty = true;
							}
						// Deadlock is reported only when the queue is empty and a worker still
						// waits on the UI thread, since that wait can then never be satisfied.
						if (!blnMainThreadQueueNotEmpty)
							lock (mlstAliveWorkerThreads)
								{
								foreach (SThread clsThread in mlstAliveWorkerThreads)
									if (clsThread.IsWaitingForMainThreadCompletion)
										{
										throw CExceptionService.SystemExceptionCreate("Обнаружена взаимная блокировка рабочего и главного потока.");
										}
								}

						//--выполнение данных из очереди главного потока, блокируемого текущим потоком
						if ( blnMainThreadQueueNotEmpty )
							InternalMainThreadQueueFlush( null );

						//--проверка наличия сигнала о выходе из цикла
						if ( iExpectedEvent == null )
							blnEventFromMainThread = false;
						else
							blnEventFromMainThread = iExpectedEvent.WaitOne( PERIOD_MAIN_THREAD_QUEUE_WATCH );

						//--выход из цикла по таймауту
						if ( DateTime.UtcNow.Subtract( dtmpStartDateTime ) > iTimeout )
							blnEventFromMainThreadWaitTimeout = true;
						}

					blnResult = blnEventFromMainThread;
					}
				finally
					{
					mblnIsEventFromMainThreadWaitInProgress = false;
					}
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			return blnResult;
			}


		/// <summary>
		/// замена вызова System.Threading.Thread.CurrentThread.Sleep() 
		/// при использовании данного метода вызывающий поток гарантированно не будет вытеснен для выполнения других 
		/// вычислительных задач, для корректного вызова требуется регистрация методов, обеспечивающих вызов API-функций
		/// WIN32
		/// </summary>
		/// <param name="iDuration">продолжительность нахождения потока в ожидании</param>
		public static void Sleep(TimeSpan iDuration)
			{
			if (mclsSleepCallback != null)
				{
				// A tick is 100 ns, so microseconds are ticks divided by 10; for example, 2.5 ms
				// is 25,000 ticks, which gives 2,500 µs.
				double dblmcs = iDuration.Ticks / 10.0;
				mclsSleepCallback( (int)dblmcs );
				}
			else
				{
				// The event is never set, so waiting on it acts as a sleep for the given duration.
				mclsThreadSleepEvent.WaitOne( iDuration );
				}
			}


		/// <summary>
		/// замена вызова System.Threading.Thread.CurrentThread.Sleep() 
		/// при использовании данного метода вызывающий поток гарантированно не будет вытеснен для выполнения других 
		/// вычислительных задач, для корректного вызова требуется регистрация методов, обеспечивающих вызов API-функций
		/// WIN32
		/// </summary>
		/// <param name="iMicroseconds">продолжительность нахождения потока в ожидании (микросекунды)</param>
		public static void Sleep(int iMicroseconds)
			{
			if (mclsSleepCallback != null)
				{
				mclsSleepCallback( iMicroseconds );
				}
			else
				{
				// Without the callback the wait has millisecond resolution; values below 1,000 µs
				// truncate to a zero wait, for example 999 µs becomes 0 ms.
				mclsThreadSleepEvent.WaitOne( iMicroseconds / 1000 );
				}
			}


		/// <summary>
		/// рабочий поток
		/// (извне)
		/// </summary>
		/// <returns>ссылка на объект учетной записи потока</returns>
		public static SThread WorkerThreadStart()
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = null;
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "WorkerThreadStart()";
			SThread clsResult = null;
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				if ( !mblnIsInitialized )
					CExceptionService.SystemExceptionThrow( "Класс не проинициализирован." );
				clsResult = InternalWorkerThreadStart();
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			return clsResult;
			}


		/// <summary>
		/// осуществление неявного запуска рабочего потока
		/// </summary>
		public static void ImplicitWorkerThreadEnsure()
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = null;
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "ImplicitWorkerThreadEnsure()";
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				if ( !mblnIsInitialized )
					CExceptionService.SystemExceptionThrow( "Класс не проинициализирован." );

				//--создание потока по умолчанию
				if (mclsImplicitThread == null)
					mclsImplicitThread = InternalWorkerThreadStart();
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			}


		/// <summary>
		/// рабочий поток
		/// </summary>
		/// <returns>ссылка на объект учетной записи потока</returns>
		private static SThread InternalWorkerThreadStart()
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = null;
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "InternalWorkerThreadStart()";
			SThread clsResult = null;
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.MethodOnlyBodySafeNonJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );

				lock ( mlstAvailableWorkerThreads )
					{
					// The index is incremented under the list lock so each created worker gets a
					// unique number, starting at 1.
					mlngThreadIndex++;
					//создание рабочего потока
					CExceptionService.CodeInCompositeErrorExecute( delegate
						{
						clsResult = mclsWorkerThreadCreateCallback( WorkerThreadFunction, mlngThreadIndex );
						} );
					// A null result from the creation callback is added to the list as is.
					mlstAvailableWorkerThreads.Add( clsResult );
					}
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.MethodOnlyBodySafeNonJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			return clsResult;
			}



		/// <summary>
		/// завершение работы рабочего потока
		/// </summary>
		/// <param name="ioThread">ссылка на объект учетной записи потока</param>
		/// <param name="iAsync">выполнять асинхронно</param>
		public static void WorkerThreadFinish(ref SThread ioThread, bool iAsync)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "ioThread", ioThread }, { "iAsync", iAsync } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "WorkerThreadFinish(AIThreadingManager1.SThread, System.Boolean)";
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				if ( !mblnIsInitialized )
					CExceptionService.SystemExceptionThrow( "Класс не проинициализирован." );
				InternalWorkerThreadFinish( ref ioThread, iAsync );

				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			}


		/// <summary>
		/// завершение работы рабочего потока
		/// </summary>
		/// <param name="iAsync">выполнять асинхронно</param>
		public static void WorkerThreadFinish( bool iAsync)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "iAsync", iAsync } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "WorkerThreadFinish(System.Boolean)";
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				if ( !mblnIsInitialized )
					CExceptionService.SystemExceptionThrow( "Класс не проинициализирован." );
				InternalWorkerThreadFinish( ref mclsImplicitThread, iAsync );
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			}


		/// <summary>
		/// завершение внутренней работы рабочего потока
		/// </summary>
		/// <param name="ioThread"></param>
		/// <param name="iAsync"></param>
		private static void InternalWorkerThreadFinish(ref SThread ioThread, bool iAsync)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "ioThread", ioThread }, { "iAsync", iAsync } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "InternalWorkerThreadFinish(AIThreadingManager1.SThread, System.Boolean)";
			SThread clsThread = ioThread;
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.MethodOnlyBodySafeNonJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				if ( clsThread != null )
					{
					lock ( mlstAvailableWorkerThreads )
						{
						// The worker is withdrawn from the available list before cancel is
						// signalled, so no new task is routed to it while it exits.
						mlstAvailableWorkerThreads.Remove( clsThread );
						clsThread.Cancel = true;
						clsThread.TaskEvent.Set();
						}
					// A synchronous finish blocks until the worker's loop ends, which never
					// happens if it is called from that same worker thread.
					if ( !iAsync )
						clsThread.WorkThreadFinishedEvent.WaitOne();
					}
				clsThread = null;
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.MethodOnlyBodySafeNonJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			// The caller's reference is nulled only after the wrapper completes, so a finished
			// thread is not reused through it.
			ioThread = clsThread;
			}


		/// <summary>
		/// цикл выполнения заданий из очереди, предназначенной определенному потоку
		/// </summary>
		/// <param name="iTasks">очередь задач</param>
		/// <param name="iTasksExecutedWithException">список заданий, выполненных с исключением</param>
		private static void TaskQueueExecute(Queue<SCodeInfo> iTasks, List<SCodeInfo> iTasksExecutedWithException)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "iTasks", iTasks }, { "iTasksExecutedWithException", iTasksExecutedWithException } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "TaskQueueExecute(System.Collections.Generic.Queue<AIThreadingManager1.SCodeInfo>, System.Collections.Generic.List<AIThreadingManager1.SCodeInfo>)";
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.MethodOnlyBodySafeNonJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				while (true)
					{
					//-------------------------чтение информации о задании
					SCodeInfo clsTaskInfo = null;
					lock (iTasks)
						{
						// Each task is taken under the lock but run outside it, so other threads
						// can keep enqueueing while a task executes.
						if (iTasks.Count > 0)
							clsTaskInfo = iTasks.Dequeue();
						else
							break; //----выход из цикла обработки события очереди
						}
					//если прочитано задание, выполняем его
					try
						{
						//---выполнение задания
						bool blnSynchronous = true;
						// A task whose owner implements the handler interface but is not yet
						// initialised is skipped without running; its finish event is still set.
						if ( clsTaskInfo.Owner != null && clsTaskInfo.Owner is IExceptionHandle 
							&& !( (IExceptionHandle)clsTaskInfo.Owner ).IsInitialized )
							blnSynchronous = false;
						if ( blnSynchronous && clsTaskInfo.Code != null )
							{
							mclsThreadCurrentTask = clsTaskInfo;
							if ( clsTaskInfo.Synchronous )
								{
								//--если задача требует синхронного исполнения, выполняем ее с локализованной обработкой исключений
								clsExceptionFromBeforeBodyProcessMethod = CExceptionService.CompositeExceptionOpen();
								try
									{
									try
										{
										clsTaskInfo.Code();
										}
									catch ( System.Exception clsExceptionLocal )
										{
										CExceptionService.CompositeExceptionElementAdd( clsExceptionFromBeforeBodyProcessMethod, clsExceptionLocal );
										}
									}
								catch ( System.Exception clsExceptionLocal )
									{
									CExceptionService.CompositeExceptionElementAdd( clsExceptionFromBeforeBodyProcessMethod, CExceptionService.InvalidCompositeHandleExceptionCreate( clsExceptionLocal ) );
									}
								CExceptionService.CompositeExceptionClose( ref clsExceptionFromBeforeBodyProcessMethod );
								}
							else
								clsTaskInfo.Code();
							}
						}
					catch ( System.Exception clsException1 )
						{
						ExceptionHandle( iTasksExecutedWithException, clsTaskInfo, clsException1 );
						}
					finally
						{
						// Clearing the current task and setting the finish event in finally keeps
						// waiting callers from blocking forever after a failing task.
						mclsThreadCurrentTask = null;
						clsTaskInfo.FinishEvent.Set();
						}
					} //--выход из цикла обработки события очереди
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.MethodOnlyBodySafeNonJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			}



		/// <summary>
		/// выполнение кода в отдельном потоке без синхронизации
		/// </summary>
		/// <param name="iOwner">владелец задания</param>
		/// <param name="iExceptionHandlingInWorkerThread">выполнять обработку исключений в контексте рабочего потока</param>
		/// <param name="iCode">делегат для выполнения</param>
		/// <returns>информация о задании</returns>
		public static SCodeInfo AsyncCodeExecute(object iOwner, bool iExceptionHandlingInWorkerThread, Action iCode)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "iOwner", iOwner }, { "iExceptionHandlingInWorkerThread", iExceptionHandlingInWorkerThread }, { "iCode", iCode } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "AsyncCodeExecute(System.Object, System.Boolean, System.Action)";
			SCodeInfo clsResult = null;
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				clsResult = new SCodeInfo(iOwner, iCode, false, iExceptionHandlingInWorkerThread,
					Thread.CurrentThread.ManagedThreadId);
				// The job starts with a token from the current source, so a cancel issued before
				// it starts prevents it from running.
				clsResult.Task = Task.Factory.StartNew(
					() =>
						{
						InternalAsyncCodeExecute(clsResult);
						},
						CancellationTokenGet(), TaskCreationOptions.PreferFairness, TaskScheduler.Default);
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			return clsResult;
			}


		/// <summary>
		/// выполнение кода без синхронизации
		/// </summary>
		/// <param name="iTaskInfo"> информация о задании</param>
		private static void InternalAsyncCodeExecute(SCodeInfo iTaskInfo)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "iTaskInfo", iTaskInfo } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "InternalAsyncCodeExecute(AIThreadingManager1.SCodeInfo)";
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.MethodOnlyBodySafeNonJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				//1--выполнение задания
				try
					{
					iTaskInfo.Code();
					}
				catch ( System.Exception clsExceptionLocal )
					{
					// An asynchronous job's failure is stored on the job itself and also passed to
					// the shared worker error list.
					iTaskInfo.Exception = clsExceptionLocal;
					ExceptionHandle( mlstWorkThreadTasksExecutedWithException , iTaskInfo, clsExceptionLocal );
					}
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.MethodOnlyBodySafeNonJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			}


		/// <summary>
		/// отработка исключения, возникшего при выполнении задания из очереди
		/// </summary>
		/// <param name="iTasksExecutedWithException">список заданий, выполненных с исключением</param>
		/// <param name="iTaskInfo">информация о задании</param>
		/// <param name="iException">исключение</param>
		public static void ExceptionHandle(List<SCodeInfo> iTasksExecutedWithException, SCodeInfo iTaskInfo, Exception iException)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "iTasksExecutedWithException", iTasksExecutedWithException }, { "iTaskInfo", iTaskInfo }, { "iException", iException } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "ExceptionHandle(System.Collections.Generic.List<AIThreadingManager1.SCodeInfo>, AIThreadingManager1.SCodeInfo, System.Exception)";
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionHandlerBody,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				//---регистрация ошибки
				bool blnIsExceptionProcessed = false;

				bool blnOwnerIsInitialized = true;
				if ( iTaskInfo.Owner != null && iTaskInfo.Owner is IExceptionHandle 
					&& !( (IExceptionHandle)iTaskInfo.Owner ).IsInitialized )
					blnOwnerIsInitialized = false;

				CException clsExceptionLocal = null;
				try
					{
					clsExceptionLocal = CExceptionService.SystemExceptionCreate("Ошибка при выполнении задания из очереди.");
					clsExceptionLocal.ChildExceptionAdd(iException);
					clsExceptionLocal.ParameterAdd("iTaskInfo", iTaskInfo);

					//---обработка исключений
					//0--если требуется синхронное выполнение - то только регистрация
					if (iTaskInfo.Synchronous)
						{
						blnIsExceptionProcessed = true;
						iTaskInfo.Exception = clsExceptionLocal;
						lock (iTasksExecutedWithException)
							iTasksExecutedWithException.Add(iTaskInfo);
						}
					else
						{
						//1--иначе, обработка с использованием внутренних механизмов владельца
						if (iTaskInfo.Owner != null)
							{
							if (iTaskInfo.Owner is IExceptionHandle || iTaskInfo.Owner is IExceptionHandleMethod)
								{
								//2--вызов внутреннего метода по обработке исключения
								if (iTaskInfo.Owner is IExceptionHandle && blnOwnerIsInitialized )
									{
									// Owner handling is itself posted as a new task, so a failure
									// in the handler does not re-enter the failing task's thread
									// stack.
									if (iTaskInfo.ExceptionHandlingInWorkerThread)
										{
										CThreadingManager.WorkThreadCodeExecute( null, new Action( () =>
											{
											CExceptionService.EntryPointMethodExceptionHandle(iTaskInfo.Owner, clsExceptionLocal);
											} ) );
										}
									else
										{
										AsyncMainThreadCodeExecute( null, true, new Action( () =>
											{
											CExceptionService.EntryPointMethodExceptionHandle( iTaskInfo.Owner, clsExceptionLocal );
											} ) );
										}
									blnIsExceptionProcessed = true;
									}
								//--вызов существующей системы обработки ошибки
								else if (iTaskInfo.Owner is IExceptionHandleMethod)
									{
									if (iTaskInfo.ExceptionHandlingInWorkerThread)
										{
										CThreadingManager.WorkThreadCodeExecute(null, delegate
											{
											CExceptionService.EntryPointMethodExceptionHandle(iTaskInfo.Owner, clsExceptionLocal);
											});
										}
									else
										{
										AsyncMainThreadCodeExecute(null, true, delegate
											{
											CExceptionService.EntryPointMethodExceptionHandle(iTaskInfo.Owner, clsExceptionLocal);
											});
										}
									CExceptionService.HandleStatusSet(clsExceptionLocal);
									blnIsExceptionProcessed = true;
									}
								}
							}
						}
					}
				catch ( System.Exception clsHandleException )
					{
					CException clsException1 = CExceptionService.SystemExceptionCreate("При обработке ошибки выполнения задания из очереди произошла ошибка.");
					clsException1.ChildExceptionAdd( clsHandleException );
					clsExceptionLocal = CExceptionService.ExceptionsUnite( clsExceptionLocal, clsException1 );
					}

				//--обработка неопознанных исключений
				if (!blnIsExceptionProcessed)
					{
					CException clsException1 = CExceptionService.SystemExceptionCreate("В результате выполнения задания из очереди произошла ошибка и она осталась необработанной.");
					clsException1.ChildExceptionAdd( clsExceptionLocal );
					iTaskInfo.Exception = clsException1;
					lock (iTasksExecutedWithException)
						iTasksExecutedWithException.Add(iTaskInfo);
					}
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionHandlerBody,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			}


		/// <summary>
		/// цикл управления очереди рабочего потока
		/// </summary>
		/// <param name="iThreadInfo">ссылка на объект учетной записи потока</param>
		private static void WorkerThreadFunction(object iThreadInfo)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "iThreadInfo", iThreadInfo } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "WorkerThreadFunction(System.Object)";
			SThread clsThread = null;
			bool blnThreadAdded = false;
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicHandle,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				clsThread = (SThread)iThreadInfo;

				//--регистрация работы потока
				mclsWorkerThreadsFinishedEvent.Reset();
				clsThread.WorkThreadFinishedEvent.Reset();
				lock (mlstAliveWorkerThreads)
					{
					mlstAliveWorkerThreads.Add(clsThread);
					blnThreadAdded = true;
					}

				//--выполнение цикла управления очереди потока
				//(поток ожидает сигнала о поступлении очередной задачи)
				while ( clsThread.TaskEvent.WaitOne( Timeout.Infinite ) )
					{
					//--запуск цикла выполнения заданий из очереди потока обработки данных
					try
						{
						if (clsThread.Cancel)
							break;

						TaskQueueExecute(mclsWorkerThreadQueue, mlstWorkThreadTasksExecutedWithException);
						}
					finally
						{
						//фиксация завершения цикла
						lock (mclsWorkerThreadQueue)
							{
							if (mclsWorkerThreadQueue.Count == 0)
								{
								mblnBlockUIEvents = false;

								//фиксация выполнения всех поставленных в очередь задач
								lock (mclsWorkThreadActivityTimer)
									{
									mblnIsWorkerThreadBusy = false;

									//вызов таймера для фиксации фактического выполнения всех действий
									if (!mblnTimerIsStarted)
										{
										mblnTimerIsStarted = true;
										// The timer is one-shot and armed only when not already
										// pending, so any number of busy/idle flips within 300 ms
										// produce at most one notification carrying the latest
										// state.
										mclsWorkThreadActivityTimer.Change(CThreadingManager.WORK_THREAD_BUSY_CHANGE_TIMEOUT, System.Threading.Timeout.Infinite);
										}
									}
								}
							}
						}

					//сбор заданий из контейнера обработки задач рабочего потока
					//(для обработки заданий, которые не требуют синхронного выполнения)
					List<SCodeInfo> clsAsynchronousTasksExecutedWithException = new List<SCodeInfo>();
					// The unlocked count is only a cheap pre-check; the list is read and cleared
					// under its own lock.
					if (mlstWorkThreadTasksExecutedWithException.Count > 0)
						{
						lock (mlstWorkThreadTasksExecutedWithException)
							{
							foreach (SCodeInfo clsTask in mlstWorkThreadTasksExecutedWithException)
								{
								// Only asynchronous failures are raised from here; synchronous
								// ones go to their waiting callers.
								if (!clsTask.Synchronous)
									clsAsynchronousTasksExecutedWithException.Add(clsTask);
								}
							mlstWorkThreadTasksExecutedWithException.Clear();
							}
						}

					QueueExecutionExceptionsThrow(clsAsynchronousTasksExecutedWithException);

					//проверка и сброс данных из очереди задания главного потока
					if (mclsMainThreadQueue.Count > 0)
						InternalMainThreadQueueFlush(null);
					}
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsCompositeExceptionLocal = CExceptionService.MethodExceptionCreate( clsExceptionHandle, clsExceptionLocal );
				}
			finally
				{
				try
					{
					clsExceptionFromBeforeBodyProcessMethod = CExceptionService.CompositeExceptionOpen();

					//---удаление ссылки на поток из списка потоков, выполняющих обработку задач, 
					//если регистрация потока уже прошла
					try
						{
						// The thread is removed only if it was registered, and the last one out
						// signals that all workers have finished.
						if ( clsThread != null && blnThreadAdded )
							lock ( mlstAliveWorkerThreads )
								{
								mlstAliveWorkerThreads.Remove( clsThread );
								if ( mlstAliveWorkerThreads.Count == 0 )
									mclsWorkerThreadsFinishedEvent.Set();
								}
						}
					catch ( System.Exception clsExceptionLocal )
						{
						CExceptionService.CompositeExceptionElementAdd( clsExceptionFromBeforeBodyProcessMethod, clsExceptionLocal );
						}


					//---установка события завершения обработки данных
					try
						{
						if ( clsThread != null )
							clsThread.WorkThreadFinishedEvent.Set();
						}
					catch ( System.Exception clsExceptionLocal )
						{
						CExceptionService.CompositeExceptionElementAdd( clsExceptionFromBeforeBodyProcessMethod, clsExceptionLocal );
						}
					}
				catch ( System.Exception clsExceptionLocal )
					{
					clsException = clsExceptionLocal;
					}
				CExceptionService.AfterFinalizerProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicHandle,
					clsExceptionHandle, clsCompositeExceptionLocal, clsExceptionFromBeforeBodyProcessMethod, clsException,
					arrParametersName );
				}
			}



		/// <summary>
		/// закрепление блокирующего UI-поток метода
		/// </summary>
		/// <param name="iOwner">владелец</param>
		/// <param name="iCode"></param>
		public static void WorkThreadCodeExecute(object iOwner, Action iCode)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "iOwner", iOwner }, { "iCode", iCode } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "WorkThreadCodeExecute(System.Object, System.Action)";
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				if (!mblnIsInitialized)
					CExceptionService.SystemExceptionThrow( "Класс не проинициализирован." );
				InternalWorkThreadCodeExecute(iOwner, false, true, iCode);
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			}

		/// <summary>
		/// закрепление блокирующего UI-поток метода
		/// </summary>
		/// <param name="iOwner">владелец</param>
		/// <param name="iCode"></param>
		/// <param name="iBlockUIEvents">регистрация внутренних событий диспетчеров, 
		/// вызванных внутри кода, без регистрации события GUI не произойдет, в этом
		/// случае предотвратить обновление формы (которое является ресурсоемким),
		/// в случае, когда с его стороны не отсылается событие.
		/// Это позволит потоку вернуть состояние ждущего события главного потока
		/// без инициализации события GUI</param>
		public static void WorkThreadCodeExecute(object iOwner, bool iBlockUIEvents, Action iCode)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "iOwner", iOwner }, { "iBlockUIEvents", iBlockUIEvents }, { "iCode", iCode } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "WorkThreadCodeExecute(System.Object, System.Boolean, System.Action)";
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				if ( !mblnIsInitialized )
					CExceptionService.SystemExceptionThrow( "Класс не проинициализирован." );
				InternalWorkThreadCodeExecute(iOwner, iBlockUIEvents, true, iCode);

				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			}

		/// <summary>
		/// закрепление блокирующего UI-поток метода
		/// </summary>
		/// <param name="iOwner">владелец</param>
		/// <param name="iBlockUIEvents">регистрация внутренних событий диспетчеров, 
		/// вызванных внутри кода, без регистрации события GUI не произойдет, в этом
		/// случае предотвратить обновление формы (которое является ресурсоемким),
		/// в случае, когда с его стороны не отсылается событие.
		/// Это позволит потоку вернуть состояние ждущего события главного потока
		/// без инициализации события GUI</param>
		/// <param name="iAsync">признак асинхронного выполнения</param>
		/// <param name="iCode"></param>
		public static void WorkThreadCodeExecute(object iOwner, bool iBlockUIEvents, bool iAsync, Action iCode)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "iOwner", iOwner }, { "iBlockUIEvents", iBlockUIEvents }, { "iAsync", iAsync }, { "iCode", iCode } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "WorkThreadCodeExecute(System.Object, System.Boolean, System.Boolean, System.Action)";
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				if (!mblnIsInitialized)
					CExceptionService.SystemExceptionThrow( "Класс не проинициализирован." );
				InternalWorkThreadCodeExecute(iOwner, iBlockUIEvents, iAsync, iCode);

				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			}


		/// <summary>
		/// закрепление блокирующего UI-поток метода
		/// </summary>
		/// <param name="iOwner">владелец</param>
		/// <param name="iBlockUIEvents">регистрация внутренних событий диспетчеров, 
		/// вызванных внутри кода, без регистрации события GUI не произойдет, в этом
		/// случае предотвратить обновление формы (которое является ресурсоемким),
		/// в случае, когда с его стороны не отсылается событие.
		/// Это позволит потоку вернуть состояние ждущего события главного потока
		/// без инициализации события GUI</param>
		/// <param name="iAsync">признак асинхронного выполнения</param>
		/// <param name="iCode"></param>
		private static void InternalWorkThreadCodeExecute(object iOwner, bool iBlockUIEvents, bool iAsync, Action iCode)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "iOwner", iOwner }, { "iBlockUIEvents", iBlockUIEvents }, { "iAsync", iAsync }, { "iCode", iCode } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "InternalWorkThreadCodeExecute(System.Object, System.Boolean, System.Boolean, System.Action)";
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.MethodOnlyBodySafeNonJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );

				//---определение рабочего потока
				SThread clsThread;
				lock ( mlstAvailableWorkerThreads )
					{
					//1--клиентский поток занят на своем контексте, либо поток не готов
					if (mlstAvailableWorkerThreads.Count > 0)
						clsThread = mlstAvailableWorkerThreads[mlstAvailableWorkerThreads.Count - 1];
					else
						clsThread = InternalCurrentThreadInfoGet();
					}
				if (clsThread == null)
					CExceptionService.SystemExceptionThrow("Не найден рабочий поток для выполнения задания.");

				//---определение текущего потока (Thread.CurrentThread.ManagedThreadId)
				Nullable<long> lngCurrentManagedThreadID = null;
				CExceptionService.CodeInCompositeErrorExecute( delegate
					{
					lngCurrentManagedThreadID = mclsManagedThreadIDGetCallback.Invoke();
					} );
				
				//--если целевой поток текущий - выполнение задания синхронно
				if (lngCurrentManagedThreadID.Value == clsThread.ThreadID && mclsThreadCurrentTask != null)
					{
					//--выполнение кода сразу
					iCode();
					}
				else
					{
					SCodeInfo clsCodeInfo;
					lock (mclsWorkerThreadQueue)
						{
						//---регистрация задания
						clsCodeInfo = new SCodeInfo(iOwner, iCode, !iAsync, true, lngCurrentManagedThreadID.Value);
						mclsWorkerThreadQueue.Enqueue(clsCodeInfo);
						if (iBlockUIEvents)
							mblnBlockUIEvents = true;
						lock (mclsWorkThreadActivityTimer)
							{
							mblnIsWorkerThreadBusy = true;
							//> --вызов таймера для фиксации фактического выполнения всех действий
							if (!mblnTimerIsStarted)
								{
								mblnTimerIsStarted = true;
								mclsWorkThreadActivityTimer.Change( CThreadingManager.WORK_THREAD_BUSY_CHANGE_TIMEOUT, Timeout.Infinite );
								}
							}
						}

					// The event is set after the task is queued, so the woken worker always finds
					// at least this task unless another worker took it first.
					clsThread.TaskEvent.Set();

					//---выполнение задания
					//(если требуется, то ждем завершения)
					if (!iAsync)
						{
						clsCodeInfo.FinishEvent.WaitOne();
						// The worker stores the failure on the task before setting its finish
						// event, so it is visible here after the wait.
						if (clsCodeInfo.Exception != null)
							throw clsCodeInfo.Exception;
						}
					}
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.MethodOnlyBodySafeNonJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			}


		/// <summary>
		/// выполнение очереди задач для главного потока
		/// (именно этот метод должен вызываться внешним кодом)
		/// </summary>
		/// <param name="iWaitForCompletion">ожидать выполнения</param>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public static void MainThreadQueueFlush(bool iWaitForCompletion)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "iWaitForCompletion", iWaitForCompletion } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "MainThreadQueueFlush(System.Boolean)";
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				if ( !mblnIsInitialized )
					CExceptionService.SystemExceptionThrow( "Класс не проинициализирован." );
				SCodeInfo clsCodeInfo = null;
				lock (mclsMainThreadQueue)
					if (mclsMainThreadQueue.Count > 0)
						{
						// The last queued task is the one waited for; the queue is
						// first-in-first-out, so all earlier tasks have finished by the time it
						// signals.
						SCodeInfo[] arrTasks = mclsMainThreadQueue.ToArray();
						clsCodeInfo = arrTasks[arrTasks.Length - 1];
						}
				InternalMainThreadQueueFlush(clsCodeInfo);
				if (iWaitForCompletion)
					QueueExecutionExceptionsThrow(mlstMainThreadTasksExecutedWithException);
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			}


		/// <summary>
		/// выполнение очереди задач для главного потока (если она еще не была выполнена)
		/// (метод должен быть защищен, т.к. его вызов не является транзакцией)
		/// </summary>
		/// <param name="iTaskToWaitFor">задание, выполнения которого требуется дождаться</param>
		private static void InternalMainThreadQueueFlush(SCodeInfo iTaskToWaitFor)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "iTaskToWaitFor", iTaskToWaitFor } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "InternalMainThreadQueueFlush(AIThreadingManager1.SCodeInfo)";
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.MethodOnlyBodySafeNonJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				// Off the UI thread the queue is handed to the dispatcher; on the UI thread it is
				// drained directly, since posting there and then waiting would never run.
				if (!InternalIsUIThread())
					{
					SThread clsThread = InternalCurrentThreadInfoGet();
					//0--выполнение задания с помощью диспетчера
					//если требуется - помечаем поток, вызывающий событие, как ожидающий UI-поток
					if ( iTaskToWaitFor != null && clsThread != null )
						lock ( clsThread )
							clsThread.IsWaitingForMainThreadCompletion = true;
					//--вызов главного потока для выполнения задания
					mclsDispatcher.BeginInvoke(
						delegate
							{
							TaskQueueExecute(mclsMainThreadQueue, mlstMainThreadTasksExecutedWithException);
							});
					// Waiting is done only for a specific task; the flag set above lets the UI
					// thread's waiting loop detect a worker blocked on it.
					if (iTaskToWaitFor != null)
						iTaskToWaitFor.FinishEvent.WaitOne();
					// The flag is cleared even when no task was awaited, so a stale value from an
					// earlier call cannot be reported as a deadlock.
					if (clsThread != null)
						lock (clsThread)
							clsThread.IsWaitingForMainThreadCompletion = false;
					}
				else
					//1--выполнение заданий, уже созданных в UI-потоке
					TaskQueueExecute(mclsMainThreadQueue, mlstMainThreadTasksExecutedWithException);
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.MethodOnlyBodySafeNonJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			}


		/// <summary>
		/// синхронное выполнение кода в главном потоке
		/// </summary>
		/// <param name="iCode">ссылка на код</param>
		public static void SyncMainThreadCodeExecute(Action iCode)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "iCode", iCode } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "SyncMainThreadCodeExecute(System.Action)";
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				if ( !mblnIsInitialized )
					CExceptionService.SystemExceptionThrow( "Класс не проинициализирован." );
				InternalMainThreadCodeExecute(false, null, false, iCode, null);

				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			}



		/// <summary>
		/// выброс исключения, возникающих при выполнении очереди
		/// ( с  учетом и структурированной обработки исключений)
		/// </summary>
		/// <param name="iTasksExecutedWithException">список заданий, выполненных с исключением</param>
		public static void QueueExecutionExceptionsThrow(List<SCodeInfo> iTasksExecutedWithException)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "iTasksExecutedWithException", iTasksExecutedWithException } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "QueueExecutionExceptionsThrow(System.Collections.Generic.List<AIThreadingManager1.SCodeInfo>)";
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				CException clsExceptions = null;
				List<Exception> lstExceptions = null;

				//---сбор и очистка данных об ошибках при выполнении задач
				if (iTasksExecutedWithException.Count > 0)
					lock (iTasksExecutedWithException)
						if (iTasksExecutedWithException.Count > 0)
							{
							//--сбор информации
							lstExceptions = new List<Exception>();
							foreach (SCodeInfo clsTask in iTasksExecutedWithException)
								lstExceptions.Add( clsTask.Exception );
							//--очистка списка заданий, выполненных с исключениями
							iTasksExecutedWithException.Clear();
							}

				//---объединение всех исключений
				if ( lstExceptions != null )
					{
					// Every recorded failure is merged into one exception and handed to the
					// unbound-exception service, not thrown to the caller.
					clsExceptions = CExceptionService.ExceptionsUnite(lstExceptions);
					//генерация исключения, объединяющую ошибку, которая вызвала сбой метода и последующие ошибки
					CException clsException1 = CExceptionService.SystemExceptionCreate(
						"В ходе выполнения заданий, отправленных из одного потоку другому, произошли ошибки.");
					clsException1.ChildExceptionAdd(clsExceptions);
					CExceptionService.UnboundExceptionAdd(clsException1);
					}
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			}


		/// <summary>
		/// выполнение кода в главном потоке
		/// </summary>
		/// <param name="iOwner">владелец</param>
		/// <param name="iCode">ссылка на код</param>
		/// <param name="iAggregatableTaskID">список действий, выполняемых с элементом, удаление которого
		/// может потребоваться сделать курсор списка некорректным,
		/// Идентификатор позволяет агригировать несколько событий, последовательно 
		/// вызываемых из одного потока, впоследствии это позволит не потоку не заходить в 
		/// состояние блокировки, если требуется отменить вызов удаления элемента из списка, 
		/// а будет достаточно отменить выполнение определенных функций, уже находящихся 
		/// в очереди вызова</param>
		public static void AsyncMainThreadCodeExecute
			(Object iOwner, Action iCode, Guid iAggregatableTaskID)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "iOwner", iOwner }, { "iCode", iCode }, { "iAggregatableTaskID", iAggregatableTaskID } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "AsyncMainThreadCodeExecute(System.Object, System.Action, System.Guid)";
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				InternalMainThreadCodeExecute(true, iOwner, false, iCode, iAggregatableTaskID);

				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			}

		/// <summary>
		/// выполнение кода в главном потоке
		/// </summary>
		/// <param name="iOwner">владелец</param>
		/// <param name="iCode">ссылка на код</param>
		public static void AsyncMainThreadCodeExecute(Object iOwner, Action iCode)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "iOwner", iOwner }, { "iCode", iCode } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "AsyncMainThreadCodeExecute(System.Object, System.Action)";
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				if ( !mblnIsInitialized )
					CExceptionService.SystemExceptionThrow( "Класс не проинициализирован." );
				InternalMainThreadCodeExecute(true, iOwner, false, iCode, null);

				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			}


		/// <summary>
		/// выполнение кода в главном потоке
		/// </summary>
		/// <param name="iOwner">владелец</param>
		/// <param name="iInvokeDispatcher">требуется ли автоматически использовать
		/// диспетчер при данном вызове метода (как правило, это не требуется, т.к.
		/// очередь выполняется при возврате управления в цикле, выполняющем функции 
		/// диспетчера, в некоторых случаях (например, при блокировке потока 
		/// модального диалогового окна) сброс очереди будет происходить только при
		/// вызове диспетчера, поэтому есть смысл в этом случае вызывать диспетчер)</param>
		/// <param name="iCode">ссылка на код</param>
		public static void AsyncMainThreadCodeExecute(Object iOwner, bool iInvokeDispatcher, Action iCode)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "iOwner", iOwner }, { "iInvokeDispatcher", iInvokeDispatcher }, { "iCode", iCode } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "AsyncMainThreadCodeExecute(System.Object, System.Boolean, System.Action)";
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				if ( !mblnIsInitialized )
					CExceptionService.SystemExceptionThrow( "Класс не проинициализирован." );
				InternalMainThreadCodeExecute(true, iOwner, iInvokeDispatcher, iCode, null);

				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.ExceptionChainDynamicJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			}


		/// <summary>
		/// выполнение кода в главном потоке
		/// </summary>
		/// <param name="iAsync">признак ассинхронного поведения</param>
		/// <param name="iOwner">владелец</param>
		/// <param name="iInvokeDispatcher">требуется ли автоматически использовать
		/// диспетчер при данном вызове метода (как правило, это не требуется, т.к.
		/// очередь выполняется при возврате управления в цикле, выполняющем функции 
		/// диспетчера, в некоторых случаях (например, при блокировке потока 
		/// модального диалогового окна) сброс очереди будет происходить только при
		/// вызове диспетчера, поэтому есть смысл в этом случае вызывать диспетчер)</param>
		/// <param name="iCode">ссылка на код</param>
		/// <param name="iAggregatableTaskID">список действий, выполняемых с элементом, удаление которого
		/// может потребоваться сделать курсор списка некорректным,
		/// Идентификатор позволяет агригировать несколько событий, последовательно 
		/// вызываемых из одного потока, впоследствии это позволит не потоку не заходить в 
		/// состояние блокировки, если требуется отменить вызов удаления элемента из списка, 
		/// а будет достаточно отменить выполнение определенных функций, уже находящихся 
		/// в очереди вызова</param>
		private static void InternalMainThreadCodeExecute(bool iAsync, object iOwner, bool iInvokeDispatcher, Action iCode, Nullable<Guid> iAggregatableTaskID)
			{
			IExceptionHandle clsExceptionHandle = null;
			Object[,] arrParametersName = new Object[,] { { "iAsync", iAsync }, { "iOwner", iOwner }, { "iInvokeDispatcher", iInvokeDispatcher }, { "iCode", iCode }, { "iAggregatableTaskID", iAggregatableTaskID } };
			Type clsWrappedMethodDeclaringType = typeof(CThreadingManager);
			string strWrappedMethodName = "InternalMainThreadCodeExecute(System.Boolean, System.Object, System.Boolean, System.Action, System.Nullable<System.Guid>)";
			System.Exception clsException = null;
			CException clsCompositeExceptionLocal = null;
			CException clsExceptionFromBeforeBodyProcessMethod = null;
			try
				{
				CExceptionService.BeforeBodyProcess( MethodErrorHandleTypesEnum.MethodOnlyBodySafeNonJump,
					clsExceptionHandle, clsWrappedMethodDeclaringType, strWrappedMethodName, ref clsExceptionFromBeforeBodyProcessMethod );
				if (InternalIsUIThread())
					{
					//0--если поток уже в контексте главного - то простое выполнение
					QueueExecutionExceptionsThrow(mlstMainThreadTasksExecutedWithException);
					iCode();
					}
				else
					{
					//1--зарегистрируем задание в очереди потока обработки пользовательского интерфейса
					SCodeInfo clsQueueTask = null;
					// Looking up and replacing an aggregatable task happens under the queue lock,
					// so the UI thread cannot dequeue it halfway through being rewritten.
					lock (mclsMainThreadQueue)
						{
						//замечание: метод диспетчера должен быть вызван именно защищено, т.к. 
						//может вызвать блокировку потока в случае, если два рабочих потока 
						//будут одновременно делать обращение к нему
						Nullable<long> lngCurrentManagedThreadID = null;
						CExceptionService.CodeInCompositeErrorExecute( delegate
							{
							lngCurrentManagedThreadID = mclsManagedThreadIDGetCallback();
							} );

						//---если указан идентификатор агрегатируемого задания, 
						//необходимо установить код для выполнения
						if ( iAggregatableTaskID != null )
							{
							bool blnIsContainsTask = false;
							// A queued task with the same aggregation identifier is overwritten in
							// place, so repeated posts collapse into one run of the latest code at
							// the earlier position.
							foreach (SCodeInfo clsCodeInfo in mclsMainThreadQueue)
								if (clsCodeInfo.AggregatableTaskID != null && 
									clsCodeInfo.AggregatableTaskID.Value == iAggregatableTaskID.Value)
									{
									clsCodeInfo.Owner = iOwner;
									clsCodeInfo.Code = iCode;
									clsCodeInfo.Synchronous = !iAsync;
									clsCodeInfo.StackTrace = CExceptionService.CurrentStackStringViewGet();
									blnIsContainsTask = true;
									clsQueueTask = clsCodeInfo;
									break;
									}
							if (!blnIsContainsTask)
								{
								clsQueueTask = new SCodeInfo(iOwner, iCode, !iAsync, true, lngCurrentManagedThreadID.Value);
								clsQueueTask.AggregatableTaskID = iAggregatableTaskID;
								mclsMainThreadQueue.Enqueue(clsQueueTask);
								}
							}
						else
							{
							clsQueueTask = new SCodeInfo(iOwner, iCode, !iAsync, true, lngCurrentManagedThreadID.Value);
							mclsMainThreadQueue.Enqueue(clsQueueTask);
							}
						}

					//--вызов диспетчера для того, чтобы отработали внутренние события GUI
					SCodeInfo clsTaskToWaitFor = null;
					if (!iAsync)
						clsTaskToWaitFor = clsQueueTask;
					// A fire-and-forget post without a dispatcher request relies on some later
					// flush to run it.
					if (!iAsync || iInvokeDispatcher)
						{
						InternalMainThreadQueueFlush(clsTaskToWaitFor);
						if (!iAsync)
							QueueExecutionExceptionsThrow(mlstMainThreadTasksExecutedWithException);
						}
					}
				}
			catch ( System.Exception clsExceptionLocal )
				{
				clsException = clsExceptionLocal;
				}
			CExceptionService.AfterBodyProcess( MethodErrorHandleTypesEnum.MethodOnlyBodySafeNonJump,
				clsExceptionHandle, clsException, clsExceptionFromBeforeBodyProcessMethod, arrParametersName,
				clsCompositeExceptionLocal );
			}
		}
	}
