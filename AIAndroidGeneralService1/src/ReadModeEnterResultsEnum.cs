namespace AIAndroidGeneralService1
{
	/// <summary>
	/// Возможные результаты вхождения в режим чтения.
	/// </summary>
	/// 
	/// \ingroup GroupAndroidGeneralService
	public enum ReadModeEnterResultsEnum
	{ 
		/// <summary>
		/// Неопределенный результат.
		/// </summary>
		None, 

		/// <summary>
		/// Вход в режим чтения не произошел, из-за того, что произошел таймаут ввиду монопольной блокировки на запись.
		/// </summary>
		WriterFinishTImeout,   

		/// <summary>
		/// Вход в режим чтения произошел успешно.
		/// </summary>
		OK
	}
}
