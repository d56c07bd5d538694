namespace AIAndroidGeneralService1
{
	/// <summary>
	/// Обработчик события нормального завершения кода, выполняемого программно неизвестным исполнителем.
	/// </summary>
	/// 
	/// \ingroup GroupAndroidGeneralService
	internal delegate void OnCompletedDelegate(CTask iSender);
}
