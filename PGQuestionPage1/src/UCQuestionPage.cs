using System;
using System.Collections.Generic;
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using AIPortableTimer1;
using PGContentDataDecl1;
using PGMainPageDecl1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGPurchasePageDecl1;
using PGSettingsLogic1;
using PGSettingsPage1;
using PGUserDataDecl1;

namespace PGQuestionPage1
{
	/// <summary>
	/// Пользовательский контрол страницы вопросов
	/// </summary>
	public partial class UCQuestionPage : APageContent, IChildObjectsDisposeMethod, IExceptionParametersProvider
	{
		#region Постоянные

		private const int BACKGROUND_ZINDEX = 0; //Z-index фона
		private const int PAGECAPTION_ZINDEX = 1; //Z-index заголовка
		private const int LEFTTOOLBAR_ZINDEX = 2; //Z-index слева плавающей панели инструментов
		private const int RIGHTTOOLBAR_ZINDEX = 2; //Z-index справа плавающей панели инструментов
		private const int CENTERTOOLBAR_ZINDEX = 2; //Z-index в центре плавающей панели инструментов
		private const int TASKTYPE_ZINDEX = 2; //Z-index типа задания
		private const int TASK_ZINDEX = 1; //Z-index задания
		private const int ANSWER_ZINDEX = 1; //Z-index ответа
		private const int PHONETICS_ZINDEX = 1; //Z-index транскрипции
		private const int EVVEVO_ZINDEX = 1; //Z-index правильного ответа
		private const int ANSWERBUTTONS_ZINDEX = 2; //Z-index кнопок ответа
		private const int ANSWERRESULT_ZINDEX = 1; //Z-index результата ответа
		private const int PROGRESS_ZINDEX = 1; //Z-indexот прогресса
		private const int RELOAD_INTERVAL = 5; //Каждые n вопросов заново заполняем вопросы

		//При включенном фиксированном способе отображения заданий задание может быть только одно, оно всегда неправильное, результат его ответа по таймауту не учитывается. Предполагается, что этот режим (FIXED_TASK_MODE) задействован на самом первом задании туториала.
		private const bool FIXED_TASK_MODE = false; //При включенном режиме фиксированных заданий показывается один и тот же вопрос, ответ на него пользователь должен введён неправильно, иначе - ошибка.
		private const Double FIXED_TASK_PROGRESS_VALUE = 0.12; //Значение прогресса для фиксированного вопроса.


		#endregion

		#region Переменные

		/// <summary>
		/// Настройки
		/// </summary>
		private SQuestionPageSettings mclsSettings = null;
		/// <summary>
		/// Раунд занятия в котором запущен вопрос
		/// </summary>
		private SUserLessonRoundData mclsUserLessonRound = null; //Если не равно null, то урок.
		private SUserExamData mclsUserExam = null; //Если не равно null, то экзамен.
		/// <summary>
		/// Логика вопросов
		/// </summary>
		private AQuestionsLogic mclsQuestionsLogic = null;

		private Int64 mlngFullScreenAdShowCount = 0; //Счётчик показов полноэкранной рекламы
		private Int64 mlngFromLastAdTasksCount = 0; //Сколько заданий пройдено после последнего показа рекламы
		private DateTime? mdtmLastAdShowDate; //Время последнего показа полноэкранной рекламы

		/// <summary>
		/// Менеджер скинов
		/// </summary>
		private ASkinManager mclsSkinManager = null;

		//Скины
		private ABackgroundSkin mclsBackground = null;
		private APageCaptionSkin mclsPageCaption = null;
		private AToolbarSkin mclsLeftToolbar = null;
		private AToolbarSkin mclsCenterToolbar = null;
		private AToolbarSkin mclsRightToolbar = null;
		private ATaskTypeSkin mclsTaskType = null;
		private AQuestionSkin mclsTask = null;
		private AAnswerSkin mclsAnswer = null;
		private APhoneticsSkin mclsPhonetics = null;
		private AEvveVoSkin mclsEvveVo = null;
		private AAnswerButtonsSkin mclsAnswerButtons = null;
		private AAnswerResultSkin mclsAnswerResult = null;
		private AProgressSkin mclsProgress = null;

