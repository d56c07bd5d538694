using System;
using System.Collections.Generic;
using PGUserData = PGUserDataDecl1;

namespace GarviViaCommonLogicDecl1
{
    // +++++++++++++++++++++++++++ CLIENT OPERATIONS +++++++++++++++++++++++++++

    #region User Data

    public class SClientUserSystemMessageShow
    {
        /// <summary>
        /// Date and the content identifiers together describe one showing. The list that holds
        /// these does not prevent duplicates.
        /// </summary>
        public PGUserData.SystemMessageTypesEnum MessageType;
        public string ContentShortID;
        public Guid? ContentItemID;
        public DateTime Date;
    }

    /// <summary>
    /// DictionaryData has no initializer and may be null.
    /// </summary>
    public class SAppUserContentDictionaryData
    {
        public string ContentShortID;
        public SUserDictionaryData DictionaryData; // C	UserDictionaryDetails:Dictionary
    }

    /// <summary>
    /// The lookup maps start empty. ContentMainData and Dictionary stay null until assigned.
    /// </summary>
    public class SApplicationContentDictionaryData // H	ApplicationContentData
    {
        public PGContentDataDecl1.SContentDictionaryData ContentMainData; // Заполняется только один раз
        public PGContentDataDecl1.SDictionary Dictionary;
        /// <summary>
        /// Keys here are SGuid, except DictionaryWordForms, which uses plain Guid. A lookup must
        /// use the matching type.
        /// </summary>
        public Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SDictionaryWord> DictionaryWords = new Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SDictionaryWord>();
        public Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SDictionaryWordMeaning> DictionaryWordMeanings = new Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SDictionaryWordMeaning>();
        public Dictionary<Guid, PGContentDataDecl1.SDictionaryWordForm> DictionaryWordForms = new Dictionary<Guid, PGContentDataDecl1.SDictionaryWordForm>();
        public Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SDictionaryWordMeaning> DictionaryWordMeaningByWordFormID = new Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SDictionaryWordMeaning>();
    }

    /// <summary>
    /// AllUserRatingsCount and UserRatingsLessCurrentValue are both nullable, and either may be
    /// missing on its own. Check both before deriving a position. For example, 750 lower of 1000
    /// total places the user above 75% of rated users.
    /// </summary>
    public class SUserRatingInfo
    {
        public Guid RatingID;
        public Guid? ContentItemID;
        public long CurrentValue;
        public long? AllUserRatingsCount;
        public long? UserRatingsLessCurrentValue;
    }

    /// <summary>
    /// EndDate stays null for an item that is still open.
    /// </summary>
    public class SClientUserRatingItemData
    {
        public Guid ID;
        public DateTime BeginDate;
        public DateTime? EndDate;
        public long Value;
        public bool IsSendToServer;
    }

    /// <summary>
    /// The rating-level values are nullable, while each item carries its own value and send flag.
    /// Items with IsSendToServer false are the ones still pending.
    /// </summary>
    public class SClientUserRatingData
    {
        public Guid RatingID;
        public Guid? ContentItemID;
        public long? RatingCurrentValue;
        public long? AllUserRatingsCount;
        public long? UserRatingsLessCurrentValue;
        public List<SClientUserRatingItemData> RatingItems = new List<SClientUserRatingItemData>();
    }

    public class SUserSessionRewardVideoData
    {
        public DateTime Date;
        public long Reward;
    }

    /// <summary>
    /// Lessons and Exams are keyed by SGuid, while Dictionaries uses plain Guid.
    /// ExamAggregatedStatistics stays null until assigned.
    /// </summary>
    public class SAppUserContentLessonsData
    {
        public string ContentShortID;
        public Guid? LastWorkLessonID;
        public bool LastWorkExam;
        public Dictionary<Guid, SUserDictionaryData> Dictionaries = new Dictionary<Guid, SUserDictionaryData>();
        public Dictionary<AIPortableService2.SGuid, SUserLessonData> Lessons = new Dictionary<AIPortableService2.SGuid, SUserLessonData>(); // C	WorkStatisticsAggregation:Lesson < WorkStatistics:Lesson < ApplicationSavedData.ApplicationContent.Lessons
        public Dictionary<AIPortableService2.SGuid, SUserExamData> Exams = new Dictionary<AIPortableService2.SGuid, SUserExamData>();
        public SRTUserLessonStatisticsAggregation ExamAggregatedStatistics; // Результаты тестирования пользователя по контенту (приложения) на данном устройстве
    }

