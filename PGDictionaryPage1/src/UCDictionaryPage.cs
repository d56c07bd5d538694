/*
 * Drives one lesson's dictionary drill. Each question shows a translation of a word form from the
 * lesson's dictionary tasks, and the user picks that form from answer buttons built from the
 * correct form plus distractors. SettingsApply resets per-lesson state, indexes tasks and synonym
 * sets, and creates the skin controls once. OnNavigatedTo subscribes to speech, purchase and ad
 * events and opens the first question; OnNavigatedFrom undoes this and saves progress.
 * GoToNextQuestion chains NewQuestionExecute, ControlsDataRefresh, InternalResize and
 * AnswerButtonsShow over the shared fields mclsTaskData, mclsAnswerData,
 * menmCurrentTaskAdditionalWordForm, mblnAnswerCheckResultShow and mblnHelpShow, and
 * AnswerButtons_OnButtonClick records answers through UserAnswerAdd before speaking, starting the
 * auto-advance timer or waiting for the result panel.
 */
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using AIPortableTextToSpeech1;
using AIPortableTimer1;
using AIThreadingManager1;
using PGContentDataDecl1;
using PGLocalizationConstManager1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGPurchasePage1;
using PGQuestionPage1;
using PGSettingsLogic1;
using PGUserDataDecl1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace PGDictionaryPage1
{
	/// <summary>
	/// The page owns its child controls: SettingsApply appends the skins with ChildAppend, and
	/// ChildObjectsDispose releases them together with the timer, the translation logics and the
	/// skin manager.
	/// </summary>
	public class UCDictionaryPage : AIPortableApplicationService1.APageContent, GalroRio.IChildObjectsDisposeMethod
	{
		/// <summary>
		/// Layer values given to each child's ZIndex: the background is on 0. The caption,
		/// question, answer, answer result, phonetics and progress are on 1. The toolbar, help
		/// button, answer buttons and ad banner are on 2.
		/// </summary>
		private const int BACKGROUND_ZINDEX = 0;
		private const int PAGECAPTION_ZINDEX = 1;
		private const int LEFTTOOLBAR_ZINDEX = 2;
		private const int ANSWERHELP_ZINDEX = 2;
		private const int TASK_ZINDEX = 1;
		private const int ANSWER_ZINDEX = 1;
		private const int ANSWERBUTTONS_ZINDEX = 2;
		private const int ANSWERRESULT_ZINDEX = 1;
		private const int PROGRESS_ZINDEX = 1;
		private const int ADBANNER_ZINDEX = 2;

		/// <summary>
		/// Cast from the object handed to SettingsApply; it supplies the ApplicationData,
		/// LessonData, ContentShortID and skin manager description read throughout the page.
		/// </summary>
		private SDictionaryPageSettings mclsSettings;
		/// <summary>
		/// Created once from its assembly and class names through CActivator. From then on it
		/// produces every skin control, every message box skin, the purchase page skin and the
		/// SOffsets that each InternalResize reads.
		/// </summary>
		private ASkinManager mclsSkinManager;
		private ABackgroundSkin mclsBackground;
		private APageCaptionSkin mclsPageCaption;
		private AToolbarSkin mclsLeftToolbar;
		private AAnswerHelpSkin mclsAnswerHelp;
		private AQuestionSkin mclsTask;
		private AAnswerSkin mclsAnswer;
		private APhoneticsSkin mclsPhonetics;
		private AAnswerButtonsSkin mclsAnswerButtons;
		private AAnswerResultSkin mclsAnswerResult;
		private AProgressSkin mclsProgress;
		private AAdBannerSkin mclsAdBanner;

		/// <summary>
		/// Maps each answer button on screen to the word form ID it stands for.
		/// AnswerButtonsDataGet replaces it with a new dictionary on every rebuild, and
		/// AnswerButtons_OnButtonClick resolves the pressed button through it.
		/// </summary>
		private Dictionary<SAnswerButtonData, System.Guid> mdicAnswerElements;
		/// <summary>
		/// True from the moment the asked word form is picked until the next question. It switches
		/// ControlsDataRefresh and InternalResize from the button layout to the result layout, and
		/// while it is false TextToSpeechFinishProcess never starts auto-advance.
		/// </summary>
		private bool mblnAnswerCheckResultShow;
		/// <summary>
		/// Set by AnswerHelp_OnClick and cleared for each question. While it is set, the question
		/// layout shows the answer in the caption and AnswerButtons_OnButtonClick keeps the answer
		/// out of UserAnswerAdd.
		/// </summary>
		private bool mblnHelpShow;
		/// <summary>
		/// The user's progress record for this lesson, found in SettingsApply by content short ID
		/// and lesson ID. Its WordStatistics, DictionaryAnswers, DictionaryStatistics and finish
		/// fields are changed in place.
		/// </summary>
		private SUserLessonData mclsUserLesson;
		/// <summary>
		/// Dictionary task of the current word. It is null after SettingsApply, which
		/// NewQuestionExecute treats as "no task yet", so it skips the search for an additional
		/// form.
		/// </summary>
		private STask mclsTaskData;
		/// <summary>
		/// Null while the task's base form is asked. It holds a FormType while the same task
		/// continues with one of the lesson's additional word forms, and CurrentWordFormGet then
		/// returns that form.
		/// </summary>
		private WordFormTypesEnum? menmCurrentTaskAdditionalWordForm;
		/// <summary>
		/// Maps a word form ID to its dictionary task. A task with a fixed form adds that form, a
		/// task with a word set adds every form of the set, and when two tasks claim one form the
		/// first task seen keeps it.
		/// </summary>
		private Dictionary<SGuid, STask> mdicTaskByWordFormIDs;
		/// <summary>
		/// Answer record of the question on screen. A wrong base pick stores it and swaps in a
		/// fresh clone, while additional-form rounds keep using the same record.
		/// </summary>
		private SUserAnswerData mclsAnswerData;
		/// <summary>
		/// Last size given to Resize. It is null until the first Resize and is cleared again by
		/// OnNavigatedTo, so the next Resize always lays the page out even when the size is
		/// unchanged.
		/// </summary>
		private SSize? mclsSize;
		/// <summary>
		/// The single auto-advance timer, created once. Callers set its interval before each Start,
		/// and OnNavigatedFrom stops it.
		/// </summary>
		private CPortableTimer mclsAutoGoToNextTaskTimer;
		/// <summary>
		/// Wrong answers in a row for the current word. It is reset on a evvevo. It drives
		/// the rewarded-video flag and highlighting of the correct button.
		/// </summary>
		private long mlngInARowErrorsCount;
		/// <summary>
		/// One generator shared by the word pick, the rewarded-video thresholds and the shuffling
		/// of distractors.
		/// </summary>
		private System.Random mclsRandom;
		/// <summary>
		/// Passed by ref to CPageCommonLogic.ContentLessonsLessonAdShowCheck together with the next
		/// two fields, so the ad frequency state lives on this page between tasks.
		/// </summary>
		private long mlngFromLastAdTasksCount;
		private DateTime? mdtmLastAdShowDate;
		private long mlngFullScreanAdShowCount;
		/// <summary>
		/// Translation logics cached by TranslationLogicID. QuestionTextGet or PhoneticsTextGet
		/// creates each one on first use, and ChildObjectsDispose disposes them.
		/// </summary>
		private Dictionary<SGuid, ATranslationLogic> mdicTranslationLogics;
		/// <summary>
		/// Set by UserAnswerAdd when the dictionary first becomes finished; BeforeNextQuestionCheck
		/// shows the congratulation box once and then clears it.
		/// </summary>
		private bool mblnDictionaryFinishNeedMessageBoxShow;
		/// <summary>
		/// Maps a word form ID to every synonym word set that contains it. The button builders add
		/// those sets' IDs to their exclusion set, so a synonym of the answer never appears as a
		/// distractor.
		/// </summary>
		private Dictionary<SGuid, List<SWordSet>> mdicSynonymSets;
		/// <summary>
		/// Set by PurchaseLogic_OnPurchasesChange; GoToNextQuestion consumes it and rechecks
		/// whether the banner may stay.
		/// </summary>
		private bool mblnPurchaseInfoChange;
		/// <summary>
		/// True while a deferred Android show of the answer buttons is pending. Code that hides the
		/// buttons clears it, so the late callback then does nothing.
		/// </summary>
		private bool mblnAnswerButtonsPostponeEnabled;
		/// <summary>
		/// Rolling trace of page events, which DebugEventAdd trims to the newest 100 entries.
		/// </summary>
		private List<string> mlstDebugEvents;
		/// <summary>
		/// Count of correct picks since SettingsApply, compared with a random threshold to decide
		/// when to allow rewarded video.
		/// </summary>
		private long mlngQuestionsCount;

		/// <summary>
		/// Every child skin and the timer route OnErrorOccurred here. The error is passed on to
		/// CExceptionService.OnErrorOccurredNotIsolationHandle with the page as owner.
		/// </summary>
		private void Handler_OnErrorOccurred(GalroRio.IExceptionHandle iSender, GalroRio.CException iException)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iSender", iSender }, { "iException", iException } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);
				GalroRio.CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Makes the answer buttons visible and enabled. iWithAnimation chooses between a plain
		/// show and a show that also plays DataRefreshAnimate.
		/// </summary>
		private void AnswerButtonsShow(bool iWithAnimation)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iWithAnimation", iWithAnimation } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "AnswerButtonsShow(System.Boolean)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				if (!iWithAnimation)
				{
					// On Android the plain show is deferred: CTask.NewTaskSchedule queues work
					// that returns to the main thread through CThreadingManager, and only then are
					// the buttons shown.
					if (GalroRio.CExceptionService.RuntimeType == GalroRio.RuntimeTypesEnum.Android)
					{
						// Set before scheduling, so that ControlsDataRefresh,
						// AnswerButtons_OnDataRefreshAnimationFinish or OnNavigatedFrom can cancel
						// the pending show by clearing it in the meantime.
						mblnAnswerButtonsPostponeEnabled = true;
						AIPortableService2.CTask.NewTaskSchedule(() =>
						{
							AIThreadingManager1.CThreadingManager.AsyncMainThreadCodeExecute(this, true, () =>
							{
								// Checked when the callback arrives: if the correct answer was
								// picked or the page was left since scheduling, the flag is
								// already false and the buttons stay hidden.
								if (mblnAnswerButtonsPostponeEnabled)
								{
									mclsAnswerButtons.Visible = true;
									mclsAnswerButtons.Enabled = true;
									mblnAnswerButtonsPostponeEnabled = false;
								}
							});
						});
					}
					else
					{
						// Other platforms show and enable the buttons straight away.
						mclsAnswerButtons.Visible = true;
						mclsAnswerButtons.Enabled = true;
					}
				}
				else
				{
					// With animation the buttons are shown at once. If the result layout becomes
					// active while the animation runs, AnswerButtons_OnDataRefreshAnimationFinish
					// hides them again when it ends.
					mclsAnswerButtons.Visible = true;
					mclsAnswerButtons.Enabled = true;

					mclsAnswerButtons.DataRefreshAnimate();
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Prepares the page for the lesson in iSettings and may run more than once. Per-lesson
		/// fields are reset and the index tables rebuilt on every call. The timer, skin manager,
		/// controls, random generator and translation cache are created only while still null, so
		/// later calls reuse them and their handlers stay attached once.
		/// </summary>
		public override void SettingsApply(object iSettings)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iSettings", iSettings } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "SettingsApply(System.Object)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.OverrideMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				// Resets all per-question and per-lesson state, so reapplying settings starts from
				// a clean question with no task, answer, size or pending message.
				menmCurrentTaskAdditionalWordForm = null;
				mlngInARowErrorsCount = 0;
				mblnAnswerCheckResultShow = false;
				mblnDictionaryFinishNeedMessageBoxShow = false;
				mblnHelpShow = false;
				mdicAnswerElements = null;
				mdicSynonymSets = null;
				mdicTaskByWordFormIDs = null;
				mclsAnswerData = null;
				mclsSize = null;
				mclsTaskData = null;
				mclsUserLesson = null;
				mblnPurchaseInfoChange = false;
				mlngQuestionsCount = 0;

				if (mlstDebugEvents == null)
				{
					mlstDebugEvents = new List<string>();
				}

				// Null settings, or a skin manager with no assembly or class name, end the body
				// through SystemExceptionThrow, and the exception goes to AfterBodyProcess.
				if (iSettings == null)
				{
					GalroRio.CExceptionService.SystemExceptionThrow("Настройки не заданы.");
				}
				mclsSettings = (SDictionaryPageSettings)iSettings;
				if (mclsSettings.SkinManager.AssemblyName == null || mclsSettings.SkinManager.ClassName == null)
				{
					GalroRio.CExceptionService.SystemExceptionThrow("Менеджер скинов не задан.");
				}

				if (mdicTranslationLogics == null)
				{
					mdicTranslationLogics = new Dictionary<SGuid, ATranslationLogic>();
				}
				if (mclsRandom == null)
				{
					mclsRandom = new System.Random();
				}
				// Progress record lookup: the current user, then the content by ContentShortID,
				// then the lesson by its main ID.
				mclsUserLesson = mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].Lessons[mclsSettings.LessonData.MainData.ID];
				mdicTaskByWordFormIDs = new Dictionary<SGuid, STask>();
				// Example of the index build: task A with fixed form X gives X→A, and task B with
				// a word set of Y and Z gives Y→B and Z→B. A later task C whose set also holds Y
				// leaves Y→B, because of the ContainsKey check.
				foreach (var wrd in mclsSettings.LessonData.DictionaryTasks.Values)
				{
					List<SGuid> lstIds = new List<SGuid>();
					// Only the first task element is read; it names either one word form or a word
					// set.
					if (wrd.TaskElements[0].WordFormID != null)
					{
						lstIds.Add(wrd.TaskElements[0].WordFormID);
					}
					else
					{
						var objWSet = mclsSettings.LessonData.WordSets[wrd.TaskElements[0].WordSetID];

						lstIds.AddRange(objWSet.Items.Keys);
					}

					foreach (var id in lstIds)
					{
						if (!mdicTaskByWordFormIDs.ContainsKey(id))
						{
							mdicTaskByWordFormIDs.Add(id, wrd);
						}
					}
				}
				// Example: synonym sets S1 = {P, Q} and S2 = {Q, R} give P→[S1], Q→[S1, S2] and
				// R→[S2].
				mdicSynonymSets = new Dictionary<SGuid, List<SWordSet>>();
				foreach (var wsetID in mclsSettings.LessonData.SynonymSets)
				{
					SWordSet objWSet = mclsSettings.LessonData.WordSets[wsetID];

					foreach (var id in objWSet.Items.Keys)
					{
						List<SWordSet> lst;
						if (!mdicSynonymSets.TryGetValue(id, out lst))
						{
							lst = new List<SWordSet>();
							mdicSynonymSets.Add(id, lst);
						}

						lst.Add(objWSet);
					}
				}

				// One timer with a 1000 ms interval whose events are raised on a background
				// thread, as its threading argument asks. It is created and subscribed once, so
				// repeated SettingsApply calls don't stack handlers.
				if (mclsAutoGoToNextTaskTimer == null)
				{
					mclsAutoGoToNextTaskTimer = new CPortableTimer(TimeSpan.FromMilliseconds(1000), false, PortableTimerEventThreadingTypesEnum.EventBeingRaisedBackgroundThread, true);
					mclsAutoGoToNextTaskTimer.OnErrorOccurred += Handler_OnErrorOccurred;
					mclsAutoGoToNextTaskTimer.OnTimeoutElapsed += AutoGoToNextTaskTimer_OnTimeoutElapsed;
				}

				if (mclsSkinManager == null)
				{
					// The skin manager is created from the assembly and class names checked above
					// and then given its own settings.
					mclsSkinManager = AIPortableService2.CActivator.ObjectCreate<ASkinManager>(mclsSettings.SkinManager.AssemblyName, mclsSettings.SkinManager.ClassName);
					mclsSkinManager.OnErrorOccurred += Handler_OnErrorOccurred;
					mclsSkinManager.SettingsApply(mclsSettings.SkinManager.Settings);
				}

				// Each control follows the same steps: obtain it from the skin manager, append it
				// as a child, set its layer and route its errors. A non-null field means an
				// earlier call has already done this.
				if (mclsBackground == null)
				{
					mclsBackground = mclsSkinManager.BackgroundSkinGet();
					this.ChildAppend(mclsBackground);
					mclsBackground.ZIndex = BACKGROUND_ZINDEX;
					mclsBackground.OnErrorOccurred += Handler_OnErrorOccurred;
				}

				if (mclsPageCaption == null)
				{
					mclsPageCaption = mclsSkinManager.PageCaptionSkinGet();
					this.ChildAppend(mclsPageCaption);
					mclsPageCaption.ZIndex = PAGECAPTION_ZINDEX;
					mclsPageCaption.OnErrorOccurred += Handler_OnErrorOccurred;
				}

				if (mclsLeftToolbar == null)
				{
					mclsLeftToolbar = mclsSkinManager.ToolbarSkinGet();
					this.ChildAppend(mclsLeftToolbar);
					mclsLeftToolbar.ZIndex = LEFTTOOLBAR_ZINDEX;
					mclsLeftToolbar.OnErrorOccurred += Handler_OnErrorOccurred;

					mclsLeftToolbar.OnButtonClick += Toolbar_OnButtonClick;

					// The left toolbar gets one Back button at position 0, which
					// Toolbar_OnButtonClick handles.
					SPageCaptionToolbarSkinSettings objToolbarSettings = new SPageCaptionToolbarSkinSettings();
					SPageCaptionToolbarButtonSkinSettings objButtonSettings = new SPageCaptionToolbarButtonSkinSettings();
					objButtonSettings.Position = 0;
					objButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.Back;
					objToolbarSettings.Buttons.Add(objButtonSettings);

					mclsLeftToolbar.SettingsApply(objToolbarSettings);
				}

				if (mclsAnswerHelp == null)
				{
					mclsAnswerHelp = mclsSkinManager.AnswerHelpSkinGet();
					this.ChildAppend(mclsAnswerHelp);
					mclsAnswerHelp.ZIndex = ANSWERHELP_ZINDEX;
					mclsAnswerHelp.OnErrorOccurred += Handler_OnErrorOccurred;

					mclsAnswerHelp.OnClick += AnswerHelp_OnClick;
				}

				if (mclsTask == null)
				{
					mclsTask = mclsSkinManager.QuestionSkinGet();
					this.ChildAppend(mclsTask);
					mclsTask.ZIndex = TASK_ZINDEX;
					mclsTask.OnErrorOccurred += Handler_OnErrorOccurred;
				}

				if (mclsAnswer == null)
				{
					mclsAnswer = mclsSkinManager.AnswerSkinGet();
					this.ChildAppend(mclsAnswer);
					mclsAnswer.ZIndex = ANSWER_ZINDEX;
					mclsAnswer.OnErrorOccurred += Handler_OnErrorOccurred;
				}

				// Phonetics is optional: the skin manager may return null, and every later use
				// checks for null. It shares the answer-result layer.
				if (mclsPhonetics == null)
				{
					mclsPhonetics = mclsSkinManager.PhoneticsSkinGet();
					if (mclsPhonetics != null)
					{
						this.ChildAppend(mclsPhonetics);
						mclsPhonetics.ZIndex = ANSWERRESULT_ZINDEX;
						mclsPhonetics.OnErrorOccurred += Handler_OnErrorOccurred;
						mclsPhonetics.OnShowAnimationFinish += MclsPhonetics_OnShowAnimationFinish;
					}
				}

				if (mclsAnswerButtons == null)
				{
					mclsAnswerButtons = mclsSkinManager.AnswerButtonsSkinGet();
					this.ChildAppend(mclsAnswerButtons);
					mclsAnswerButtons.ZIndex = ANSWERBUTTONS_ZINDEX;
					mclsAnswerButtons.OnErrorOccurred += Handler_OnErrorOccurred;

					// Clicks, the end of the refresh animation and the end of the hide animation
					// drive the answer flow and the visibility fixes in the handlers below.
					mclsAnswerButtons.OnButtonClick += AnswerButtons_OnButtonClick;
					mclsAnswerButtons.OnDataRefreshAnimationFinish += AnswerButtons_OnDataRefreshAnimationFinish;
					mclsAnswerButtons.OnHideAnimationFinish += MclsAnswerButtons_OnHideAnimationFinish;
				}

				if (mclsAnswerResult == null)
				{
					mclsAnswerResult = mclsSkinManager.AnswerResultSkinGet();
					this.ChildAppend(mclsAnswerResult);
					mclsAnswerResult.ZIndex = ANSWERRESULT_ZINDEX;
					mclsAnswerResult.OnErrorOccurred += Handler_OnErrorOccurred;

					// The result panel's two buttons either move on or repeat the spoken answer,
					// and the end of its show animation enables the panel.
					mclsAnswerResult.OnGotoNextQuestionClick += AnswerResult_OnGotoNextQuestionClick;
					mclsAnswerResult.OnSayAnswerClick += AnswerResult_OnSayAnswerClick;
					mclsAnswerResult.OnShowAnimationFinish += MclsAnswerResult_OnShowAnimationFinish;
				}

				if (mclsProgress == null)
				{
					mclsProgress = mclsSkinManager.ProgressSkinGet();
					this.ChildAppend(mclsProgress);
					mclsProgress.ZIndex = PROGRESS_ZINDEX;
					mclsProgress.OnErrorOccurred += Handler_OnErrorOccurred;
				}

				// A banner is considered only when the ad manager is initialized and the ad mode
				// is WithTasksOnly. Lessons whose Position is at or below
				// TRIALVERSION_LESSONSCOUNT are checked against the first-lessons no-ad feature,
				// and later lessons against the second-lessons feature.
				if (CAdManager.IsInitialized() && CPolyglotCommonLogic.AdModeGet() == AdModesEnum.WithTasksOnly)
				{
					PurchaseFunctionalityTypesEnum enmFunc;
					if (mclsSettings.LessonData.MainData.Position <= CPolyglotConst.TRIALVERSION_LESSONSCOUNT)
					{
						enmFunc = PurchaseFunctionalityTypesEnum.NoAdAvailable_FirstLessons;
					}
					else
					{
						enmFunc = PurchaseFunctionalityTypesEnum.NoAdAvailable_SecondLessons;
					}

					var Info = CPurchaseLogic.Current.FunctionalityTypeCheck(enmFunc, mclsSettings.ContentShortID, mclsSettings.LessonData.MainData.ID.Value);

					// A banner is created only in production runtime, only when the purchase check
					// reports ads as the only option, and only when the page's ad unit ID is set.
					// Once created it stays until GoToNextQuestion removes it after a purchase
					// change.
					if (Info.OnlyViewAdAvailable && CApplication.RuntimeMode == AIPortableService2.RuntimeModesEnum.Production)
					{
						if (mclsAdBanner == null && CPolyglotConst.DICTIONARY_PAGE_ADUNITID != null)
						{
							mclsAdBanner = mclsSkinManager.AdBannerSkinGet();
							this.ChildAppend(mclsAdBanner);
							mclsAdBanner.ZIndex = ADBANNER_ZINDEX;
							mclsAdBanner.OnErrorOccurred += Handler_OnErrorOccurred;

							SAdBannerSkinSettings objAdBannerSettings = new SAdBannerSkinSettings();
							objAdBannerSettings.AdUnitID = CPolyglotConst.DICTIONARY_PAGE_ADUNITID;
							objAdBannerSettings.AdBannerHeight = CPolyglotConst.AD_BANNER_HEIGHT;

							mclsAdBanner.SettingsApply(objAdBannerSettings);
						}
					}
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.OverrideMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Enables the result panel only after its fade-in ends. The question layout left the panel
		/// disabled, so its buttons become usable only once it is fully shown.
		/// </summary>
		private void MclsAnswerResult_OnShowAnimationFinish(AAnswerResultSkin iSender)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iSender", iSender } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "MclsAnswerResult_OnShowAnimationFinish(GarviViaCommonLogic1.AAnswerResultSkin)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				mclsAnswerResult.Enabled = true;
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		private void MclsPhonetics_OnShowAnimationFinish(APhoneticsSkin iSender)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iSender", iSender } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "MclsPhonetics_OnShowAnimationFinish(GarviViaCommonLogic1.APhoneticsSkin)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Ends the AnimatedHide started by the result layout. The buttons become invisible and
		/// Opacity returns to 1, so a later plain show doesn't inherit whatever opacity the hide
		/// left.
		/// </summary>
		private void MclsAnswerButtons_OnHideAnimationFinish(AAnswerButtonsSkin iSender)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iSender", iSender } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "MclsAnswerButtons_OnHideAnimationFinish(GarviViaCommonLogic1.AAnswerButtonsSkin)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				mclsAnswerButtons.Visible = false;
				mclsAnswerButtons.Opacity = 1;
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Speech timed out. SayAnswerMode is switched to No for the user so later correct picks
		/// skip AnswerSay. The attention box carries STextToSpeechFinish as user data, so
		/// OnMessageBoxClosed resumes the auto-advance path as if speech had taken
		/// DICTIONARY_SAYANSWER_TIMEOUT.
		/// </summary>
		private void CTextToSpeech_OnTimeoutElapsed(IPlatformSpecificTextToSpeech iSender, string iText, TimeSpan iTimeSpent)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iSender", iSender }, { "iText", iText }, { "iTimeSpent", iTimeSpent } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "CTextToSpeech_OnTimeoutElapsed(AIPortableTextToSpeech1.IPlatformSpecificTextToSpeech, System.String, System.TimeSpan)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				mclsSettings.ApplicationData.CurrentUser.SayAnswerMode = SayAnswerModesEnum.No;

				CPolyglotCommonLogic.OneButtonMessageBoxShow
				(
					mclsSkinManager.MessageBoxSkinGet(),
					CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
					CConstManager.Common.MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_NOTWORK,
					MessageBoxTypesEnum.Attention,
					new STextToSpeechFinish()
				);
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// If the correct form was picked while the refresh animation ran, the result layout now
		/// owns the screen. The buttons are therefore hidden and disabled, and any pending deferred
		/// show is cancelled.
		/// </summary>
		private void AnswerButtons_OnDataRefreshAnimationFinish(AAnswerButtonsSkin iSender)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iSender", iSender } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "AnswerButtons_OnDataRefreshAnimationFinish(GarviViaCommonLogic1.AAnswerButtonsSkin)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				if (mblnAnswerCheckResultShow)
				{
					mclsAnswerButtons.Visible = false;
					mclsAnswerButtons.Enabled = false;

					mblnAnswerButtonsPostponeEnabled = false;
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Auto-advance after a correct pick. AnswerButtons_OnButtonClick or
		/// TextToSpeechFinishProcess starts the timer, and both pass BeforeNextQuestionCheck before
		/// doing so; this handler then opens the next question with a relayout.
		/// </summary>
		private void AutoGoToNextTaskTimer_OnTimeoutElapsed(CPortableTimer iSender)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iSender", iSender } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "AutoGoToNextTaskTimer_OnTimeoutElapsed(AIPortableTimer1.CPortableTimer)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				DebugEventAdd("Before AutoGoToNextTaskTimer_OnTimeoutElapsed");
				GoToNextQuestion(true);
				DebugEventAdd("After AutoGoToNextTaskTimer_OnTimeoutElapsed");
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Help button. It sets mblnHelpShow so that ControlsDataRefresh writes the current word
		/// form into the caption and hides the help button. The same buttons are kept, with no
		/// rebuild and no new question text, and they are relaid out and shown without animation.
		/// mclsSize must already hold a size, which Resize sets.
		/// </summary>
		private void AnswerHelp_OnClick()
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = null;

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "AnswerHelp_OnClick()";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				DebugEventAdd("Before AnswerHelp_OnClick");
				mblnHelpShow = true;
				ControlsDataRefresh(false, false, false);
				InternalResize(mclsSize.Value, true);
				AnswerButtonsShow(false);
				DebugEventAdd("After AnswerHelp_OnClick");
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Only Back is acted on: the application data is saved first, then the page navigates back
		/// with no user data.
		/// </summary>
		private void Toolbar_OnButtonClick(PageCaptionToolbarButtonTypesEnum iButton)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iButton", iButton } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "Toolbar_OnButtonClick(GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				DebugEventAdd("Before Toolbar_OnButtonClick " + iButton);
				if (iButton == PageCaptionToolbarButtonTypesEnum.Back)
				{
					CSettingsLogic.Current.SettingsUpdate(mclsSettings.ApplicationData);

					Callbacks.Back(null);
				}
				DebugEventAdd("After Toolbar_OnButtonClick " + iButton);
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Repeats the answer once on demand, stopping any speech in progress first. Without a
		/// ready voice it shows the unavailable message with OnlyClose. Because this button sits on
		/// the result panel, mblnAnswerCheckResultShow is normally true here, so OnMessageBoxClosed
		/// then just closes the box.
		/// </summary>
		private void AnswerResult_OnSayAnswerClick()
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = null;

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "AnswerResult_OnSayAnswerClick()";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				if (CTextToSpeech.IsReady && CTextToSpeech.IsVoiceAvailable)
				{
					if (CTextToSpeech.IsSpeaking)
					{
						CTextToSpeech.Stop();
					}

					AnswerSay(1);
				}
				else
				{
					CPolyglotCommonLogic.TextToSpeechUnavailableMessageShow(mclsSkinManager.MessageBoxSkinGet(), MessageBoxCloseReactionsEnum.OnlyClose);
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Speaks the current word form iRepeatCount times as one list. Each sample uses the female
		/// voice, the fixed TTS language, rate 0.8 and its index as Position, and every sample but
		/// the last pauses TEXTTOSPEECH_REPEATINTERVAL afterwards. Example: a count of 2 gives
		/// sample 0 with a pause and sample 1 without, and 0 gives an empty list. The outcome
		/// arrives through OnSpeechEnded, OnTimeoutElapsed or OnSpeechFailed, which OnNavigatedTo
		/// subscribes.
		/// </summary>
		private void AnswerSay(long iRepeatCount)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iRepeatCount", iRepeatCount } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "AnswerSay(System.Int64)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				string strTtS = CurrentWordFormGet().Value;
				GenderTypesEnum enmGender = CPolyglotCommonLogic.GenderTypeConvert(TextToSpeechGenderTypesEnum.Female);
				LanguageTypesEnum enmLanguage = CPolyglotCommonLogic.LanguageTypeConvert(CPolyglotConst.TEXTTOSPEECH_LANGUAGE);
				List<SSampleToSay> lstSamples = new List<SSampleToSay>();
				for (var i = 0; i <= iRepeatCount - 1; i++)
				{
					SSampleToSay objSTS = new SSampleToSay();
					objSTS.Gender = enmGender;
					objSTS.Language = enmLanguage;
					if (i < iRepeatCount - 1)
					{
						objSTS.PauseAfter = CPolyglotConst.TEXTTOSPEECH_REPEATINTERVAL;
					}

					objSTS.Position = i;
					objSTS.Rate = 0.8d;
					objSTS.Text = strTtS;

					lstSamples.Add(objSTS);
				}
				CTextToSpeech.Speak(lstSamples, CPolyglotConst.DICTIONARY_SAYANSWER_TIMEOUT);
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Next button on the result panel. Speech in progress is stopped, and the page advances
		/// only if BeforeNextQuestionCheck returns true; on false nothing advances from here.
		/// </summary>
		private void AnswerResult_OnGotoNextQuestionClick()
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = null;

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "AnswerResult_OnGotoNextQuestionClick()";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				if (CTextToSpeech.IsReady && CTextToSpeech.IsSpeaking)
				{
					CTextToSpeech.Stop();
				}

				if (BeforeNextQuestionCheck())
				{
					GoToNextQuestion(true);
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Pauses the banner when the application goes to the background and resumes it in the
		/// foreground. Other modes, or a missing banner, do nothing.
		/// </summary>
		public override void ApplicationModeChanged(ApplicationModesEnum iNewMode)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iNewMode", iNewMode } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "ApplicationModeChanged(AIPortableApplicationService1.ApplicationModesEnum)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.OverrideMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				if (iNewMode == ApplicationModesEnum.Background)
				{
					if (mclsAdBanner != null)
					{
						mclsAdBanner.Pause();
					}
				}
				else if (iNewMode == ApplicationModesEnum.Foreground)
				{
					if (mclsAdBanner != null)
					{
						mclsAdBanner.Resume();
					}
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.OverrideMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Undoes OnNavigatedTo. It stops the timer and speech and detaches from the CTextToSpeech,
		/// CAdManager and CPurchaseLogic.Current events so they stop calling this page. It then
		/// saves lesson progress, pauses the banner and hides the button and result layers.
		/// </summary>
		public override void OnNavigatedFrom(object iUserData)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iUserData", iUserData } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "OnNavigatedFrom(System.Object)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.OverrideMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				DebugEventAdd("Before OnNavigatedFrom");
				if (mclsAutoGoToNextTaskTimer != null)
				{
					mclsAutoGoToNextTaskTimer.Stop();
				}

				if (CTextToSpeech.IsReady)
				{
					CTextToSpeech.Stop();
				}

				CTextToSpeech.ParentContainerSet(null);
				CTextToSpeech.OnSpeechEnded -= CTextToSpeech_OnSpeechEnded;
				CTextToSpeech.OnTimeoutElapsed -= CTextToSpeech_OnTimeoutElapsed;
				CTextToSpeech.OnSpeechFailed -= CTextToSpeech_OnSpeechFailed;


				CPurchaseLogic.Current.OnPurchasesChange -= PurchaseLogic_OnPurchasesChange;

				CAdManager.OnFullScreenAdClosed -= AdManager_OnFullScreenAdClosed;


				// Persists the progress held in mclsUserLesson: the statistics, answers and finish
				// state changed by UserAnswerAdd.
				CSettingsLogic.Current.ContentLessonsLessonDataSave(mclsSettings.ApplicationData, mclsSettings.ContentShortID, mclsSettings.LessonData.MainData.ID.Value);

				if (mclsAdBanner != null)
				{
					mclsAdBanner.Pause();
				}

				mclsAnswerButtons.Visible = false;
				// Cancels a pending Android show, so the buttons aren't made visible after the
				// page is left.
				mblnAnswerButtonsPostponeEnabled = false;
				mclsPageCaption.CaptionSet(null);
				mclsAnswerResult.Visible = false;
				mclsAnswerResult.Enabled = false;
				DebugEventAdd("After OnNavigatedFrom");
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.OverrideMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Subscribes to speech, purchase and full-screen ad events, sets this page as the speech
		/// service's parent container, resumes the banner and opens a question.
		/// </summary>
		public override void OnNavigatedTo(object iUserData)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iUserData", iUserData } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "OnNavigatedTo(System.Object)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.OverrideMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				DebugEventAdd("Before OnNavigatedTo");
				CTextToSpeech.OnSpeechEnded += CTextToSpeech_OnSpeechEnded;
				CTextToSpeech.OnTimeoutElapsed += CTextToSpeech_OnTimeoutElapsed;
				CTextToSpeech.OnSpeechFailed += CTextToSpeech_OnSpeechFailed;
				CTextToSpeech.ParentContainerSet(this);


				CPurchaseLogic.Current.OnPurchasesChange += PurchaseLogic_OnPurchasesChange;

				if (mclsAdBanner != null)
				{
					mclsAdBanner.Resume();
				}

				CAdManager.OnFullScreenAdClosed += AdManager_OnFullScreenAdClosed;


				// No relayout here (false), because mclsSize may still hold the size from the last
				// visit. Clearing it after the refresh makes the next Resize lay the page out in
				// full.
				GoToNextQuestion(false);
				mclsSize = null;
				DebugEventAdd("After OnNavigatedTo");
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.OverrideMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// After any full-screen ad closes, whatever its unit, the next question opens with a
		/// relayout.
		/// </summary>
		private void AdManager_OnFullScreenAdClosed(string iAdUnitID)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iAdUnitID", iAdUnitID } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "AdManager_OnFullScreenAdClosed(System.String)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				DebugEventAdd("Before AdManager_OnFullScreenAdClosed");
				GoToNextQuestion(true);
				DebugEventAdd("After AdManager_OnFullScreenAdClosed");
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Handled the same way as a timeout: speaking is turned off for the user, and the
		/// attention box leads back through OnMessageBoxClosed to TextToSpeechFinishProcess.
		/// </summary>
		private void CTextToSpeech_OnSpeechFailed(IPlatformSpecificTextToSpeech iSender, string iText, TimeSpan iTimeSpent, string iMessage)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iSender", iSender }, { "iText", iText }, { "iTimeSpent", iTimeSpent }, { "iMessage", iMessage } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "CTextToSpeech_OnSpeechFailed(AIPortableTextToSpeech1.IPlatformSpecificTextToSpeech, System.String, System.TimeSpan, System.String)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				mclsSettings.ApplicationData.CurrentUser.SayAnswerMode = SayAnswerModesEnum.No;

				CPolyglotCommonLogic.OneButtonMessageBoxShow
				(
					mclsSkinManager.MessageBoxSkinGet(),
					CConstManager.Common.MESSAGEBOX_CAPTION_ATTENTION,
					CConstManager.Common.MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_NOTWORK,
					MessageBoxTypesEnum.Attention,
					new STextToSpeechFinish()
				);
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Opens the next question in a fixed order. It clears the per-question flags, drops the
		/// banner if a purchase made the lesson ad-free, and picks the question. It then refreshes
		/// controls with rebuilt buttons and new question text, relays out when a size is known,
		/// and shows the buttons without animation.
		/// </summary>
		private void GoToNextQuestion(bool iWithResize)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iWithResize", iWithResize } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "GoToNextQuestion(System.Boolean)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				mblnAnswerCheckResultShow = false;
				mblnHelpShow = false;

				// Purchase changes take effect here, between questions, rather than in the event
				// handler. A banner no longer needed is disposed and nulled, and the min-size and
				// layout code then skip it.
				if (mblnPurchaseInfoChange)
				{
					mblnPurchaseInfoChange = false;
					if (CAdManager.IsInitialized())
					{
						PurchaseFunctionalityTypesEnum enmFunc;
						if (mclsSettings.LessonData.MainData.Position <= CPolyglotConst.TRIALVERSION_LESSONSCOUNT)
						{
							enmFunc = PurchaseFunctionalityTypesEnum.NoAdAvailable_FirstLessons;
						}
						else
						{
							enmFunc = PurchaseFunctionalityTypesEnum.NoAdAvailable_SecondLessons;
						}

						var Info = CPurchaseLogic.Current.FunctionalityTypeCheck(enmFunc, mclsSettings.ContentShortID, mclsSettings.LessonData.MainData.ID.Value);

						if (!Info.OnlyViewAdAvailable)
						{
							GalroRio.CExceptionService.ObjectDispose(mclsAdBanner, false);
							mclsAdBanner = null;
						}
					}
				}

				NewQuestionExecute();
				ControlsDataRefresh(true, false, true);
				// On the first question after navigation mclsSize is null, so layout waits for
				// Resize.
				if (iWithResize && mclsSize.HasValue)
				{
					InternalResize(mclsSize.Value, true);
				}
				AnswerButtonsShow(false);
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Appends the event with a UTC time stamp in the hh_mm_ss_ffffff pattern and the managed
		/// thread ID. Adding the 101st entry removes the oldest, so at most 100 entries are kept.
		/// </summary>
		private void DebugEventAdd(string iDebugEvent)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iDebugEvent", iDebugEvent } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "DebugEventAdd(System.String)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				string strAdds = iDebugEvent + " Date=" + DateTime.UtcNow.ToString("hh\\_mm\\_ss\\_ffffff") + " ThreadID=" + Thread.CurrentThread.ManagedThreadId;
				mlstDebugEvents.Add(strAdds);
				if (mlstDebugEvents.Count > 100)
				{
					mlstDebugEvents.RemoveAt(0);
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Handles a pick on the answer buttons. It resolves the button to a word form ID and
		/// compares it with the form being asked, then records answers and counters. After a
		/// correct pick it chooses speech or auto-advance, and in every case it refreshes and
		/// relays out the page.
		/// </summary>
		private void AnswerButtons_OnButtonClick(SAnswerButtonData iButton)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iButton", iButton } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "AnswerButtons_OnButtonClick(GarviViaCommonLogicDecl1.SAnswerButtonData)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				DebugEventAdd("Before AnswerButtons_OnButtonClick " + iButton.Caption + " " + mclsAnswerButtons.Enabled);
				// On a base question the record gains its one answer element only through a
				// correct pick, because a wrong pick swaps in an emptied clone. A count above 0
				// therefore means the answer is already in, and further clicks are ignored until
				// the next question. Additional-form rounds skip this guard.
				bool blnOnlyVoidAnswerElements = false;
				if (mclsAnswerData.AnswerElements.Count > 0 && menmCurrentTaskAdditionalWordForm == null)
				{
					blnOnlyVoidAnswerElements = true;
				}

				if (!blnOnlyVoidAnswerElements)
				{
					var wrdID = mdicAnswerElements[iButton];

					// Only base questions add the picked form to the record; additional-form
					// rounds keep the base round's record.
					if (menmCurrentTaskAdditionalWordForm == null)
					{
						SUserAnswerElementData objElement = new SUserAnswerElementData();
						objElement.WordFormID = wrdID;
						objElement.Position = mclsAnswerData.AnswerElements.Count;

						mclsAnswerData.AnswerElements.Add(objElement);
					}

					bool blnCutCurWordForm = true;
					var objCurWordForm = CurrentWordFormGet();
					// Compared with CurrentWordFormGet, so during an additional-form round the
					// expected answer is that form, not the base form.
					if (wrdID == objCurWordForm.ID)
					{
						mblnAnswerCheckResultShow = true;


						// The record is stored only when no additional form follows and help
						// wasn't used. A task with additional forms is therefore recorded once, at
						// its last correct round.
						if (
							NextAdditionalWordFormGet() == null
							&& !mblnHelpShow
						)
						{
							UserAnswerAdd(mclsAnswerData, !mblnHelpShow);
						}


						mlngInARowErrorsCount = 0;

						// Next(4, 7) draws 4, 5 or 6 on each correct pick. Example: on the fifth
						// correct pick rewarded video is allowed if the draw is 4 or 5, but not 6.
						// The flag is set here and never cleared.
						mlngQuestionsCount++;
						if (!mclsSettings.ApplicationData.CurrentUser.IsRewardedVideoAllowed && mlngQuestionsCount >= mclsRandom.Next(4, 7))
						{
							mclsSettings.ApplicationData.CurrentUser.IsRewardedVideoAllowed = true;
						}
					}
					else
					{
						// Wrong pick: the current buttons are kept rather than rebuilt.
						blnCutCurWordForm = false;
						// On a base question the wrong attempt is stored as its own answer marked
						// WordError, and work continues on a clone with a new ID and BeginDate.
						// The clone is taken before WordError is set and before UserAnswerAdd
						// stamps EndDate, and removing its only element leaves it empty for the
						// next try. Example: a wrong pick stores answer A with the error, and the
						// correct pick that follows stores the clone B.
						if (menmCurrentTaskAdditionalWordForm == null)
						{
							SUserAnswerData objClone = CSerializer.ObjectClone<SUserAnswerData>(mclsAnswerData, null);
							objClone.ID = System.Guid.NewGuid();
							objClone.BeginDate = DateTime.UtcNow;


							mclsAnswerData.WordError = true;


							if (!mblnHelpShow)
							{
								UserAnswerAdd(mclsAnswerData, !mblnHelpShow);
							}


							objClone.AnswerElements.RemoveAt(0);
							mclsAnswerData = objClone;
						}

						// Next(2, 5) draws 2, 3 or 4. Example: on the third error in a row
						// rewarded video is allowed if the draw is 2, and from the fifth error on
						// it always is.
						mlngInARowErrorsCount++;
						if (mlngInARowErrorsCount > mclsRandom.Next(2, 5))
						{
							mclsSettings.ApplicationData.CurrentUser.IsRewardedVideoAllowed = true;
						}


						// From the third error in a row the correct button is highlighted. It is
						// found as the only IsRequired button, because both button builders set
						// IsRequired on the correct-form button alone.
						if (mlngInARowErrorsCount >= 3)
						{
							SAnswerButtonData objCorrectButton = null;
							foreach (var btn in mdicAnswerElements.Keys)
							{
								if (btn.IsRequired)
								{
									objCorrectButton = btn;
									break;
								}
							}
							mclsAnswerButtons.ButtonHighlight(objCorrectButton);
						}
					}

					// After a correct pick, SayAnswerMode Once or Twice speaks the answer 1 or 2
					// times when a voice is ready and idle, and TextToSpeechFinishProcess later
					// starts auto-advance. Otherwise, with AutoGoToNextTask on and
					// BeforeNextQuestionCheck passing, the timer advances after 1000 ms.
					// BeforeNextQuestionCheck has side effects and runs only when AutoGoToNextTask
					// is on.
					if (mblnAnswerCheckResultShow)
					{
						long? lngRequiredSayCount = null;
						if (mclsSettings.ApplicationData.CurrentUser.SayAnswerMode == SayAnswerModesEnum.Once)
						{
							lngRequiredSayCount = 1;
						}
						else if (mclsSettings.ApplicationData.CurrentUser.SayAnswerMode == SayAnswerModesEnum.Twice)
						{
							lngRequiredSayCount = 2;
						}

						if (lngRequiredSayCount != null && CTextToSpeech.IsReady && CTextToSpeech.IsVoiceAvailable && !CTextToSpeech.IsSpeaking)
						{
							AnswerSay(lngRequiredSayCount.Value);
						}
						else if (mclsSettings.ApplicationData.CurrentUser.AutoGoToNextTask && BeforeNextQuestionCheck())
						{
							mclsAutoGoToNextTaskTimer.IntervalSet(TimeSpan.FromMilliseconds(1000));
							mclsAutoGoToNextTaskTimer.Start();
						}
					}

					// A correct pick switches the page to the result layout. After a wrong pick
					// the same buttons stay and are shown again without animation through
					// AnswerButtonsShow. mclsSize must already be set.
					ControlsDataRefresh(blnCutCurWordForm, true, false);
					InternalResize(mclsSize.Value, true);
					if (!mblnAnswerCheckResultShow)
					{
						AnswerButtonsShow(blnCutCurWordForm);
					}
				}
				DebugEventAdd("After AnswerButtons_OnButtonClick " + iButton.Caption + " " + mclsAnswerButtons.Enabled);
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Returns the word form the current task should ask next, or null when the task has no
		/// further additional form for its word.
		/// </summary>
		private SWordForm NextAdditionalWordFormGet()
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = null;

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "NextAdditionalWordFormGet()";
			SWordForm _result = null;
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				// Sorts the lesson's additional form list by Position in place, which changes the
				// settings list itself.
				mclsSettings.LessonData.DictionaryAdditionalWordForms.Sort((iFirstValue, iSecondValue) => iFirstValue.Position.CompareTo(iSecondValue.Position));

				List<SDictionaryAdditionalWordForm> lstAdForms = new List<SDictionaryAdditionalWordForm>();
				// On a base question every listed type is a candidate; otherwise only the types
				// after the current one are, and none if the current type isn't listed. Example:
				// with listed types A, B and C by Position, a base question tries A, B and C,
				// while a B round tries only C.
				if (menmCurrentTaskAdditionalWordForm != null)
				{
					for (var i = 0; i <= mclsSettings.LessonData.DictionaryAdditionalWordForms.Count - 1; i++)
					{
						if (mclsSettings.LessonData.DictionaryAdditionalWordForms[i].FormType == menmCurrentTaskAdditionalWordForm)
						{
							for (var j = i + 1; j <= mclsSettings.LessonData.DictionaryAdditionalWordForms.Count - 1; j++)
							{
								lstAdForms.Add(mclsSettings.LessonData.DictionaryAdditionalWordForms[j]);
							}
							break;
						}
					}
				}
				else
				{
					lstAdForms.AddRange(mclsSettings.LessonData.DictionaryAdditionalWordForms);
				}

				if (lstAdForms.Count > 0)
				{
					// The first candidate type that the task's word actually has wins. Example: a
					// word with forms of types A and C but not B returns C's form during an A
					// round, because B is skipped; during a C round the result is null.
					SWordForm objCurWordForm = CurrentTaskWordFormGet();
					SWord objCurWord = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.WordsByWordFormID[objCurWordForm.ID];

					for (var i = 0; i <= lstAdForms.Count - 1; i++)
					{
						foreach (var wordForm in objCurWord.WordForms)
						{
							if (wordForm.FormType == lstAdForms[i].FormType)
							{
								_result = wordForm;
								break;
							}
						}
						if (_result != null)
						{
							break;
						}
					}
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
			return _result;
		}

		/// <summary>
		/// Returns true when the caller may open the next question. If the dictionary has just
		/// become finished, it shows the congratulation box instead, clears the flag and returns
		/// false, leaving the next step to OnMessageBoxClosed.
		/// </summary>
		private bool BeforeNextQuestionCheck()
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = null;

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "BeforeNextQuestionCheck()";
			bool _result = false;
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				_result = true;

				if (mblnDictionaryFinishNeedMessageBoxShow)
				{
					CPolyglotCommonLogic.TwoButtonMessageBoxShow
					(
						mclsSkinManager.MessageBoxSkinGet(),
						CConstManager.Common.MESSAGEBOX_CAPTION_CONGRATULATION,
						CConstManager.DictionaryPage.MESSAGEBOX_DESCRIPTION_DICTIONARY_LEARN_FINISH,
						MessageBoxTypesEnum.Confirmation,
						MessageBoxCloseReactionsEnum.CloseAndExitFromPage
					);

					mblnDictionaryFinishNeedMessageBoxShow = false;
					_result = false;
				}
				else
				{
					// Counts toward ad frequency only when the task has no further additional
					// form, so a task with several form rounds counts once.
					if (NextAdditionalWordFormGet() == null)
					{
						mlngFromLastAdTasksCount++;
					}

					// The shared ad check decides the result. Its inputs are the lesson, the
					// dictionary-page ad frequency, the configured full-screen interval, the
					// buy-message count and the purchase check for lesson content access, and it
					// updates the three counters kept on this page.
					_result = PGQuestionPage1.CPageCommonLogic.ContentLessonsLessonAdShowCheck
					(
						mclsSettings.LessonData,

						mclsSettings.ContentShortID,

						CPolyglotConst.AD_FREQUENCY_DICTIONARY_PAGE,

						mclsSettings.ApplicationData.ApplicationVersionData.AdSettings.FullScreenBannerTimeInterval,
						mclsSettings.ApplicationData.ApplicationVersionData.AdSettings.BuyMessageShowAfterAdsShowCount,

						CPurchaseLogic.Current.FunctionalityTypeCheck(PurchaseFunctionalityTypesEnum.LessonContentAccess, mclsSettings.ContentShortID, mclsSettings.LessonData.MainData.ID.Value, false),

						ref mlngFromLastAdTasksCount,

						ref mdtmLastAdShowDate,

						ref mlngFullScreanAdShowCount
					);
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
			return _result;
		}

		/// <summary>
		/// True only when every word statistic has reached DICTIONARY_EVVEVOSINAROW_COUNT; a lesson
		/// with no word statistics counts as finished.
		/// </summary>
		private bool DictionaryFinishCheck()
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = null;

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "DictionaryFinishCheck()";
			bool _result = false;
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				_result = true;
				foreach (var objStat in mclsUserLesson.DetailsData.WordStatistics.Values)
				{
					if (objStat.EvveVosInARowCount < CPolyglotConst.DICTIONARY_EVVEVOSINAROW_COUNT)
					{
						_result = false;
						break;
					}
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
			return _result;
		}

		/// <summary>
		/// Stores a finished answer and applies it to lesson progress. It stamps EndDate, adds the
		/// answer under its ID and moves the lesson from NotExecute to Execute. With
		/// iAddToStatistics it also updates the form's counter and the dictionary totals.
		/// Statistics are keyed by CurrentTaskWordFormGet, so additional-form rounds count for the
		/// base form.
		/// </summary>
		private void UserAnswerAdd(SUserAnswerData iUserAnswer, bool iAddToStatistics)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iUserAnswer", iUserAnswer }, { "iAddToStatistics", iAddToStatistics } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "UserAnswerAdd(GarviViaCommonLogicDecl1.SUserAnswerData, System.Boolean)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				iUserAnswer.EndDate = DateTime.UtcNow;

				mclsUserLesson.DetailsData.DictionaryAnswers.Add(new SGuid(iUserAnswer.ID), iUserAnswer);

				if (mclsUserLesson.LessonState == LessonStatesEnum.NotExecute)
				{
					mclsUserLesson.LessonState = LessonStatesEnum.Execute;
				}

				SWordForm objWordForm = CurrentTaskWordFormGet();
				SWordStatistics objWrdStat = mclsUserLesson.DetailsData.WordStatistics[objWordForm.ID];

				if (iAddToStatistics)
				{
					TimeSpan spnAnsDur;
					// An error on a finished dictionary revokes the finish. Each word counter
					// above 0 drops by 1, this word's counter goes to 0, and the date and form of
					// the revoke are stored. Example: counters L, L, L at limit L and an error on
					// the second word give L-1, 0, L-1.
					if (iUserAnswer.WordError)
					{
						if (mclsUserLesson.DictionaryFinish)
						{
							foreach (var objStat in mclsUserLesson.DetailsData.WordStatistics.Values)
							{
								if (objStat.EvveVosInARowCount > 0)
								{
									objStat.EvveVosInARowCount -= 1;
								}
							}
							objWrdStat.EvveVosInARowCount = 0;
							mclsUserLesson.DictionaryFinish = false;
							mclsUserLesson.LastDictionaryFinishCancelByDictionaryErrorDate = iUserAnswer.EndDate;
							mclsUserLesson.LastDictionaryFinishCancelByDictionaryErrorWordFormID = objWordForm.ID.Value;
						}
						else
						{
							objWrdStat.EvveVosInARowCount = 0;
						}
					}
					else if (objWrdStat.EvveVosInARowCount < CPolyglotConst.DICTIONARY_EVVEVOSINAROW_COUNT)
					{
						objWrdStat.EvveVosInARowCount += 1;
					}

					// Answer time is capped at TASKANSWER_MAXDURATION before it is added, so one
					// long pause adds at most that cap to Duration.
					spnAnsDur = iUserAnswer.EndDate.Value - iUserAnswer.BeginDate;
					if (spnAnsDur > CPolyglotConst.TASKANSWER_MAXDURATION)
					{
						spnAnsDur = CPolyglotConst.TASKANSWER_MAXDURATION;
					}

					mclsUserLesson.DictionaryStatistics.Duration += spnAnsDur;
					mclsUserLesson.DictionaryStatistics.TasksCount += 1;
					if (iUserAnswer.WordError)
					{
						mclsUserLesson.DictionaryStatistics.WordErrorsCount += 1;
					}
				}

				// Finish is reevaluated only while the dictionary is not finished. The first
				// change to finished queues the congratulation box for BeforeNextQuestionCheck.
				if (mclsUserLesson.DictionaryFinish == false)
				{
					mclsUserLesson.DictionaryFinish = DictionaryFinishCheck();
					if (mclsUserLesson.DictionaryFinish)
					{
						mblnDictionaryFinishNeedMessageBoxShow = true;
					}
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Returning from the purchase page with a purchase chosen starts that purchase for the
		/// selected product and promo code; any other user data is ignored.
		/// </summary>
		public override void AfterNavigatedTo(object iUserData)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iUserData", iUserData } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "AfterNavigatedTo(System.Object)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.OverrideMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				PGPurchasePageDecl1.SPurchasePageResult objResult = iUserData as PGPurchasePageDecl1.SPurchasePageResult;
				if (objResult != null)
				{
					if (objResult.Purchase)
					{
						CPurchaseLogic.Current.PurchaseExecute(objResult.PurchaseOption.ProductID, objResult.PromoCodeID);
					}
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.OverrideMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Only marks the change; GoToNextQuestion applies it to the banner at the next question.
		/// </summary>
		private void PurchaseLogic_OnPurchasesChange(CPurchaseLogic iSender, PurchaseStatesEnum? iPurchaseState)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iSender", iSender }, { "iPurchaseState", iPurchaseState } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "PurchaseLogic_OnPurchasesChange(PGSettingsLogic1.CPurchaseLogic, System.Nullable<AIPortableApplicationService1.PurchaseStatesEnum>)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				mblnPurchaseInfoChange = true;
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Routes a closed message box by its user data. STextToSpeechFinish resumes the
		/// auto-advance path, and SAdRemoveMessage either opens the purchase page or advances. Any
		/// other value is cast to MessageBoxCloseReactionsEnum, so null or user data of another
		/// type throws and ends in AfterBodyProcess.
		/// </summary>
		public override void OnMessageBoxClosed(SMessageBoxButtonSettings iButton, object iUserData)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iButton", iButton }, { "iUserData", iUserData } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "OnMessageBoxClosed(AIPortableService2.SMessageBoxButtonSettings, System.Object)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.OverrideMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				// Text used only for the debug trace.
				string strTmp;
				if (iUserData == null)
				{
					strTmp = "NULL";
				}
				else
				{
					strTmp = iUserData.ToString();
				}
				DebugEventAdd("Before OnMessageBoxClosed " + strTmp);
				if (iUserData is STextToSpeechFinish)
				{
					// Passes DICTIONARY_SAYANSWER_TIMEOUT as the time spent, so
					// TextToSpeechFinishProcess sizes the timer as if speech had run that long.
					TextToSpeechFinishProcess(CPolyglotConst.DICTIONARY_SAYANSWER_TIMEOUT);
				}
				else if (iUserData is SAdRemoveMessage)
				{
					// The purchase page opens when the pressed button's ButtonType is YesNo; any
					// other button advances.
					if (iButton.ButtonType == MessageBoxButtonsEnum.YesNo)
					{
						PGQuestionPage1.CPageCommonLogic.PurchasePageShow(mclsSettings.ApplicationData, mclsSettings.MainStoreProductList, mclsSkinManager.PurchasePageSkinGet(mclsSettings.MainStoreProductList.Items.Count), Callbacks);
					}
					else
					{
						GoToNextQuestion(true);
					}
				}
				else
				{
					MessageBoxCloseReactionsEnum enmReaction = (MessageBoxCloseReactionsEnum)iUserData;
					// OnlyClose advances only from the question layout. With the result panel up
					// the box just closes, and the user moves on from the panel.
					if (enmReaction == MessageBoxCloseReactionsEnum.OnlyClose)
					{
						if (!mblnAnswerCheckResultShow)
						{
							GoToNextQuestion(true);
						}
					}
					else if (enmReaction == MessageBoxCloseReactionsEnum.CloseAndExitFromPage)
					{
						// For the finish box, an OkCancel button type leaves the page, and any
						// other type continues with the next question.
						if (iButton.ButtonType == MessageBoxButtonsEnum.OkCancel)
						{
							Callbacks.Back(null);
						}
						else
						{
							GoToNextQuestion(true);
						}
					}
					else
					{
						GalroRio.CExceptionService.SystemExceptionThrow("Задан неизвестный тип реакции на закрытие сообщения", "Тип реакции", enmReaction);
					}
				}
				DebugEventAdd("After OnMessageBoxClosed " + strTmp);
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.OverrideMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Chooses what to ask next. If the current task has another additional form, that form is
		/// asked. Otherwise a new word is drawn at random from the words still below the limit, or
		/// from all words once the dictionary is finished, and gets a new answer record.
		/// </summary>
		private void NewQuestionExecute()
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = null;

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "NewQuestionExecute()";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				mblnAnswerCheckResultShow = false;

				SWordForm objAdWordForm;
				if (mclsTaskData == null)
				{
					objAdWordForm = null;
				}
				else
				{
					objAdWordForm = NextAdditionalWordFormGet();
				}
				// A null here also covers the first call after SettingsApply, when mclsTaskData is
				// null.
				if (objAdWordForm == null)
				{
					List<SGuid> lstNotFinishedWordIDs = new List<SGuid>();
					if (mclsUserLesson.DictionaryFinish)
					{
						lstNotFinishedWordIDs.AddRange(mclsUserLesson.DetailsData.WordStatistics.Keys);
					}
					else
					{
						foreach (var objStat in mclsUserLesson.DetailsData.WordStatistics.Values)
						{
							if (objStat.EvveVosInARowCount < CPolyglotConst.DICTIONARY_EVVEVOSINAROW_COUNT)
							{
								lstNotFinishedWordIDs.Add(new SGuid(objStat.WordFormID));
							}
						}
					}





					// With more than five candidates, the words of the five newest answers by
					// BeginDate are removed so they don't come straight back. At most five are
					// removed, so at least one candidate stays. Example: eight candidates and
					// recent answers on W1, W1, W2, W3, W4 leave four.
					if (lstNotFinishedWordIDs.Count > 5)
					{
						List<SUserAnswerData> lstSorted = new List<SUserAnswerData>(mclsUserLesson.DetailsData.DictionaryAnswers.Values);
						// Sorted copy, oldest first; the index Count - i - 1 then walks back from
						// the newest answer.
						lstSorted.Sort((iFirstValue, iSecondValue) => iFirstValue.BeginDate.ToUniversalTime().CompareTo(iSecondValue.BeginDate.ToUniversalTime()));

						for (var i = 0; i <= Math.Min(5, mclsUserLesson.DetailsData.DictionaryAnswers.Count) - 1; i++)
						{
							int num = mclsUserLesson.DetailsData.DictionaryAnswers.Count - i - 1;
							SUserAnswerData objUserAnswer = lstSorted[num];

							STask objT;
							if (mclsSettings.LessonData.DictionaryTasks.TryGetValue(new SGuid(objUserAnswer.TaskID), out objT) && objUserAnswer.TaskElements.ContainsKey(objT.TaskElements[0].ID))
							{
								var wrdID = objUserAnswer.TaskElements[objT.TaskElements[0].ID].WordFormID;
								lstNotFinishedWordIDs.Remove(new SGuid(wrdID));
							}
						}
					}


					int rndWrdIndex = mclsRandom.Next(lstNotFinishedWordIDs.Count);
					// The task comes from the word form index, so a form drawn from a word set
					// maps to that set's task.
					mclsTaskData = mdicTaskByWordFormIDs[lstNotFinishedWordIDs[rndWrdIndex]];

					// Fresh record: not saved to storage, BeginDate set to now, and a task element
					// entry holding the drawn form, which CurrentTaskWordFormGet reads for
					// word-set tasks.
					mclsAnswerData = new SUserAnswerData();
					mclsAnswerData.DeviceID = mclsSettings.ApplicationData.DeviceID;
					mclsAnswerData.SaveToStorage = false;
					mclsAnswerData.ID = System.Guid.NewGuid();
					mclsAnswerData.BeginDate = DateTime.UtcNow;
					mclsAnswerData.TaskID = mclsTaskData.ID.Value;
					SUserAnswerTaskElementData objUserAnswerElement = new SUserAnswerTaskElementData();
					objUserAnswerElement.TaskElementID = mclsTaskData.TaskElements[0].ID.Value;
					objUserAnswerElement.WordFormID = lstNotFinishedWordIDs[rndWrdIndex].Value;
					mclsAnswerData.TaskElements.Add(new SGuid(objUserAnswerElement.TaskElementID), objUserAnswerElement);

					menmCurrentTaskAdditionalWordForm = null;
				}
				else
				{
					// The task, record and statistics word stay the same; only the asked form
					// changes.
					menmCurrentTaskAdditionalWordForm = objAdWordForm.FormType;
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Brings every control in line with the current state. iButtonsRefresh rebuilds the answer
		/// buttons in the question layout, iButtonRefreshWithAnimation is passed on to that
		/// rebuild, and iQuestionTextRefresh asks the translation logic for new question text.
		/// </summary>
		private void ControlsDataRefresh(bool iButtonsRefresh, bool iButtonRefreshWithAnimation, bool iQuestionTextRefresh)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iButtonsRefresh", iButtonsRefresh }, { "iButtonRefreshWithAnimation", iButtonRefreshWithAnimation }, { "iQuestionTextRefresh", iQuestionTextRefresh } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "ControlsDataRefresh(System.Boolean, System.Boolean, System.Boolean)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				if (iQuestionTextRefresh)
				{
					string strQuestion = QuestionTextGet();
					mclsTask.QuestionTextSet(strQuestion, mclsSettings.LessonData.HasLongTasks);
				}

				SAnswerSkinData objAnSkinData = UserAnswerDataGet();
				mclsAnswer.DataRefresh(objAnSkinData);

				// Result layout: the result panel appears, and phonetics appears when the logic
				// returns text. The buttons are disabled and animated away, and clearing the
				// postpone flag stops a pending Android show from bringing them back.
				if (mblnAnswerCheckResultShow)
				{
					SAnswerResultSkinData objAnRes = new SAnswerResultSkinData();
					objAnRes.TextGrade = string.Empty;
					objAnRes.GradeType = null;

					// With auto-advance on, a evvevo gets no result panel, since the timer
					// moves on by itself. Errors always show it.
					if (mclsSettings.ApplicationData.CurrentUser.AutoGoToNextTask == false || mclsAnswerData.GrammaticError || mclsAnswerData.WordError)
					{
						objAnRes.GoToNextTaskButtonVisible = true;
						objAnRes.SayAnswerButtonVisible = true;
						mclsAnswerResult.DataRefresh(objAnRes);

						mclsAnswerResult.Opacity = 0;
						mclsAnswerResult.Visible = true;
						mclsAnswerResult.AnimatedShow();
					}


					if (mclsPhonetics != null)
					{
						var strPhT = PhoneticsTextGet();
						if (strPhT != null)
						{
							mclsPhonetics.PhoneticsTextSet(strPhT, false);
							mclsPhonetics.Opacity = 0;
							mclsPhonetics.Visible = true;

							mclsPhonetics.AnimatedShow();
						}
					}


					mclsPageCaption.CaptionSet(null);

					mclsAnswerButtons.Enabled = false;
					mblnAnswerButtonsPostponeEnabled = false;
					mclsAnswerButtons.AnimatedHide();
				}
				else
				{
					mclsPageCaption.CaptionSet(null);

					if (mclsPhonetics != null)
					{
						mclsPhonetics.Visible = false;
					}
					mclsAnswerResult.Visible = false;
					mclsAnswerResult.Enabled = false;
					if (iButtonsRefresh)
					{
						SAnswerButtonsData objButtons = AnswerButtonsDataGet();
						mclsAnswerButtons.DataRefresh(objButtons, iButtonRefreshWithAnimation);
					}
				}

				// The caption and help button are set last and override the CaptionSet(null) calls
				// above. A word whose counter is 0, or one where help was used, shows its answer
				// in the caption with no help button. Otherwise the caption is empty and the help
				// button is offered. In the result layout the help button is hidden.
				var objCurWordForm = CurrentWordFormGet();
				var objCurTaskWordForm = CurrentTaskWordFormGet();
				var curTaskWrdStat = mclsUserLesson.DetailsData.WordStatistics[objCurTaskWordForm.ID];


				if (mblnAnswerCheckResultShow)
				{
					mclsAnswerHelp.Visible = false;
					mclsAnswerHelp.Enabled = false;
				}
				else if (curTaskWrdStat.EvveVosInARowCount == 0 || mblnHelpShow)
				{
					mclsPageCaption.CaptionSet(objCurWordForm.Value);

					mclsAnswerHelp.Visible = false;
					mclsAnswerHelp.Enabled = false;
				}
				else
				{
					mclsPageCaption.CaptionSet(null);

					mclsAnswerHelp.Visible = true;
					mclsAnswerHelp.Enabled = true;
				}


				// The progress value is computed from the lesson's progress record by the shared
				// calculator.
				double dblPrVal = CPolyglotCommonLogic.DictionaryPage1ProgressValueCalculate(mclsUserLesson);
				mclsProgress.ProgressValueSet(dblPrVal);
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Normal end of speech: the actual time spent is passed on.
		/// </summary>
		private void CTextToSpeech_OnSpeechEnded(IPlatformSpecificTextToSpeech iSender, string iText, TimeSpan iTimeSpent)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iSender", iSender }, { "iText", iText }, { "iTimeSpent", iTimeSpent } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "CTextToSpeech_OnSpeechEnded(AIPortableTextToSpeech1.IPlatformSpecificTextToSpeech, System.String, System.TimeSpan)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				DebugEventAdd("Before CTextToSpeech_OnSpeechEnded");
				TextToSpeechFinishProcess(iTimeSpent);
				DebugEventAdd("After CTextToSpeech_OnSpeechEnded");
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InstanceMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// After a spoken answer, with auto-advance on and BeforeNextQuestionCheck passing, starts
		/// the timer so the advance comes about 1000 ms after speech began. Example: speech of 300
		/// ms gives a 700 ms interval, and 1500 ms gives 1 ms. Nothing happens in the question
		/// layout.
		/// </summary>
		private void TextToSpeechFinishProcess(TimeSpan iTimeSpent)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iTimeSpent", iTimeSpent } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "TextToSpeechFinishProcess(System.TimeSpan)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				if (mblnAnswerCheckResultShow && mclsSettings.ApplicationData.CurrentUser.AutoGoToNextTask && BeforeNextQuestionCheck())
				{
					TimeSpan spn;
					if (iTimeSpent.TotalMilliseconds < 1000)
					{
						spn = TimeSpan.FromMilliseconds(1000).Subtract(iTimeSpent);
					}
					else
					{
						spn = TimeSpan.FromMilliseconds(1);
					}
					mclsAutoGoToNextTaskTimer.IntervalSet(spn);
					mclsAutoGoToNextTaskTimer.Start();
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Builds the buttons when the task has no choice lists. The correct form comes first as
		/// the only required Answer button. Then come the word's other forms whose types the lesson
		/// lists as additional, then up to four forms from the task's word set, then forms from all
		/// dictionary tasks up to iChoiceButtonsMaxCount. Synonyms of the answer are excluded by
		/// ID, and buttons must differ by ID and text. Only the last phase checks the maximum.
		/// </summary>
		private SAnswerButtonsData DefaultAlgoritmAnswerButtonsDataGet(int iChoiceButtonsMaxCount)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iChoiceButtonsMaxCount", iChoiceButtonsMaxCount } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "DefaultAlgoritmAnswerButtonsDataGet(System.Int32)";
			SAnswerButtonsData _result = null;
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				int intElementCount = 0;
				var objCurTaskWordForm = CurrentTaskWordFormGet();
				var objCurWordForm = CurrentWordFormGet();
				HashSet<SGuid> hstIncludedWordIDs = new HashSet<SGuid>();
				HashSet<string> hstIncludedWordValues = new HashSet<string>();

				_result = new SAnswerButtonsData();
				_result.IsRandomArrangeGroupButtons = true;
				SAnswerButtonsGroupData objGr = new SAnswerButtonsGroupData();
				objGr.IsRandomArrangeButtons = true;
				objGr.Position = 0;
				_result.Groups.Add(objGr);
				SAnswerButtonData objButton = new SAnswerButtonData();
				objButton.ButtonType = AnswerButtonTypesEnum.Answer;
				objButton.IsRequired = true;
				objButton.Caption = objCurWordForm.Value;
				objButton.Enabled = true;
				objButton.Position = 0;
				objGr.Buttons.Add(objButton);

				mdicAnswerElements.Add(objButton, objCurWordForm.ID.Value);
				hstIncludedWordIDs.Add(objCurWordForm.ID);
				hstIncludedWordValues.Add(objCurWordForm.Value);
				intElementCount++;



				List<SWordSet> lstSynSets;
				if (mdicSynonymSets.TryGetValue(objCurWordForm.ID, out lstSynSets))
				{
					foreach (var wSet in lstSynSets)
					{
						foreach (var id in wSet.Items.Keys)
						{
							hstIncludedWordIDs.Add(id);
						}
					}
				}

				HashSet<WordFormTypesEnum> hstAdFormTypes = new HashSet<WordFormTypesEnum>();
				foreach (var objA in mclsSettings.LessonData.DictionaryAdditionalWordForms)
				{
					hstAdFormTypes.Add(objA.FormType);
				}
				// Example: with lesson additional types A and B, and a word with an untyped base
				// form and forms of types A, B and C, the A and B forms become buttons while C and
				// the base form don't.
				foreach (var objAF in mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.WordsByWordFormID[objCurWordForm.ID].WordForms)
				{
					if (objAF.FormType != null && !hstIncludedWordIDs.Contains(objAF.ID) && !hstIncludedWordValues.Contains(objAF.Value) && hstAdFormTypes.Contains(objAF.FormType.Value))
					{
						SAnswerButtonData objBtn = new SAnswerButtonData();
						objBtn.Caption = objAF.Value;
						objBtn.Enabled = true;
						objBtn.Position = objGr.Buttons.Count;
						objBtn.ButtonType = AnswerButtonTypesEnum.SimpleChoice;
						objGr.Buttons.Add(objBtn);

						mdicAnswerElements.Add(objBtn, objAF.ID.Value);
						hstIncludedWordIDs.Add(objAF.ID);
						hstIncludedWordValues.Add(objAF.Value);
						intElementCount++;
					}
				}









				if (mclsTaskData.TaskElements[0].WordSetID != null)
				{
					SWordSet objWSet = mclsSettings.LessonData.WordSets[mclsTaskData.TaskElements[0].WordSetID];
					List<SGuid> lstIds = new List<SGuid>();
					foreach (var id in objWSet.Items.Keys)
					{
						SWordForm objWF = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.WordForms[id];
						if (!hstIncludedWordIDs.Contains(id) && !hstIncludedWordValues.Contains(objWF.Value))
						{
							lstIds.Add(id);
						}
					}

					// Up to four shuffled forms of the set, skipping text already used. Example: a
					// set with six eligible forms adds four.
					lstIds = CPolyglotCommonLogic.RandomArrangeElementsGet(mclsRandom, lstIds);
					int intMax = Math.Min(4, lstIds.Count);
					int intAdded = 0;
					for (var i = 0; i <= lstIds.Count - 1; i++)
					{
						SWordForm objWF = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.WordForms[lstIds[i]];

						// Checked again inside the loop because two forms in this list can share
						// the same text; the first one added wins.
						if (!hstIncludedWordValues.Contains(objWF.Value))
						{
							SAnswerButtonData objBtn = new SAnswerButtonData();
							objBtn.Caption = objWF.Value;
							objBtn.Enabled = true;
							objBtn.Position = objGr.Buttons.Count;
							objBtn.ButtonType = AnswerButtonTypesEnum.SimpleChoice;
							objGr.Buttons.Add(objBtn);

							mdicAnswerElements.Add(objBtn, objWF.ID.Value);
							hstIncludedWordIDs.Add(objWF.ID);
							hstIncludedWordValues.Add(objWF.Value);
							intElementCount++;
							intAdded++;
						}

						if (intAdded >= intMax)
						{
							break;
						}
					}
				}

				// Fill phase. A form can appear twice in lstIds when two tasks share it, and the
				// text check inside the loop skips the second copy. Example: a maximum of 6 with 3
				// buttons so far allows up to 3 more.
				if (intElementCount < iChoiceButtonsMaxCount)
				{
					List<SGuid> lstIds = new List<SGuid>();
					foreach (var objT in mclsSettings.LessonData.DictionaryTasks.Values)
					{
						if (objT.TaskElements[0].WordFormID != null)
						{
							SWordForm objWF = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.WordForms[objT.TaskElements[0].WordFormID];
							if (!hstIncludedWordIDs.Contains(objWF.ID) && !hstIncludedWordValues.Contains(objWF.Value))
							{
								lstIds.Add(objT.TaskElements[0].WordFormID);
							}
						}
						else
						{
							SWordSet objWSet = mclsSettings.LessonData.WordSets[objT.TaskElements[0].WordSetID];
							foreach (var id in objWSet.Items.Keys)
							{
								SWordForm objWF = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.WordForms[id];
								if (!hstIncludedWordIDs.Contains(id) && !hstIncludedWordValues.Contains(objWF.Value))
								{
									lstIds.Add(id);
								}
							}
						}
					}

					lstIds = CPolyglotCommonLogic.RandomArrangeElementsGet(mclsRandom, lstIds);
					int intMax = Math.Min(iChoiceButtonsMaxCount - intElementCount, lstIds.Count);
					int intAdded = 0;
					for (var i = 0; i <= lstIds.Count - 1; i++)
					{
						SWordForm objWF = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.WordForms[lstIds[i]];

						if (!hstIncludedWordValues.Contains(objWF.Value))
						{
							SAnswerButtonData objBtn = new SAnswerButtonData();
							objBtn.Caption = objWF.Value;
							objBtn.Enabled = true;
							objBtn.Position = objGr.Buttons.Count;
							objBtn.ButtonType = AnswerButtonTypesEnum.SimpleChoice;
							objGr.Buttons.Add(objBtn);

							mdicAnswerElements.Add(objBtn, objWF.ID.Value);
							hstIncludedWordIDs.Add(objWF.ID);
							hstIncludedWordValues.Add(objWF.Value);
							intElementCount++;
							intAdded++;
						}

						if (intAdded >= intMax)
						{
							break;
						}
					}
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
			return _result;
		}

		/// <summary>
		/// Builds the buttons when the task has choice lists. The correct form comes first. Each
		/// list, in Position order, then adds a random pick of up to MinSelectedWordCount forms
		/// while room lasts, and unpicked forms go to a pool. Finally random pool forms fill the
		/// group up to iChoiceButtonsMaxCount.
		/// </summary>
		private SAnswerButtonsData DefaultAlgoritmAnswerButtonsDataGet2(int iChoiceButtonsMaxCount)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iChoiceButtonsMaxCount", iChoiceButtonsMaxCount } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "DefaultAlgoritmAnswerButtonsDataGet2(System.Int32)";
			SAnswerButtonsData _result = null;
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				int intElementCount = 0;
				var objCurTaskWordForm = CurrentTaskWordFormGet();
				var objCurWordForm = CurrentWordFormGet();
				HashSet<SGuid> hstIncludedWordIDs = new HashSet<SGuid>();
				HashSet<string> hstIncludedWordValues = new HashSet<string>();

				_result = new SAnswerButtonsData();
				_result.IsRandomArrangeGroupButtons = true;
				SAnswerButtonsGroupData objGr = new SAnswerButtonsGroupData();
				objGr.IsRandomArrangeButtons = true;
				objGr.Position = 0;
				_result.Groups.Add(objGr);
				SAnswerButtonData objButton = new SAnswerButtonData();
				objButton.ButtonType = AnswerButtonTypesEnum.Answer;
				objButton.IsRequired = true;
				objButton.Caption = objCurWordForm.Value;
				objButton.Enabled = true;
				objButton.Position = 0;
				objGr.Buttons.Add(objButton);

				mdicAnswerElements.Add(objButton, objCurWordForm.ID.Value);
				hstIncludedWordIDs.Add(objCurWordForm.ID);
				hstIncludedWordValues.Add(objCurWordForm.Value);
				intElementCount++;

				List<SWordSet> lstSynSets;
				if (mdicSynonymSets.TryGetValue(objCurWordForm.ID, out lstSynSets))
				{
					foreach (var wSet in lstSynSets)
					{
						foreach (var id in wSet.Items.Keys)
						{
							hstIncludedWordIDs.Add(id);
						}
					}
				}

				List<SGuid> lstRemainderIDs = new List<SGuid>();
				// Sorts the choice lists in place on the task, which changes the lesson data.
				mclsTaskData.TaskElements[0].ChoiceLists.Sort((iFirstValue, iSecondValue) => iFirstValue.Position.CompareTo(iSecondValue.Position));
				foreach (var objCh in mclsTaskData.TaskElements[0].ChoiceLists)
				{
					var objWSet = mclsSettings.LessonData.WordSets[objCh.WordSetID];
					List<SGuid> lstIds = new List<SGuid>();
					// Eligible forms are reserved at once, shown or not, so a form in two lists
					// belongs to the earlier list and the pool holds no duplicates by ID or text.
					foreach (var id in objWSet.Items.Keys)
					{
						SWordForm objWF = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.WordForms[id];
						if (!hstIncludedWordIDs.Contains(id) && !hstIncludedWordValues.Contains(objWF.Value))
						{
							lstIds.Add(id);
							hstIncludedWordIDs.Add(id);
							hstIncludedWordValues.Add(objWF.Value);
						}
					}

					// Example: maximum 5, list L1 with minimum 2 and four eligible forms, and list
					// L2 with minimum 0 and three. The correct button plus two from L1 make 3, the
					// pool gets L1's other two and L2's three, and the fill adds 2, giving 5.
					if (objCh.MinSelectedWordCount > 0)
					{
						lstIds = CPolyglotCommonLogic.RandomArrangeElementsGet(mclsRandom, lstIds);
						int min = Math.Min(objCh.MinSelectedWordCount, lstIds.Count);
						min = Math.Min(min, iChoiceButtonsMaxCount - intElementCount);
						for (var i = 0; i <= min - 1; i++)
						{
							SWordForm objWF = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.WordForms[lstIds[i]];

							SAnswerButtonData objBtn = new SAnswerButtonData();
							objBtn.Caption = objWF.Value;
							objBtn.Enabled = true;
							objBtn.Position = objGr.Buttons.Count;
							objBtn.ButtonType = AnswerButtonTypesEnum.SimpleChoice;
							objGr.Buttons.Add(objBtn);

							mdicAnswerElements.Add(objBtn, objWF.ID.Value);
							intElementCount++;
						}
						// Forms beyond the picked ones go to the pool for the fill phase.
						for (var i = min; i <= lstIds.Count - 1; i++)
						{
							lstRemainderIDs.Add(lstIds[i]);
						}
					}
					else
					{
						lstRemainderIDs.AddRange(lstIds);
					}
				}

				if (intElementCount < iChoiceButtonsMaxCount)
				{
					// The pool is shuffled once and the first forms that fit are taken; no text
					// check is needed because reservation already removed repeats.
					lstRemainderIDs = CPolyglotCommonLogic.RandomArrangeElementsGet(mclsRandom, lstRemainderIDs);
					int intMax = Math.Min(iChoiceButtonsMaxCount - intElementCount, lstRemainderIDs.Count);
					for (var i = 0; i <= intMax - 1; i++)
					{
						intElementCount++;

						SWordForm objWF = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.WordForms[lstRemainderIDs[i]];

						SAnswerButtonData objBtn = new SAnswerButtonData();
						objBtn.Caption = objWF.Value;
						objBtn.Enabled = true;
						objBtn.Position = objGr.Buttons.Count;
						objBtn.ButtonType = AnswerButtonTypesEnum.SimpleChoice;
						objGr.Buttons.Add(objBtn);

						mdicAnswerElements.Add(objBtn, objWF.ID.Value);
					}
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
			return _result;
		}

		/// <summary>
		/// Starts a fresh button-to-form map and picks the builder by whether the task's first
		/// element has choice lists. Both builders fill the map as they add buttons.
		/// </summary>
		private SAnswerButtonsData AnswerButtonsDataGet()
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = null;

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "AnswerButtonsDataGet()";
			SAnswerButtonsData _result = null;
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				mdicAnswerElements = new Dictionary<SAnswerButtonData, System.Guid>();

				if (mclsTaskData.TaskElements[0].ChoiceLists.Count == 0)
				{
					_result = DefaultAlgoritmAnswerButtonsDataGet(mclsSettings.ApplicationData.ChoiceButtonsMaxCount);
				}
				else
				{
					_result = DefaultAlgoritmAnswerButtonsDataGet2(mclsSettings.ApplicationData.ChoiceButtonsMaxCount);
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
			return _result;
		}

		/// <summary>
		/// Data for the answer area, always marked unchecked. In the question layout the text is
		/// blank. In the result layout, with the record holding its one element, it shows the form
		/// just asked, which in an additional-form round is that form.
		/// </summary>
		private SAnswerSkinData UserAnswerDataGet()
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = null;

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "UserAnswerDataGet()";
			SAnswerSkinData _result = null;
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				_result = new SAnswerSkinData();
				_result.IsLongText = mclsSettings.LessonData.HasLongTasks;
				_result.AnswerCheck = AnswerStatesEnum.NotCheck;
				if (mclsAnswerData.AnswerElements.Count == 1 && mblnAnswerCheckResultShow == true)
				{
					SWordForm objWF = CurrentWordFormGet();
					_result.AnswerText = objWF.Value;
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
			return _result;
		}

		/// <summary>
		/// The form being asked now: the task word's form of the current additional type, or else
		/// the base form. NextAdditionalWordFormGet picks only types the word has, so the loop
		/// finds a match for them.
		/// </summary>
		private SWordForm CurrentWordFormGet()
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = null;

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "CurrentWordFormGet()";
			SWordForm _result = null;
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				if (menmCurrentTaskAdditionalWordForm != null)
				{
					var objCurTaskWrdForm = CurrentTaskWordFormGet();
					foreach (var objWF in mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.WordsByWordFormID[objCurTaskWrdForm.ID].WordForms)
					{
						// Forms without a FormType, such as the base form, are skipped.
						if (objWF.FormType != null && objWF.FormType.Value == menmCurrentTaskAdditionalWordForm.Value)
						{
							_result = objWF;
							break;
						}
					}
				}
				else
				{
					_result = CurrentTaskWordFormGet();
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
			return _result;
		}

		/// <summary>
		/// Base form of the task: either the task element's fixed form, or for a word-set task the
		/// form NewQuestionExecute stored in the record's task elements.
		/// </summary>
		private SWordForm CurrentTaskWordFormGet()
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = null;

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "CurrentTaskWordFormGet()";
			SWordForm _result = null;
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				if (mclsTaskData.TaskElements[0].WordFormID != null)
				{
					_result = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.WordForms[mclsTaskData.TaskElements[0].WordFormID];
				}
				else
				{
					_result = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.WordForms[new SGuid(mclsAnswerData.TaskElements[mclsTaskData.TaskElements[0].ID].WordFormID)];
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
			return _result;
		}

		/// <summary>
		/// Question text comes from the task's translation logic. The logic is created by name on
		/// first use, initialised with the application data and content ID, and cached per
		/// TranslationLogicID; it receives the task, the current additional form, the lesson ID and
		/// the answer record.
		/// </summary>
		private string QuestionTextGet()
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = null;

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "QuestionTextGet()";
			string _result = null;
			ATranslationLogic objTrLogic = null;
			GalroRio.CException _exception = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				// Same lazy creation as in PhoneticsTextGet; whichever method runs first fills the
				// shared cache.
				if (!mdicTranslationLogics.TryGetValue(mclsTaskData.TranslationLogicID, out objTrLogic))
				{
					STranslationLogic objT = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.TranslationLogics[mclsTaskData.TranslationLogicID];
					objTrLogic = CActivator.ObjectCreate<ATranslationLogic>(objT.LogicAssemblyName, objT.LogicClassName);
					STranslationLogicSettings objTrSettings = new STranslationLogicSettings();
					objTrSettings.ApplicationData = mclsSettings.ApplicationData;
					objTrSettings.ContentShortID = mclsSettings.ContentShortID;
					objTrLogic.Init(objTrSettings);
					mdicTranslationLogics.Add(mclsTaskData.TranslationLogicID, objTrLogic);
				}

				_result = objTrLogic.DictionaryTaskTranslationGet(mclsTaskData, menmCurrentTaskAdditionalWordForm, mclsSettings.LessonData.MainData.ID.Value, mclsAnswerData);
			}
			catch (System.Exception exc)
			{
				_exception = GalroRio.CExceptionService.MethodExceptionCreate(_exceptionHandle, exc);
			}
			finally
			{
				System.Exception _finalException = null;
				try
				{
					_exceptionPreviousCalls = GalroRio.CExceptionService.CompositeExceptionOpen();

					if (_exception != null)
					{
						GalroRio.CExceptionService.ObjectDispose(objTrLogic, true);
					}
				}
				catch (System.Exception exc)
				{
					_finalException = exc;
				}

				GalroRio.CExceptionService.AfterFinalizerProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _finalException, _arrMethodParameters);
			}

			return _result;
		}

		/// <summary>
		/// Transcription comes from the same cached translation logic; a null result keeps the
		/// phonetics panel hidden in ControlsDataRefresh.
		/// </summary>
		private string PhoneticsTextGet()
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = null;

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "PhoneticsTextGet()";
			string _result = null;
			ATranslationLogic objTrLogic = null;
			GalroRio.CException _exception = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				if (!mdicTranslationLogics.TryGetValue(mclsTaskData.TranslationLogicID, out objTrLogic))
				{
					STranslationLogic objT = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.TranslationLogics[mclsTaskData.TranslationLogicID];
					objTrLogic = CActivator.ObjectCreate<ATranslationLogic>(objT.LogicAssemblyName, objT.LogicClassName);
					STranslationLogicSettings objTrSettings = new STranslationLogicSettings();
					objTrSettings.ApplicationData = mclsSettings.ApplicationData;
					objTrSettings.ContentShortID = mclsSettings.ContentShortID;
					objTrLogic.Init(objTrSettings);
					mdicTranslationLogics.Add(mclsTaskData.TranslationLogicID, objTrLogic);
				}

				_result = objTrLogic.DictionaryTaskTranscriptionGet(mclsTaskData, menmCurrentTaskAdditionalWordForm, mclsSettings.LessonData.MainData.ID.Value, mclsAnswerData);
			}
			catch (System.Exception exc)
			{
				_exception = GalroRio.CExceptionService.MethodExceptionCreate(_exceptionHandle, exc);
			}
			finally
			{
				System.Exception _finalException = null;
				try
				{
					_exceptionPreviousCalls = GalroRio.CExceptionService.CompositeExceptionOpen();

					if (_exception != null)
					{
						GalroRio.CExceptionService.ObjectDispose(objTrLogic, true);
					}
				}
				catch (System.Exception exc)
				{
					_finalException = exc;
				}

				GalroRio.CExceptionService.AfterFinalizerProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _finalException, _arrMethodParameters);
			}

			return _result;
		}

		/// <summary>
		/// Smallest width that fits the widest control with its offsets. The background counts
		/// without offsets, the help button by its fixed width, and optional controls only when
		/// present.
		/// </summary>
		private double InternalMinWidthGet(SOffsets iOffsets)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iOffsets", iOffsets } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "InternalMinWidthGet(PGDictionaryPage1.SOffsets)";
			double _result = 0;
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				double dblB = mclsBackground.MinWidthGet();

				double dblC = 0;
				if (mclsPageCaption != null)
				{
					dblC = CPolyglotCommonLogic.ControlMinWidthGet(mclsPageCaption.MinWidthGet(), iOffsets.PageCaptionOffsets);
				}

				double dblLt = CPolyglotCommonLogic.ControlMinWidthGet(mclsLeftToolbar.MinWidthGet(), iOffsets.LeftToolbarOffsets);

				double dblAh = mclsAnswerHelp.FixedWidthGet();

				double dblT = CPolyglotCommonLogic.ControlMinWidthGet(mclsTask.MinWidthGet(), iOffsets.QuestionOffsets);

				double dblAn = CPolyglotCommonLogic.ControlMinWidthGet(mclsAnswer.MinWidthGet(), iOffsets.AnswerOffsets);

				double dblAnB = CPolyglotCommonLogic.ControlMinWidthGet(mclsAnswerButtons.MinWidthGet(), iOffsets.AnswerButtonsOffsets);

				double dblAnR = CPolyglotCommonLogic.ControlMinWidthGet(mclsAnswerResult.MinWidthGet(), iOffsets.AnswerResultOffsets);

				double dblPr = CPolyglotCommonLogic.ControlMinWidthGet(mclsProgress.MinWidthGet(), iOffsets.ProgressOffsets);


				_result = Math.Max(_result, dblB);
				_result = Math.Max(_result, dblC);
				// The help button is centred, so it clears a left toolbar of width Lt only if (W -
				// Ah) / 2 ≥ Lt, that is W ≥ 2·Lt + Ah. Example: a 60 toolbar and an 80 help button
				// need at least 200.
				_result = Math.Max(_result, dblLt * 2 + dblAh);
				_result = Math.Max(_result, dblT);
				_result = Math.Max(_result, dblAn);
				_result = Math.Max(_result, dblAnB);
				_result = Math.Max(_result, dblAnR);
				_result = Math.Max(_result, dblPr);


				if (mclsPhonetics != null)
				{
					double dblPhs = CPolyglotCommonLogic.ControlMinWidthGet(mclsPhonetics.MinWidthGet(), iOffsets.PhoneticsOffsets);
					_result = Math.Max(_result, dblPhs);
				}
				
				if(mclsAdBanner != null)
				{
					double dblAdb = mclsAdBanner.MinWidthGet();
					_result = Math.Max(_result, dblAdb);
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
			return _result;
		}

		/// <summary>
		/// Smallest height for iWidth, summed from top to bottom. It adds the taller of caption and
		/// toolbar, then question and answer with their top offsets. Then comes the taller of the
		/// button block and the result block, since only one shows at a time, then progress with
		/// both offsets and the banner. The total is never less than the background's height.
		/// Example: caption 40, toolbar 50, question 10 + 100, answer 10 + 60, buttons 200 + 10
		/// against result 150 + 10, progress 20 + 5 + 5 and no banner give 50 + 110 + 70 + 210 + 30
		/// = 470.
		/// </summary>
		private double InternalMinHeightGet(double iWidth, SOffsets iOffsets)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iWidth", iWidth }, { "iOffsets", iOffsets } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "InternalMinHeightGet(System.Double, PGDictionaryPage1.SOffsets)";
			double _result = 0;
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				double dblB = mclsBackground.MinHeightGet(iWidth);

				double dblC = 0;
				if (mclsPageCaption != null)
				{
					dblC = CPolyglotCommonLogic.ControlMinHeightGet(mclsPageCaption.MinHeightGet(iWidth), iOffsets.PageCaptionOffsets);
				}

				double dblLt = CPolyglotCommonLogic.ControlMinHeightGet(mclsLeftToolbar.MinHeightGet(iWidth), iOffsets.LeftToolbarOffsets);

				double dblT = mclsTask.FixedHeightGet(iWidth);

				double dblAn = mclsAnswer.FixedHeightGet(iWidth);


				double dblAnB = CPolyglotCommonLogic.ControlMinHeightGet(mclsAnswerButtons.MinHeightGet(iWidth), iOffsets.AnswerButtonsOffsets);

				double dblAnR = CPolyglotCommonLogic.ControlMinHeightGet(mclsAnswerResult.MinHeightGet(iWidth), iOffsets.AnswerResultOffsets);

				double dblPr = CPolyglotCommonLogic.ControlMinHeightGet(mclsProgress.FixedHeightGet(iWidth), iOffsets.ProgressOffsets);

				double dblAdb = 0;
				if(mclsAdBanner != null)
				{
					dblAdb = mclsAdBanner.FixedHeightGet(iWidth);
				}

				// Offsets read with .Value here and below must be supplied by the skin's SOffsets.
				double dblTotal3 = Math.Max(dblAnB + iOffsets.AnswerButtonsOffsets.Offsets.Top.Value, dblAnR + iOffsets.AnswerResultOffsets.Offsets.Top.Value);

				_result = Math.Max(dblC, dblLt)
					+ iOffsets.QuestionOffsets.Offsets.Top.Value + dblT

					+ iOffsets.AnswerOffsets.Offsets.Top.Value + dblAn

					+ dblTotal3

					+ dblPr + iOffsets.ProgressOffsets.Offsets.Bottom.Value + iOffsets.ProgressOffsets.Offsets.Top.Value + dblAdb;

				if (mclsPhonetics != null)
				{
					mclsPhonetics.FixedHeightGet(iWidth);
				}

				_result = Math.Max(_result, dblB);
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
			return _result;
		}

		/// <summary>
		/// Lays the page out only when the size differs from the last one, without a forced layout
		/// update; relayouts triggered by clicks pass true instead.
		/// </summary>
		public override void Resize(double iWidth, double iHeight)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iWidth", iWidth }, { "iHeight", iHeight } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "Resize(System.Double, System.Double)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.OverrideMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				SSize objSize = new SSize(iWidth, iHeight);
				if (!mclsSize.HasValue || mclsSize.Value != objSize)
				{
					mclsSize = objSize;
					InternalResize(mclsSize.Value, false);
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.OverrideMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Places every control for iSize, and iWithLayoutUpdate ends with a forced LayoutUpdate.
		/// The size used is at least the computed minimum, so a small viewport gets a larger
		/// layout.
		/// </summary>
		private void InternalResize(SSize iSize, bool iWithLayoutUpdate)
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = { { "iSize", iSize }, { "iWithLayoutUpdate", iWithLayoutUpdate } };

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "InternalResize(AIPortableService2.SSize, System.Boolean)";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				double dblTop = 0;
				double dblBottom = 0;
				double dblLeft = 0;
				SOffsets objOffsets = mclsSkinManager.OffsetsGet();
				double dblMinWidth = InternalMinWidthGet(objOffsets);
				double dblMinHeight = InternalMinHeightGet(iSize.Width, objOffsets);
				double dblWidth = Math.Max(iSize.Width, dblMinWidth);
				double dblHeight = Math.Max(iSize.Height, dblMinHeight);
				dblBottom = dblHeight;

				SRect objBRect = CPolyglotCommonLogic.ControlPositionGet(0, 0, dblWidth, dblBottom - dblTop, objOffsets.BackgroundOffsets, mclsBackground);
				mclsBackground.SizeAndPositionSet(objBRect);
				mclsBackground.Resize(objBRect.Width, objBRect.Height);

				// Content width is capped at MaxContentWidth and centred, but only in ad mode
				// Everywhere; otherwise the full width is used. Example: width 1000 with a 600 cap
				// gives width 600 at left 200.
				double dblContentWidth = Math.Min(dblWidth, objOffsets.MaxContentWidth.GetValueOrDefault(dblWidth));
				double dblContentLeft = Math.Floor((dblWidth - dblContentWidth) / 2);
				if (CPolyglotCommonLogic.AdModeGet() == AdModesEnum.Everywhere)
				{
					dblWidth = dblContentWidth;
					dblLeft = dblContentLeft;
				}

				SRect objCRect = new SRect();
				if (mclsPageCaption != null)
				{
					objCRect = CPolyglotCommonLogic.ControlPositionGet(dblLeft, dblTop, dblWidth, dblBottom - dblTop, objOffsets.PageCaptionOffsets, mclsPageCaption);
					mclsPageCaption.SizeAndPositionSet(objCRect);
					mclsPageCaption.Resize(objCRect.Width, objCRect.Height);
				}

				SRect objLtRect = CPolyglotCommonLogic.ControlPositionGet(dblLeft, dblTop, dblWidth, dblBottom - dblTop, objOffsets.LeftToolbarOffsets, mclsLeftToolbar);
				mclsLeftToolbar.SizeAndPositionSet(objLtRect);
				mclsLeftToolbar.Resize(objLtRect.Width, objLtRect.Height);

				double dblAhWidth = mclsAnswerHelp.FixedWidthGet();
				double dblAhHeight = mclsAnswerHelp.FixedHeightGet();
				// The help button is centred horizontally at AnswerHelpTopOffset. Example: width
				// 400 and a 60 help button give left 170.
				double dblAhLeft = Math.Round(0.5 * (dblWidth - dblAhWidth));
				double dblAhTop = objOffsets.AnswerHelpTopOffset;
				mclsAnswerHelp.SizeAndPositionSet(dblAhLeft, dblAhTop, dblAhWidth, dblAhHeight);
				mclsAnswerHelp.Resize(dblAhWidth, dblAhHeight);

				// Content starts below the lower of toolbar and help button, and its height is
				// capped at MaxContentHeight and centred in what remains. Example: height 800, top
				// 60 and a 500 cap give a content top of 60 + floor(240 / 2) = 180.
				dblTop = Math.Max(objLtRect.Top + objLtRect.Height, dblAhTop + dblAhHeight);
				double dblContentHeight = Math.Min(dblHeight - dblTop, objOffsets.MaxContentHeight.GetValueOrDefault(dblHeight - dblTop));
				double dblContentTop = dblTop + Math.Floor((dblHeight - dblTop - dblContentHeight) / 2);
				dblTop = dblContentTop;

				if (mclsAdBanner != null)
				{
					SRect objAdbRect = CPolyglotCommonLogic.ControlPositionGet(dblLeft, dblContentTop, dblWidth, dblBottom - dblTop, objOffsets.AdBannerOffsets, mclsAdBanner);
					mclsAdBanner.SizeAndPositionSet(objAdbRect);
					mclsAdBanner.Resize(objAdbRect.Width, objAdbRect.Height);
					// The banner's height plus its top and bottom offsets come off dblBottom, so
					// the controls placed after it end above that line.
					dblBottom -= objAdbRect.Height + objOffsets.AdBannerOffsets.Offsets.Bottom.GetValueOrDefault(0) + objOffsets.AdBannerOffsets.Offsets.Top.GetValueOrDefault(0);
				}

				SRect objPrRect = new SRect();
				// Progress at the bottom shrinks the space from below, and progress at the top
				// pushes the start below it; any other location throws.
				if (objOffsets.ProgressLocation == QuestionPageProgressLocationsEnum.Bottom)
				{
					objPrRect = CPolyglotCommonLogic.ControlPositionGet(dblLeft, dblTop, dblWidth, dblBottom - dblTop, objOffsets.ProgressOffsets, mclsProgress);
					dblBottom -= objPrRect.Height + objOffsets.ProgressOffsets.Offsets.Bottom.GetValueOrDefault(0) + objOffsets.ProgressOffsets.Offsets.Top.GetValueOrDefault(0);
				}
				else if (objOffsets.ProgressLocation == QuestionPageProgressLocationsEnum.Top)
				{
					objPrRect = CPolyglotCommonLogic.ControlPositionGet(dblLeft, dblTop, dblWidth, dblBottom - dblTop, objOffsets.ProgressOffsets, mclsProgress);
					dblTop = objPrRect.Bottom;
				}
				else
				{
					GalroRio.CExceptionService.SystemExceptionThrow("Расположение прогресса не поддерживается", "Расположение прогресса", objOffsets.ProgressLocation);
				}
				mclsProgress.SizeAndPositionSet(objPrRect);
				mclsProgress.Resize(objPrRect.Width, objPrRect.Height);

				// Question and answer stack downward, each starting at the previous one's bottom.
				SRect objTRect = CPolyglotCommonLogic.ControlPositionGet(dblLeft, dblTop, dblWidth, dblBottom - dblTop, objOffsets.QuestionOffsets, mclsTask);
				mclsTask.SizeAndPositionSet(objTRect);
				mclsTask.Resize(objTRect.Width, objTRect.Height);
				dblTop = objTRect.Bottom;

				SRect objAnRect = CPolyglotCommonLogic.ControlPositionGet(dblLeft, dblTop, dblWidth, dblBottom - dblTop, objOffsets.AnswerOffsets, mclsAnswer);
				mclsAnswer.SizeAndPositionSet(objAnRect);
				mclsAnswer.Resize(objAnRect.Width, objAnRect.Height);
				dblTop = objAnRect.Bottom;

				// Only the active layer is placed: either phonetics, if present, followed by the
				// result panel, or the answer buttons.
				if (mblnAnswerCheckResultShow)
				{
					if (mclsPhonetics != null)
					{
						SRect objPhRect = CPolyglotCommonLogic.ControlPositionGet(dblLeft, dblTop, dblWidth, dblBottom - dblTop, objOffsets.PhoneticsOffsets, mclsPhonetics);
						mclsPhonetics.SizeAndPositionSet(objPhRect);
						mclsPhonetics.Resize(objPhRect.Width, objPhRect.Height);
						dblTop = objPhRect.Bottom;
					}

					SRect objAnRRect = CPolyglotCommonLogic.ControlPositionGet(dblLeft, dblTop, dblWidth, dblBottom - dblTop, objOffsets.AnswerResultOffsets, mclsAnswerResult);
					mclsAnswerResult.SizeAndPositionSet(objAnRRect);
					mclsAnswerResult.Resize(objAnRRect.Width, objAnRRect.Height);
				}
				else
				{
					SRect objAnBRect = CPolyglotCommonLogic.ControlPositionGet(dblLeft, dblTop, dblWidth, dblBottom - dblTop, objOffsets.AnswerButtonsOffsets, mclsAnswerButtons);
					mclsAnswerButtons.SizeAndPositionSet(objAnBRect);
					mclsAnswerButtons.Resize(objAnBRect.Width, objAnBRect.Height);
				}

				if (iWithLayoutUpdate)
				{
					this.LayoutUpdate(true);
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.PrivateMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}

		/// <summary>
		/// Releases what SettingsApply created: translation logics, timer and every skin control,
		/// then last the skin manager that produced them. Each field is nulled so a later
		/// SettingsApply would build it again. Each static event detach runs in its own try, and a
		/// failure is added to the composite exception instead of stopping the rest.
		/// </summary>
		void GalroRio.IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			GalroRio.IExceptionHandle _exceptionHandle = this;

			object[,] _arrMethodParameters = null;

			Type _owner = typeof(UCDictionaryPage);
			string _methodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
			System.Exception _exception = null;
			GalroRio.CException _exceptionCallInfo = null;
			GalroRio.CException _exceptionPreviousCalls = null;

			try
			{
				GalroRio.CExceptionService.BeforeBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InterfaceMethod, _exceptionHandle, _owner, _methodName, ref _exceptionPreviousCalls);

				GalroRio.CExceptionService.ObjectDispose(mdicTranslationLogics, true);
				mdicTranslationLogics = null;
				GalroRio.CExceptionService.ObjectDispose(mclsAutoGoToNextTaskTimer, true);
				mclsAutoGoToNextTaskTimer = null;
				GalroRio.CExceptionService.ObjectDispose(mclsBackground, true);
				mclsBackground = null;
				GalroRio.CExceptionService.ObjectDispose(mclsPageCaption, true);
				mclsPageCaption = null;
				GalroRio.CExceptionService.ObjectDispose(mclsLeftToolbar, true);
				mclsLeftToolbar = null;
				GalroRio.CExceptionService.ObjectDispose(mclsAnswerHelp, true);
				mclsAnswerHelp = null;
				GalroRio.CExceptionService.ObjectDispose(mclsTask, true);
				mclsTask = null;
				GalroRio.CExceptionService.ObjectDispose(mclsAnswer, true);
				mclsAnswer = null;
				GalroRio.CExceptionService.ObjectDispose(mclsPhonetics, true);
				mclsPhonetics = null;
				GalroRio.CExceptionService.ObjectDispose(mclsAnswerButtons, true);
				mclsAnswerButtons = null;
				GalroRio.CExceptionService.ObjectDispose(mclsAnswerResult, true);
				mclsAnswerResult = null;
				GalroRio.CExceptionService.ObjectDispose(mclsProgress, true);
				mclsProgress = null;
				GalroRio.CExceptionService.ObjectDispose(mclsAdBanner, true);
				mclsAdBanner = null;
				GalroRio.CExceptionService.ObjectDispose(mclsSkinManager, true);
				mclsSkinManager = null;

				try
				{
					CTextToSpeech.OnSpeechEnded -= CTextToSpeech_OnSpeechEnded;
					CTextToSpeech.OnTimeoutElapsed -= CTextToSpeech_OnTimeoutElapsed;
					CTextToSpeech.OnSpeechFailed -= CTextToSpeech_OnSpeechFailed;
				}
				catch (System.Exception exc)
				{
					GalroRio.CExceptionService.CompositeExceptionElementAdd(_exceptionPreviousCalls, exc);
				}

				try
				{
					CAdManager.OnFullScreenAdClosed -= AdManager_OnFullScreenAdClosed;
				}
				catch (System.Exception exc)
				{
					GalroRio.CExceptionService.CompositeExceptionElementAdd(_exceptionPreviousCalls, exc);
				}
			}
			catch (System.Exception exc)
			{
				_exception = exc;
			}

			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.InterfaceMethod, _exceptionHandle, _exception, _exceptionPreviousCalls, _arrMethodParameters, _exceptionCallInfo);
		}
	}
}
