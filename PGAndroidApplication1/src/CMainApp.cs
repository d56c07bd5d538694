using System;
using System.Collections.Generic;

using Android.Content.PM;

using GalroRio;
using AIPortableService2;
using AIPortableApplicationService1;
using AIAndroidApplicationService1;
using AIAndroidGeneralService1;
using AIXamarinApplicationService1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGLocalizationConstManager1;
using PGNotificationCommonLogic1;

namespace PGAndroidApplication1
{
	/// <summary>
	/// The application: the Xamarin.Forms application of the Android head. Its constructor runs the
	/// set-up the parts expect before anything else runs, in the order they need it; the Forms
	/// lifecycle and the activity's events go to the application service's isolation level.
	/// </summary>
	public class CMainApp : Xamarin.Forms.Application, IApplication, IAndroidApplication
	{
		/// <summary>
		/// The environment variable that names the server (for example http://127.0.0.1:5080/Polyglot/);
		/// unset, the address CPolyglotConst names is used. An app sets it through its environment file.
		/// </summary>
		public const string SERVER_LOGIC_URL_VARIABLE = "SERVER_LOGIC_URL";

		/// <summary>
		/// Android gives onStop no deadline of its own; suspension (statistics, background
		/// completion task) gets this long.
		/// </summary>
		private const int SUSPENDING_DURATION_SECONDS = 10;

		/// <summary>
		/// How often the background job looks for notifications due (CNotificationLogic shows each
		/// at most once a day, within its hours).
		/// </summary>
		private const int NOTIFICATION_INTERVAL_HOURS = 1;

		/// <summary>
		/// Момент запуска (UTC).
		/// </summary>
		private readonly DateTime mdtmLaunchTimestamp;

		public CMainApp() : base()
		{
			mdtmLaunchTimestamp = DateTime.UtcNow;

			// The version comes from the installed package, as the notification service does.
			using (PackageInfo clsPackageInfo = Android.App.Application.Context.PackageManager.GetPackageInfo(Android.App.Application.Context.PackageName, 0))
			{
				CApplication.Version = new SVersion(clsPackageInfo.VersionName);
				CApplication.Version.PackageName = Android.App.Application.Context.PackageName;
			}
			CApplication.RuntimeMode = RuntimeModesEnum.Release;

			// The course-tree application (PEMain): the startup page opens the root page.
			// CPolyglotConst's static constructor reads these three, so they come first.
			CApplicationInfo.ApplicationType = ApplicationTypesEnum.En1632;
			CApplicationInfo.ShortAppID = CPolyglotCommomLogicConst.SHORT_APP_ID_EN1632;
			CExceptionService.RuntimeTypeSet(RuntimeTypesEnum.Android);

			CPolyglotConst.ServerLogicURLSetting = Environment.GetEnvironmentVariable(SERVER_LOGIC_URL_VARIABLE);

			CConstManager.Init(LanguagesEnum.Russian, RuntimeTypesEnum.Android, LocalizationConstApplicationTypesEnum.En16ru);
			CApplicationConstManager.Init(LocalizationLanguagesEnum.Russian);

			// The skins' base grid: 640 x 1136 upright (a 5" screen = 640 px), turned for landscape,
			// where the converter's tablet factor does the rest; square and wider screens are landscape.
			CUnitConverter.Init(new SSize(640, 1136), new SSize(1136, 640), 1.0);

			CSkinService.Init(SkinsGet());
			// The skins make their texts through this callback and take them as UCLabel.
			SolneDex.CUserInterface.TextBlockCreate = () => new XALabel1.UCLabel();

			ServicesInit();

			// The rich message boxes show the pages of 041's message folder, which the app installs; pages
			// are given the application's resources (CPolyglotCommonLogic.HtmlContentFill), so these are.
			foreach (string strFile in CFileSystem.FilesGet(StorageTypesEnum.Installed, CConstManager.Messagebox.MESSAGE_FOLDER))
			{
				CApplicationInfo.Resources[CConstManager.Messagebox.MESSAGE_FOLDER + strFile] = CFileSystem.FileDataRead(StorageTypesEnum.Installed, CConstManager.Messagebox.MESSAGE_FOLDER + strFile);
			}

			CAndroidUserNotification.Init(0, 0, 0, MainActivity.APPLICATION_LABEL, new SDynamicReference("PGAndroidApplication1", "MainActivity"),
				new SNotificationServiceSettings
				{
					ServerLogicUrl = CPolyglotConst.ServerLogicURL,
					// The notification job builds the type name as AssemblyName + "." + ClassName.
					ApplicationReference = new SDynamicReference("PGNotificationCommonLogic1", "CNotificationApp",
						new SNotificationApplicationSettings
						{
							PolyglotApplicationType = CApplicationInfo.ApplicationType,
							Language = LanguagesEnum.Russian,
							RuntimeMode = CApplication.RuntimeMode
						}),
					HandlerReference = new SDynamicReference("PGNotificationCommonLogic1", "CNotificationLogic")
				});
			CUserNotificationService.NotificationServiceStart(TimeSpan.FromHours(NOTIFICATION_INTERVAL_HOURS), true, typeof(CNotificationLogic));
		}

