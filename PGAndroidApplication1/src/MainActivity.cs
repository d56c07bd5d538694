using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

using AIAndroidApplicationService1;
using AIAndroidGeneralService1;

namespace PGAndroidApplication1
{
	/// <summary>
	/// The app's activity. Sign-in redirects come back to it as new intents
	/// (AMainActivity.CheckAuthenticationIntent): the Google custom tab to the package name's scheme
	/// ("package:/customtabs/oauth"), the web Apple sign-in to "signinwithapple://".
	/// </summary>
	[Activity(Label = APPLICATION_LABEL, MainLauncher = true, LaunchMode = LaunchMode.SingleTop,
		ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
	[IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = "com.example.en1632")]
	[IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = PGAppleAuthorizationHelper1.CDecl.CALLBACK_URI_SCHEME)]
	public class MainActivity : AMainActivity
	{
		/// <summary>
		/// The app's name (the manifest's label).
		/// </summary>
		public const string APPLICATION_LABEL = "En1632";

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			Xamarin.Forms.Forms.Init(this, savedInstanceState);
			CAndroidApplication.MainActivity = this;

			CMainApp clsApplication = new CMainApp();
			mclsApplication = clsApplication;
			LoadApplication(clsApplication);
		}
	}
}