    /// <summary>
    /// All maps start empty. ContentMainData and ExamContentData stay null until assigned.
    /// </summary>
    public class SApplicationContentLessonsData // H	ApplicationContentData
    {
        public PGContentDataDecl1.SContentLessonsData ContentMainData; // Заполняется только один раз
        public Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SDictionary> Dictionaries = new Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SDictionary>();
        public Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SDictionaryWord> DictionaryWords = new Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SDictionaryWord>();
        public Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SDictionaryWordMeaning> DictionaryWordMeanings = new Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SDictionaryWordMeaning>();
        public Dictionary<Guid, PGContentDataDecl1.SDictionaryWordForm> DictionaryWordForms = new Dictionary<Guid, PGContentDataDecl1.SDictionaryWordForm>();
        public Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SDictionaryWordMeaning> DictionaryWordMeaningByWordFormID = new Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SDictionaryWordMeaning>();
        public Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SLesson> Lessons = new Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SLesson>();
        public PGContentDataDecl1.SLesson ExamContentData;
    }

    /// <summary>
    /// The constructor guarantees both maps are non-null. EndDate stays null while the round is
    /// still running.
    /// </summary>
    public class SUserDictionaryLearnRoundData
    {
        public Guid LearnRoundID;
        public DateTime BeginDate;
        public DateTime? EndDate;
        public Dictionary<Guid, SDictionaryWordMeaningStatistics> WordMeaningStatistics;
        public Dictionary<Guid, SUserDictionaryAnswerData> Answers;

        public SUserDictionaryLearnRoundData()
        {
            WordMeaningStatistics = new Dictionary<Guid, SDictionaryWordMeaningStatistics>();
            Answers = new Dictionary<Guid, SUserDictionaryAnswerData>();
        }
    }

    /// <summary>
    /// WordMeaningStatistics has no initializer, unlike the other three maps. It is null until
    /// assigned, so create it before adding entries.
    /// </summary>
    public class SUserDictionaryDetailsData
    {
        public Dictionary<Guid, SDictionaryWordMeaningStatistics> WordMeaningStatistics; // Ключ - Guid ID смысла слова
        public Dictionary<Guid, SUserDictionaryAnswerData> Answers = new Dictionary<Guid, SUserDictionaryAnswerData>(); // Ключ - Guid ID ответа пользователя
        public Dictionary<Guid, SUserDictionaryLearnRoundData> LearnRounds = new Dictionary<Guid, SUserDictionaryLearnRoundData>(); // Ключ - Guid Раунда пользователя
        public Dictionary<Guid, SUserDictionaryExamData> Exams = new Dictionary<Guid, SUserDictionaryExamData>(); // Ключ - Guid Экзамена пользователя
    }

    public class SUserDictionaryExamData
    {
        public Guid ExamID;
        public DateTime BeginDate;
        public DateTime? EndDate;
        public Dictionary<Guid, SDictionaryWordMeaningStatistics> WordMeaningStatistics = new Dictionary<Guid, SDictionaryWordMeaningStatistics>(); // Ключ - Guid ID смысла слова
        public Dictionary<Guid, SUserDictionaryAnswerData> Answers = new Dictionary<Guid, SUserDictionaryAnswerData>(); // Ключ - Guid ID ответа пользователя
    }

    /// <summary>
    /// There are three answer directions, each with a total, an error count and a run of
    /// consecutive correct answers. Keep the three counters of a direction in step when recording
    /// an answer.
    /// </summary>
    public class SDictionaryWordFormStatistics
    {
        public Guid WordFormID;
        public long OriginalToTranslationCount;
        public long OriginalToTranslationErrorsCount;
        public long OriginalToTranslationEvveVosInARowCount;
        public long TranslationToOriginalCount;
        public long TranslationToOriginalErrorsCount;
        public long TranslationToOriginalEvveVosInARowCount;
        public long TranslationToOriginalByLettersCount;
        public long TranslationToOriginalByLettersErrorsCount;
        public long TranslationToOriginalByLettersEvveVosInARowCount;
    }
    /// <summary>
    /// The nullable fields are optional depending on test type. Code reading them must allow null
    /// rather than assume a value.
    /// </summary>
    public class SUserDictionaryAnswerData
    {
        public Guid ID;
        public Guid DeviceID;
        public PGUserData.DictionaryTestTypesEnum TestType;
        public DateTime BeginDate;
        public DateTime? EndDate;
        public Guid TestWordMeaningID;
        public Guid? TestWordFormID; // Не определено для экзамена и раунда с режимом смысл слова <-> карточка слова
        public Guid? AnswerWordFormID; // Не определено для экзамена и раунда с режимом смысл слова <-> карточка слова
        public string AnswerText;
        public bool? IsRemember; // Не определено для экзамена
        public bool IsAnswerCorrect;        
        public bool SaveToStorage;
    }