		private Dictionary<SAnswerButtonData, Guid> mdicAnswerElements; //Коллекция элементов для правильного ответа, где ключ - SAnswerButtonData, а значение - ID случайного слова из WordSets

		private Boolean mblnAnswerCheckResultShow = false; //Отображается ли результат проверки ответа

		//Данные ответа. Устанавливаются после того, как загрузка всех нужных данных завершилась. Если null, то данные ещё не загружены.
		private STask mclsTaskData = null; //Задание
		private Guid? muidLastSelectedIncorrectWordFormID = null; //Последнее выбранное неправильное слово. null - если ничего не выбиралось, или после выбора слова, если выбранное слово равно последнему неправильно выбранному слову, выбирается любое другое слово
		private SUserAnswerData mclsAnswerData = null;

		/// <summary>
		/// Текущий размер окна
		/// </summary>
		private SSize? mclsSize = null;
		/// <summary>
		/// Таймер для автоматического перехода к следующему вопросу.
		/// </summary>
		private CPortableTimer mclsAutoGoToNextTaskTimer = null;

		private Boolean mblnChildPageShow = false; //Отображена ли дочерняя страница

		private Random mclsRandomGenerator = null; //Генератор случайных слов. Ункализируется в SettingsApply

		/// <summary>
		/// Количество сделанных неправильных заданий подряд
		/// </summary>
		private Int64 mlngInARowWrongAnswersCount = 0;

		/// <summary>
		/// Признак того, что текущее задание не выполнено по ошибке программы (сервиса) -  не таймаут пользователя, а ошибка программы. Если такое задание не выполнено, то его нужно пытаться выполнить повторно потом.
		/// </summary>
		private Boolean mblnCurrentTaskHasError = false;
		/// <summary>
		/// Тип обработки текущего задания. Если null, но такой ситуации быть не должно.
		/// </summary>
		private GradeTypesEnum? menmCurrentTaskGradeType = null;

		private Dictionary<SGuid, ATranslationLogic> mdicTranslationLogics = null; //Ключ - ID загруженного контента, значение - объект логики перевода

		//Ключ - ID слова из переводов, значение - комплект слов с синонимами, где это слово указано, то есть комплекты со словами-переводами, в каждом из которых есть это слово
		private Dictionary<SGuid, List<SWordSet>> mdicSynonymSets = null;

		/// <summary>
		/// True - была покупка в магазине, False - до этого была платная функциональность, переходим в бесплатную.
		/// </summary>
		private Boolean mblnPurchaseInfoChange = false;

		/// <summary>
		/// True - доступны кнопки, отложенного ответа на задание и включения таймера. По умолчанию false - чтобы команды на показ кнопки не прилетели, пока не выполнится загрузка. После загрузки состояние этой переменной устанавливается в соответствии со временем и обстоятельствами.
		/// </summary>
		private Boolean mblnAnswerButtonsPostponeEnabled = false;

		private List<String> mlstDebugEvents; //Техническая информация о веб-элементах

		#region Кэширование длинных вопросов

		private List<SUserAnswerData> mlstLongTasks; //Коллекция ID заданий, у которых время выполнения превысило допустимое
		private System.Runtime.CompilerServices.ConditionalWeakTable<SUserAnswerData, Object> mclsLongTaskRandomKeys = new System.Runtime.CompilerServices.ConditionalWeakTable<SUserAnswerData, Object>(); //Random sort key of each pooled long task, see ModelRandomize

		#endregion

		/// <summary>
		/// True - появилось уведомление об ошибке создания синтезатора при обработке кнопки проигрывания звука, если False, то пользователь ещё не обращался с вопросом в звуковом режиме.
		/// </summary>
		private Boolean mblnTextToSpeechUnavailableMessabeShow = false;

