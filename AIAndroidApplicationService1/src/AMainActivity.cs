using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Plugin.CurrentActivity;

using Xamarin.Auth;
using Xamarin.Forms.Platform.Android;

using AIAndroidGeneralService1;
using AIPortableApplicationService1;
using AIPortableService2;

namespace AIAndroidApplicationService1
{
	/// <summary>
	/// Базовый класс главной activity-ции
	/// </summary>
	public abstract class AMainActivity : FormsApplicationActivity
	{
		/// <summary>
		/// Делегат метода OnActivityResult
		/// </summary>
		/// <param name="iRequestCode">Код запроса</param>
		/// <param name="iResultCode">Код результата</param>
		/// <param name="iData">Возвращаемые данные</param>
		public delegate void OnActivityResultDelegate(int iRequestCode, Result iResultCode, Intent iData);

		/// <summary>
		/// Экземпляр приложения
		/// </summary>
		protected IAndroidApplication mclsApplication;
		/// <summary>
		/// Флаг "получен новый интент"
		/// </summary>
		private bool mblnNewIntent;

		/// <summary>
		/// Срабатывает при создании активности
		/// </summary>
		protected override void OnCreate(Bundle savedInstanceState)
		{
			// Registered before base.OnCreate so that code run during Forms start-up can already
			// resolve the current activity through the plugin.
			CrossCurrentActivity.Current.Activity = this;
			base.OnCreate(savedInstanceState);
		}

		/// <summary>
		/// Срабатывает при получении activity нового интента
		/// </summary>
		protected override void OnNewIntent(Intent iNewIntent)
		{
			base.OnNewIntent(iNewIntent);
			if (iNewIntent != null)
			{
				// The intent is only stored here; it is acted on later by
				// CheckAuthenticationIntent from OnResume or OnRestart, once the activity is back
				// in the foreground.
				CAndroidApplication.IntentAppend(iNewIntent);
				mblnNewIntent = true;
			}
		}

		/// <summary>
		/// Вызывается после OnStop.When activity waked from background or turn to full screen
		/// </summary>
		protected override void OnRestart()
		{
			base.OnRestart();
			if (mclsApplication != null)
			{
				// Reports the full state on restart as well as on resume, so the application may
				// see StateFull twice in one return from the background.
				mclsApplication.OnApplicationModeChanged(ApplicationModesEnum.StateFull);
			}
			// Every path through the check clears the new-intent flag, so an intent is handed to
			// the authenticator at most once even though both OnRestart and OnResume run it.
			CheckAuthenticationIntent();
		}

		/// <summary>
		/// Срабатывает, когда активность получает событие паузы.
		/// </summary>
		protected override void OnPause()
		{
			if (mclsApplication != null)
			{
				// The light state is reported before base.OnPause, while the activity is still
				// fully valid.
				mclsApplication.OnApplicationModeChanged(ApplicationModesEnum.StateLight);
			}
			base.OnPause();
		}

		/// <summary>
		/// Срабатывает после OnStart, когда activity получает фокус.When activity moved to foreground
		/// </summary>
		protected override void OnResume()
		{
			base.OnResume();
			if (mclsApplication != null)
			{
				mclsApplication.OnApplicationModeChanged(ApplicationModesEnum.StateFull);
			}
			CheckAuthenticationIntent();
		}

		/// <summary>
		/// Срабатывает, когда activity получает сигнал, что закончить работу и освободить ресурсы
		/// </summary>
		protected override void OnStop()
		{
			if (mclsApplication != null)
			{
				mclsApplication.OnApplicationModeChanged(ApplicationModesEnum.StateLight);
			}
			base.OnStop();
		}

		/// <summary>
		/// Срабатывает при удалении активности и освобождении ресурсов.
		/// </summary>
		protected override void OnDestroy()
		{
			// Forces a blocking full collection of generation 2 before teardown.
			GC.Collect(2, GCCollectionMode.Forced, false);//сборка мусора
			base.OnDestroy();
		}
  
		/// <summary>
		/// Запуск activity
		/// </summary>
		protected override void OnStart()
		{
			base.OnStart();
		}

		/// <summary>
		/// When BACK button is pressed and the application does not handle it, the activity is finished
		/// </summary>
		public override void OnBackPressed()
		{
			// mclsApplication is not null-checked here or in OnConfigurationChanged and
			// OnActivityResult, so a derived class must assign it before these callbacks can
			// arrive.
			if (!mclsApplication.OnBackPressed())
			{
				Finish();
			}
		}

		/// <summary>
		/// Обработка события изменения конфигурации
		/// </summary>
		/// <param name="newConfig">Конфигурация</param>
		public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
		{
			base.OnConfigurationChanged(newConfig);
			mclsApplication.OnConfigurationChanged();
		}

		/// <summary>
		/// Called when an activity you launched exits, giving you the requestCode you started it with, the resultCode it returned, and any additional data from it.
		/// </summary>
		protected override void OnActivityResult(int iRequestCode, [GeneratedEnum] Result iResultCode, Intent iData)
		{
			// The result is passed only to the application; base.OnActivityResult is not called.
			mclsApplication.OnActivityResult(iRequestCode, iResultCode, iData);
		}

		/// <summary>
		/// Resolves the request permissions result.
		/// </summary>
		/// <param name="iRequestCode">Request code.</param>
		/// <param name="iPermissions">Permissions.</param>
		/// <param name="iGrantResults">Grant results.</param>
		public override void OnRequestPermissionsResult(int iRequestCode, string[] iPermissions, [GeneratedEnum] Android.Content.PM.Permission[] iGrantResults)
		{
		}

		/// <summary>
		/// Проверка нового интента на результат аутентификации
		/// </summary>
		protected void CheckAuthenticationIntent()
		{
			// All four conditions must hold; otherwise the intent is ignored and only the flag is
			// cleared.
			if (mblnNewIntent && (CAndroidApplication.RecentIntent != null) && (CApplicationService.Current.AuthenticationManager != null) && (!string.IsNullOrWhiteSpace(CAndroidApplication.RecentIntent.DataString)))
			{
				string strDataStrinng = CAndroidApplication.RecentIntent.DataString;
				// Non-absolute data strings are dropped without notice, with no error result
				// raised to the authenticator.
				if (Uri.IsWellFormedUriString(strDataStrinng, UriKind.Absolute))
				{
					string strPackageName = Android.App.Application.Context.PackageName;

					SURLInfo clsURL = CURLLogic.URLInfoGet(strDataStrinng);
					// Sign-in-with-Apple redirects are matched by scheme prefix alone, without
					// checking the package name.
					if (clsURL.Scheme.StartsWith("signinwithapple", StringComparison.InvariantCultureIgnoreCase))
					{
						((IContinuableAuthenticator)CApplicationService.Current.AuthenticationManager).Continue(strDataStrinng);
					}
					else if ((strPackageName.Equals(clsURL.Scheme, StringComparison.InvariantCultureIgnoreCase)) ||
						(clsURL.Host.Equals(strPackageName, StringComparison.InvariantCultureIgnoreCase)) ||
						(clsURL.VirtualDirectory[0].Trim('/').Equals(strPackageName, StringComparison.InvariantCultureIgnoreCase)))
					{
						((IContinuableAuthenticator)CApplicationService.Current.AuthenticationManager).Continue(strDataStrinng);
					}
				}
			}
			mblnNewIntent = false;
		}
	}
}