    /// <summary>
    /// WordForms is keyed by word form ID and is created empty with each instance.
    /// </summary>
    public class SDictionaryWordMeaningStatistics
    {
        public Guid WordMeaningID;
        public DictionaryWordMeaningWorkModesEnum? WorkMode; // создается в начале работы со смыслом. null указывает наличие у смысла слова состояния <> (PGUserData.LessonStatesEnum.NotFinish и PGUserData.LessonStatesEnum.Repetition). При переходе в новое состояние необходимо сохранять значение атрибута для перевода в новое состояние и устанавливать новое значение.
        public long RememberNotRememberCount; // Нас интресуют только статистики, поэтому подсчитывается только общее количество повторений со знанием слова
        public long WordCardCount; // Просмотры слова. Нас интресуют только статистики, поэтому подсчитывается только общее количество просмотров
        public PGUserData.LessonStatesEnum State; // Если равен NotFinish, то после реорганизации изучения состояние смысла слова может быть изменено на Finish. Если равен Готов, то после реорганизации изучения состояние смысла слова может быть изменено на Repetition. При переходе в новое состояние необходимо сохранять значение атрибута для перевода в новое состояние и устанавливать новое значение.
        public Dictionary<Guid, SDictionaryWordFormStatistics> WordForms = new Dictionary<Guid, SDictionaryWordFormStatistics>(); // Ключ - ID формы слова
    }

    /// <summary>
    /// DetailsData may be null, so code reading statistics must handle its absence.
    /// </summary>
    public class SUserDictionaryData
    {
        public Guid DictionaryID;
        public PGUserData.LessonStatesEnum LearnState;
        public SUserDictionaryDetailsData DetailsData; // Определяется если станиут необходимо просмотреть/назначить статистику
    }

    /// <summary>
    /// All three maps are created in the constructor. WordStatistics and DictionaryAnswers are
    /// keyed by SGuid, while the word form statistics inside use plain Guid.
    /// </summary>
    public class SUserLessonDetailsData
    {
        public Dictionary<AIPortableService2.SGuid, SWordStatistics> WordStatistics; // Ключ - Guid ID формы слова
        public Dictionary<AIPortableService2.SGuid, SUserAnswerData> DictionaryAnswers;
        public Dictionary<AIPortableService2.SGuid, SUserLessonRoundData> LessonRounds;

        public SUserLessonDetailsData()
        {
            DictionaryAnswers = new Dictionary<AIPortableService2.SGuid, SUserAnswerData>();
            WordStatistics = new Dictionary<AIPortableService2.SGuid, SWordStatistics>();
            LessonRounds = new Dictionary<AIPortableService2.SGuid, SUserLessonRoundData>();
        }
    }

    // === Результаты по раундам (Результаты - Уроки) === [
    // Тестирования строятся по разделам ("Аудирубление", "Говорение", "Письмо", "Чтение") и по всему.
    // Для вычисления результата нужно возвращать как список (Дат прохождения - Количество Ошибок) (возможно 4-5 последних уроков по одному уровню сложности), так и 
    public class SRTUserLessonRoundStatistics
    {
        public AIPortableService2.SGuid ID; // Guid раунда
        public DateTime BeginDate;
        public DateTime? EndDate;
        public TimeSpan Duration;
        public long TasksCount;
        public long WordErrorsCount;
        public long GrammaticErrorsCount;       
        public double? CurrentRate; // null если урок это экзамен        
    }

    /// <summary>
    /// The constructor guarantees Rounds is non-null. An empty list means no recorded rounds.
    /// </summary>
    public class SRTUserLessonStatisticsAggregation
    {
        public AIPortableService2.SGuid LessonID;
        public List<SRTUserLessonRoundStatistics> Rounds;

