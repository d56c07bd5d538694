using System;
using System.Threading;
using Xamarin.Forms;
using AIThreadingManager1;
using IDispatcher = AIThreadingManager1.IDispatcher;
using GalroRio;

namespace AIAndroidGeneralService1
{
	/// <summary>
	/// Класс, обеспечивающий главный поток, чтобы он мог выполнять какие-либо действия.
	/// </summary>  
	/// 
	/// \ingroup GroupAndroidGeneralService
	internal class CDispatcher: AIThreadingManager1.IDispatcher, IExceptionHandleMethod
	{
		// Конструктор
		public CDispatcher()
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
				// The constructor has no body of its own; it runs only the standard before and
				// after handling so that construction errors are reported in the same way as
				// everywhere else.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ConstructorExceptionHandleMethod, this, typeof(CDispatcher), "CDispatcher()", out lAfterBodyProcessCustomException);
			}
			catch(Exception exc)
			{
				lSystemException = exc;
			}

			// Обработка ситуации выброса пользовательского исключения или исключения .Net, произошедшего 
			// внутри метода.
			// При успешном выполнении метода метод ничего не делает.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ConstructorExceptionHandleMethod, this, lSystemException, lAfterBodyProcessCustomException, lParameters, lCustomException);
		} 

		//--------------------------------------------------------------
		///  <summary>
		///  Метод, выполняющий действие в главном потоке.  
		///  </summary> 
		/// <param name="iAction">Выполняемое действие.</param>
		/// 
		/// \ingroup GroupAndroidGeneralService
		void AIThreadingManager1.IDispatcher.BeginInvoke(Action iAction)
		{
			object[,] lParameters;
			Exception lSystemException;

			CException lCustomException;
			CException lAfterBodyProcessCustomException;

			lParameters = new object[,]{ {"iAction", iAction} };
			lSystemException = null;
			lCustomException = null;
			lAfterBodyProcessCustomException = null;

			try
			{
				// BeginInvoke queues the action and returns at once; exceptions raised by iAction
				// on the main thread do not come back through this method.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.HeavyExceptionHandleMethod, this, typeof(CDispatcher), "IDispatcher.BeginInvoke(System.Action)", out lAfterBodyProcessCustomException);

				// Тут обработка самого метода. 
				Device.BeginInvokeOnMainThread(iAction);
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
		/// Метод, возвращающий результат проверки того, что код выполняется в главном потоке.
		/// </summary>
		/// <returns>Результат проверки того, что код выполняется в главном потоке.</returns>
		/// 
		/// \ingroup GroupAndroidGeneralService
		bool AIThreadingManager1.IDispatcher.CheckAccess()
		{
			object[,] lParameters;
			Exception lSystemException;
			CException lCustomException;

			CException lAfterBodyProcessCustomException;

			bool lFunctionResult;

			lParameters = null;
			lSystemException = null;
			lCustomException = null;
			lAfterBodyProcessCustomException = null;

			lFunctionResult = false;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.HeavyExceptionHandleMethod, this, typeof(CDispatcher), "IDispatcher.CheckAccess()", out lAfterBodyProcessCustomException);

				// Тот обработка самого метода. 
				if(SynchronizationContext.Current!=null)
				{
					lFunctionResult = true;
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
			// False is also returned if the check itself threw, because the result keeps its
			// initial value.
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
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandle, this, typeof(CDispatcher), "IExceptionHandleMethod.ExceptionHandle(GalroRio.CException)", out lAfterBodyProcessCustomException);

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
