namespace PGDictionaryPage3 {
	using GarviViaCommonLogicDecl1;
	/// <summary>
	/// Вариант ответа
	/// </summary>
	public class SAnswerVariant {
		/// <summary>
		/// Тип варианта ответа
		/// </summary>
		public AnswerButtonTypesEnum VariantType;

		/// <summary>
		/// Текст, который будет указан в варианте ответа
		/// </summary>
		public string Caption;

		/// <summary>
		/// Является ли ответ обязательным
		/// </summary>
		public bool IsRequired;

		/// <summary>
		/// Позиция ответа
		/// </summary>
		public int? Position;
	}
}