        public SRTUserLessonStatisticsAggregation()
        {
            Rounds = new List<SRTUserLessonRoundStatistics>();
        }

        // The last finished round (latest EndDate) and the last unfinished one (latest BeginDate),
        // read from Rounds, for the callers that take them from the aggregation.
        public SRTUserLessonRoundStatistics LastFinishedRound
        {
            get
            {
                SRTUserLessonRoundStatistics result = null;
                foreach (SRTUserLessonRoundStatistics round in Rounds)
                    if (round != null && round.EndDate != null && (result == null || round.EndDate.Value.ToUniversalTime() > result.EndDate.Value.ToUniversalTime()))
                        result = round;
                return result;
            }
        }

        public SRTUserLessonRoundStatistics LastNotFinishedRound
        {
            get
            {
                SRTUserLessonRoundStatistics result = null;
                foreach (SRTUserLessonRoundStatistics round in Rounds)
                    if (round != null && round.EndDate == null && (result == null || round.BeginDate.ToUniversalTime() > result.BeginDate.ToUniversalTime()))
                        result = round;
                return result;
            }
        }
    }
    // ]

    public class SUserMessageShowData
    {
        public DateTime Date;
        public bool IsSendToServer;
    }

    /// <summary>
    /// RepeatFrequency is nullable, and Shows starts empty, so a message with no shows has never
    /// been displayed.
    /// </summary>
    public class SUserMessageData
    {
        public Guid ID;
        public bool IsSendToServer;
        public DateTime ReceiveServerDate;
        public DateTime BeginDate;
        public DateTime EndDate;
        public string Caption;
        public string Text;
        public PGUserData.MessageRepeatTypesEnum RepeatType;
        public long? RepeatFrequency; // Количество дней
        public bool DoNotAskMe;
        public bool EnforcedShow;
        public List<SUserMessageShowData> Shows = new List<SUserMessageShowData>();
    }

    /// <summary>
    /// Many fields are nullable for distinct reasons given beside them. Compare nullable dates with
    /// HasValue rather than against a default DateTime.
    /// </summary>
    public class SUserPurchaseData
    {
        public Guid ID;
        public Guid? DeviceID; // null если на сервере
        public bool IsActive; // В данный момент дейтсвующая покупка соответствующая функциональной возможности. null в случае ИС для компьютеров (только покупка)
        public DateTime? PurchaseDate; // null если на сервере при покупке дейтострой платформы       
        public DateTime? EndDate; // null если пока не известно (покупка на клиенте или на сервере без подтверждения дейтострой платформой покупки)
        public TimeSpan? GameTime; // Длительность игровых сессий после покупки при достижении которого покупка становится не активной. Определено только если FunctionalityType = PGUserData.Polyglot1ApplicationPurchaseTypesEnum.FullVersion. null если на сервере при покупке дейтострой платформы (из-за этого вычисляющийся атрибут IsActive может не обновиться).
        public bool IsConsumed; // Покупка уже потреблена. Определено только если FunctionalityType = PGUserData.Polyglot1ApplicationPurchaseTypesEnum.AddInternalCurrency.
        public PGUserData.PurchaseSourceTypesEnum SourceType;
        public Guid? PromoCodeID; // null если SourceType = PGUserData.Polyglot1PurchaseSourceTypesEnum.AppStore
        public string StoreProductID; // Может быть null только для ActivatePromoCode и ActivateVoucher. Если пользователь не откроет страницу оплаты, покупки продуктов StoreProductID будет завершена с IsActive = false и IsConsumed = true (что весьма странно)
        public string StorePurchaseID; // Любая покупка (например ActivatePromoCode) может не содержать чего-то реального (базаря о покупке StoreProductID)
        public double? Sum;
        public DateTime? ClientLastUpdateDate;
        public bool SendToServer;
        public DateTime? ServerLastUpdateDate; // Дейтострой платформа только из-за IsRestore
        public PGUserData.PurchaseFunctionalityTypesEnum FunctionalityType;
        public string ContentShortID;
        public Guid? ContentItemID; // null если пока покупка на клиенте или акция для всех продуктов
        /// <summary>
        /// The internal currency amount is a long, separate from the nullable store Sum.
        /// </summary>
        public long InternalCurrencySum;
        public long InternalCurrencyVersion;
    }

