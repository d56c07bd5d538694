namespace PGDictionaryPage3 {
	using System;
	using PGContentDataDecl1;

	/// <summary>
	/// One word form shown on the card. WordFormID identifies it.
	/// </summary>
	public class SWordCardWordFormData {
		public Guid WordFormID;

		/// <summary>
		/// Позиция словоформы.
		/// </summary>
		public Int64 Position;
		/// <summary>
		/// Тип формы слова.
		/// </summary>
		public WordFormTypesEnum Type;
		/// <summary>
		/// Оригинальное значение словоформы.
		/// </summary>
		public String OriginalValue;
		/// <summary>
		/// Транскрипция словоформы.
		/// </summary>
		public String Transcription;
		/// <summary>
		/// Перевод.
		/// </summary>
		public string Translation;
	}
}
