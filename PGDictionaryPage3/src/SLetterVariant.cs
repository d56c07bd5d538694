namespace PGDictionaryPage3 {
	/// <summary>
	/// Структура буквенного варианта.
	/// </summary>
	public class SLetterVariant {
		/// <summary>
		/// Признак пробела.
		/// </summary>
		public bool IsSpace;
		/// <summary>
		/// Буквенное значение.
		/// </summary>
		public string LetterValue;
		/// <summary>
		/// Тип буквы.
		/// </summary>
		public LetterVariantTypesEnum Type;
		/// <summary>
		/// Приоритет буквы. Чем выше, тем раньше в списке.
		/// </summary>
		public int Priority;
	}
}