    /// <summary>
    /// AnswersReward is two-level. The inner map for a ContentShortID must exist before a reward
    /// can be added to it. A repeated AnswerID within one content overwrites through the indexer
    /// but throws through Add.
    /// </summary>
    public class SUserSessionData
    {
        public Guid ID;
        public DateTime BeginDate;
        public DateTime LastUpdateDate;
        public TimeSpan ActivityDuration; // Время отработанной сессии
        public TimeSpan AccountedActivityDuration; // Время отработанной сессии которая была учтена в покупке продукта
        public DateTime? SendToServerDate;
        /// <summary>
        /// Each entry records one watched video with its own date and reward, so the same date can
        /// appear more than once.
        /// </summary>
        public List<SUserSessionRewardVideoData> RewardVideos = new List<SUserSessionRewardVideoData>();
        /// <summary>
        /// An empty outer map means no answer rewards for this session. A content key with an empty
        /// inner map means the same.
        /// </summary>
        public Dictionary<string, Dictionary<Guid, long>> AnswersReward; // Ключ - ContentShortID, ключ внутри значения - AnswerID полученный от тренажера и Reward
        public long InternalCurrencyVersion;
        public long RewardVideoInternalCurrency;
        public Guid DeviceID;

        public SUserSessionData()
        {
            AnswersReward = new Dictionary<string, Dictionary<Guid, long>>();
        }
    }

    /// <summary>
    /// The constructor guarantees non-null Answers and Statistics. CurrentRate here is a long,
    /// while the round statistics record uses a nullable double.
    /// </summary>
    public class SUserLessonRoundData
    {
        public Guid ID;
        public long CurrentRate;
        public DateTime BeginDate;
        public DateTime? EndDate;
        public SStatistics Statistics;
        public Dictionary<AIPortableService2.SGuid, SUserAnswerData> Answers = new Dictionary<AIPortableService2.SGuid, SUserAnswerData>(); // Загружаются по запросу

        public SUserLessonRoundData()
        {
            Answers = new Dictionary<AIPortableService2.SGuid, SUserAnswerData>();
            Statistics = new SStatistics();
        }
    }

    /// <summary>
    /// Instances may be shared between answers. Under IsReference they keep their identity across a
    /// serialization round trip, so changing one shared element changes it for every answer that
    /// holds it.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SUserAnswerTaskElementData
    {
        [System.Runtime.Serialization.DataMemberAttribute]
        public Guid TaskElementID;

        [System.Runtime.Serialization.DataMemberAttribute]
        public Guid WordFormID;
    }

    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SUserAnswerElementData
    {
        [System.Runtime.Serialization.DataMemberAttribute]
        public long Position; // Позиция в тексте

        [System.Runtime.Serialization.DataMemberAttribute]
        public Guid WordFormID;
    }

    /// <summary>
    /// With IsReference = true, DataContractSerializer writes a shared instance once and refers to
    /// it by id after that. Two references to the same answer therefore come back as one object,
    /// and cycles are allowed. Only members marked DataMember are written.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public class SUserAnswerData
    {
        [System.Runtime.Serialization.DataMemberAttribute]
        public Guid ID;

        [System.Runtime.Serialization.DataMemberAttribute]
        public Guid DeviceID;

        [System.Runtime.Serialization.DataMemberAttribute]
        public Guid TaskID;

        [System.Runtime.Serialization.DataMemberAttribute]
        public Guid? ExamTaskLessonID; // Используется только для занятий из экзамена. Указывает на ID в упражнении в котором хранится ошибка (обычно совпадает со значением TaskID). Значение null указывает pвторонию по занятию найденную на клиенте. В такой ситуации если в справочнике нет данного занятия, то ответ пользователя следует игнорировать

        [System.Runtime.Serialization.DataMemberAttribute]
        public DateTime BeginDate;

        [System.Runtime.Serialization.DataMemberAttribute]
        public DateTime? EndDate;

        [System.Runtime.Serialization.DataMemberAttribute]
        public bool WordError;

        [System.Runtime.Serialization.DataMemberAttribute]
        public bool GrammaticError;

        [System.Runtime.Serialization.DataMemberAttribute]
        public bool SaveToStorage;

        [System.Runtime.Serialization.DataMemberAttribute]
        public long InternalCurrencyReward; // Вознаграждение за ответ

        [System.Runtime.Serialization.DataMemberAttribute]
        public long InternalCurrencyVersion;        

        /// <summary>
        /// The key type is AIPortableService2.SGuid, not Guid, so look up entries with the same
        /// type the dictionary was declared with.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public Dictionary<AIPortableService2.SGuid, SUserAnswerTaskElementData> TaskElements; // Ключем является TaskElementID, ключ определяется на сервере из данных задания

        [System.Runtime.Serialization.DataMemberAttribute]
        public List<SUserAnswerElementData> AnswerElements; // Смысл определяется сервером из данных задания

        /// <summary>
        /// DataContractSerializer does not run constructors when it deserializes. TaskElements and
        /// AnswerElements can therefore still be null on a deserialized answer if the stored data
        /// lacks them. Only objects built with new are guaranteed to have both collections.
        /// </summary>
        public SUserAnswerData()
        {
            TaskElements = new Dictionary<AIPortableService2.SGuid, SUserAnswerTaskElementData>();
            AnswerElements = new List<SUserAnswerElementData>();
        }
    }

