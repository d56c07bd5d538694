using System;
using System.Threading;
using GalroRio;

namespace AIAndroidGeneralService1
{
	/// <summary>
	/// Класс, инкапсулирующий системный объект "Семафор".
	/// </summary>
	public class CSemaphore: IExceptionHandleMethod
	{
		/// <summary>
		/// Имя системного объекта "Семафор". Если при построении объекта класса указать неопределенную ссылку или строку нулевой длины, то будет построен локальный семафор. 
		/// </summary>
		private string 
			mstrSystemObjectName;

		/// <summary>
		/// Системный объект "Семафор". 
		/// </summary>
		private Semaphore 
			mclsSemaphoreHandle;

		//--------------------------------------------------------------
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="iName">Имя системного объекта "Семафор". Если при построении объекта класса указать неопределенную ссылку или строку нулевой длины, то будет построен локальный семафор. </param> 
		/// <param name="iInitialCount">Исходное число потоков, которые могут получить доступ к ресурсу, управляемому этим объектом.</param>  
		/// <param name="iMaximumCount">Максимальное число потоков, которые могут получить доступ к ресурсу, управляемому этим объектом.</param>  
		/// 
		/// \ingroup GroupAndroidGeneralService
		public CSemaphore(string iName, int iInitialCount, int iMaximumCount)
		{
			object[,] lParameters;
			Exception lSystemException;
			CException lCustomException;

			CException lAfterBodyProcessCustomException;

			// The arguments are captured before the try so that AfterBodyProcess can report them
			// if the body fails, including when the Semaphore constructor throws.
			lParameters = new object[,]{ {"iName", iName}, {"iInitialCount", iInitialCount}, {"iMaximumCount", iMaximumCount} };
			lSystemException = null;
			lCustomException = null;
			lAfterBodyProcessCustomException = null;

			try
			{
				// BeforeBodyProcess runs inside the try, so any exception it raises is handled by
				// the same AfterBodyProcess call as a failure of the body.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ConstructorExceptionHandleMethod, this, typeof(CSemaphore), "CSemaphore(System.String, System.Int32, System.Int32)", out lAfterBodyProcessCustomException);

				// Тут обработка самого метода.  
				mstrSystemObjectName = iName ?? "";

				// A null name is replaced by an empty string above, so this always receives a
				// non-null name; an empty name yields a local semaphore rather than a named one.
				// The Semaphore constructor throws if iInitialCount is greater than iMaximumCount
				// or if iMaximumCount is below 1, and that exception is routed to AfterBodyProcess
				// instead of escaping directly.
				mclsSemaphoreHandle = new Semaphore(iInitialCount, iMaximumCount, mstrSystemObjectName);
			}
			catch(Exception exc)
			{
				// The exception is stored rather than rethrown so that AfterBodyProcess runs
				// exactly once on every path, success or failure.
				lSystemException = exc;
			}

			// Обработка ситуации выброса пользовательского исключения или исключения .Net, произошедшего 
			// внутри метода.
			// При успешном выполнении метода метод ничего не делает.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ConstructorExceptionHandleMethod, this, lSystemException, lAfterBodyProcessCustomException, lParameters, lCustomException);
		}  

		//--------------------------------------------------------------
		/// <summary>
		/// Метод ожидания одиночного объекта.
		/// </summary>
		/// 
		/// \ingroup GroupAndroidGeneralService
		public void WaitOne()
		{
			object[,] lParameters;
			Exception lSystemException;
			CException lCustomException;

			CException lAfterBodyProcessCustomException;

			lParameters = null;
			lSystemException = null;
			lCustomException = null;
			lAfterBodyProcessCustomException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.HeavyExceptionHandleMethod, this, typeof(CSemaphore), "WaitOne()", out lAfterBodyProcessCustomException);

				// Тут обработка самого метода.  
				if(!mclsSemaphoreHandle.WaitOne())
				{
					// The infinite WaitOne is not expected to return false, but if it does, this
					// turns the result into an exception so the void method never returns silently
					// without holding a slot.
					CExceptionService.SystemExceptionThrow("Метод mclsEventWaitHandle.WaitOne вернул результат, указывающий на то, что операция не выполнена.");
				}
			}
			catch(Exception exc)
			{
				lSystemException = exc;
			}

