using System.Collections.Generic;

namespace GarviViaMetadataDecl2 {
	// Тип источника партнерского запроса.
	public enum PGAdPartnerRequestTypesEnum {
		// Не указан.
		None = 0,
		// Запрос при установке.
		InstallRequest = 1,
		// Запрос при покупке.
		PurchaseRequest = 2,
	}

	// Тип партнера.
	public enum PGAdPartnerTypesEnum {
		// Не указан.
		None = 0,
		// Zorka.
		Zorka = 2,
		// Ракета+10.
		Rocket10 = 1,
	}

	// Тип функциональности приложения.
	public enum PGApplicationFunctionalityTypesEnum {
		// Не указан.
		None = 0,
		// Игровое время.
		GameTime = 2,
		// Русский как иностранный полностью тестовый.
		RussianAsForeign_trial = 9,
		// Polyglot16.
		Polyglot16 = 1,
		// Словари контента всех типов.
		ContentDictionaries_all = 14,
		// РуГрамма.
		RuGramma = 6,
		// Словарь контента любого типа.
		ContentDictionary_all = 16,
		// РуГрамма тестовый.
		RuGramma_trial = 7,
		// Урок контента.
		ContentLessons_lesson = 13,
		// Уроки контента тестовые.
		ContentLessons_trial = 10,
		// Словари контента.
		ContentDictionaries_dictionary = 15,
		// Polyglot16 тестовый.
		Polyglot16_trial = 4,
		// Словари контента тестовые.
		ContentDictionaries_trial = 12,
		// Русский как иностранный.
		RussianAsForeign = 8,
		// Polyglot32 тестовый.
		Polyglot32_trial = 5,
		// Уроки контента всех типов.
		ContentLessons_all = 11,
		// Polyglot32.
		Polyglot32 = 3,
	}

	// Тип аутентификации.
	public enum PGAuthenticationTypesEnum {
		// Не указан.
		None = 0,
		// Одноклассники.
		Odnoklassniki = 7,
		// МойМир@Mail.ru.
		MailRu = 8,
		// Facebook.
		Facebook = 3,
		// Polyglot.
		Polyglot = 1,
		// Вход с Apple.
		Apple = 9,
		// Google.
		Google = 5,
		// Яндекс.
		Yandex = 4,
		// ВКонтакте.
		VKontakte = 2,
		// Microsoft.
		Microsoft = 6,
	}

	// Тип контента.
	public enum PGContentTypesEnum {
		// Не указан.
		None = 0,
		// Словарь.
		Dictionary = 3,
		// Словари.
		Dictionaries = 2,
		// Уроки.
		Lessons = 1,
	}

	// Тип устройства.
	public enum PGDeviceTypesEnum {
		// Не указан.
		None = 0,
		// Десктоп.
		Desktop = 3,
		// Телефон.
		Phone = 1,
		// Планшет.
		Tablet = 2,
	}

	// Тип файла.
	public enum PGFileTypesEnum {
		// Не указан.
		None = 0,
		// Установленный.
		Installed = 3,
		// Перемещаемый.
		Roaming = 2,
		// Локальный.
		Local = 1,
	}

	// Тип получателя сообщения.
	public enum PGMessageRecipientTypesEnum {
		// Не указан.
		None = 0,
		// Для указанных пользователей.
		SpecifiedUsers = 5,
		// Всем не оплативщим, но имеющим доступ.
		AllAvailableNotPaid = 4,
		// Всем.
		All = 1,
		// Всем оплативщим.
		AllPaid = 2,
		// Всем не оплативщим.
		AllNotPaid = 3,
	}

	// Вид повторения сообщения.
	public enum PGMessageRepeatTypesEnum {
		// Не указан.
		None = 0,
		// Один раз в N дней.
		OneInNDay = 3,
		// Один раз в N запусков.
		OneInNStart = 2,
		// Один раз.
		One = 1,
	}