    /// <summary>
    /// The constructor guarantees non-null Answers and Statistics. EndDate stays null while the
    /// exam is still open.
    /// </summary>
    public class SUserExamData
    {
        public Guid ID;
        public PGUserData.LessonStatesEnum ExamState;
        public DateTime BeginDate;
        public DateTime? EndDate;
        public SStatistics Statistics;
        public Dictionary<AIPortableService2.SGuid, SUserAnswerData> Answers = new Dictionary<AIPortableService2.SGuid, SUserAnswerData>();

        public SUserExamData()
        {          
            Answers = new Dictionary<AIPortableService2.SGuid, SUserAnswerData>();
            Statistics = new SStatistics();
        }
    }

    /// <summary>
    /// Only LessonStatistics and DictionaryStatistics are created here. DetailsData and
    /// AggregatedStatistics stay null until assigned, so check them before use.
    /// </summary>
    public class SUserLessonData
    {
        public Guid LessonID;
        public bool ConspectRead;
        public PGUserData.LessonStatesEnum LessonState;
        public bool DictionaryFinish;
        public DateTime? LastDictionaryFinishCancelByDictionaryErrorDate;
        public Guid? LastDictionaryFinishCancelByDictionaryErrorWordFormID;
        public SStatistics DictionaryStatistics;
        public SStatistics LessonStatistics;
        public SUserLessonDetailsData DetailsData;
        public SRTUserLessonStatisticsAggregation AggregatedStatistics; // Последние 10 и не более показанных пользователю раундов на занятии

        public SUserLessonData()
        {
            LessonStatistics = new SStatistics();
            DictionaryStatistics = new SStatistics(); // Заполняется при первом проходении словаря (при определении LessonFinishLevel на уроке автоматически сбрасывается в null и формируется при первом проходении словаря). Теперь не отслеживаем этот момент.
        }
    }
		
