using AIPortableService2;

namespace AIAndroidGeneralService1
{
	/// <summary>
	/// Обработчик срабатывания триггера отключения обслуживания.
	/// </summary>
	/// \ingroup GroupAndroidGeneralService
	internal delegate void OnDisconnectedDelegate(BackgroudTaskCompletedReasonsEnum iCompletedReason);
}