		/// <summary>
		/// The Android services and the application service (again after a restart).
		/// </summary>
		private void ServicesInit()
		{
			SAuthenticatorManagerSettings clsAuthenticatorManagerSettings = new SAuthenticatorManagerSettings();
			// The services' client keys are not in the sources.
			foreach (AuthenticationServicesEnum enmService in new[] { AuthenticationServicesEnum.Apple, AuthenticationServicesEnum.Facebook, AuthenticationServicesEnum.Google,
				AuthenticationServicesEnum.Microsoft, AuthenticationServicesEnum.VKontakte, AuthenticationServicesEnum.MailRu, AuthenticationServicesEnum.Yandex, AuthenticationServicesEnum.Odnoklassniki })
			{
				clsAuthenticatorManagerSettings.AuthenticatorSettings[enmService] = new SAuthenticatorSettings
				{
					Service = enmService,
					ClientID = "<CLIENT_ID_" + enmService.ToString().ToUpperInvariant() + ">",
					ClientSecret = "<CLIENT_SECRET_" + enmService.ToString().ToUpperInvariant() + ">"
				};
			}

			CAndroidApplicationService.Init(this, CPolyglotConst.ServerLogicURL, CPolyglotCommonLogic.TextToSpeechSettingsGet(), clsAuthenticatorManagerSettings,
				new SAndroidAdManagerSettings { ApplicationID = CPolyglotConst.AD_APPLICATION_ID });
		}

		/// <summary>
		/// The skin managers and components that exist, for the pages that ask CSkinService (the names
		/// the pages use are aliases of these keys; the value is "Assembly.Class").
		/// </summary>
		private static Dictionary<SComponent, string> SkinsGet()
		{
			return new Dictionary<SComponent, string>
			{
				{ new SComponent(ComponentSkinEnum.RootPageSkin), "PGXamarinRootPageSkin1.CSkinManager" },
				{ new SComponent(ComponentSkinEnum.SettingsPageSKin), "PGXamarinSettingsPageSkin3.CSkinManager" },
				{ new SComponent(ComponentSkinEnum.CabinetPageSkin), "PGXamarinCabinetPageSkin2.CSkinManager" },
				{ new SComponent(ComponentSkinEnum.AuthenticationPageSkin), "PGXamarinAuthenticationPageSkin2.CSkinManager" },
				{ new SComponent(ComponentSkinEnum.DictionaryPageSkin), "PGXamarinDictionaryPageSkin4.CSkinManager" },
				{ new SComponent(ComponentSkinEnum.QuestionPageSkin), "PGXamarinQuestionPageSkin3.CSkinManager" },
				{ new SComponent(ComponentSkinEnum.WebViewSkin), "PGXamarinWebViewSkin1.CSkinManager" },
				{ new SComponent(ComponentSkinEnum.DialogBox), "PGXamarinMessageBoxSkin4.CSkinManager" },
				{ new SComponent(ComponentSkinEnum.Background), "PGXamarinCommonSkin1.UCBackgroundSkin" },
				{ new SComponent(ComponentSkinEnum.PageCaption), "PGXamarinCommonSkin1.UCPageCaptionSkin2" },
				{ new SComponent(ComponentSkinEnum.Toolbar), "PGXamarinToolbarSkin4.UCToolbarSkin" },
				{ new SComponent(ComponentSkinEnum.ActivityIndicatorSkin), "PGXamarinCommonSkin1.UCActivityIndicatorSkin" }
			};
		}

		// While the initialization error page is shown (the service did not start) the lifecycle
		// goes nowhere and back leaves the app.
		protected override void OnStart()
		{
			CXamarinApplicationService.ApplicationServiceIsolationLevel?.OnLaunched();
		}

		protected override void OnSleep()
		{
			CXamarinApplicationService.ApplicationServiceIsolationLevel?.Suspending(DateTime.UtcNow.AddSeconds(SUSPENDING_DURATION_SECONDS));
		}

		protected override void OnResume()
		{
			CXamarinApplicationService.ApplicationServiceIsolationLevel?.Resuming();
		}

		#region IApplication

		DateTime IApplication.LaunchTimestamp
		{
			get { return mdtmLaunchTimestamp; }
		}

		AFrameContentManager IApplication.ContentManagerCreate()
		{
			return new PGStartupLogic1.CStartupLogic();
		}

		APlatformSpecificStore IApplication.StoreCreate()
		{
			// The store ignores the key arguments.
			return new CGooglePlayStore2(null, null, null);
		}

		object IApplication.MemoryUsageInfoGet()
		{
			return CMemoryInfo.MemoryUsageInfoGet();
		}

		/// <summary>
		/// Back on the error page: a new application service, launched again once the back press
		/// that asks for it has returned.
		/// </summary>
		void IApplication.Restart()
		{
			Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
			{
				CXamarinApplicationService.ApplicationInstanceDispose();
				ServicesInit();
				CXamarinApplicationService.ApplicationServiceIsolationLevel?.OnLaunched();
			});
		}

		string IApplication.StoreAppIDGet()
		{
			return Android.App.Application.Context.PackageName;
		}

		/// <summary>
		/// Suspension has saved the session: its statistics go to the server (a sync round).
		/// </summary>
		void IApplication.SuspendingComplete(BackgroudTaskCompletedReasonsEnum iReason, TimeSpan iDuration)
		{
			CApplicationService.Current.StatisticsToServerSend();
		}

		#endregion

		#region IAndroidApplication

		void IAndroidApplication.OnApplicationModeChanged(ApplicationModesEnum iNewMode)
		{
			CXamarinApplicationService.ApplicationServiceIsolationLevel?.ApplicationModeChanged(iNewMode);
		}

		bool IAndroidApplication.OnBackPressed()
		{
			return CXamarinApplicationService.ApplicationServiceIsolationLevel?.BackButtonPressed(false, null) ?? false;
		}

		void IAndroidApplication.OnConfigurationChanged()
		{
			CXamarinApplicationService.ApplicationServiceIsolationLevel?.ConfigurationChanged();
		}

		/// <summary>
		/// Activity results belong to the store (its purchase requests).
		/// </summary>
		AMainActivity.OnActivityResultDelegate IAndroidApplication.OnActivityResult
		{
			get { return ((CGooglePlayStore2)CApplicationService.Current.Store).OnActivityResult; }
		}

		#endregion
	}
}
