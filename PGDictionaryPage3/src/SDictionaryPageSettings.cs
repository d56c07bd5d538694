namespace PGDictionaryPage3 {
	using System;
	using System.Collections.Generic;

	using AIPortableApplicationService1;
	using AIPortableService2;
	using PGContentDataDecl1;
	using GarviViaCommonLogicDecl1;
	using PGUserDataDecl1;


	/// <summary>
	/// Settings passed to the dictionary page.
	/// </summary>
	public class SDictionaryPageSettings : AComponentSettings {
		/// <summary>
		/// Данные приложения.
		/// </summary>
		public SApplicationData ApplicationData;
		/// <summary>
		/// Короткий идентификатор словаря в магазине.
		/// </summary>
		public String ContentShortID;
		/// <summary>
		/// Данные о доступных для загрузки продуктах.
		/// </summary>
		public SClientStoreProductsListData MainStoreProductList;
		/// <summary>
		/// Данные урока со словарём.
		/// </summary>
		public SLesson DictionaryLessonData;
		/// <summary>
		/// Данные словаря.
		/// </summary>
		public SDictionary DictionaryData;


		/// <summary>
		/// Режим работы страницы.
		/// </summary>
		public DictionaryPage3WorkModesEnum WorkMode;

		/// <summary>
		/// Экземпляр значения слова.
		/// </summary>
		public SDictionaryWordMeaningIns DictionaryWordMeaningIns;
		/// <summary>
		/// Данные пользовательского словаря.
		/// </summary>
		public SUserDictionaryData UserDictionaryData;

		/// <summary>
		/// Формы слов в словаре.
		/// </summary>
		public Dictionary<System.Guid, SDictionaryWordForm> DictionaryWordForms;
		/// <summary>
		/// Значения слов в словаре по идентификатору значения слов.
		/// </summary>
		public Dictionary<SGuid, SDictionaryWordMeaning> DictionaryWordMeanings;
		/// <summary>
		/// Значения слов в словаре по идентификатору формы слова.
		/// </summary>
		public Dictionary<SGuid, SDictionaryWordMeaning> DictionaryWordMeaningByWordFormID;
		/// <summary>
		/// Set by the old-generation callers (040); the page takes its skin manager from CSkinService.
		/// </summary>
		public SDynamicReference SkinManager;


		public SDictionaryPageSettings()
			: base() {

			// All three lookup tables start out empty, never null.
			this.DictionaryWordForms = new Dictionary<System.Guid, SDictionaryWordForm>();
			this.DictionaryWordMeanings = new Dictionary<SGuid, SDictionaryWordMeaning>();
			// This table maps a word form identifier to its meaning, so several keys can point to
			// the same meaning.
			this.DictionaryWordMeaningByWordFormID = new Dictionary<SGuid, SDictionaryWordMeaning>();
		}
	}
}