		private Int64 mlngErrorsCount = 0; //Количество неправильных ответов в рамках текущего занятия или экзамена. Он не сбрасывается на начало каждого задания. Используется для отображения рекламы.
		private Int64 mlngQuestionsCount = 0; //Количество вопросов в рамках текущего занятия или экзамена, из заданий. Он не сбрасывается на начало каждого задания. Также, одинаковые задания считаются каждое в отдельности. Используется для отображения рекламы.  // Увеличивается, когда пользователь сделал хоть какие-то действия с ответом.

		//Необходимость показа рекламы. Устанавливается при переходе на страницу с вопросами внутри SettinsApply. Показ рекламы в виде видео зависит не только от этого признака, но и от состояния полученного с GoogleAdmob прайс-листа рекламы. На медийную рекламу состояние прайс-листа не влияет.
		//Также этот признак влияет на установку переменной mblnCheckRewardVideoNMinus1Case, которая в свою очередь, позволяет подгрузить видеорекламу во время следующего показа ответа на вопрос. Если mblnNeedAdShow, то предварительная подгрузка видеорекламы не включается, потому что после неё должна быть реклама.
		private Boolean mblnNeedAdShow = false;
		//True - обрабатывать переменную mblnNeedAdShow в PagedApplication. Если mblnNeedAdShow = false, то после этой обработки она меняется на 0, переменная mblnCheckRewardVideoNMinus1Case позволяет не обрабатывать mblnNeedAdShow полсе N-1 просмотра видеорекламы - должна отобразиться N-я.
		private Boolean mblnCheckRewardVideoNMinus1Case = true;

		#region Корректность ответа

		private SystemMessageTypesEnum? menmEvveVoMessageBoxType = null; //Последний отображаемый тип сообщения для правильного ответа

		/// <summary>
		/// Таймер для автоматического закрытия MessageEvveVo.
		/// </summary>
		private CPortableTimer mclsEvveVoMessageBoxTimer = null;

		#endregion

		#region Получение совета

		/// <summary>
		/// Последний полученный от сервера совет
		/// </summary>
		private SUserAnswerData mclsCheerUpPreviousAnswerData = null; //Если не равно null, то последний обработанный совет получен.
		/// <summary>
		/// Последний полученный от сервера текст совета
		/// </summary>
		private String mstrPreviousCheerUpText = null; //Если не равно null, то совет получен.

		#endregion

		/// <summary>
		/// Список всех заданий. На одно задание может быть несколько элементов, если в основном слове несколько форм или есть перевод на несколько языков, а тип задания, который нужно сейчас сформировать, это покажет. Здесь хранится инфомация по всем существующим элементам TaskPart. Кэшированы только на случай, если пользователь выскакивал в другую страницу, например, содержимое задания и нужно повторно его отобразить. В том числе, если информация для какой-то TaskPart не была получена с сервера, то она будет получена повторно при следующем показе. Если вдруг пользователь менял язык, перегружая страницу, происходит загрузка польностью всех TaskPart. Ключ - ID оцениваемого текста - либо WordFormID, либо (что сейчас не поддерживается и нужно продумать, как это сделать), WordInSentencePartID.
		/// </summary>
		private List<STaskPartInfo> mlstTaskParts = null;

		#endregion

		#region Загрузка