    // Аккумулятор, SQLiteUserDataStorage.SUserData, SServerUserData(в .NET классе SPersonalData), ApplicationSavedData.ApplicationContent.Lessons
    public class SUserData
    {       
        public Guid ID;
        public string Name;
        public DateTime CreateDate;
        public List<PGUserData.SAuthentication> Authentications = new List<PGUserData.SAuthentication>();
        public PGUserData.SAuthentication LastAuthentication;
        public bool AutoGoToNextTask;
        public PGUserData.SayAnswerModesEnum SayAnswerMode;
        public bool SayAnswerTwice;
        public string LastWorkContentShortID;
        public bool UseContraction;
        public bool HapticFeedback; // Тактильное реагирование
        /// <summary>
        /// As a HashSet, this ignores a device that is added twice, so marking a migration again is
        /// harmless.
        /// </summary>
        public HashSet<Guid> Polyglot1DeviceIDs = new HashSet<Guid>(); // Множество Guid устройств для которых выполнилась онлайновая миграция со структурой Polyglot1.
        public PGUserData.Polyglot1ApplicationWorkModesEnum? Polyglot1ApplicationWorkMode; // Действительно для ВСЕХ устройств пользователя
        public bool WriteReviewDoNotAskMe;
        public DateTime? WriteReviewMessageLastShowDate;
        public bool LastApplicationVersionDoNotAskMe;
        public AIPortableService2.SVersion LastApplicationVersionAskMe;
        public TimeSpan GameTime; // Сохранено в БД для статистики
        public Dictionary<AIPortableService2.SGuid, SUserSessionData> Sessions = new Dictionary<AIPortableService2.SGuid, SUserSessionData>();
        public Dictionary<AIPortableService2.SGuid, SUserMessageData> Messages = new Dictionary<AIPortableService2.SGuid, SUserMessageData>();
        public Dictionary<AIPortableService2.SGuid, SUserPurchaseData> Purchases = new Dictionary<AIPortableService2.SGuid, SUserPurchaseData>();
        /// <summary>
        /// Both per-content maps here are keyed by ContentShortID, the same string that keys the
        /// content maps in SApplicationData. The two must be looked up with identical strings.
        /// </summary>
        public Dictionary<string, SAppUserContentLessonsData> ContentLessons = new Dictionary<string, SAppUserContentLessonsData>(); // Ключ - ContentShortID
        public Dictionary<string, SAppUserContentDictionaryData> ContentDictionary = new Dictionary<string, SAppUserContentDictionaryData>(); // Ключ - ContentShortID
        public bool IsRewardedVideoAllowed;
        /// <summary>
        /// LinkedUsers and LinkUserTo are separate maps keyed by user ID. Updating one never
        /// updates the other.
        /// </summary>
        public Dictionary<Guid, PGUserData.SLinkedUser> LinkedUsers = new Dictionary<Guid, PGUserData.SLinkedUser>();
        public Dictionary<Guid, PGUserData.SLinkedUser> LinkUserTo = new Dictionary<Guid, PGUserData.SLinkedUser>();
        public List<SClientUserRatingData> Ratings = new List<SClientUserRatingData>();
        public List<SClientUserSystemMessageShow> SystemMessageShows = new List<SClientUserSystemMessageShow>();
    }

    #endregion

    /// <summary>
    /// Device-wide state that outlives any one user. CurrentUser, DefaultUserID, ApplicationCaption
    /// and the version fields stay null or default until something assigns them. The collections
    /// are created here.
    /// </summary>
    public class SApplicationData // Глобальные данные приложения
    {
        public Guid DeviceID;
        public DateTime? InstallDate;
        /// <summary>
        /// Offset to add to the device clock to estimate server time. For example, if the server
        /// reports 12:05:00 while the device reads 12:00:00, the value is +00:05:00, and a local
        /// 12:30 maps to roughly 12:35 server time. A negative value means the device clock runs
        /// ahead.
        /// </summary>
        public TimeSpan ServerDateMinusClientDate;
        public AIPortableService2.SVersion LastApplicationVersion; // Последняя установленная версия приложения
        public AIPortableService2.SVersion OldestApplicationVersion; // Устанавливается и сохраняется один раз. Самая старая установленная версия приложения. В версии 4.0.2 опубликовано обновление для установки на устройствах ОС версии >= 4.0.2.
        public List<AIPortableService2.SVersion> CriticalApplicationVersions = new List<AIPortableService2.SVersion>(); // Версии критические для работы. Не учитваются версии со статусом Release.
        public bool CriticalApplicationVersionMessageShow; // Сообщение о том, что нужно обновить приложение показано

        public AIPortableService2.SVersion LocalSettingsVersion; // Версия параметров локальной информации об авторизации и рекламе, которые сохраняются между обновлениями приложения. При сериализации в SApplicationLocalSavedData формируется по следующему правилу: ApplicationVersion.Делитель.ЭтоVersion

        public string ApplicationCaption; // Заполняется в конце активации приложения
        public int ChoiceButtonsMaxCount; // Заполняется перед каждым запуском уроков

        public SUserData CurrentUser;
        public List<SUserData> LinkedUsers = new List<SUserData>();
        public Guid? DefaultUserID;
        /// <summary>
        /// Dictionary.Add throws on a key that is already present, so one authentication ID can map
        /// to only one user. Use the indexer or check first when rebinding.
        /// </summary>
        public Dictionary<string, Guid> Authentications = new Dictionary<string, Guid>(); // Ключ - строковый ID авторизации PGUserData.SAuthentication.ID, значение - ID пользователя

