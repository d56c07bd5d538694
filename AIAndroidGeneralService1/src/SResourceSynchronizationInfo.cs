namespace AIAndroidGeneralService1
{
	/// <summary>
	/// Контейнер системных слуыжбных объектов синхронизации, находящихся в памяти, доступной только данному приложению.
	/// </summary>
	/// 
	/// \ingroup GroupAndroidGeneralService
	internal class SResourceSynchronizationInfo
	{
		/// <summary>
		/// Идентификатор ресурса.
		/// </summary>
		public string ID;

		/// <summary>
		/// Счетчик количества читателей.
		/// </summary>
		public CSemaphore ReaderCount;

		/// <summary>
		/// Монопольна блокировка записи.
		/// </summary>
		public CEventWaitHandle WriteLock; 
	}
}
