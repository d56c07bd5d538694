namespace PGDictionaryPage3 {
	using System;
	using System.Collections.Generic;
	using PGContentDataDecl1;

	/// <summary>
	/// Data shown on the word card: the main form, other forms, picture and definitions.
	/// </summary>
	public class SWordCardData {
		/// <summary>
		/// Режим работы карточки слова.
		/// </summary>
		public WordCardWorkModesEnum WorkMode;

		/// <summary>
		/// Текстовое пояснений слова.
		/// </summary>
		public string WordDifinitions;

		/// <summary>
		/// Изображение с сервера в виде массива байтов PNG.
		/// </summary>
		public Byte[] PictureData;

		/// <summary>
		/// Основная форма слова.
		/// </summary>
		public SWordCardWordFormData MainForm;

		/// <summary>
		/// Словоформы в слове.
		/// </summary>
		public List<SWordCardWordFormData> WordForms;

		/// <summary>
		/// WordForms starts out empty, never null.
		/// </summary>
		public SWordCardData() {
			this.WordForms = new List<SWordCardWordFormData>();
		}
	}
}
