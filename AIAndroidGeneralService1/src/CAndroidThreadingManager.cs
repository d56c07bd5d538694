using System;
using System.Threading;
using Xamarin.Forms;
using AIThreadingManager1;
using GalroRio;

namespace AIAndroidGeneralService1
{
	/// <summary>
	/// Статический класс, решающий задачи создания и управления потоками.
	/// </summary>  
	/// 
	/// \ingroup GroupAndroidGeneralService
	public static class CAndroidThreadingManager
	{
		/// <summary>
		/// Метод инициализации класса.
		/// </summary>
		public static void Init()
		{
			object[,] lParameters;
			Exception lSystemException;
			CException lCustomException;

			CException lAfterBodyProcessCustomException;

			IExceptionHandle lIExceptionHandle;

			lIExceptionHandle = null;
			lParameters = null;
			lCustomException = null;
			lSystemException = null;
			lAfterBodyProcessCustomException = null;

			try
			{
				// There is no instance in a static class, so the handler reference passed to the
				// exception service is always null.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.HeavyExceptionHandleMethod, lIExceptionHandle, typeof(CAndroidThreadingManager), "Init()", out lAfterBodyProcessCustomException);

				// CThreadingManager receives its thread factory and thread id source from here, so
				// Init must run before CThreadingManager creates any worker threads.
				CThreadingManager.Init(new CDispatcher(), WorkerThreadCreate, CurrentManagedThreadIDGet, null);
			}
			catch(Exception exc)
			{
				lSystemException = exc;
			}

			// Обработка ситуации выброса пользовательского исключения или исключения .Net, произошедшего 
			// внутри метода.
			// При успешном выполнении метода метод ничего не делает.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.HeavyExceptionHandleMethod, lIExceptionHandle, lSystemException, lAfterBodyProcessCustomException, lParameters, lCustomException);
		}

		//--------------------------------------------------------------
		/// <summary>
		/// Метод, возвращающий идентификатор текущего потока.
		/// </summary>
		/// <returns>Идентификатор текущего потока.</returns>
		private static long CurrentManagedThreadIDGet()
		{
			object[,] lParameters;
			Exception lSystemException;
			CException lCustomException;

			CException lAfterBodyProcessCustomException;

			IExceptionHandle lIExceptionHandle;

			long lFunctionResult;

			lIExceptionHandle = null;
			lParameters = null;
			lSystemException = null;
			lCustomException = null;
			lAfterBodyProcessCustomException = null;

			lFunctionResult = 0;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionExceptionHandleMethod, lIExceptionHandle, typeof(CAndroidThreadingManager), "CurrentManagedThreadIDGet()", out lAfterBodyProcessCustomException);

				// Тут обработка самого метода. 
				lFunctionResult = Thread.CurrentThread.ManagedThreadId;
			}
			catch(Exception exc)
			{
				lSystemException = exc;
			}

			// Обработка ситуации выброса пользовательского исключения или исключения .Net, произошедшего 
			// внутри метода.
			// При успешном выполнении метода метод ничего не делает.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FunctionExceptionHandleMethod, lIExceptionHandle, lSystemException, lAfterBodyProcessCustomException, lParameters, lCustomException);

			return lFunctionResult;
		}

		//--------------------------------------------------------------
		/// <summary>			
		/// Метод, создающий и стартующий новый рабочий поток.
		/// </summary>
		/// <param name="iThreadFunction">Нить, к функции которой привязывается поток.</param>
		/// <param name="iThreadIndex">Порядковый номер создаваемого рабочего потока.</param>
		/// 
		/// \return Созданный рабочий поток.
		private static SThread WorkerThreadCreate(Action<object> iThreadFunction, long iThreadIndex)
		{
			Exception lSystemException;
			CException lCustomException;

			CException lAfterBodyProcessCustomException;

			IExceptionHandle lIExceptionHandle;

			object[,] lParameters;

			SThread lFunctionResult;

			lIExceptionHandle = null;
			lParameters = new object[,] { { "iThreadFunction", iThreadFunction }, { "iThreadIndex", iThreadIndex } };

			lSystemException = null;
			lCustomException = null;
			lAfterBodyProcessCustomException = null;

			lFunctionResult = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionExceptionHandleMethod, lIExceptionHandle, typeof(CAndroidThreadingManager), "WorkerThreadCreate(System.Action<System.Object>, System.Int64)", out lAfterBodyProcessCustomException);

				// The lambda parameter is the object passed to Start below, namely the SThread
				// describing this very thread, so iThreadFunction receives its own descriptor.
				Thread lWorkerThread = new Thread(ThreadFunction =>
				{
					iThreadFunction(ThreadFunction);
				});

				// The index and the domain name are combined to make thread names distinct in
				// debugger and crash output, e.g. index 3 gives "Рабочий поток 3 " followed by the
				// domain name.
				lWorkerThread.Name = "Рабочий поток " + iThreadIndex.ToString() + " " + AppDomain.CurrentDomain.FriendlyName;
				// Background threads do not keep the process alive, so a worker that is still
				// running does not block the app from shutting down.
				lWorkerThread.IsBackground = true;

				lFunctionResult = new SThread();
				// ManagedThreadId is assigned when the Thread object is constructed, so it can be
				// read before Start.
				lFunctionResult.ThreadID = lWorkerThread.ManagedThreadId;
				lFunctionResult.Name = lWorkerThread.Name;
				lFunctionResult.Thread = lWorkerThread;

				// The SThread is fully filled in before Start, so the thread function never sees
				// it partly set up.
				lWorkerThread.Start(lFunctionResult);
			}
			catch(Exception exc)
			{
				lSystemException = exc;
			}

			// Обработка ситуации выброса пользовательского исключения или исключения .Net, произошедшего 
			// внутри метода.
			// При успешном выполнении метода метод ничего не делает.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FunctionExceptionHandleMethod, lIExceptionHandle, lSystemException, lAfterBodyProcessCustomException, lParameters, lCustomException);

			// If creation or Start fails, null is returned once the failure has been passed to
			// AfterBodyProcess.
			return lFunctionResult;
		}
	}
}
