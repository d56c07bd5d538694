using AIPortableApplicationService1;
using AIPortableService2;

namespace AIXamarinApplicationService1
{
	/// <summary>
	/// Класс цепочки возврата страниц.
	/// </summary>
	internal class SPageStackItem
	{
		//================================================================================
		// Открытые переменные эземпляра.
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Описатель страницы.
		/// </summary>
		public SDynamicReference Metadata;

		/// <summary>
		/// Содержимое страницы.
		/// </summary>
		public APageContent Content;

		/// <summary>
		/// Включать не включать страницы в историю навигации страниц.
		/// </summary>
		public bool IncludeIntoNavigationHistory;
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Идентификатор сохранения страницы в истории в неразрушённом виде.
		/// </summary>
		public object NavigationHistoryID;
		//================================================================================
	} // SPageStackItem
} // AIXamarinApplicationService1
