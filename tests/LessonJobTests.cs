using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using AIPortableService2;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGContentDataDecl1;
using PGUserDataDecl1;
using HeadlessAndroid;
using HeadlessDevice;
using Server;
using Xunit;

namespace Tests
{
	/// <summary>Owner L's jobs: 5 (lesson list), 6 (lesson page), 8 (exam), 10 (lesson notes), 11 (statistics).</summary>
	[Collection("App")]
	public sealed class LessonJobTests
	{
		private const string COURSE = "Английский: первые шаги";
		private const string LESSON_LIST_PAGE = "PGMainPage1.UCMainPage";
		private const string LESSON_PAGE = "PGLessonPage1.UCLessonPage";

		/// <summary>Waits (60 s at most) until the condition holds.</summary>
		private static void WaitUntil(Func<bool> iCondition, string iWhat)
		{
			for (DateTime dtmEnd = DateTime.UtcNow.AddSeconds(60); !iCondition() && DateTime.UtcNow < dtmEnd;)
			{
				Thread.Sleep(200);
			}
			Assert.True(iCondition(), iWhat);
		}

		/// <summary>The server's record of the run's user, once the start's sync has brought it.</summary>
		private static SUserRecord UserGet(CAppRun iRun)
		{
			WaitUntil(() => { lock (iRun.Server.Store.Lock) return iRun.Server.Store.Users.Count() == 1 && iRun.Server.Store.Files.Any(); }, "the start did not sync: " + iRun.Server.Store.Users.Count() + " users, " + iRun.Server.Store.Files.Count() + " files");
			lock (iRun.Server.Store.Lock)
			{
				return iRun.Server.Store.Users.Single();
			}
		}

		/// <summary>
		/// What another device of the user has left on the server after a session that earned the given coins
		/// with reward videos: the session as its settings sync reports it (unless <paramref name="iSessionSent"/>
		/// is false) and its progress file (as the server keeps the files devices upload).
		/// </summary>
		private static string OtherDeviceCoinsPut(CAppRun iRun, long iCoins, bool iSessionSent = true, params int[] iFinishedLessons)
		{
			SUserRecord clsUser = UserGet(iRun);
			Guid uidDevice = Guid.NewGuid();
			DateTime dtmNow = DateTime.UtcNow;
			SUserRoamingData clsData = new SUserRoamingData { UserID = clsUser.ID, DeviceID = uidDevice, CreateDate = dtmNow.AddDays(-1), LastEditDate = dtmNow.AddHours(-1),
				Lessons = new Dictionary<SGuid, SUserLesson>(), Exams = new Dictionary<SGuid, SUserExam>(), FileVersion = 1 };
			SUserSession clsSession = new SUserSession { ID = Guid.NewGuid(), BeginDate = dtmNow.AddHours(-2), LastUpdateDate = dtmNow.AddHours(-1), ActivityDuration = TimeSpan.FromMinutes(10), InternalCurrencyVersion = 1 };
			clsSession.RewardVideos.Add(new SUserSessionRewardVideo { Date = dtmNow.AddHours(-1), Reward = iCoins });
			clsData.Sessions.Add(new SGuid(clsSession.ID), clsSession);
			SUserContentLessonsData clsLessons = new SUserContentLessonsData { ContentShortID = "EnStart", Lessons = new Dictionary<SGuid, SUserLesson>() };
			foreach (int intLesson in iFinishedLessons)
			{
				Guid uidLesson = new Guid("00000001-0000-0000-0000-00000000000" + intLesson);
				clsLessons.Lessons.Add(new SGuid(uidLesson), new SUserLesson { LessonID = uidLesson, ConspectRead = true, LessonState = LessonStatesEnum.Finish });
			}
			clsData.ContentLessons.Add(clsLessons.ContentShortID, clsLessons);
			string strName = "D_" + uidDevice + "_U_" + clsUser.ID + "_UserRoamingData";
			byte[] arrBody = CSerializer.ObjectSerialize(clsData, SerializationModesEnum.ProtoBufBinary2);
			lock (iRun.Server.Store.Lock)
			{
				if (iSessionSent)
				{
					clsUser.Sessions.Add(clsSession.ID, new SSessionRecord { ID = clsSession.ID, DeviceID = uidDevice, AppVersion = "1.0.0.0", BeginDate = clsSession.BeginDate, ClientDate = clsSession.LastUpdateDate,
						ActivityDuration = clsSession.ActivityDuration, RewardVideoInternalCurrency = iCoins, InternalCurrencyVersion = 1 });
					iRun.Server.Store.UserSave(clsUser);
				}
				iRun.Server.Store.FileSave(new SFileRecord { ID = Guid.NewGuid(), OwnerUserID = clsUser.ID, DeviceID = uidDevice, Name = strName + "_V_1.pbf2",
					NameWithoutVersionAndExtension = strName, Version = 1, Size = arrBody.Length, UploadDate = dtmNow }, arrBody);
			}
			return strName;
		}

