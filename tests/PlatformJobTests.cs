using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using AIPortableService2;
using HeadlessAndroid;
using HeadlessDevice;
using Newtonsoft.Json;
using PGNotificationDecl1;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The server, store and platform jobs from the app's start: the error page and its report (4), the
	/// sync round (20), local notifications and their background job (23), the install referrer (24) and
	/// network events (25).
	/// </summary>
	[Collection("App")]
	public sealed class PlatformJobTests
	{
		private static string LocalFolderGet(string iDeviceFolder) => Path.Combine(iDeviceFolder, "app_UserDataLocal");

		/// <summary>Waits (60 s at most) until the condition holds.</summary>
		private static void WaitUntil(Func<bool> iCondition, string iWhat)
		{
			for (DateTime dtmEnd = DateTime.UtcNow.AddSeconds(60); !iCondition() && DateTime.UtcNow < dtmEnd;)
			{
				Thread.Sleep(200);
			}
			Assert.True(iCondition(), iWhat);
		}

		/// <summary>An app version file the app can no longer read (a newer one than the installed)
		/// stops the start on the program's error page; its send action reaches the server's error log.</summary>
		[AppFact]
		public void AnUnreadableLocalFileShowsTheErrorPageWhoseReportReachesTheServer()
		{
			using (CAppRun clsRun = new CAppRun(true, d => File.WriteAllBytes(Path.Combine(LocalFolderGet(d), "ApplicationVersion_V_5.pbf2"), Enumerable.Repeat((byte)0xFF, 64).ToArray())))
			{
				clsRun.WaitForText("В приложении произошла ошибка.");
				clsRun.Tap("Отправить разработчику");
				clsRun.WaitForText("Отправка завершена");
				string strLog = File.ReadAllText(Path.Combine(clsRun.Folder, "server", "logs", "errors.log"));
				Assert.Contains("ApplicationVersionDataLoad", strLog);
			}
		}

		/// <summary>The server's record of the run's user (the one user file).</summary>
		private static Newtonsoft.Json.Linq.JObject UserGet(CAppRun iRun)
		{
			string strUsers = Path.Combine(iRun.Folder, "server", "users");
			string strFile = Directory.Exists(strUsers) ? Directory.GetFiles(strUsers, "*.json").SingleOrDefault() : null;
			return strFile == null ? null : Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(strFile));
		}

		/// <summary>Leaving the app saves the session and sends its statistics: the server's
		/// session of this device shows the activity since the start's sync.</summary>
		[AppFact]
		public void PausingTheAppSendsTheSessionToTheServer()
		{
			using (CAppRun clsRun = new CAppRun())
			{
				clsRun.WaitForPage("PGRootPage1.UCRootPage");
				Func<TimeSpan?> dlgActivity = () => ((Newtonsoft.Json.Linq.JObject)UserGet(clsRun)?["Sessions"])?.Properties().Select(x => (TimeSpan?)TimeSpan.Parse((string)x.Value["ActivityDuration"])).SingleOrDefault();
				WaitUntil(() => dlgActivity() != null, "the start sent no session");
				TimeSpan tsStart = dlgActivity().Value;
				// The activity grows with the user's interactions: a look at the settings and back.
				Thread.Sleep(1500);
				clsRun.Tap("Настройки");
				clsRun.WaitForPage("PGSettingsPage1.UCSettingsPage");
				clsRun.Device.Back();
				clsRun.WaitForPage("PGRootPage1.UCRootPage");
				Assert.Equal(tsStart, dlgActivity());
				clsRun.Device.Pause();
				WaitUntil(() => dlgActivity() > tsStart + TimeSpan.FromSeconds(1), "the pause sent no session");
				clsRun.Device.Resume();
				clsRun.WaitForPage("PGRootPage1.UCRootPage");
			}
		}

		/// <summary>Quit ends the app as Android does once the user has left it, so what the app
		/// keeps is saved: a second start on the same data folder is the same device and user to the server.</summary>
		[AppFact]
		public void AStartAfterQuitIsTheSameDeviceAndUser()
		{
			using (CAppRun clsRun = new CAppRun())
			{
				Func<int> dlgSessions = () => { lock (clsRun.Server.Store.Lock) return clsRun.Server.Store.Users.Sum(x => x.Sessions.Count); };
				WaitUntil(() => dlgSessions() == 1, "the start sent no session");
				clsRun.Device.Quit();
				// The next start is a new process, as on Android: the device program on the same folder.
				ProcessStartInfo clsStart = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
				clsStart.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Device.dll"));
				clsStart.ArgumentList.Add(Path.Combine(clsRun.Folder, "device"));
				using (Process clsDevice = Process.Start(clsStart))
				{
					clsDevice.StandardOutput.ReadToEndAsync();
					WaitUntil(() => dlgSessions() == 2, "the second start sent no session");
					clsDevice.StandardInput.WriteLine("quit");
					clsDevice.WaitForExit(30000);
				}
				Assert.Single(Directory.GetFiles(Path.Combine(clsRun.Folder, "server", "users")));
				Assert.Single(Directory.GetFiles(Path.Combine(clsRun.Folder, "server", "devices")));
			}
		}

		/// <summary>The sync round from the start: the server knows the user, the device and its
		/// progress files; the app keeps the server's application version data as a newer version.</summary>
		[AppFact]
		public void TheStartSyncsTheUserDeviceFilesAndVersionData()
		{
			using (CAppRun clsRun = new CAppRun())
			{
				clsRun.WaitForPage("PGRootPage1.UCRootPage");
				string strLocal = LocalFolderGet(Path.Combine(clsRun.Folder, "device"));
				WaitUntil(() => Directory.GetFiles(strLocal, "ApplicationVersion_V_*.pbf2").Any(), "no version data was saved");
				Newtonsoft.Json.Linq.JObject clsUser = UserGet(clsRun);
				string strDevice = (string)clsUser["DeviceIDs"].Single();
				Assert.True(File.Exists(Path.Combine(clsRun.Folder, "server", "devices", strDevice + ".json")));
				string strIndex = Path.Combine(clsRun.Folder, "server", "files", "index.json");
				WaitUntil(() => File.Exists(strIndex) && File.ReadAllText(strIndex).Contains("UserRoamingData"), "no progress file was uploaded");
				Assert.All(Directory.GetFiles(strLocal, "D_*UserRoamingData*"), f => Assert.StartsWith("D_" + strDevice + "_U_" + (string)clsUser["ID"], Path.GetFileName(f)));
			}
		}

		/// <summary>The device's network changes reach the app's network monitor as its events.</summary>
		[AppFact]
		public void NetworkChangesReachTheAppsNetworkMonitor()
		{
			using (CAppRun clsRun = new CAppRun())
			{
				clsRun.WaitFor(s => s.Any(x => x.Kind == "page"));
				List<NetworkStatusEnum> lstStatuses = new List<NetworkStatusEnum>();
				OnConnectionStatusChangedDelegate dlgHandler = (iSender, iStatus) => { lock (lstStatuses) lstStatuses.Add(iStatus); };
				CNetworkStatusMonitor.OnConnectionStatusChanged += dlgHandler;
				try
				{
					Network.Set(false);
					WaitUntil(() => { lock (lstStatuses) return lstStatuses.Count == 1; }, "no event for the lost network");
					Network.Set(true, Android.Net.ConnectivityType.Mobile);
					WaitUntil(() => { lock (lstStatuses) return lstStatuses.Count == 2; }, "no event for the mobile network");
					Assert.Equal(new[] { NetworkStatusEnum.Disconnected, NetworkStatusEnum.ConnectedMobile }, lstStatuses);
					Assert.Equal(NetworkStatusEnum.ConnectedMobile, CNetworkStatusMonitor.NetworkStatusGet());
				}
				finally
				{
					CNetworkStatusMonitor.OnConnectionStatusChanged -= dlgHandler;
					Network.Set(true);
				}
			}
		}

		/// <summary>The app schedules its background notification job at start; the sync brings
		/// the notifications the server holds, and the job, when it runs after the user has left the app,
		/// shows them.</summary>
		[AppFact]
		public void TheBackgroundJobShowsTheNotificationsTheServerHolds()
		{
			SNotificationsGet1Result clsNotifications = new SNotificationsGet1Result();
			SNotificationsGet1SimpleNotificationItem clsItem = new SNotificationsGet1SimpleNotificationItem { ID = 7, Caption = "Reminder" };
			clsItem.Messages.AddRange(new[] { "Time for a lesson", "five minutes a day", "EnStart" }.Select((s, i) => new SNotificationsGet1NotificationItemMessage { Position = i, Text = s }));
			SNotificationsGet1SimpleNotification clsNotification = new SNotificationsGet1SimpleNotification { ID = 1, LastShowUniqueItemsCount = 1 };
			clsNotification.Items.Add(clsItem);
			// A notification none of whose items is left to show comes first; the next one is still shown.
			clsNotifications.SimpleNotifications.Add(new SNotificationsGet1SimpleNotification { ID = 2, LastShowUniqueItemsCount = 1 });
			clsNotifications.SimpleNotifications.Add(clsNotification);
			int intPosted = Notifications.Posted.Count;
			using (CAppRun clsRun = new CAppRun(true, d => File.WriteAllText(Path.Combine(d, "..", "server", "notifications.json"), JsonConvert.SerializeObject(clsNotifications))))
			{
				clsRun.WaitFor(s => s.Any(x => x.Kind == "page"));
				Jobs.ScheduledJob clsJob = Jobs.Scheduled.Single(j => j.Job.ServiceType == typeof(AIAndroidApplicationService1.CAndroidFirebaseUserNotificationService));
				Assert.True(clsJob.Job.Recurring);
				// The start's sync round has applied its results (the version data comes with the
				// notifications); the job reads what the app saved when the user left it (again, should
				// the round not have finished).
				string strLocal = LocalFolderGet(Path.Combine(clsRun.Folder, "device"));
				WaitUntil(() => Directory.GetFiles(strLocal, "ApplicationVersion_V_*.pbf2").Any(), "no version data was saved");
				// Each try is an hour later: a recurring job's next window opens an hour after its last run.
				int intHours = 0;
				WaitUntil(() =>
				{
					clsRun.Device.Pause();
					Jobs.RunDueAsync(TimeSpan.FromHours(++intHours)).Wait();
					clsRun.Device.Resume();
					lock (Notifications.Posted) return Notifications.Posted.Skip(intPosted).Any(n => n.Id == 7);
				}, "the notification was not shown");
				Android.App.Notification clsShown = Notifications.Active[7];
				Assert.Equal("EnStart", clsShown.Title);
				Assert.Contains("Time for a lesson", clsShown.Text);
			}
		}

		/// <summary>An install referrer broadcast is kept on the device; the next start sends it
		/// with the advertising ID to the server.</summary>
		[AppFact]
		public void TheInstallReferrerReachesTheServerWithTheAdvertisingID()
		{
			using (CAppRun clsRun = new CAppRun())
			{
				clsRun.WaitFor(s => s.Any(x => x.Kind == "page"));
				Android.Content.Intent clsIntent = new Android.Content.Intent("com.android.vending.INSTALL_REFERRER");
				clsIntent.PutExtra("referrer", "utm_source=ads&utm_campaign=spring");
				Host.SendBroadcast(clsIntent);
				string strLocal = LocalFolderGet(Path.Combine(clsRun.Folder, "device"));
				WaitUntil(() => Directory.GetFiles(strLocal, "ReferrerTrack_*").Any(), "the referrer was not kept");
				clsRun.Device.Quit();
				CDevice clsDevice = CDevice.Start(Path.Combine(clsRun.Folder, "device"), null);
				try
				{
					string strTracks = Path.Combine(clsRun.Folder, "server", "installs", "referrers.json");
					WaitUntil(() => File.Exists(strTracks), "no install track reached the server");
					Server.SReferrerTrackRecord clsTrack = JsonConvert.DeserializeObject<List<Server.SReferrerTrackRecord>>(File.ReadAllText(strTracks)).Single();
					Assert.Equal("spring", clsTrack.Params["utm_campaign"]);
					Assert.Equal(AdNetwork.AdvertisingId, clsTrack.AdvertisingID);
				}
				finally
				{
					clsDevice.Quit();
				}
			}
		}
	}
}
