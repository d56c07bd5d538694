/*
 * Runs the Apple sign-in flow in a Custom Tab. The constructor binds and warms up a Custom Tabs
 * service on the main activity, and Authenticate opens the sign-in URL in a tab. The flow finishes
 * only when a caller passes the returned redirect string to Continue. Continue turns that string
 * into a result through CWebAppleAuthorization and hands it to OnAuthenticationCompleteInvoke,
 * whether or not it failed. The constructor must run before Authenticate, because it creates the
 * tab manager that Authenticate uses.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.CustomTabs;
using AIAndroidGeneralService1;
using GalroRio;
using AIPortableService2;
using Newtonsoft.Json.Linq;
using PGAppleAuthorizationHelper1;
using System;
using System.Threading.Tasks;
using Xamarin.Auth;

namespace AIAndroidApplicationService1
{
    public class CAppleAuthenticator : AAndroidAuthenticator, IContinuableAuthenticator
    {
        #region Fields

        /// <summary>
        /// Created in the constructor on CAndroidApplication.MainActivity; Authenticate launches
        /// the sign-in page through it.
        /// </summary>
        private CustomTabsActivityManager mclsCustomTabsManager;

        /// <summary>
        /// Holds the value that Warmup(0) returned in the constructor.
        /// </summary>
        private bool mblnWarmedUp;

        /// <summary>
        /// Holds the value that BindService(null) returned in the constructor; binding is attempted
        /// before warm-up.
        /// </summary>
        private bool mblnBound;

        #endregion
        #region Constructors

        public CAppleAuthenticator(SAuthenticatorSettings iSettings)
        {
            CException.HandlingBodyOfMethod(this, new { iSettings },
            delegate ()
            {
                mclsSettings = iSettings;

                // FromCurrentSynchronizationContext throws when the calling thread has no
                // synchronization context, so the constructor has to run on a thread that has one,
                // such as the UI thread.
                mclsUIScheduler = TaskScheduler.FromCurrentSynchronizationContext();

                menmService = AuthenticationServicesEnum.Apple;

                mclsMetadata = COAuthURLProvider.OAuthMetadataGet(menmService);

                mclsCustomTabsManager = new CustomTabsActivityManager(CAndroidApplication.MainActivity);

                mblnBound = mclsCustomTabsManager.BindService(null);

                mblnWarmedUp = mclsCustomTabsManager.Warmup(0);
            });
        }

        #endregion
        #region Methods

        public override OAuth2Authenticator AuthenticatorCreate()
        {
            return CException.HandlingBodyOfFunction(this, null,
            delegate ()
            {
                OAuth2Authenticator authenticator =
                new OAuth2Authenticator(mclsSettings.ClientID, "email,public_profile", mclsMetadata.StartURL.URL,
                                        mclsMetadata.RedirectURL.URL, mclsMetadata.EndURL.URL);

                return authenticator;
            });
        }

        #endregion
        #region IWebCustomAuthenticator

        /// <summary>
        /// The authentication process is started by this method
        /// </summary>
        /// <param name="iCaption">Window title</param>
        public override void Authenticate(string iCaption)
        {
            CException.HandlingBodyOfMethod(this, new { iCaption },
            delegate ()
            {
                // The tab opens this URL directly; this method does not use the
                // OAuth2Authenticator built by AuthenticatorCreate.
                string url = CWebAppleAuthorization.SignInUrlGet();

                CustomTabsIntent.Builder intentBuilder = new CustomTabsIntent.Builder();

                intentBuilder.EnableUrlBarHiding();

                intentBuilder.SetShowTitle(false);

                CustomTabsIntent intent = intentBuilder.Build();

                intent.Intent.SetFlags(ActivityFlags.NewTask);
                intent.Intent.SetFlags(ActivityFlags.NoHistory);

                // This only launches the tab; the outcome arrives later as a string passed to
                // Continue.
                mclsCustomTabsManager.LaunchUrl(url, intent);
            });
        }

        #endregion
        #region IContinuableAuthenticator

        /// <summary>
        /// This is an explicit interface member, so it can be called only through an
        /// IContinuableAuthenticator reference.
        /// </summary>
        void IContinuableAuthenticator.Continue(string iAuthenticationResult)
        {
            CException.HandlingBodyOfMethod(this, new { iAuthenticationResult },
            delegate ()
            {
                // Parses the raw redirect string so that Callback receives its unescaped absolute
                // form.
                SURLInfo urlInfo = CURLLogic.URLInfoGet(iAuthenticationResult);

                SAuthenticationResult result = CWebAppleAuthorization.Callback(urlInfo.UnescapedAbsoluteURL);

                // On failure, the error from Callback is kept as a child of a new method exception
                // that records the raw input and the service, so the reported exception carries
                // both the context and the cause.
                if (result.Exception != null)
                {
                    CException exception = CExceptionService.SystemExceptionCreate("Не удалось завершить сценарий аутентификации.");

                    exception.ParameterAdd("iAuthenticationResult", iAuthenticationResult);
                    exception.ParameterAdd("menmService", menmService);

                    exception = CExceptionService.MethodExceptionCreate(this, exception);

                    exception.ChildExceptionAdd(result.Exception);

                    result.Exception = exception;
                }

                // Runs whether or not Callback reported an error; the caller tells the two cases
                // apart by result.Exception.
                OnAuthenticationCompleteInvoke(result);
            });
        }

        #endregion
        #region AAndroidAuthenticator
        /// <summary>
        /// Processes the authentication result
        /// </summary>
        /// <param name="iAccount">Authenticated user profile</param>
        public override void AuthenticationResultsProcess(Account iAccount)
        {
            // For this class the result is produced in Continue, so the account passed here is not
            // read.
            CException.HandlingBodyOfMethod(this, new { iAccount },
            delegate ()
            {
            });
        }
        #endregion
    }
}
