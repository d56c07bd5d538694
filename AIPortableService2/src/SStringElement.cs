using System;


namespace AIPortableService2
{
	/// <summary>Элемент строки (строка - позиция в исходной строке)</summary>
	public class SStringElement
	{
		/// <summary>Строка-элемент</summary>
		public string String;

		/// <summary>Позиция строки-элемента в исходной строке</summary>
		public long Position;
	}
}
