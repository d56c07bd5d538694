using System.Collections.Generic;


namespace AIPortableService2
{
	/// <summary>Результаты проверки текста требованием нахождения всех его символов в заранее определенной группе символов</summary>
	public class SStringCheckResult
	{
		/// <summary>Список неподходящих символов</summary>
		public List<SStringElement> UnsuitableChars;

		/// <summary>Описание символов, которые не были включены в список разрешенных</summary>
		public string UnsuitableCharDescription;


		/// <summary>Конструктор</summary>
		public SStringCheckResult()
		{
			// The list starts empty so an absence of unsuitable characters is an empty list, not
			// null.
			this.UnsuitableChars = new List<SStringElement>();
		}
	}
}