		/// <summary>
		/// После указания разделов, сохранения информации и очистки переменных, выполняет загрузку. Устанавливает контент, указанный до этого.
		/// </summary>
		public override void SettingsApply(Object iSettings)
		{
			// All work runs inside this try, so any failure, including the missing-settings throw
			// below, goes to ExceptionProcess instead of escaping to the caller. The page can then
			// be left half set up: some skins may be created and others still null.
			try
			{
				// Per-run state is cleared on every call, because the same page instance is reused
				// for each lesson round or exam. The skin manager, skins, timers, random
				// generator, translation logics and debug list are kept, so their event handlers
				// are subscribed only once.
				mblnAnswerCheckResultShow = false;
				mblnChildPageShow = false;
				mdicAnswerElements = null;
				mdicSynonymSets = null;
				mclsAnswerData = null;
				mclsSize = null;
				mclsTaskData = null;
				mclsUserExam = null;
				mclsUserLessonRound = null;
				menmCurrentTaskGradeType = null;
				mblnCurrentTaskHasError = false;
				mlngInARowWrongAnswersCount = 0;
				mblnPurchaseInfoChange = false;
				mlngErrorsCount = 0;
				mlngQuestionsCount = 0;
				mblnNeedAdShow = false;
				// This goes back to true on every run, so each new lesson or exam starts with the
				// N-1 reward video check active again.
				mblnCheckRewardVideoNMinus1Case = true;
				menmEvveVoMessageBoxType = null;
				mclsCheerUpPreviousAnswerData = null;
				mstrPreviousCheerUpText = null;
				muidLastSelectedIncorrectWordFormID = null;

				// The debug list is created once and is never cleared here, so its entries build
				// up across runs.
				if (mlstDebugEvents == null) mlstDebugEvents = new List<string>();

				// The logic from a previous run is disposed before a new one is built. Without
				// this, the old logic would stay alive next to the new one.
				if (mclsQuestionsLogic != null)
				{
					mclsQuestionsLogic.Dispose();
					mclsQuestionsLogic = null;
				}
				// A null setting stops the load here. The cast below throws instead if the object
				// is of some other type.
				if (iSettings == null) CExceptionService.SystemExceptionThrow("Настройки не заданы.");

				mclsSettings = (SQuestionPageSettings)iSettings; //Настройка, которая должна быть получена от страницы задачи.

				// Translation logics are kept between runs and keyed by content ID, so content
				// loaded earlier is not built again.
				if (mdicTranslationLogics == null) mdicTranslationLogics = new Dictionary<SGuid, ATranslationLogic>();

				// One generator is shared with the questions logic and kept across runs, so its
				// sequence carries on rather than restarting.
				if (mclsRandomGenerator == null) mclsRandomGenerator = new Random(); //Ункализация происходит после того, как страница была отображена. Ункализируется один раз.

				if (mclsSkinManager == null)
				{
					// The skin manager is built only on the first call, from that call's
					// SkinManagerSettings. Later settings do not rebuild it.
					mclsSkinManager = CSkinService.SkinManagerGet<ASkinManager>(ComponentSkinEnum.SKINMANAGER_SKINPAGE1, mclsSettings.SkinManagerSettings);
					mclsSkinManager.OnErrorOccurred += Handler_OnErrorOccurred;
				}

				InternalFunctionalityTypeCheckResultGet(mclsSettings.IsExam, mclsSettings.ContentData, mclsSettings.ContentShortID);

				List<SLesson> lstLessons = new List<SLesson>();

				// In an exam, every lesson of the content feeds the synonym lookup. In a lesson,
				// only the current lesson does.
				if (mclsSettings.IsExam)
				{
					lstLessons.AddRange(mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].Lessons.Values);

					//Загружаем данные, либо создаём новые.

					List<SUserExamData> lstUserExams = new List<SUserExamData>(mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].Exams.Values);

					// The exams are sorted by BeginDate in ascending order, so the last element is
					// the one started most recently.
					lstUserExams.Sort((iExam1, iExam2) =>
						{
							return iExam1.BeginDate.CompareTo(iExam2.BeginDate);
						});

					SUserExamData clsUserExam = null;

					// With no exams at all, clsUserExam stays null and a new exam is started
					// below.
					if (lstUserExams.Count > 0) clsUserExam = lstUserExams[lstUserExams.Count - 1];

					// A new exam is started only when there is none or the latest one has an
					// EndDate. An unfinished exam is resumed. The ad flag is raised only when a
					// new run begins.
					if (clsUserExam == null || clsUserExam.EndDate != null)
					{
						mblnNeedAdShow = true;

						mclsUserExam = new SUserExamData();
						mclsUserExam.BeginDate = DateTime.UtcNow;
						mclsUserExam.ID = Guid.NewGuid();
						mclsUserExam.ExamState = LessonStatesEnum.Started;

						// The new exam is added to the user's data, so the next call finds it as
						// the latest one and resumes it.
						mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].Exams.Add(new SGuid(mclsUserExam.ID), mclsUserExam);
					}
					else
					{
						mclsUserExam = lstUserExams[lstUserExams.Count - 1];
					}