		/// <summary>Opens lesson 1 and its notes and comes back: the lesson page syncs with the server on the way back.</summary>
		private static void LessonPageSync(CAppRun iRun, string iDownloadedFile)
		{
			Assert.Null(iRun.Tap("01. Я говорю по-английски"));
			iRun.WaitForPage(LESSON_PAGE);
			Assert.Null(iRun.Tap("Теория"));
			iRun.WaitForPage("PGSynopsisPage1.UCSynopsisPage");
			iRun.Device.Back();
			iRun.WaitForPage(LESSON_PAGE);
			string strLocal = Path.Combine(iRun.Folder, "device", "app_UserDataLocal");
			WaitUntil(() => Directory.GetFiles(strLocal, iDownloadedFile + "*").Any(), "the sync did not bring the other device's progress");
			Thread.Sleep(1000);
			Assert.Null(iRun.Tap("[UCButton Angle_arrow_back_2]"));
			iRun.WaitForPage(LESSON_LIST_PAGE);
		}

		/// <summary>The English sentence of each question text of the course (the Translations files the app ships).</summary>
		private static Dictionary<string, string> SentencesGet()
		{
			Dictionary<string, string> dicResult = new Dictionary<string, string>();
			System.Xml.Linq.XNamespace xnsArrays = "http://schemas.microsoft.com/2003/10/Serialization/Arrays";
			foreach (string strFile in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Assets"), "*Translations*.xml"))
			{
				foreach (System.Xml.Linq.XElement xelItem in System.Xml.Linq.XDocument.Load(strFile).Descendants(xnsArrays + "Key"))
				{
					foreach (System.Xml.Linq.XElement xelText in xelItem.Parent.Descendants(xnsArrays + "string"))
					{
						dicResult[xelText.Value] = xelItem.Value;
					}
				}
			}
			return dicResult;
		}

		/// <summary>Answers the question page's tasks right, as a user who knows them (the right-answer box is
		/// closed, then the next task asked for), until another box shows; returns that screen.</summary>
		private static List<CScreenItem> TasksAnswer(CAppRun iRun)
		{
			Dictionary<string, string> dicSentences = SentencesGet();
			List<CScreenItem> lstScreen = iRun.Device.Settle();
			for (int intStep = 0; intStep < 400; intStep++)
			{
				Assert.True(iRun.Device.Crash == null && !lstScreen.Any(x => x.Text == "\"В приложении произошла ошибка.\""), string.Join("\n", lstScreen));
				if (lstScreen.Any(x => x.Kind == "message box"))
				{
					if (!lstScreen.Any(x => x.Text == "\"Правильный ответ!\""))
					{
						return lstScreen;
					}
					Assert.Null(iRun.Tap("отмена"));
				}
				else if (lstScreen.Any(x => x.Text == "[UCButton Angle_arrow_forward_2]"))
				{
					Assert.Null(iRun.Tap("[UCButton Angle_arrow_forward_2]"));
				}
				else
				{
					CScreenItem clsQuestion = lstScreen.FirstOrDefault(x => x.Kind == "label" && x.Text.Length > 2 && dicSentences.ContainsKey(x.Text.Trim('"')));
					Assert.True(clsQuestion != null, "no task:\n" + string.Join("\n", lstScreen));
					foreach (string strWord in dicSentences[clsQuestion.Text.Trim('"')].Split(' '))
					{
						Assert.True(iRun.Tap(strWord) == null, strWord + " in\n" + string.Join("\n", iRun.Device.ScreenGet()));
						// The page offers the buttons for the next word once it has taken this one.
						iRun.Device.Settle();
					}
				}
				lstScreen = iRun.Device.Settle();
			}
			Assert.Fail("the tasks did not end:\n" + string.Join("\n", lstScreen));
			return null;
		}

		/// <summary>The lesson list shows the trial lessons open and the third locked at its price; once
		/// the user's coins (earned on another device) have come with the sync, the locked lesson is bought
		/// with them: the server holds the purchase and the lesson opens.</summary>
		[AppFact]
		public void LockedLessonIsBoughtWithCoinsThroughTheServer()
		{
			using (CAppRun clsRun = new CAppRun())
			{
				clsRun.WaitForText(COURSE);
				string strFile = OtherDeviceCoinsPut(clsRun, 30);
				Assert.Null(clsRun.Tap(COURSE));
				List<CScreenItem> lstScreen = clsRun.WaitForPage(LESSON_LIST_PAGE);
				Assert.Contains(lstScreen, x => x.Text == "\"01. Я говорю по-английски START\"");
				Assert.Contains(lstScreen, x => x.Text == "\"03. Отрицание 30\"");

				LessonPageSync(clsRun, strFile);
				clsRun.WaitForText("\"30\"");
				Assert.Null(clsRun.Tap("03. Отрицание"));
				clsRun.WaitForText("за 30 баллов?");
				Assert.Null(clsRun.Tap("купить"));
				WaitUntil(() => { lock (clsRun.Server.Store.Lock) return clsRun.Server.Store.Users.Single().Purchases.Values.Any(x => x.IsActive && x.InternalCurrencySum == 30); }, "the server holds no purchase with coins");
				clsRun.WaitFor(s => !s.Any(x => x.Kind == "message box") && s.Any(x => x.Text == "\"03. Отрицание START\""));
				// The list is rebuilt once more when the purchase sync reports the change.
				Thread.Sleep(1000);
				Assert.Null(clsRun.Tap("03. Отрицание"));
				clsRun.WaitForPage(LESSON_PAGE);
			}
		}
			/// <summary>Rules of the unlock with coins: coins the device counts but the server does not hold
		/// (the other device never sent its session) buy nothing: the server refuses, the list tells the user
		/// the coins are missing and offers the purchase, which goes to the purchase page.</summary>
		[AppFact]
		public void CoinsTheServerDoesNotHoldBuyNothingAndTheListOffersThePurchase()
		{
			Billing.Reset();
			try
			{
				using (CAppRun clsRun = new CAppRun())
				{
					clsRun.WaitForText(COURSE);
					string strFile = OtherDeviceCoinsPut(clsRun, 30, false);
					Assert.Null(clsRun.Tap(COURSE));
					clsRun.WaitForPage(LESSON_LIST_PAGE);
					LessonPageSync(clsRun, strFile);
					clsRun.WaitForText("\"30\"");
					Assert.Null(clsRun.Tap("03. Отрицание"));
					clsRun.WaitForText("за 30 баллов?");
					Assert.Null(clsRun.Tap("купить"));
					clsRun.WaitForText("не хватает");
					lock (clsRun.Server.Store.Lock)
					{
						Assert.Empty(clsRun.Server.Store.Users.Single().Purchases);
					}
					Assert.Null(clsRun.Tap("купить"));
					clsRun.WaitForPage("PGPurchasePage1.UCPurchasePage");
				}
			}
			finally
			{
				Billing.Reset();
			}
		}

		/// <summary>The lesson page shows the lesson's description and its navigator (notes, words,
		/// exercises); the exercises open the question page, and the toolbar's Back goes back, to the lesson
		/// page and from there to the list.</summary>
		[AppFact]
		public void LessonPageShowsTheLessonAndItsNavigatorAndItsToolbarGoesBack()
		{
			using (CAppRun clsRun = new CAppRun())
			{
				clsRun.WaitForText(COURSE);
				Assert.Null(clsRun.Tap(COURSE));
				clsRun.WaitForPage(LESSON_LIST_PAGE);
				Assert.Null(clsRun.Tap("01. Я говорю по-английски"));
				List<CScreenItem> lstScreen = clsRun.WaitForPage(LESSON_PAGE);
				Assert.Contains(lstScreen, x => x.Kind == "label" && x.Text == "\"Я говорю по-английски\"");
				Assert.Contains(lstScreen, x => x.Text == "\"Теория\"");
				Assert.Contains(lstScreen, x => x.Text == "\"Словарь START\"");
				Assert.Contains(lstScreen, x => x.Text == "\"Практика START\"");

				Assert.Null(clsRun.Tap("Практика"));
				clsRun.WaitForPage("PGQuestionPage1.UCQuestionPage");
				Assert.Null(clsRun.Tap("[UCButton Angle_arrow_back_2]"));
				clsRun.WaitForPage(LESSON_PAGE);
				Assert.Null(clsRun.Tap("[UCButton Angle_arrow_back_2]"));
				clsRun.WaitForPage(LESSON_LIST_PAGE);
			}
		}

		/// <summary>The lesson's notes open on the synopsis page (the lesson's caption and its notes
		/// page from the content); back returns to the lesson page.</summary>
		[AppFact]
		public void LessonNotesOpenOnTheSynopsisPage()
		{
			using (CAppRun clsRun = new CAppRun())
			{
				clsRun.WaitForText(COURSE);
				Assert.Null(clsRun.Tap(COURSE));
				clsRun.WaitForPage(LESSON_LIST_PAGE);
				Assert.Null(clsRun.Tap("01. Я говорю по-английски"));
				clsRun.WaitForPage(LESSON_PAGE);
				Assert.Null(clsRun.Tap("Теория"));
				List<CScreenItem> lstScreen = clsRun.WaitForPage("PGSynopsisPage1.UCSynopsisPage");
				Assert.Contains(lstScreen, x => x.Text == "\"УРОК 01\"");
				Assert.Contains(lstScreen, x => x.Kind == "web" && x.Text.EndsWith("/lesson1.html"));
				Assert.Null(clsRun.Tap("[UCButton Angle_arrow_back_2]"));
				clsRun.WaitForPage(LESSON_PAGE);
			}
		}

		/// <summary>With the course bought, and the dictionary (the test's own purchases: every
		/// store product, so the skin family with statistics), the lesson page offers the lesson's
		/// statistics, which open on the statistics page with the rounds' graph on screen.</summary>
		[AppFact]
		public void BoughtCourseLessonPageOpensTheStatistics()
		{
			Billing.Reset();
			Billing.SetPurchased("enstart_all_lessons");
			Billing.SetPurchased("enwords_all_words");
			try
			{
				using (CAppRun clsRun = new CAppRun())
				{
					clsRun.WaitForText(COURSE);
					Assert.Null(clsRun.Tap(COURSE));
					clsRun.WaitForPage(LESSON_LIST_PAGE);
					Assert.Null(clsRun.Tap("01. Я говорю по-английски"));
					List<CScreenItem> lstScreen = clsRun.WaitForPage(LESSON_PAGE);
					Assert.Null(clsRun.Tap("Статистика"));
					lstScreen = clsRun.WaitForPage("PGStatisticsPage1.UCStatisticsPage");
					Assert.Contains(lstScreen, x => x.Text == "\"СТАТИСТИКА\"");
					// The lesson has no rounds yet: the graph shows one empty round, its number and its three values.
					lstScreen = clsRun.WaitFor(s => s.Any(x => x.Kind == "label" && x.Text == "\"01\""));
					Assert.Equal(3, lstScreen.Count(x => x.Kind == "label" && x.Text == "\"0\""));
					Assert.Null(clsRun.Tap("[UCButton Angle_arrow_back]"));
					clsRun.WaitForPage(LESSON_PAGE);
				}
			}
			finally
			{
				Billing.Reset();
			}
		}

		/// <summary>The exam's rule: every lesson it requires is completed; a lesson it does not require
		/// counts neither started nor not.</summary>
		[Fact]
		public void TheExamNeedsOnlyItsRequiredLessonsCompleted()
		{
			SGuid uidRequired = new SGuid(Guid.NewGuid()), uidOther = new SGuid(Guid.NewGuid());
			SContentLessonsData clsContent = new SContentLessonsData();
			clsContent.LessonMainPageData.Add(uidRequired, new SLessonMainPageData { ID = uidRequired, IsRequiredForExam = true });
			clsContent.LessonMainPageData.Add(uidOther, new SLessonMainPageData { ID = uidOther, IsRequiredForExam = false });
			SApplicationData clsData = new SApplicationData { CurrentUser = new SUserData() };
			clsData.ContentLessons.Add("EnStart", new SApplicationContentLessonsData { ContentMainData = clsContent });
			SAppUserContentLessonsData clsUserLessons = new SAppUserContentLessonsData();
			clsData.CurrentUser.ContentLessons.Add("EnStart", clsUserLessons);

			Assert.False(CPolyglotCommonLogic.IsAllLessonFinish(clsData, "EnStart"));
			clsUserLessons.Lessons.Add(uidRequired, new SUserLessonData { LessonState = LessonStatesEnum.InProcess });
			Assert.False(CPolyglotCommonLogic.IsAllLessonFinish(clsData, "EnStart"));
			clsUserLessons.Lessons[uidRequired].LessonState = LessonStatesEnum.Completed;
			Assert.True(CPolyglotCommonLogic.IsAllLessonFinish(clsData, "EnStart"));
		}

		/// <summary>Once the lessons the exam needs are done (on another device of the user, brought by
		/// the sync), the exam opens from the list; its tasks run on the question page and end with the
		/// exam's box (all its tasks answered: about 7 minutes).</summary>
		[AppFact]
		public void ExamRunsOnTheQuestionPageAndEndsWithAGrade()
		{
			using (CAppRun clsRun = new CAppRun())
			{
				clsRun.WaitForText(COURSE);
				string strFile = OtherDeviceCoinsPut(clsRun, 0, true, 1, 2);
				Assert.Null(clsRun.Tap(COURSE));
				clsRun.WaitForPage(LESSON_LIST_PAGE);
				LessonPageSync(clsRun, strFile);
				clsRun.WaitForText("\"Экзамен START\"");
				Thread.Sleep(1000);
				Assert.Null(clsRun.Tap("Экзамен"));
				clsRun.WaitForPage("PGExamPage1.UCExamPage");
				Assert.Null(clsRun.Tap("Начать экзамен"));
				clsRun.WaitForPage("PGQuestionPage1.UCQuestionPage");
				List<CScreenItem> lstScreen = TasksAnswer(clsRun);
				Assert.Contains(lstScreen, x => x.Kind == "label" && x.Text == "\"Экзамен\"");
				Assert.Contains(lstScreen, x => x.Kind == "text" && x.Text == "\"Экзамен сдан отлично! Ваша оценка: 5.0.\"");
			}
		}
	}
}
