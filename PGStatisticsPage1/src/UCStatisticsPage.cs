/*
 * Builds a statistics page from skin parts supplied by a configurable skin manager, fills it with
 * per-round task and error counts from the current user's data, and lays the parts out for a given
 * size. SettingsApply must run first: it stores the settings and creates the skin manager, then
 * gets the background, caption, toolbar and statistics skins from it; every later method uses
 * those fields. OnNavigatedTo reloads the statistics data and, once a size is known, repeats the
 * layout. Resize lays the page out only when the size changes and remembers that size in mclsSize.
 * Toolbar clicks either go back or build the answer-history texts, and disposal releases the
 * cached translation logics, the skins and the manager. Every method wraps its body the same way:
 * it catches any exception and passes it, with the method's parameters, to
 * CExceptionService.AfterBodyProcess.
 */
using System;
using System.Collections.Generic;

using AIPortableService2;
using AIPortableApplicationService1;
using GarviViaCommonLogicDecl1;
using GarviViaCommonLogic1;
using PGContentDataDecl1;
using GalroRio;
using PGUserDataDecl1;
using PGLocalizationConstManager1;

namespace PGStatisticsPage1
{
	/// <summary>
	/// Holds its child skins, settings and caches in fields. IChildObjectsDisposeMethod is
	/// implemented explicitly, so ChildObjectsDispose can be called only through that interface.
	/// </summary>
	public class UCStatisticsPage: APageContent, IChildObjectsDisposeMethod
	{
		public UCStatisticsPage()
			: base()
		{
		}
		/// <summary>
		/// Can be called more than once. mclsSettings is replaced on every call, but the manager,
		/// each skin and the translation-logic cache are created only while their field is null.
		/// Later calls therefore keep the existing parts, including the toolbar buttons chosen on
		/// the first call.
		/// </summary>
		public override void SettingsApply(object iSettings)
		{
			IExceptionHandle lclsThis = (IExceptionHandle)this;
			// Name and value pairs of the arguments, handed to AfterBodyProcess together with any
			// caught exception.
			object[,] lvarParameters =
			{
				{ "iSettings", iSettings }
			};
			Type lobjType = typeof(UCStatisticsPage);
			// Signature text passed to BeforeBodyProcess along with the type. Each method in this
			// class keeps its own copy, matching its own parameter list.
			string lstrMethodName = "SettingsApply(System.Object)";
			Exception lclsTryCatchException = null;
			CException lclsOutException = null;
			CException lclsInnerException = null;
			// An exception in the body is caught below and stored, so it does not leave this try.
			// The finally block passes it, or null on success, to AfterBodyProcess, and what
			// happens to the error next is decided there.
			try
			{
				// OnError is the mode used by this class's overridden page members. Private
				// helpers use OnException, event handlers use OnErrorOccurred and disposal uses
				// OnDispose.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnError, lclsThis, lobjType, lstrMethodName, out lclsInnerException);
				if (iSettings == null)
				{
					CExceptionService.SystemExceptionThrow("Настройки не заданы.");
				}
				// A cast to the wrong type throws InvalidCastException, which the catch below
				// stores like any other failure.
				mclsSettings = (SStatisticsPageSettings)iSettings;
				// Both names are required because CActivator builds the manager from an assembly
				// name and a class name.
				if (mclsSettings.SkinManager.AssemblyName == null || mclsSettings.SkinManager.ClassName == null)
				{
					CExceptionService.SystemExceptionThrow("Менеджер скинов не задан.");
				}
				if (mdicTranslationLogics == null)
				{
					mdicTranslationLogics = new Dictionary<SGuid, ATranslationLogic>();
				}
				// The manager must exist before the skins below, since each skin is obtained from
				// it. Its error event is hooked before its settings are applied.
				if (mclsSkinManager == null)
				{
					mclsSkinManager = CActivator.ObjectCreate<ASkinManager>(mclsSettings.SkinManager.AssemblyName, mclsSettings.SkinManager.ClassName);
					mclsSkinManager.OnErrorOccurred += Handler_OnErrorOccurred;
					mclsSkinManager.SettingsApply(mclsSettings.SkinManager.Settings);
				}
				if (mclsBackground == null)
				{
					mclsBackground = mclsSkinManager.BackgroundSkinGet();
					// ChildAppend attaches the skin to the page. The same steps (get from the
					// manager, append, hook the error event) repeat for each skin.
					ChildAppend(mclsBackground);
					mclsBackground.OnErrorOccurred += Handler_OnErrorOccurred;
				}
				if (mclsPageCaption == null)
				{
					mclsPageCaption = mclsSkinManager.PageCaptionSkinGet();
					ChildAppend(mclsPageCaption);
					mclsPageCaption.OnErrorOccurred += Handler_OnErrorOccurred;
					// Caption text is the localized constant converted to upper case with the
					// current culture.
					mclsPageCaption.CaptionSet(CConstManager.StatisticsPageConst.PAGE_CAPTION.ToUpper());
				}
				if (mclsToolbar == null)
				{
					mclsToolbar = mclsSkinManager.ToolbarSkinGet();
					ChildAppend(mclsToolbar);
					mclsToolbar.OnErrorOccurred += Handler_OnErrorOccurred;
					mclsToolbar.OnButtonClick += Toolbar_OnButtonClick;
					// Button positions are taken from the list count before each Add, so Back
					// always gets position 0 and the history button, when added, gets 1.
					SPageCaptionToolbarSkinSettings lclsToolbarSettings = new SPageCaptionToolbarSkinSettings();
					SPageCaptionToolbarButtonSkinSettings lclsBackButton = new SPageCaptionToolbarButtonSkinSettings()
					{
						Position = lclsToolbarSettings.Buttons.Count,
						Type = PageCaptionToolbarButtonTypesEnum.Back
					};
					lclsToolbarSettings.Buttons.Add(lclsBackButton);
					// The answer-history button exists only in Debug runtime mode and only for
					// ExamByRounds statistics. Because the toolbar is built once, a later
					// SettingsApply with another StatisticsType neither adds nor removes it.
					if (CApplication.RuntimeMode == RuntimeModesEnum.Debug && mclsSettings.StatisticsType == StatisticsTypesEnum.ExamByRounds)
					{
						SPageCaptionToolbarButtonSkinSettings lclsAnswersHistoryButton = new SPageCaptionToolbarButtonSkinSettings()
							{
							Position = lclsToolbarSettings.Buttons.Count,
							Type = PageCaptionToolbarButtonTypesEnum.ShowAnswersHistory
							};
						lclsToolbarSettings.Buttons.Add(lclsAnswersHistoryButton);
					}
					mclsToolbar.SettingsApply(lclsToolbarSettings);
				}
				if (mclsStatistics == null)
				{
					mclsStatistics = mclsSkinManager.StatisticsSkinGet();
					ChildAppend(mclsStatistics);
					mclsStatistics.OnErrorOccurred += Handler_OnErrorOccurred;
				}
			}
			catch (Exception lclsException)
			{
				lclsTryCatchException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnError, lclsThis, lclsTryCatchException, lclsInnerException, lvarParameters, lclsOutException);
			}
		}
		/// <summary>
		/// Reloads the data on every navigation; iUserData is only recorded in the parameter list.
		/// </summary>
		public override void OnNavigatedTo(object iUserData)
		{
			IExceptionHandle lclsThis = (IExceptionHandle)this;
			object[,] lvarParameters =
			{
				{ "iUserData", iUserData }
			};
			Type lobjType = typeof(UCStatisticsPage);
			string lstrMethodName = "OnNavigatedTo(System.Object)";
			Exception lclsTryCatchException = null;
			CException lclsOutException = null;
			CException lclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnError, lclsThis, lobjType, lstrMethodName, out lclsInnerException);
				ControlsRefresh();
			}
			catch (Exception lclsException)
			{
				lclsTryCatchException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnError, lclsThis, lclsTryCatchException, lclsInnerException, lvarParameters, lclsOutException);
			}
		}
		/// <summary>
		/// Layout runs on the first call or when the size differs from the stored one. For example,
		/// Resize(800, 600) called twice in a row lays the page out once.
		/// </summary>
		public override void Resize(double iWidth, double iHeight)
		{
			IExceptionHandle lclsThis = (IExceptionHandle)this;
			object[,] lvarParameters =
			{
				{ "iWidth", iWidth },
				{ "iHeight", iHeight }
			};
			Type lobjType = typeof(UCStatisticsPage);
			string lstrMethodName = "Resize(System.Double, System.Double)";
			Exception lclsTryCatchException = null;
			CException lclsOutException = null;
			CException lclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnError, lclsThis, lobjType, lstrMethodName, out lclsInnerException);
				SSize lclsSize = new SSize(iWidth, iHeight);
				if (!mclsSize.HasValue || mclsSize.Value != lclsSize)
				{
					InternalResize(lclsSize);
					// Stored only after InternalResize returns, so ControlsRefresh can repeat the
					// layout with this size and a following call with the same size is skipped.
					mclsSize = lclsSize;
				}
			}
			catch (Exception lclsException)
			{
				lclsTryCatchException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnError, lclsThis, lclsTryCatchException, lclsInnerException, lvarParameters, lclsOutException);
			}
		}
		/// <summary>
		/// Back calls the page callbacks' Back with no data, and ShowAnswersHistory builds the
		/// history texts. Any other button value does nothing.
		/// </summary>
		private void Toolbar_OnButtonClick(PageCaptionToolbarButtonTypesEnum iButton)
		{
			IExceptionHandle lclsThis = (IExceptionHandle)this;
			object[,] lvarParameters =
			{
				{ "iButton", iButton }
			};
			Type lobjType = typeof(UCStatisticsPage);
			string lstrMethodName = "Toolbar_OnButtonClick(GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum)";
			Exception lclsTryCatchException = null;
			CException lclsOutException = null;
			CException lclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnErrorOccurred, lclsThis, lobjType, lstrMethodName, out lclsInnerException);
				if (iButton == PageCaptionToolbarButtonTypesEnum.Back)
				{
					Callbacks.Back(null);
				}
				else if(iButton == PageCaptionToolbarButtonTypesEnum.ShowAnswersHistory)
				{
					AnswersHistoryShow();
				}
			}
			catch (Exception lclsException)
			{
				lclsTryCatchException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnErrorOccurred, lclsThis, lclsTryCatchException, lclsInnerException, lvarParameters, lclsOutException);
			}
		}
		/// <summary>
		/// Builds two plain-text logs for the lesson set as LessonExamID: one of task answers
		/// grouped by attempt, and one of dictionary answers. While building the second, it checks
		/// that each word's tests start with RememberNotRemember.
		/// </summary>
		private void AnswersHistoryShow()
		{
			IExceptionHandle lclsThis = (IExceptionHandle)this;
			object[,] lvarParameters = null;
			Type lobjType = typeof(UCStatisticsPage);
			string lstrMethodName = "AnswersHistoryShow()";
			Exception lclsTryCatchException = null;
			CException lclsOutException = null;
			CException lclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnException, lclsThis, lobjType, lstrMethodName, out lclsInnerException);
				string lstrExamAnswersText = string.Empty;
				string lstrExamAnswersIDText = string.Empty;
				int lintRoundCounter = 0;
				// The rounds are copied into a list so they can be sorted by BeginDate. The dates
				// are compared as stored, without the UTC conversion the statistics methods use.
				List<SUserLessonRoundData> lclsUserRounds = new List<SUserLessonRoundData>(mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].Lessons[mclsSettings.LessonExamID].DetailsData.LessonRounds.Values);
				lclsUserRounds.Sort(delegate(SUserLessonRoundData iFirstValue, SUserLessonRoundData iSecondValue) { return iFirstValue.BeginDate.CompareTo(iSecondValue.BeginDate); });
				foreach (SUserLessonRoundData lclsUserRound in lclsUserRounds)
				{
					// Counting starts at 1, and a blank line goes before every attempt header
					// except the first. For example, three rounds give headers 1, 2 and 3, with
					// blank lines only before 2 and 3.
					++lintRoundCounter;
					if (lintRoundCounter > 1)
					{
						lstrExamAnswersText += Environment.NewLine;
					}
					lstrExamAnswersText += ("Попытка " + lintRoundCounter.ToString() + ": " + lclsUserRound.BeginDate + Environment.NewLine);
					// Answer entries are built from the content lesson together with this round's
					// user answers, then ordered by each answer's own BeginDate.
					List<SAnswerInfo> lclsAnswers = LessonRoundTasksGet(mclsSettings.ApplicationData, mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].Lessons[mclsSettings.LessonExamID], lclsUserRound);
					lclsAnswers.Sort(delegate(SAnswerInfo iFirstValue, SAnswerInfo iSecondValue) { return iFirstValue.AnswerData.BeginDate.CompareTo(iSecondValue.AnswerData.BeginDate); });
					int lintAnswerCounter = 0;
					foreach (SAnswerInfo lclsAnswer in lclsAnswers)
					{
						++lintAnswerCounter;
						string lstrTaskStatusText = string.Empty;
						// WordError wins when both flags are set; an answer with neither flag gets
						// an empty status.
						if (lclsAnswer.AnswerData.WordError)
						{
							lstrTaskStatusText = "WordError";
						}
						else if (lclsAnswer.AnswerData.GrammaticError)
						{
							lstrTaskStatusText = "GrammaticError";
						}
						string lstrTagsText = string.Empty;
						foreach (STag lclsTag in lclsAnswer.TaskData.Tags.Values)
						{
							// Only these four tag types are written, each as "Type: Value"
							// followed by a separator. An answer with none of them leaves the tags
							// column empty.
							if (lclsTag.Type == TagTypesEnum.IsEqual || lclsTag.Type == TagTypesEnum.Remarks || lclsTag.Type == TagTypesEnum.ArticleValue || lclsTag.Type == TagTypesEnum.WordGender)
							{
								lstrTagsText += lclsTag.Type.ToString() + ": " + lclsTag.Value + "|";
							}
						}
						// One line per answer: number, question, answer, answer start time, tags
						// and status, separated by '|'.
						lstrExamAnswersText += (lintAnswerCounter.ToString() + "|" + lclsAnswer.QuestionText + "|" + lclsAnswer.AnswerText + "|" + lclsAnswer.AnswerData.BeginDate + "|" + lstrTagsText + lstrTaskStatusText + Environment.NewLine);
					}
				}
				// Main-form texts of words already seen in a RememberNotRemember test, filled in
				// answer order. Words are keyed by MainForm.OriginalValue, so two meanings with
				// the same main form share one entry.
				HashSet<string> lstrRememberNotRemember = new HashSet<string>();
				SLesson lclsExamLesson = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].Lessons[mclsSettings.LessonExamID];
				// Reading .Value assumes the exam lesson has a DictionaryID. The user's dictionary
				// data is looked up under that ID.
				SUserDictionaryData lobjUserDictionary = mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].Dictionaries[lclsExamLesson.DictionaryID.Value];
				List<SUserDictionaryAnswerData> lclsAnswers2 = new List<SUserDictionaryAnswerData>(lobjUserDictionary.DetailsData.Answers.Values);
				// Dictionary answers are ordered by BeginDate, so the RememberNotRemember check
				// below sees them in the order they were given.
				lclsAnswers2.Sort(delegate(SUserDictionaryAnswerData iFirstValue, SUserDictionaryAnswerData iSecondValue) { return iFirstValue.BeginDate.CompareTo(iSecondValue.BeginDate); });
				int lintAnswerCounter2 = 0;
				foreach (SUserDictionaryAnswerData lclsAnswer in lclsAnswers2)
				{
					++lintAnswerCounter2;
					string lstrTaskStatusText = string.Empty;
					// RememberNotRemember and Dictation answers never get the Error status; any
					// other test type gets it when IsAnswerCorrect is false.
					if (lclsAnswer.TestType != DictionaryTestTypesEnum.RememberNotRemember && 
						lclsAnswer.TestType != DictionaryTestTypesEnum.Dictation && 
						!lclsAnswer.IsAnswerCorrect)
					{
						lstrTaskStatusText = "Error";
					}
					// The meaning is looked up by wrapping TestWordMeaningID in an SGuid, while
					// the per-word statistics further down are indexed by the ID itself.
					SDictionaryWordMeaning lclsTestWordMeaning = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].DictionaryWordMeanings[new SGuid(lclsAnswer.TestWordMeaningID)];
					string lstrTestWordForm = string.Empty;
					// Test and answer word forms are optional and stay empty when their ID has no
					// value.
					if (lclsAnswer.TestWordFormID.HasValue)
					{
						lstrTestWordForm = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].DictionaryWordForms[lclsAnswer.TestWordFormID.Value].OriginalValue;
					}
					string lstrAnswerWordForm = string.Empty;
					if (lclsAnswer.AnswerWordFormID.HasValue)
					{
						lstrAnswerWordForm = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].DictionaryWordForms[lclsAnswer.AnswerWordFormID.Value].OriginalValue;
					}
					// One line per dictionary answer: number, test type, main form, test form,
					// IsRemember, answer form, answer text, start time and status.
					lstrExamAnswersIDText += (lintAnswerCounter2.ToString() + "|" + lclsAnswer.TestType.ToString() + "|" + 
						lclsTestWordMeaning.MainForm.OriginalValue + "|" + 
						lstrTestWordForm + "|" + lclsAnswer.IsRemember.ToString() + "|" + 
						lstrAnswerWordForm + "|" + lclsAnswer.AnswerText + "|" + lclsAnswer.BeginDate + "|" + 
						lstrTaskStatusText + Environment.NewLine);
					SDictionaryWordMeaningStatistics lclsStatistics = lobjUserDictionary.DetailsData.WordMeaningStatistics[lclsAnswer.TestWordMeaningID];
					// Consistency check over the sorted answers: a word may have only one
					// RememberNotRemember answer. Any other test for a word needs either an
					// earlier RememberNotRemember answer in this list or a nonzero
					// RememberNotRememberCount in its statistics. For example, with a count of 0,
					// a Dictation answer dated before the word's RememberNotRemember answer
					// reaches the second SystemExceptionThrow.
					if (lclsAnswer.TestType == DictionaryTestTypesEnum.RememberNotRemember)
					{
						if (lstrRememberNotRemember.Contains(lclsTestWordMeaning.MainForm.OriginalValue))
						{
							CExceptionService.SystemExceptionThrow("Повторный тест RememberNotRemember");
						}
						else
						{
							lstrRememberNotRemember.Add(lclsTestWordMeaning.MainForm.OriginalValue);
						}
					}
					else
					{
						if (!lstrRememberNotRemember.Contains(lclsTestWordMeaning.MainForm.OriginalValue) && lclsStatistics.RememberNotRememberCount == 0)
						{
							CExceptionService.SystemExceptionThrow("Первый тест не RememberNotRemember");
						}
					}
				}
				// Both texts end with one extra line break.
				lstrExamAnswersText += (Environment.NewLine);
				lstrExamAnswersIDText += (Environment.NewLine);
			}
			catch (Exception lclsException)
			{
				lclsTryCatchException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnException, lclsThis, lclsTryCatchException, lclsInnerException, lvarParameters, lclsOutException);
			}
		}
		/// <summary>
		/// Reloads the data, then repeats the layout with the stored size so the skins are placed
		/// for the new content. Before the first Resize, mclsSize is null and only the data is
		/// refreshed.
		/// </summary>
		private void ControlsRefresh()
		{
			IExceptionHandle lclsThis = (IExceptionHandle)this;
			object[,] lvarParameters = null;
			Type lobjType = typeof(UCStatisticsPage);
			string lstrMethodName = "ControlsRefresh()";
			Exception lclsTryCatchException = null;
			CException lclsOutException = null;
			CException lclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnException, lclsThis, lobjType, lstrMethodName, out lclsInnerException);
				StatisticsRefresh();
				if(mclsSize.HasValue)
				{
					InternalResize(mclsSize.Value);
					LayoutUpdate();
				}
			}
			catch (Exception lclsException)
			{
				lclsTryCatchException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnException, lclsThis, lclsTryCatchException, lclsInnerException, lvarParameters, lclsOutException);
			}
		}
		/// <summary>
		/// Chooses the data builder by StatisticsType and hands its result to the statistics skin.
		/// </summary>
		private void StatisticsRefresh()
		{
			IExceptionHandle lclsThis = (IExceptionHandle)this;
			object[,] lvarParameters = null;
			Type lobjType = typeof(UCStatisticsPage);
			string lstrMethodName = "StatisticsRefresh()";
			Exception lclsTryCatchException = null;
			CException lclsOutException = null;
			CException lclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnException, lclsThis, lobjType, lstrMethodName, out lclsInnerException);
				SStatisticsSkinData lobjDarta = null;
				switch (mclsSettings.StatisticsType)
				{
					case StatisticsTypesEnum.LessonByRounds:
						lobjDarta = LessonByRoundsStatisticsGet();
						break;
					case StatisticsTypesEnum.ExamByRounds:
						lobjDarta = ExamByRoundsStatisticsGet();
						break;
					// ExamByLastRounds and any value not listed here go to SystemExceptionThrow
					// with the settings attached as context.
					case StatisticsTypesEnum.ExamByLastRounds:
						CExceptionService.SystemExceptionThrow("Статистика пока не реализована.", "Настройки", mclsSettings);
						break;
					default:
						CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора StatisticsTypesEnum.", "Настройки", mclsSettings);
						break;
				}
				mclsStatistics.DataRefresh(lobjDarta);
			}
			catch (Exception lclsException)
			{
				lclsTryCatchException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnException, lclsThis, lclsTryCatchException, lclsInnerException, lvarParameters, lclsOutException);
			}
		}
		/// <summary>
		/// Same shape as LessonByRoundsStatisticsGet, but reads the user's exam records for the
		/// content instead of the rounds of one lesson.
		/// </summary>
		private SStatisticsSkinData ExamByRoundsStatisticsGet()
		{
			IExceptionHandle lclsThis = (IExceptionHandle)this;
			object[,] lvarParameters = null;
			Type lobjType = typeof(UCStatisticsPage);
			string lstrMethodName = "ExamByRoundsStatisticsGet()";
			SStatisticsSkinData lclsResult = null;
			Exception lclsTryCatchException = null;
			CException lclsOutException = null;
			CException lclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnException, lclsThis, lobjType, lstrMethodName, out lclsInnerException);
				lclsResult = new SStatisticsSkinData();
				List<SUserExamData> lclsUserRounds = new List<SUserExamData>(mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].Exams.Values);
				// Begin dates are compared in UTC, so Local and Utc values are ordered on one time
				// scale.
				lclsUserRounds.Sort(delegate(SUserExamData iFirstValue, SUserExamData iSecondValue) { return iFirstValue.BeginDate.ToUniversalTime().CompareTo(iSecondValue.BeginDate.ToUniversalTime()); });
				foreach (SUserExamData lclsUserRound in lclsUserRounds)
				{
					// Rounds with no tasks are skipped, and Position is the index in the result,
					// so positions stay contiguous. For example, rounds with 5, 0 and 7 tasks give
					// two entries at positions 0 and 1.
					if (lclsUserRound.Statistics.TasksCount > 0)
					{
						SStatisticsRoundSkinData lclsRound = new SStatisticsRoundSkinData()
						{
							Position = lclsResult.Rounds.Count,
							TasksCount = lclsUserRound.Statistics.TasksCount,
							GrammaticErrorsCount = lclsUserRound.Statistics.GrammaticErrorsCount,
							WordErrorsCount = lclsUserRound.Statistics.WordErrorsCount
						};
						lclsResult.Rounds.Add(lclsRound);
					}
				}
			}
			catch (Exception lclsException)
			{
				lclsTryCatchException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnException, lclsThis, lclsTryCatchException, lclsInnerException, lvarParameters, lclsOutException);
			}
			// If an exception was caught and AfterBodyProcess returns, the caller gets whatever
			// was built before the failure, or null if it happened before the data object was
			// created.
			return lclsResult;
		}
		private SStatisticsSkinData LessonByRoundsStatisticsGet()
		{
			IExceptionHandle lclsThis = (IExceptionHandle)this;
			object[,] lvarParameters = null;
			Type lobjType = typeof(UCStatisticsPage);
			string lstrMethodName = "LessonByRoundsStatisticsGet()";
			SStatisticsSkinData lclsResult = null;
			Exception lclsTryCatchException = null;
			CException lclsOutException = null;
			CException lclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnException, lclsThis, lobjType, lstrMethodName, out lclsInnerException);
				lclsResult = new SStatisticsSkinData();
				// Rounds of the lesson set as LessonExamID, taken from the current user's data for
				// ContentShortID and copied into a list for sorting.
				List<SUserLessonRoundData> lclsUserRounds = new List<SUserLessonRoundData>(mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].Lessons[mclsSettings.LessonExamID].DetailsData.LessonRounds.Values);
				lclsUserRounds.Sort(delegate(SUserLessonRoundData iFirstValue, SUserLessonRoundData iSecondValue) { return iFirstValue.BeginDate.ToUniversalTime().CompareTo(iSecondValue.BeginDate.ToUniversalTime()); });
				foreach (SUserLessonRoundData lclsUserRound in lclsUserRounds)
				{
					// Same filtering and numbering as in the exam builder: empty rounds are
					// dropped and positions count only the kept ones.
					if (lclsUserRound.Statistics.TasksCount > 0)
					{
						SStatisticsRoundSkinData lclsRound = new SStatisticsRoundSkinData()
						{
							Position = lclsResult.Rounds.Count,
							TasksCount = lclsUserRound.Statistics.TasksCount,
							GrammaticErrorsCount = lclsUserRound.Statistics.GrammaticErrorsCount,
							WordErrorsCount = lclsUserRound.Statistics.WordErrorsCount
						};
						lclsResult.Rounds.Add(lclsRound);
					}
				}
			}
			catch (Exception lclsException)
			{
				lclsTryCatchException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnException, lclsThis, lclsTryCatchException, lclsInnerException, lvarParameters, lclsOutException);
			}
			return lclsResult;
		}
		/// <summary>
		/// Returns one entry per answer of the round, in the order of the round's Answers values.
		/// Each entry gets its task from iLesson and, when the task exists, its question and answer
		/// text from CPolyglotCommonLogic.
		/// </summary>
		private List<SAnswerInfo> LessonRoundTasksGet(SApplicationData iApplicationData, SLesson iLesson, SUserLessonRoundData iLessonRound)
		{
			IExceptionHandle lclsThis = (IExceptionHandle)this;
			object[,] lvarParameters =
			{
				{ "iApplicationData", iApplicationData },
				{ "iLesson", iLesson },
				{ "iLessonRound", iLessonRound },
			};
			Type lobjType = typeof(UCStatisticsPage);
			string lstrMethodName = "LessonRoundTasksGet(GarviViaCommonLogicDecl1.SApplicationData, PGContentDataDecl1.SLesson, GarviViaCommonLogicDecl1.SUserLessonRoundData)";
			List<SAnswerInfo> lclsResult = null;
			Exception lclsTryCatchException = null;
			CException lclsOutException = null;
			CException lclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnException, lclsThis, lobjType, lstrMethodName, out lclsInnerException);
				lclsResult = new List<SAnswerInfo>();
				foreach(SUserAnswerData lclsAnswerData in iLessonRound.Answers.Values)
				{
					SAnswerInfo lclsAnswer = new SAnswerInfo();
					lclsAnswer.AnswerData = lclsAnswerData;
					// Added before the task lookup, so an answer whose task is not in the lesson
					// still appears, with a placeholder question and a null AnswerText.
					lclsResult.Add(lclsAnswer);
					// SAnswerInfo is a class, so its TaskData field can be filled through out; a
					// miss leaves it null.
					iLesson.Tasks.TryGetValue(new SGuid(lclsAnswerData.TaskID), out lclsAnswer.TaskData);
					if (lclsAnswer.TaskData != null)
					{
						ATranslationLogic lclsTranslationLogic = null;
						// A translation logic is created once per TranslationLogicID, initialized
						// with the settings' application data and kept in mdicTranslationLogics
						// for later answers and calls until disposal. The whole cache is then
						// passed to QuestionTextGet.
						if (!mdicTranslationLogics.TryGetValue(lclsAnswer.TaskData.TranslationLogicID, out lclsTranslationLogic))
						{
							STranslationLogic lclsTranslationLogicData = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.TranslationLogics[lclsAnswer.TaskData.TranslationLogicID];
							lclsTranslationLogic = CActivator.ObjectCreate<ATranslationLogic>(lclsTranslationLogicData.LogicAssemblyName, lclsTranslationLogicData.LogicClassName);
							STranslationLogicSettings lclsTranslationLogicSettings = new STranslationLogicSettings()
							{
								ApplicationData = mclsSettings.ApplicationData
							};
							lclsTranslationLogic.Init(lclsTranslationLogicSettings);
							mdicTranslationLogics.Add(lclsAnswer.TaskData.TranslationLogicID, lclsTranslationLogic);
						}
						lclsAnswer.QuestionText = CPolyglotCommonLogic.QuestionTextGet(false, iLesson.MainData.ID, mdicTranslationLogics, lclsAnswer.TaskData, lclsAnswer.AnswerData,  iApplicationData, iApplicationData.ContentLessons[mclsSettings.ContentShortID]);
						// The answer text is taken from the skin data built for this task and
						// answer.
						SAnswerSkinData lclsAnswerSkinData = CPolyglotCommonLogic.UserAnswerDataGet(iApplicationData, iApplicationData.ContentLessons[mclsSettings.ContentShortID], false, iLesson.HasLongTasks, true, lclsAnswer.TaskData, lclsAnswer.AnswerData);
						lclsAnswer.AnswerText = lclsAnswerSkinData.AnswerText;
					}
					else
					{
						lclsAnswer.QuestionText = "Устаревшее задание";
					}
				}
			}
			catch (Exception lclsException)
			{
				lclsTryCatchException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnException, lclsThis, lclsTryCatchException, lclsInnerException, lvarParameters, lclsOutException);
			}
			return lclsResult;
		}
		/// <summary>
		/// Minimum page height for a width: caption top offset, plus the caption's fixed height at
		/// iSize.Width, plus the gap to the statistics and the bottom offset. The sum is raised to
		/// the background's minimum height if that is larger. For example, offsets 10, 20 and 10
		/// with a 40-high caption give 80, and a background minimum of 100 makes it 100.
		/// </summary>
		private double InternalMinHeightGet(SSize iSize, SOffsets iOffsets)
		{
			IExceptionHandle lclsThis = (IExceptionHandle)this;
			object[,] lvarParameters =
			{
				{ "iSize", iSize },
				{ "iOffsets", iOffsets },
			};
			Type lobjType = typeof(UCStatisticsPage);
			string lstrMethodName = "InternalMinHeightGet(AIPortableService2.SSize, PGStatisticsPage1.SOffsets)";
			double lobjTryCatchResult = 0;
			Exception lclsTryCatchException = null;
			CException lclsOutException = null;
			CException lclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnException, lclsThis, lobjType, lstrMethodName, out lclsInnerException);
				double lintBackHeight = mclsBackground.MinHeightGet(iSize.Width);
				double lintPageCaptionHeight = mclsPageCaption.FixedHeightGet(iSize.Width);
				double lintStatisticsHeight = mclsStatistics.MinHeightGet(iSize.Width);
				lobjTryCatchResult = iOffsets.PageCaptionTopOffset +
					lintPageCaptionHeight +
					iOffsets.StatisticsFromPageCaptionOffset +
					iOffsets.StatisticsFromBottomOffset;
				lobjTryCatchResult = Math.Max(lobjTryCatchResult, lintBackHeight);
			}
			catch (Exception lclsException)
			{
				lclsTryCatchException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnException, lclsThis, lclsTryCatchException, lclsInnerException, lvarParameters, lclsOutException);
			}
			return lobjTryCatchResult;
		}
		/// <summary>
		/// Minimum page width is the largest of four values, never below 0: the background minimum,
		/// the caption minimum plus its side offsets, the toolbar width plus its left offset, and
		/// the statistics minimum plus its side offsets. For example, 300, 250+40, 48+8 and 400+20
		/// give 420.
		/// </summary>
		private double InternalMinWidthGet(SOffsets iOffsets)
		{
			IExceptionHandle lclsThis = (IExceptionHandle)this;
			object[,] lvarParameters =
			{
				{ "iOffsets", iOffsets },
			};
			Type lobjType = typeof(UCStatisticsPage);
			string lstrMethodName = "InternalMinWidthGet(PGStatisticsPage1.SOffsets)";
			double lobjTryCatchResult = 0;
			Exception lclsTryCatchException = null;
			CException lclsOutException = null;
			CException lclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnException, lclsThis, lobjType, lstrMethodName, out lclsInnerException);
				double lintBackWidth = mclsBackground.MinWidthGet();
				double lintPageCaptionWidth = mclsPageCaption.MinWidthGet() + iOffsets.PageCaptionLeftOffset + iOffsets.PageCaptionRightOffset;
				double lintToolbarWidth = mclsToolbar.FixedWidthGet() + iOffsets.LeftToolbarLeftOffset;
				double lintStatisticsWidth = mclsStatistics.MinWidthGet() + iOffsets.StatisticsLeftOffset + iOffsets.StatisticsRightOffset;
				lobjTryCatchResult = Math.Max(lobjTryCatchResult, lintBackWidth);
				lobjTryCatchResult = Math.Max(lobjTryCatchResult, lintPageCaptionWidth);
				lobjTryCatchResult = Math.Max(lobjTryCatchResult, lintToolbarWidth);
				lobjTryCatchResult = Math.Max(lobjTryCatchResult, lintStatisticsWidth);
			}
			catch (Exception lclsException)
			{
				lclsTryCatchException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnException, lclsThis, lclsTryCatchException, lclsInnerException, lvarParameters, lclsOutException);
			}
			return lobjTryCatchResult;
		}
		/// <summary>
		/// Lays the parts out top to bottom using the skin manager's offsets. The working size is
		/// the requested size raised to the two minimums, so a viewport smaller than those minimums
		/// gets the parts laid out at the minimum size instead.
		/// </summary>
		private void InternalResize(SSize iSize)
		{
			IExceptionHandle lclsThis = (IExceptionHandle)this;
			object[,] lvarParameters =
			{
				{ "iSize", iSize }
			};
			Type lobjType = typeof(UCStatisticsPage);
			string lstrMethodName = "InternalResize(AIPortableService2.SSize)";
			Exception lclsTryCatchException = null;
			CException lclsOutException = null;
			CException lclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnException, lclsThis, lobjType, lstrMethodName, out lclsInnerException);
				SOffsets lclsOffsets = mclsSkinManager.OffsetsGet();
				double lintInternalMinWidth = InternalMinWidthGet(lclsOffsets);
				double lintInternalMinHeight = InternalMinHeightGet(iSize, lclsOffsets);
				double lobjResizeWidth = Math.Max(iSize.Width, lintInternalMinWidth);
				double lobjResizeHeight = Math.Max(iSize.Height, lintInternalMinHeight);
				// The background is placed at the viewport size but resized to the working size.
				mclsBackground.SizeAndPositionSet(0, 0, iSize.Width, iSize.Height);
				mclsBackground.Resize(lobjResizeWidth, lobjResizeHeight);
				double lintPageCaptionLeft = lclsOffsets.PageCaptionLeftOffset;
				double lintPageCaptionTop = lclsOffsets.PageCaptionTopOffset;
				// The caption spans the working width between its left and right offsets. Its
				// height is measured for that narrower width, which can differ from the height
				// InternalMinHeightGet measured at the full width.
				double lobjPageCaptionWidth = lobjResizeWidth - lintPageCaptionLeft - lclsOffsets.PageCaptionRightOffset;
				double lintPageCaptionHeight = mclsPageCaption.FixedHeightGet(lobjPageCaptionWidth);
				mclsPageCaption.SizeAndPositionSet(lintPageCaptionLeft, lintPageCaptionTop, lobjPageCaptionWidth, lintPageCaptionHeight);
				mclsPageCaption.Resize(lobjPageCaptionWidth, lintPageCaptionHeight);
				// The toolbar keeps its own fixed size at its own offsets, independent of the
				// caption's position.
				double lintToolbarWidth = mclsToolbar.FixedWidthGet();
				double lintToolbarHeight = mclsToolbar.FixedHeightGet(lintToolbarWidth);
				double lintToolbarLeft = lclsOffsets.LeftToolbarLeftOffset;
				double lintToolbarTop = lclsOffsets.LeftToolbarTopOffset;
				mclsToolbar.SizeAndPositionSet(lintToolbarLeft, lintToolbarTop, lintToolbarWidth, lintToolbarHeight);
				mclsToolbar.Resize(lintToolbarWidth, lintToolbarHeight);
				double lintMaxWidth = (lclsOffsets.MaxWidth.HasValue) ? lclsOffsets.MaxWidth.Value : iSize.Width;
				double lintStatisticsWidth = lobjResizeWidth - lclsOffsets.StatisticsLeftOffset - lclsOffsets.StatisticsRightOffset;
				double lintStatisticsLeft = lclsOffsets.StatisticsLeftOffset;
				// The statistics area starts below the caption plus the gap and fills down to the
				// bottom offset. For example, caption top 10, caption height 50, gap 15, bottom
				// offset 10 and working height 600 give top 75 and height 515.
				double lintStatisticsTop = lintPageCaptionTop + lintPageCaptionHeight + lclsOffsets.StatisticsFromPageCaptionOffset;
				double lintStatisticsHeight = lobjResizeHeight - lintStatisticsTop - lclsOffsets.StatisticsFromBottomOffset;
				mclsStatistics.SizeAndPositionSet(lintStatisticsLeft, lintStatisticsTop, lintStatisticsWidth, lintStatisticsHeight);
				mclsStatistics.Resize(lintStatisticsWidth, lintStatisticsHeight);
			}
			catch (Exception lclsException)
			{
				lclsTryCatchException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnException, lclsThis, lclsTryCatchException, lclsInnerException, lvarParameters, lclsOutException);
			}
		}
		/// <summary>
		/// Receives errors raised by the skin manager and each skin, and forwards them with this
		/// page in place of the original sender.
		/// </summary>
		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		{
			IExceptionHandle lclsThis = (IExceptionHandle)this;
			object[,] lvarParameters =
			{
				{ "iSender", iSender },
				{ "iException", iException }
			};
			Type lobjType = typeof(UCStatisticsPage);
			string lstrMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
			Exception lclsTryCatchException = null;
			CException lclsOutException = null;
			CException lclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnErrorOccurred, lclsThis, lobjType, lstrMethodName, out lclsInnerException);
				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			}
			catch (Exception lclsException)
			{
				lclsTryCatchException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnErrorOccurred, lclsThis, lclsTryCatchException, lclsInnerException, lvarParameters, lclsOutException);
			}
		}
		/// <summary>
		/// Releases the translation-logic cache and the skins, then the skin manager they came
		/// from, and nulls each field. Because SettingsApply creates parts only while their fields
		/// are null, a later SettingsApply builds everything anew.
		/// </summary>
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			IExceptionHandle lclsThis = (IExceptionHandle)this;
			object[,] lvarParameters = null;
			Type lobjType = typeof(UCStatisticsPage);
			string lstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
			Exception lclsTryCatchException = null;
			CException lclsOutException = null;
			CException lclsInnerException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnDispose, lclsThis, lobjType, lstrMethodName, out lclsInnerException);
				CExceptionService.ObjectDispose(mdicTranslationLogics, true);
				mdicTranslationLogics = null;
				CExceptionService.ObjectDispose(mclsBackground, true);
				mclsBackground = null;
				CExceptionService.ObjectDispose(mclsPageCaption, true);
				mclsPageCaption = null;
				CExceptionService.ObjectDispose(mclsToolbar, true);
				mclsToolbar = null;
				CExceptionService.ObjectDispose(mclsStatistics, true);
				mclsStatistics = null;
				CExceptionService.ObjectDispose(mclsSkinManager, true);
				mclsSkinManager = null;
			}
			catch (Exception lclsException)
			{
				lclsTryCatchException = lclsException;
			}
			finally
			{
				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnDispose, lclsThis, lclsTryCatchException, lclsInnerException, lvarParameters, lclsOutException);
			}
		}

        #region Структуры данных
        /// <summary>
        /// A class rather than a struct, so TaskData can be filled through out and entries can be
        /// updated after being added to a list.
        /// </summary>
        private class SAnswerInfo
        {
            public string QuestionText;
            public SUserAnswerData AnswerData;
            public string AnswerText;
            public STask TaskData;
        }
        #endregion

        #region Поля и свойства
        /// <summary>
        /// Set by SettingsApply and read by every data and layout method, so none of them may run
        /// before SettingsApply.
        /// </summary>
        private SStatisticsPageSettings mclsSettings;
		private ASkinManager mclsSkinManager;
		private ABackgroundSkin mclsBackground;
		private APageCaptionSkin mclsPageCaption;
		private AToolbarSkin mclsToolbar;
		private AStatisticsSkin mclsStatistics;
		/// <summary>
		/// Created in SettingsApply, filled lazily by LessonRoundTasksGet, and disposed and nulled
		/// in ChildObjectsDispose.
		/// </summary>
		private Dictionary<SGuid, ATranslationLogic> mdicTranslationLogics;
		/// <summary>
		/// Null until the first Resize; after that, the last size laid out.
		/// </summary>
		private SSize? mclsSize;
		#endregion
	}
}