					SExamQuestionsLogicSettings stcExamQuestionsLogicSettings = new SExamQuestionsLogicSettings();
					stcExamQuestionsLogicSettings.ApplicationData = mclsSettings.ApplicationData;
					stcExamQuestionsLogicSettings.SkinManager = mclsSkinManager;
					stcExamQuestionsLogicSettings.UserExam = mclsUserExam;
					stcExamQuestionsLogicSettings.ExamData = mclsSettings.ContentData;
					stcExamQuestionsLogicSettings.ContentShortID = mclsSettings.ContentShortID;
					stcExamQuestionsLogicSettings.RandomGenerator = mclsRandomGenerator;
					mclsQuestionsLogic = new CExamQuestionsLogic();
					((CExamQuestionsLogic)mclsQuestionsLogic).Init(stcExamQuestionsLogicSettings);
				}
				else
				{
					lstLessons.Add(mclsSettings.ContentData);

					// The indexers throw if the user has no data for this content or lesson. The
					// user's lesson record must already exist.
					SUserLessonData clsUserLesson = mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].Lessons[mclsSettings.ContentData.MainData.ID];

					//Раунд занятия - требует специальной обработки.

					mclsUserLessonRound = CPolyglotCommonLogic.LastRoundGet(mclsSettings.ApplicationData, mclsSettings.ContentShortID, mclsSettings.ContentData.MainData.ID);

					// This follows the same rule as for exams: a round is resumed while it has no
					// EndDate, and otherwise a new round is opened and ad display is requested.
					if (mclsUserLessonRound == null || mclsUserLessonRound.EndDate != null)
					{
						mblnNeedAdShow = true;

						mclsUserLessonRound = new SUserLessonRoundData();
						mclsUserLessonRound.BeginDate = DateTime.UtcNow;
						mclsUserLessonRound.ID = Guid.NewGuid();

						clsUserLesson.DetailsData.LessonRounds.Add(new SGuid(mclsUserLessonRound.ID), mclsUserLessonRound);
					}