	// Тип параметра элемента дерева навигации.
	public enum PGNavigationTreeNodeParamTypesEnum {
		// Не указан.
		None = 0,
		// Идентификатор тематического словаря.
		ThematicDictionaryID = 1,
	}

	// Тип элемента дерева навигации.
	public enum PGNavigationTreeNodeTypesEnum {
		// Не указан.
		None = 0,
		// Словари контента.
		ContentDictionaries = 4,
		// Дочерние элементы навигации.
		ChildNavigationNodes = 3,
		// Настройки.
		Settings = 1,
		// Словарь контента.
		ContentDictionary = 5,
		// Уроки контента.
		ContentLessons = 2,
	}

	// Тип промо-кода.
	public enum PGPromoCodeTypesEnum {
		// Не указан.
		None = 0,
		// На доступ к N покупателям к товару.
		NCustomersAccessStoreProduct = 1,
	}

	// Тип источника покупки.
	public enum PGPurchaseSourceTypesEnum {
		// Не указан.
		None = 0,
		// Просмотр рекламы.
		ViewAd = 7,
		// Код продвижения.
		Promote = 5,
		// Промо-код.
		PromoCode = 4,
		// Apple Store.
		AppleStore = 1,
		// Внутренняя валюта.
		InternalCurrency = 8,
		// Прочие.
		Other = 6,
		// Windows Store.
		WindowsStore = 3,
		// Google Store.
		GoogleStore = 2,
	}

	// Тип элемента периода рейтинга.
	public enum PGRatingPeriodItemTypesEnum {
		// Не указан.
		None = 0,
		// Час.
		Hour = 1,
		// Неделя.
		Week = 3,
		// Год.
		Year = 5,
		// Месяц.
		Month = 4,
		// День.
		Day = 2,
	}

	// Тип рейтинга.
	public enum PGRatingTypesEnum {
		// Не указан.
		None = 0,
		// Ответ на вопрос уроков контента во внутренней валюте.
		ContentLessonsQuestionAnswerInternalCurrency = 1,
	}

	// Тип сериализации.
	public enum PGSerializationTypesEnum {
		// Не указан.
		None = 0,
		// Data Contract XML.
		DataContractXML = 1,
		// Protobuf Binary.
		ProtoBufBinary = 3,
		// Data Contract Binary.
		DataContractBinary = 2,
		// Protobuf Binary 2.
		ProtoBufBinary2 = 4,
	}

	// Часть речи.
	public enum PGSpeechPartTypesEnum {
		// Не указан.
		None = 0,
		// Наречие.
		Adverb = 4,
		// Глагол.
		Verb = 2,
		// Прилагательное.
		Adjective = 3,
		// Существительное.
		Noun = 1,
	}

	// Тип списка товаров в сторе.
	public enum PGStoreProductsListTypesEnum {
		// Не указан.
		None = 0,
		// Основные товары приложения.
		ApplicationMainProducts = 6,
		// Основные товары контента.
		ContentMainProducts = 5,
		// Основные товары Polyglot32.
		Polyglot32MainProducts = 2,
		// Основные товары Русский как иностранный.
		RussianAsForeignMainProducts = 4,
		// Основные товары Polyglot16.
		Polyglot16MainProducts = 1,
		// Основные товары РуГрамма.
		RuGrammaMainProducts = 3,
	}

	// Тип стора.
	public enum PGStoreTypesEnum {
		// Не указан.
		None = 0,
		// Windows.
		Windows = 1,
		// Apple.
		Apple = 3,
		// Android.
		Android = 2,
	}

	// Тип продолжительности подписки.
	public enum PGSubscriptionDurationTypesEnum {
		// Не указан.
		None = 0,
		// Месяц Google.
		GoogleMonth = 1,
		// Квартал Google.
		GoogleQuarter = 2,
	}

	// Тип формы слова.
	public enum PGWordFormTypesEnum {
		// Не указан.
		None = 0,
		// Команда.
		Verb3 = 3,
		// Инфинитив.
		Verb1 = 1,
		// Прошедшее время.
		Verb2 = 2,
	}

}
