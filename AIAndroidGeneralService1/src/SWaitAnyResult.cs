using System.Threading;

namespace AIAndroidGeneralService1
{
	/// <summary>
	/// Результат выполнения функции WaitAnyResult.
	/// </summary>
	/// 
	/// \ingroup GroupAndroidGeneralService
	public class SWaitAnyResult
	{
		/// <summary>
		/// Завершилось ли ожидания без таймаута.
		/// </summary>
		public bool WaitSuccessful;

		/// <summary>
		/// Сработавший объект EventWaitHandle.
		/// </summary>
		public CEventWaitHandle TriggeredWaitHandle;
	}
}