					SLessonQuestionsLogicSettings stcLessonQuestionsLogicSettings = new SLessonQuestionsLogicSettings();
					stcLessonQuestionsLogicSettings.ApplicationData = mclsSettings.ApplicationData;
					stcLessonQuestionsLogicSettings.ContentShortID = mclsSettings.ContentShortID;
					stcLessonQuestionsLogicSettings.SkinManager = mclsSkinManager;
					stcLessonQuestionsLogicSettings.LessonData = mclsSettings.ContentData;
					stcLessonQuestionsLogicSettings.UserLesson = mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].Lessons[mclsSettings.ContentData.MainData.ID];
					stcLessonQuestionsLogicSettings.UserLessonRound = mclsUserLessonRound;
					stcLessonQuestionsLogicSettings.RandomGenerator = mclsRandomGenerator;
					mclsQuestionsLogic = new CLessonQuestionsLogic();
					((CLessonQuestionsLogic)mclsQuestionsLogic).Init(stcLessonQuestionsLogicSettings);
				}

				//Заполнение словаря синонимов.
				mdicSynonymSets = new Dictionary<SGuid, List<SWordSet>>();
				// This maps every word ID to all synonym sets that contain it. For example, set A
				// {w1, w2} and set B {w2, w3} give w1→[A], w2→[A, B], w3→[B]. A set listed twice
				// in SynonymSets, or found in two lessons, is added twice. The WordSets indexer
				// throws if a listed set ID is missing.
				foreach (SLesson clsLesson in lstLessons)
					foreach (SGuid uidWordSetID in clsLesson.SynonymSets)
					{
						SWordSet clsWordSet = clsLesson.WordSets[uidWordSetID];

						foreach (SGuid uidWordInsID in clsWordSet.Items.Keys)
						{
							List<SWordSet> lstWordSets;
							if (!mdicSynonymSets.TryGetValue(uidWordInsID, out lstWordSets))
							{
								lstWordSets = new List<SWordSet>();
								mdicSynonymSets.Add(uidWordInsID, lstWordSets);
							}
							lstWordSets.Add(clsWordSet);
						}
					}

				if (mclsAutoGoToNextTaskTimer == null)
				{
					// Both timers use a one-second interval and are created once per page.
					// Creating them on every run would attach their handlers again.
					mclsAutoGoToNextTaskTimer = new CPortableTimer(TimeSpan.FromSeconds(1), false, PortableTimerEventThreadingTypesEnum.SPECIFIED, true);
					mclsAutoGoToNextTaskTimer.OnErrorOccurred += Handler_OnErrorOccurred;
					mclsAutoGoToNextTaskTimer.OnTimeoutElapsed += AutoGoToNextTaskTimer_OnTimeoutElapsed;
				}

				if (mclsEvveVoMessageBoxTimer == null)
				{
					mclsEvveVoMessageBoxTimer = new CPortableTimer(TimeSpan.FromSeconds(1), false, PortableTimerEventThreadingTypesEnum.SPECIFIED, true);
					mclsEvveVoMessageBoxTimer.OnErrorOccurred += Handler_OnErrorOccurred;
					mclsEvveVoMessageBoxTimer.OnTimeoutElapsed += EvveVoMessageBoxTimer_OnTimeoutElapsed;
				}

				//Элементы страницы, которые требуется инициализировать при первом показе

				//Фон.
				if (mclsBackground == null)
				{
					mclsBackground = CSkinService.ComponentGet<ABackgroundSkin>(ComponentSkinEnum.PRIMARYCOMPONENT_QUESTION_BACKGROUND);
					// The background takes the lowest Z-index (0), so the caption (1), the content
					// parts (1) and the toolbars, task type and answer buttons (2) are drawn over
					// it.
					ChildAppend(mclsBackground);
					mclsBackground.ZIndex = BACKGROUND_ZINDEX;
					mclsBackground.OnErrorOccurred += Handler_OnErrorOccurred;
				}

				#region Соединяем события скинов

				//Заголовок страницы.
				if (mclsPageCaption == null)
				{
					mclsPageCaption = CSkinService.ComponentGet<APageCaptionSkin>(ComponentSkinEnum.PRIMARYCOMPONENT_QUESTION_PAGECAPTION);
					ChildAppend(mclsPageCaption);
					mclsPageCaption.ZIndex = PAGECAPTION_ZINDEX;
					mclsPageCaption.OnErrorOccurred += Handler_OnErrorOccurred;
				}

				//Левая панель инструментов.
				if (mclsLeftToolbar == null)
				{
					// The three toolbars come from the same skin kind and share one click handler.
					mclsLeftToolbar = CSkinService.ComponentGet<AToolbarSkin>(ComponentSkinEnum.PRIMARYCOMPONENT_QUESTION_TOOLBAR);
					ChildAppend(mclsLeftToolbar);
					mclsLeftToolbar.ZIndex = LEFTTOOLBAR_ZINDEX;
					mclsLeftToolbar.OnErrorOccurred += Handler_OnErrorOccurred;
					mclsLeftToolbar.OnButtonClick += Toolbar_OnButtonClick;
				}

				//Средняя панель инструментов.
				if (mclsCenterToolbar == null)
				{
					mclsCenterToolbar = CSkinService.ComponentGet<AToolbarSkin>(ComponentSkinEnum.PRIMARYCOMPONENT_QUESTION_TOOLBAR);
					ChildAppend(mclsCenterToolbar);
					mclsCenterToolbar.ZIndex = CENTERTOOLBAR_ZINDEX;
					mclsCenterToolbar.OnErrorOccurred += Handler_OnErrorOccurred;
					mclsCenterToolbar.OnButtonClick += Toolbar_OnButtonClick;
				}

				//Правая панель инструментов.
				if (mclsRightToolbar == null)
				{
					mclsRightToolbar = CSkinService.ComponentGet<AToolbarSkin>(ComponentSkinEnum.PRIMARYCOMPONENT_QUESTION_TOOLBAR);
					ChildAppend(mclsRightToolbar);
					mclsRightToolbar.ZIndex = RIGHTTOOLBAR_ZINDEX;
					mclsRightToolbar.OnErrorOccurred += Handler_OnErrorOccurred;
					mclsRightToolbar.OnButtonClick += Toolbar_OnButtonClick;
				}

				//Тип задания.
				if (mclsTaskType == null)
				{
					mclsTaskType = mclsSkinManager.TaskTypeSkinGet();
					ChildAppend(mclsTaskType);
					mclsTaskType.ZIndex = TASKTYPE_ZINDEX;
					mclsTaskType.OnErrorOccurred += Handler_OnErrorOccurred;
				}

				//Вопрос.
				if (mclsTask == null)
				{
					mclsTask = mclsSkinManager.QuestionSkinGet(); //Изображение вопроса.
					ChildAppend(mclsTask);
					mclsTask.ZIndex = TASK_ZINDEX;
					mclsTask.OnErrorOccurred += Handler_OnErrorOccurred;
				}

				//Ответ.
				if (mclsAnswer == null)
				{
					mclsAnswer = mclsSkinManager.AnswerSkinGet(); //Изображение, с которым сопоставляется ответ пользователя.
					ChildAppend(mclsAnswer);
					mclsAnswer.ZIndex = ANSWER_ZINDEX;
					mclsAnswer.OnErrorOccurred += Handler_OnErrorOccurred;
				}

				//Транскрипция.
				if (mclsPhonetics == null)
				{
					mclsPhonetics = mclsSkinManager.PhoneticsSkinGet();
					// The skin manager may return no phonetics skin. In that case nothing is
					// added, the field stays null, and any later use of it needs a null check.
					if (mclsPhonetics != null)
					{
						ChildAppend(mclsPhonetics);
						mclsPhonetics.ZIndex = PHONETICS_ZINDEX;
						mclsPhonetics.OnErrorOccurred += Handler_OnErrorOccurred;
						mclsPhonetics.OnShowAnimationFinish += Phonetics_OnShowAnimationFinish;
					}
				}

				//Правильный ответ
				if (mclsEvveVo == null)
				{
					mclsEvveVo = mclsSkinManager.EvveVoSkinGet(); //Правильный ответ - необессательный объект.
					// The evvevo part is optional in the same way: when it is null it is
					// never added and has no handlers.
					if (mclsEvveVo != null)
					{
						ChildAppend(mclsEvveVo);
						mclsEvveVo.ZIndex = EVVEVO_ZINDEX;
						mclsEvveVo.OnErrorOccurred += Handler_OnErrorOccurred;
						mclsEvveVo.OnShowAnimationFinish += EvveVo_OnShowAnimationFinish;
					}
				}

				//Кнопки для ответа.
				if (mclsAnswerButtons == null)
				{
					mclsAnswerButtons = mclsSkinManager.AnswerButtonsSkinGet();
					ChildAppend(mclsAnswerButtons);
					mclsAnswerButtons.ZIndex = ANSWERBUTTONS_ZINDEX;
					mclsAnswerButtons.OnErrorOccurred += Handler_OnErrorOccurred;
					// Press and release drive the background border, and click handles the answer
					// itself.
					mclsAnswerButtons.OnButtonClick += AnswerButtons_OnButtonClick;
					mclsAnswerButtons.OnButtonPress += AnswerButtons_OnButtonPress;
					mclsAnswerButtons.OnButtonRelease += AnswerButtons_OnButtonRelease;
					mclsAnswerButtons.OnHideAnimationFinish += AnswerButtons_OnHideAnimationFinish;
				}

				//Результат ответа.
				if (mclsAnswerResult == null)
				{
					mclsAnswerResult = mclsSkinManager.AnswerResultSkinGet();
					ChildAppend(mclsAnswerResult);
					mclsAnswerResult.ZIndex = ANSWERRESULT_ZINDEX;
					mclsAnswerResult.OnErrorOccurred += Handler_OnErrorOccurred;
					mclsAnswerResult.OnGotoNextQuestionClick += AnswerResult_OnGotoNextQuestionClick;
					mclsAnswerResult.OnSayAnswerClick += AnswerResult_OnSayAnswerClick;
					mclsAnswerResult.OnShowAnimationFinish += AnswerResult_OnShowAnimationFinish;
				}

				//Прогресс.
				if (mclsProgress == null)
				{
					mclsProgress = mclsSkinManager.ProgressSkinGet();
					ChildAppend(mclsProgress);
					mclsProgress.ZIndex = PROGRESS_ZINDEX;
					mclsProgress.OnErrorOccurred += Handler_OnErrorOccurred;
				}
				#endregion
			}
			catch (Exception exc)
			{
				this.ExceptionProcess(exc);
			}
		}

		/// <summary>
		/// Проверяет доступность функциональности экзамена или урока.
		/// </summary>
		private static SFunctionalityTypeCheckResult InternalFunctionalityTypeCheckResultGet(Boolean iIsExam, SLesson iContentData, String iContentShortID)
		{
			SFunctionalityTypeCheckResult clsResult;

			// Exams are checked for the whole content with no lesson ID. Lessons are checked by
			// the lesson's ID, and .Value throws if that ID is null.
			if (iIsExam)
				clsResult = CPurchaseLogic.Current.FunctionalityTypeCheck(PurchaseFunctionalityTypesEnum.Exam, iContentShortID, null, false);
			else
				clsResult = CPurchaseLogic.Current.FunctionalityTypeCheck(PurchaseFunctionalityTypesEnum.Lesson, iContentShortID, iContentData.MainData.ID.Value, false);

			return clsResult;
		}

		#endregion

		#region Кнопки ответа

		/// <summary>
		/// Отпускание кнопки ответа - снимает подсветку фона.
		/// </summary>
		private void AnswerButtons_OnButtonRelease(SAnswerButtonData iButton)
		{
			try
			{
				// Releasing a button resets the border to Normal and stops the highlight, undoing
				// whatever the press set.
				mclsBackground.BorderSet(BackgroundHighlightStatesEnum.Normal);
				mclsBackground.HighlightStop();
			}
			catch (Exception exc)
			{
				this.ExceptionProcess(exc);
			}
		}

		/// <summary>
		/// Нажатие кнопки ответа - подсвечивает рамку фона в зависимости от типа кнопки.
		/// </summary>
		private void AnswerButtons_OnButtonPress(SAnswerButtonData iButton)
		{
			try
			{
				// "Don't know" is shown the same way as a wrong answer, and Postpone keeps the
				// border neutral. An unknown button type throws, and the catch below reports it.
				switch (iButton.ButtonType)
				{
					case AnswerButtonTypesEnum.Correct:
						mclsBackground.BorderSet(BackgroundHighlightStatesEnum.Correct);
						break;
					case AnswerButtonTypesEnum.Wrong:
					case AnswerButtonTypesEnum.DontKnow:
						mclsBackground.BorderSet(BackgroundHighlightStatesEnum.Wrong);
						break;
					case AnswerButtonTypesEnum.Postpone:
						mclsBackground.BorderSet(BackgroundHighlightStatesEnum.Normal);
						break;
					default:
						CExceptionService.SystemExceptionThrow("Неподдерживаемое значение нумератора", "Параметр", iButton.ButtonType);
						break;
				}
			}
			catch (Exception exc)
			{
				this.ExceptionProcess(exc);
			}
		}

		#endregion
	}
}
