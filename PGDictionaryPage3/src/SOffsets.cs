namespace PGDictionaryPage3 {
	using AIPortableService2;
	using PGQuestionPage1;

	/// <summary>
	/// Layout sizes and offsets of the page parts. A null maximum size means the available space is
	/// used.
	/// </summary>
	public class SOffsets {
		/// <summary>
		/// Максимальная ширина содержимого страницы.
		/// Если null, используется максимально доступное.
		/// </summary>
		public double? MaxContentWidth;
		/// <summary>
		/// Максимальная высота содержимого страницы.
		/// Если null, используется максимально доступное.
		/// </summary>
		public double? MaxContentHeight;

		/// <summary>
		/// Отступы области фона приложения
		/// </summary>
		public SControlOffsets BackgroundOffsets;
		/// <summary>
		/// Отступы заголовка страницы.
		/// </summary>
		public SControlOffsets PageCaptionOffsets;
		/// <summary>
		/// Отступы левой панели кнопок на заголовке страницы.
		/// </summary>
		public SControlOffsets LeftToolbarOffsets;
		/// <summary>
		/// Отступы центральной панели кнопок на заголовке страницы.
		/// </summary>
		public SControlOffsets CenterToolbarOffsets;
		/// <summary>
		/// Отступы правой панели кнопок на заголовке страницы.
		/// </summary>
		public SControlOffsets RightToolbarOffsets;
		/// <summary>
		/// Размер прогресс бара завершённости слов.
		/// </summary>
		public SControlOffsets ProgressOffsets;

		/// <summary>
		/// Отступы карточки слова.
		/// </summary>
		public SControlOffsets WordCardOffsets;

		/// <summary>
		/// Отступы информации о тесте.
		/// </summary>
		public SControlOffsets TestOffsets;

		/// <summary>
		/// Отступы баннера рекламы.
		/// </summary>
		public SControlOffsets AdBannerOffsets;

		/// <summary>
		/// Расположение прогресс бара на странице
		/// </summary>
		public QuestionPageProgressLocationsEnum ProgressLocation;
	}
}