        public PGContentDataDecl1.SClientApplicationVersionData ApplicationVersionData; // C	ClientAppData
        public Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SPicture> DictionaryPictures = new Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SPicture>(); // H	ApplicationContentData. Ключ - Guid Dictionary.Id
        /// <summary>
        /// Content binaries stay in memory as whole byte arrays for as long as this object lives.
        /// </summary>
        public Dictionary<string, byte[]> ContentBinaries = new Dictionary<string, byte[]>(); // H	ApplicationContentData. Ключ - Guid BinaryData.Id
        public Dictionary<string, SApplicationContentLessonsData> ContentLessons = new Dictionary<string, SApplicationContentLessonsData>(); // H	ApplicationContentData + C	WorkStatisticsAggregation + C	WorkStatistics. Штатно заполняется доступным контентом. Ключ - ContentShortID
        public Dictionary<string, SApplicationContentDictionaryData> ContentDictionary = new Dictionary<string, SApplicationContentDictionaryData>(); // H	ApplicationContentData + C	UserDictionaryWords + C	UserDictionaryDetails + C	UserDictionarySettings. Штатно заполняется доступным контентом. Ключ - ContentShortID
        public List<PGUserData.SSpecialOffer> SpecialOffers = new List<PGUserData.SSpecialOffer>(); // C	Special offers
        public List<PGUserData.SSimpleNotification> SimpleNotifications = new List<PGUserData.SSimpleNotification>(); // C	Simple notifications
        public List<PGUserData.SNotificationShow> SimpleNotificationShows = new List<PGUserData.SNotificationShow>(); // C	NotificationShows. С клиента поступают только SimpleNotificationShows с LastShowDate = null.
        public List<PGUserData.SSpecialOfferNotification> SpecialOfferNotifications = new List<PGUserData.SSpecialOfferNotification>(); // C	Special offer notifications
        public List<PGUserData.SNotificationShow> SpecialOfferNotificationShows = new List<PGUserData.SNotificationShow>(); // C	NotificationShows. С клиента поступают только SpecialOfferNotificationShows с LastShowDate != null и LastShowDate == null.
        public List<PGUserData.SRating> Ratings = new List<PGUserData.SRating>();
        public List<string> EvveVoCheerUps = new List<string>();
        public List<string> InevveVoCheerUps = new List<string>();

        /// <summary>
        /// After construction every collection here is non-null, even if the field initializers
        /// change.
        /// </summary>
        public SApplicationData()
        {
            CriticalApplicationVersions = new List<AIPortableService2.SVersion>();
            Authentications = new Dictionary<string, Guid>();
            DictionaryPictures = new Dictionary<AIPortableService2.SGuid, PGContentDataDecl1.SPicture>();
            ContentBinaries = new Dictionary<string, byte[]>();
            ContentLessons = new Dictionary<string, SApplicationContentLessonsData>();
            ContentDictionary = new Dictionary<string, SApplicationContentDictionaryData>();
            SpecialOffers = new List<PGUserData.SSpecialOffer>();
            SimpleNotifications = new List<PGUserData.SSimpleNotification>();
            SimpleNotificationShows = new List<PGUserData.SNotificationShow>();
            SpecialOfferNotifications = new List<PGUserData.SSpecialOfferNotification>();
            SpecialOfferNotificationShows = new List<PGUserData.SNotificationShow>();
            LinkedUsers = new List<SUserData>();
            Ratings = new List<PGUserData.SRating>();
            EvveVoCheerUps = new List<string>();
            InevveVoCheerUps = new List<string>();
        }
    }


    public class SWordStatistics
    {
        public Guid WordFormID;
        public long EvveVosInARowCount;
    }

    /// <summary>
    /// The three flags are independent booleans. A false Available with OnlyViewAdAvailable true is
    /// a distinct state that callers must handle.
    /// </summary>
    public class SFunctionalityTypeCheckResult
    {
        public bool Available; // Возможность доступа
        public bool StoreInformationReceived; // Оба запроса об играх выполнены
        public bool OnlyViewAdAvailable; // Доступен только просмотр видеорекламы (о вознаграждении говорится по ключам Polyglot1ApplicationActivateViewAdNoAttempts)
    }    
}
