using System;
using Xamarin.Forms;

namespace AIXamarinApplicationService1
{
	/// <summary>
	/// Состояние обработчика исключений.
	/// </summary>
	internal class SExceptionHandlerState
	{
		//================================================================================
		// Открытые переменные эземпляра.
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Ошибка присутствовала.
		/// </summary>
		public bool IsExceptionShown;

		/// <summary>
		/// Отправка отчёта была завершена.
		/// </summary>
		public bool IsExceptionSent;

		/// <summary>
		/// Обнаруженная ошибка.
		/// </summary>
		public Exception Exception;

		/// <summary>
		/// Поле обработчика исключений пользовательского интерфейса было подготовлено.
		/// </summary>
		public bool IsExceptionUIPrepared;
		//================================================================================
	} // SExceptionHandlerState
} // AIXamarinApplicationService1
