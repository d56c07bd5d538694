using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using AIPortableService2;
using PGUserDataDecl1;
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
			WaitUntil(() => { lock (iRun.Server.Store.Lock) return iRun.Server.Store.Users.Count() == 1 && iRun.Server.Store.Files.Any(); }, "the start did not sync");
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
		private static string OtherDeviceCoinsPut(CAppRun iRun, long iCoins, bool iSessionSent = true)
		{
			SUserRecord clsUser = UserGet(iRun);
			Guid uidDevice = Guid.NewGuid();
			DateTime dtmNow = DateTime.UtcNow;
			SUserRoamingData clsData = new SUserRoamingData { UserID = clsUser.ID, DeviceID = uidDevice, CreateDate = dtmNow.AddDays(-1), LastEditDate = dtmNow.AddHours(-1),
				Lessons = new Dictionary<SGuid, SUserLesson>(), Exams = new Dictionary<SGuid, SUserExam>(), FileVersion = 1 };
			SUserSession clsSession = new SUserSession { ID = Guid.NewGuid(), BeginDate = dtmNow.AddHours(-2), LastUpdateDate = dtmNow.AddHours(-1), ActivityDuration = TimeSpan.FromMinutes(10), InternalCurrencyVersion = 1 };
			clsSession.RewardVideos.Add(new SUserSessionRewardVideo { Date = dtmNow.AddHours(-1), Reward = iCoins });
			clsData.Sessions.Add(new SGuid(clsSession.ID), clsSession);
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

		/// <summary>Job 5: the lesson list shows the trial lessons open and the third locked at its price; once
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
				List<HeadlessDevice.CScreenItem> lstScreen = clsRun.WaitForPage(LESSON_LIST_PAGE);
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
	}
}
