namespace AIAndroidGeneralService1
{
	/// <summary>
	/// Константы, которыми инкапсулируются глобальные объекты синхронизации.
	/// </summary>  
	/// 
	/// \ingroup GroupAndroidGeneralService
	internal static class CSynchronizationConst
	{
		/// <summary>
		/// Префикс глобального имени объект синхронизации.
		/// </summary>
		internal const string GLOBALEVENT_PREFFIX = "";
		/// <summary>
		/// Суффикс глобального имени объекта, предназначенного для монопольной блокировки на запись.
		/// </summary>
		internal const string GLOBALEVENT_SUFFIX_WRITER_LOCK = "_writer_lock";
		/// <summary>
		/// Суффикс глобального имени объекта, реализующего счетчик читателей.
		/// </summary>
		internal const string GLOBALEVENT_SUFFIX_READER_COUNTER = "_reader_counter"; 
		/// <summary>
		/// Максимальное количество потоков, которым разрешен доступ одновременно.
		/// Разделяемая блокировка чтения реализуется как счетчик читателей.
		/// </summary>
		internal const int READER_COUNT_MAXIMUM = 2147483647;
	}
}
