namespace AIAndroidGeneralService1
{
	/// <summary>
	/// Возможные результаты вхождения в режим записи.
	/// </summary>
	/// 
	/// \ingroup GroupAndroidGeneralService
	public enum WriteModeEnterResultsEnum
	{ 
		/// <summary>
		/// Неопределенный результат.
		/// </summary>
		None, 

		/// <summary>
		/// Вход в режим записи произошел неудачно из-за истечения времени ожидания ввиду того, что в текущий момент другой поток использует монопольную блокировку на запись.
		/// </summary>
		WriteModeTimeout,

		/// <summary>
		/// Вход в режим записи произошел неудачно из-за таймаута ввиду того, что в настоящий момент другой поток использует разделяемую блокировку чтения. 
		/// </summary>
		ReaderFinishTimeout,

		/// <summary>
		/// Вход в режим записи прошел успешно.
		/// </summary>
		OK
	}
}
