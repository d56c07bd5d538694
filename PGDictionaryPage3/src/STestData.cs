namespace PGDictionaryPage3 {
	using System.Collections.Generic;
	using GarviViaCommonLogicDecl1;
	using PGUserDataDecl1;

	/// <summary>
	/// State of one test question shown on the page, together with flags that tell the view what to
	/// redraw.
	/// </summary>
	public class STestData {
		/// <summary>
		/// Тип теста.
		/// </summary>
		public DictionaryTestTypesEnum TestType;
		
		/// <summary>
		/// Текст вопроса.
		/// </summary>
		public string QuestionText;

		/// <summary>
		/// Текст ответа.
		/// </summary>
		public string AnswerText;

		/// <summary>
		/// Состояние ответа.
		/// </summary>
		public AnswerStatesEnum AnswerState;

		/// <summary>
		/// Транскрипция вопроса/ответа.
		/// </summary>
		public string Transcription;

		/// <summary>
		/// Основная форма слова.
		/// </summary>
		public SWordCardWordFormData MainForm;

		/// <summary>
		/// Словоформы в слове.
		/// </summary>
		public List<SWordCardWordFormData> WordForms;

		/// <summary>
		/// Изображение с сервера в виде массива байтов PNG.
		/// </summary>
		public byte[] PictureData;

		/// <summary>
		/// True, если варианты ответа нужно обновить.
		/// </summary>
		public bool VariantsNeedRefresh;

		/// <summary>
		/// Варианты ответа.
		/// </summary>
		public List<SAnswerVariant> AnswerVariants;


		/// <summary>
		/// True, если у букв ответа нужно применить цветовую разметку.
		/// </summary>
		public bool LetterVariantsColorMark;

		/// <summary>
		/// Буквенные варианты.
		/// </summary>
		public List<SLetterVariant> LetterVariants;

		/// <summary>
		/// True, если предыдущие буквенные варианты должны быть очищены.
		/// </summary>
		public bool ClearPreviousLetterVariants;


		/// <summary>
		/// True, если результат нужно отобразить.
		/// </summary>
		public bool CheckResultShow;

		/// <summary>
		/// True, если кнопки действий отображаются.
		/// </summary>
		public bool ButtonsShow;


		/// <summary>
		/// The lists start out empty, never null.
		/// </summary>
		public STestData() {
			this.WordForms = new List<SWordCardWordFormData>();
			this.AnswerVariants = new List<SAnswerVariant>();
			this.LetterVariants = new List<SLetterVariant>();
		}
	}
}