			// Обработка ситуации выброса пользовательского исключения или исключения .Net, произошедшего 
			// внутри метода.
			// При успешном выполнении метода метод ничего не делает.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.HeavyExceptionHandleMethod, this, lSystemException, lAfterBodyProcessCustomException, lParameters, lCustomException);
		}  

		//--------------------------------------------------------------
		/// <summary>
		/// Метод ожидания одиночного объекта.
		/// </summary>
		/// <param name="iTimeout">Время ожидания.</param> 
		/// <returns>true — если текущий экземпляр получил сигнал; в противном случае — false.</returns>
		/// 
		/// \ingroup GroupAndroidGeneralService
		public bool WaitOne(TimeSpan iTimeout)
		{
			object[,] lParameters;
			Exception lSystemException;
			CException lCustomException;
			CException lAfterBodyProcessCustomException;

			bool lFunctionResult;

			lParameters = new object[,]{ {"iTimeout", iTimeout} };
			lSystemException = null;
			lCustomException = null;
			lAfterBodyProcessCustomException = null;

			lFunctionResult = false;

			try
			{
				// Unlike the other members here, this uses the function handling mode, because a
				// timeout is a normal outcome reported through the return value rather than an
				// error.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionExceptionHandleMethod, this, typeof(CSemaphore), "WaitOne(System.TimeSpan)", out lAfterBodyProcessCustomException);

				// Тут обработка самого метода. 
				lFunctionResult = mclsSemaphoreHandle.WaitOne(iTimeout);
			}
			catch(Exception exc)
			{
				lSystemException = exc;
			}

			// Обработка ситуации выброса пользовательского исключения или исключения .Net, произошедшего 
			// внутри метода.
			// При успешном выполнении метода метод ничего не делает.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FunctionExceptionHandleMethod, this, lSystemException, lAfterBodyProcessCustomException, lParameters, lCustomException);

			// False is returned both on timeout and when the wait threw, since lFunctionResult
			// keeps its initial false in the failure case.
			return lFunctionResult;
		}  

		//--------------------------------------------------------------
		/// <summary>
		/// Метод выхода из семафора указанное количество раз. 
		/// </summary>
		/// <returns>Предыдущее число: потоков, которые могли иметь доступ к объекту семафора.</returns> 
		/// 
		/// \ingroup GroupAndroidGeneralService
		public int Release()
		{
			object[,] lParameters;
			Exception lSystemException;
			CException lCustomException;

			CException lAfterBodyProcessCustomException;

			int lFunctionResult;

			lParameters = null;
			lSystemException = null;
			lCustomException = null;
			lAfterBodyProcessCustomException = null;

			// Zero stays as the result if Release throws, for example when the count would go over
			// the maximum given to the constructor.
			lFunctionResult = 0;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.HeavyExceptionHandleMethod, this, typeof(CSemaphore), "Release()", out lAfterBodyProcessCustomException);

				// Тут обработка самого метода. 
				lFunctionResult = mclsSemaphoreHandle.Release();
			}
			catch(Exception exc)
			{
				lSystemException = exc;
			}

			// Обработка ситуации выброса пользовательского исключения или исключения .Net, произошедшего 
			// внутри метода.
			// При успешном выполнении метода метод ничего не делает.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.HeavyExceptionHandleMethod, this, lSystemException, lAfterBodyProcessCustomException, lParameters, lCustomException);

			return lFunctionResult;
		}  

		//--------------------------------------------------------------
		/// <summary>
		/// Метод выхода из семафора указанное количество раз.  
		/// </summary>
		/// <param name="iReleaseCount">Число потоков, позволяющих получить доступ к семафору.</param>
		/// <returns>Предыдущее число: потоков, которые могли иметь доступ к объекту семафора.</returns> 
		/// 
		/// \ingroup GroupAndroidGeneralService
		public int Release(int iReleaseCount)
		{
			object[,] lParameters;
			Exception lSystemException;
			CException lCustomException;

			CException lAfterBodyProcessCustomException;

			int lFunctionResult;

			lParameters = new object[,]{ {"iReleaseCount", iReleaseCount} };
			lSystemException = null;
			lCustomException = null;
			lAfterBodyProcessCustomException = null;

			// Release(iReleaseCount) throws when iReleaseCount is below 1 or when the count would
			// go past the maximum; in that case this method returns zero.
			lFunctionResult = 0;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.HeavyExceptionHandleMethod, this, typeof(CSemaphore), "Release(System.Int32)", out lAfterBodyProcessCustomException);

				// Тут обработка самого метода. 
				lFunctionResult = mclsSemaphoreHandle.Release(iReleaseCount);
			}
			catch(Exception exc)
			{
				lSystemException = exc;
			}

			// Обработка ситуации выброса пользовательского исключения или исключения .Net, произошедшего 
			// внутри метода.
			// При успешном выполнении метода метод ничего не делает.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.HeavyExceptionHandleMethod, this, lSystemException, lAfterBodyProcessCustomException, lParameters, lCustomException);

			return lFunctionResult;
		}  

		//--------------------------------------------------------------
		/// <summary>
		/// Реализация интерфейса <see cref="T:AbstractionIntermediateLevelService2.IExceptionHandleMethod"/>,
		/// вызываемый в предопределенном классом <see cref="T:AbstractionIntermediateLevelService2.CExceptionService"/> 
		/// методе <see cref="M:AbstractionIntermediateLevelService2.CExceptionService.BeforeBodyProcess(AbstractionIntermediateLevelService2.MethodErrorHandleTypesEnum,AbstractionIntermediateLevelService2.IExceptionHandleMethod,System.Type,System.String,AbstractionIntermediateLevelService2.CException@)"/> 
		/// в случае возникновения пользовательского исключения.
		/// </summary>
		/// <param name="iException">Пользовательское исключение.</param>
		/// 
		/// \ingroup GroupAndroidGeneralService
		void IExceptionHandleMethod.ExceptionHandle(CException iException)
		{  
			object[,] lParameters;
			Exception lSystemException;
			CException lCustomException;
			CException lAfterBodyProcessCustomException;

			lParameters = new object[,]{ {"iException", iException} };
			lSystemException = null;
			lCustomException = null;
			lAfterBodyProcessCustomException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandle, this, typeof(CSemaphore), "IExceptionHandleMethod.ExceptionHandle(GalroRio.CException)", out lAfterBodyProcessCustomException);

				// Тут обработка самого метода.  
				throw(iException);
			}
			catch(Exception exc)
			{
				lSystemException = exc;
			}

			// Обработка ситуации выброса пользовательского исключения или исключения .Net, произошедшего 
			// внутри метода.
			// При успешном выполнении метода метод ничего не делает.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandle, this, lSystemException, lAfterBodyProcessCustomException, lParameters, lCustomException);
		}  
	}
}
