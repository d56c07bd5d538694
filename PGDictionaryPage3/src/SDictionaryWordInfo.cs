namespace PGDictionaryPage3 {
	using System;
	using System.Collections.Generic;

	using PGContentDataDecl1;
	using GarviViaCommonLogicDecl1;
	using PGUserDataDecl1;

	/// <summary>
	/// Working state of one word during a learning or test pass: its dictionary records,
	/// statistics, the current answer and the card position.
	/// </summary>
	internal class SDictionaryWordInfo {
		/// <summary>
		/// Экземпляр значения слова.
		/// </summary>
		public SDictionaryWordMeaningIns DictionaryWordMeaningIns;
		/// <summary>
		/// Значение слова.
		/// </summary>
		public SDictionaryWordMeaning WordMeaning;
		/// <summary>
		/// Форма слова.
		/// </summary>
		public SDictionaryWordForm WordForm;
		/// <summary>
		/// Статистика слова.
		/// </summary>
		public SDictionaryWordMeaningStatistics WordMeaningStatistics;
		/// <summary>
		/// Статистика формы слова.
		/// </summary>
		public SDictionaryWordFormStatistics WordFormStatistics;

		/// <summary>
		/// Тип теста с этим словом.
		/// </summary>
		public DictionaryTestTypesEnum TestType;
		/// <summary>
		/// Данные ответа на тестовый вопрос.
		/// </summary>
		public SUserDictionaryAnswerData Answer;
		/// <summary>
		/// Идентификатор варианта слова, выбранного в текущем вопросе-ответе.
		/// </summary>
		public Guid? CurrentAnswerWordFormID;
		/// <summary>
		/// Текст ответа введённый пользователем в текущем вопросе-ответе.
		/// </summary>
		public string CurrentAnswerText;

		/// <summary>
		/// Направление смены формы слова.
		/// </summary>
		public WordCardMoveDirectionsEnum? WordCardMoveDirection;
		/// <summary>
		/// Идентификатор текущей формы отображаемой в карточке слова.
		/// </summary>
		public Guid? WordCardCurrentWordFormID;

		/// <summary>
		/// Буквенные варианты, которые необходимо добавить.
		/// </summary>
		public List<SLetterVariant> AdditionalLetterVariants;

		/// <summary>
		/// AdditionalLetterVariants starts out empty, never null.
		/// </summary>
		public SDictionaryWordInfo() {
			this.AdditionalLetterVariants = new List<SLetterVariant>();
		}
	}
}
