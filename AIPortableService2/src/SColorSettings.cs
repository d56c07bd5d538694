using CALTARIOClientLibraryDecl1;

namespace AIPortableService2
{
	/// <summary>
	/// Класс SColorSettings описывает набор настроек цветов.
	/// </summary>
	public class SColorSettings
	{
		/// <summary>
		/// Основной цвет.
		/// </summary>
		public uint? Foreground;
		/// <summary>
		/// Основной цвет рамки.
		/// </summary>
		public uint? Border;
		/// <summary>
		/// Основной цвет фона.
		/// </summary>
		public uint? Background;
		/// <summary>
		/// Цвет выделения.
		/// </summary>
		public uint? Selection;
	}
}
