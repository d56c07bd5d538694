/*
 * Signs a user in with Google through a Custom Tab, using the authorization-code flow. The
 * constructor resolves the endpoint metadata and binds and warms up the Custom Tabs service.
 * Authenticate opens the consent page and sends a fresh state GUID, which it keeps in
 * muidSessionID. When the redirect address comes back to the app, AMainActivity hands it to
 * Continue, which checks that state. AccessTokenGet then exchanges the code for an access token,
 * and UserInfoGet reads the profile into the result. Continue reports its own rejections through
 * OnAuthenticationCompleteInvoke, while both requests pass their replies to the inherited
 * InternalContinue.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

using Android.Support.CustomTabs;

using Newtonsoft.Json.Linq;

using AIAndroidGeneralService1;
using GalroRio;
using AIPortableService2;

namespace AIAndroidApplicationService1
{
	/// <summary>
	/// Провайдер аутентификации Google при помощи Custom Tabs
	/// </summary>
	public class CCustomTabsGoogleAuthenticator : AAuthenticator, IContinuableAuthenticator
	{
		/// <summary>
		/// Настройки
		/// </summary>
		private SAuthenticatorSettings mclsSettings;
		/// <summary>
		/// Расписание UI-потоков
		/// </summary>
		private TaskScheduler mclsUIScheduler;
		/// <summary>
		/// Менеджер вкладок
		/// </summary>
		private CustomTabsActivityManager mclsCustomTabsManager;
		/// <summary>
		/// Флаг успешности разогрева
		/// </summary>
		private bool mblnWarmedUp;
		/// <summary>
		/// Флаг успешности привязки
		/// </summary>
		private bool mblnBound;
		/// <summary>
		/// ID текущей сессии аутентификации
		/// </summary>
		private Guid? muidSessionID;

		/// <summary>
		/// Инициализирует новый экземпляр <see cref="T:AIAndroidApplicationService1.CCustomTabsGoogleAuthenticator"/> класс.
		/// </summary>
		/// <param name="iSettings">Настройки</param>
		public CCustomTabsGoogleAuthenticator(SAuthenticatorSettings iSettings)
		{
			// As in each method here, these locals describe the call to CExceptionService, which
			// receives any exception caught from the body.
			IExceptionHandle clsThis = this;
			Object[,] arrParameters = { { "iSettings", iSettings } };
			Type clsThisType = typeof(CCustomTabsGoogleAuthenticator);
			string strMethodName = "CCustomTabsGoogleAuthenticator(AIAndroidApplicationService1.SAuthenticatorSettings)";
			Exception objException = null;
			CException clsProcessingException = null;
			CException clsBeforeBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, clsThis, clsThisType, strMethodName, ref clsBeforeBodyException);
				{
					mclsSettings = iSettings;
					// Captures the calling thread's scheduler; FromCurrentSynchronizationContext
					// throws when there is no synchronization context, so the constructor has to
					// run on the UI thread.
					mclsUIScheduler = TaskScheduler.FromCurrentSynchronizationContext();
					menmService = AuthenticationServicesEnum.GoogleOpenID;
					// The start, token, info and redirect addresses all come from the shared
					// provider for the GoogleOpenID service.
					mclsMetadata = COAuthURLProvider.OAuthMetadataGet(menmService);
					// A redirect host that contains an underscore is not used as given; the
					// redirect is rebuilt as a custom-scheme address derived from the client ID.
					if (mclsMetadata.RedirectURL.Host.Contains("_"))
					{
						// The dot-separated parts of the client ID are reversed to form the
						// scheme. For "id.apps.example" this gives "example.apps.id", and the
						// redirect becomes "example.apps.id:/" + old host + "/" + old path.
						string[] arrTokens = mclsSettings.ClientID.Split('.');
						Array.Reverse(arrTokens);
						string strHostName = String.Join(".", arrTokens);
						mclsMetadata.RedirectURL = CURLLogic.URLInfoGet(strHostName + ":/" + mclsMetadata.RedirectURL.Host + "/" + mclsMetadata.RedirectURL.Path);
					}
					// Creation of the manager, binding to the service and warming up should be done once per application lifecycle.
					mclsCustomTabsManager = new CustomTabsActivityManager(CAndroidApplication.MainActivity);
					// BindService and Warmup return whether the service connection and the warm-up
					// succeeded, and the two flags store those outcomes.
					mblnBound = mclsCustomTabsManager.BindService(null);
					mblnWarmedUp = mclsCustomTabsManager.Warmup(0);
				}
			}
			catch (Exception objProcessException)
			{
				objException = objProcessException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, clsThis, objException, clsBeforeBodyException, arrParameters, clsProcessingException);
		}

		/// <summary>
		/// Authenticates the specified user.
		/// </summary>
		/// <param name="iCaption">Caption.</param>
		public override void Authenticate(string iCaption)
		{
			IExceptionHandle clsThis = this;
			Object[,] arrParameters = { { "iCaption", iCaption } };
			Type clsThisType = typeof(CCustomTabsGoogleAuthenticator);
			string strMethodName = "Authenticate(System.String)";
			Exception objException = null;
			CException clsProcessingException = null;
			CException clsBeforeBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodBody, clsThis, clsThisType, strMethodName, ref clsBeforeBodyException);
				{
					// Each attempt gets a new state value. Continue accepts only a redirect that
					// carries this exact GUID, so starting again invalidates any earlier
					// unfinished attempt.
					muidSessionID = Guid.NewGuid();
					// The scope requests an OpenID identity with email and profile, which supplies
					// the sub, email and name fields read in UserInfoGet. The state is written in
					// "N" form (32 hex digits without hyphens), which Guid.TryParse in Continue
					// accepts.
					Uri clsAuthURL = CURLLogic.URLBuild(mclsMetadata.StartURL, new SURLParameter("client_id", mclsSettings.ClientID),//идентификатор
						new SURLParameter("scope", "openid email profile"),
						new SURLParameter("redirect_uri", mclsMetadata.RedirectURL.UnescapedAbsoluteURL),
						new SURLParameter("state", muidSessionID.Value.ToString("N")),//секретная строка, которая подставится к ответу, чтобы на клиенте проверить, что он пришел из нужного места
						new SURLParameter("response_type", "code"));//тип ответа - код

					// The tab hides its URL bar while scrolling and shows no page title.
					CustomTabsIntent.Builder clsBuilder = new CustomTabsIntent.Builder();
					clsBuilder.EnableUrlBarHiding();
					clsBuilder.SetShowTitle(false);
					CustomTabsIntent clsTab = clsBuilder.Build();
					clsTab.Intent.SetFlags(Android.Content.ActivityFlags.NewTask);
					clsTab.Intent.SetFlags(Android.Content.ActivityFlags.NoHistory);
					// This returns at once; the outcome arrives later, when the redirect address
					// reaches Continue.
					mclsCustomTabsManager.LaunchUrl(clsAuthURL.AbsoluteUri, clsTab);
				}
			}
			catch (Exception objProcessException)
			{
				objException = objProcessException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodBody, clsThis, objException, clsBeforeBodyException, arrParameters, clsProcessingException);
		}

		#region "Процессинг"

		/// <summary>
		/// Выполняет продолжение аутентификации
		/// </summary>
		/// <param name="iAuthenticationResult">Адрес с результатом авторизации</param>
		void IContinuableAuthenticator.Continue(string iAuthenticationResult)
		{
			IExceptionHandle clsThis = this;
			Object[,] arrParameters = { { "iAuthenticationResult", iAuthenticationResult } };
			Type clsThisType = typeof(CCustomTabsGoogleAuthenticator);
			string strMethodName = "IContinuableAuthenticator.Continue(System.String)";
			Exception objException = null;
			CException clsProcessingException = null;
			CException clsBeforeBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodBody, clsThis, clsThisType, strMethodName, ref clsBeforeBodyException);
				{
					bool blnSecessSessionIDFound = false;

					// The session ID is read and cleared before any check, so a redirect is
					// consumed at most once. A repeated call, or one without a prior Authenticate,
					// finds null and is reported as a failure.
					Guid? uidExistingSessionID = muidSessionID;
					muidSessionID = null;
					if (uidExistingSessionID != null)
					{
						SURLInfo clsURL = CURLLogic.URLInfoGet(iAuthenticationResult);
						string trwState;
						Guid tguState;
						string trwCode;
						// Success needs all of the following, in order: a state parameter, that it
						// parses as a GUID, that it equals the stored ID, and a code parameter. A
						// redirect with no code therefore takes the failure branch.
						if (CURLLogic.URLPropertyGet(clsURL, "state", out trwState) && Guid.TryParse(trwState, out tguState) && (tguState == uidExistingSessionID.Value) &&
							CURLLogic.URLPropertyGet(clsURL, "code", out trwCode))
						{
							blnSecessSessionIDFound = true;

							AccessTokenGet(trwCode);
						}
					}

					// A rejected redirect ends the flow here with an exception that holds the URL,
					// the expected session ID and the service.
					if (!blnSecessSessionIDFound)
					{
						SAuthenticationResult clsResult = new SAuthenticationResult();
						CException clsException = CExceptionService.SystemExceptionCreate("Не удалось завершить сценарий аутентификации.");
						clsException.ParameterAdd("iAuthenticationResult", iAuthenticationResult);
						clsException.ParameterAdd("uidExistingSessionID", uidExistingSessionID);
						clsException.ParameterAdd("menmService", menmService);
						clsException = CExceptionService.MethodExceptionCreate(this, clsException);
						clsResult.Exception = clsException;

						OnAuthenticationCompleteInvoke(clsResult);
					}
				}
			}
			catch (Exception objProcessException)
			{
				objException = objProcessException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodBody, clsThis, objException, clsBeforeBodyException, arrParameters, clsProcessingException);
		}

		/// <summary>
		/// Отправить запрос на получение токена
		/// </summary>
		private void AccessTokenGet(string iAccessCode)
		{
			IExceptionHandle clsThis = this;
			Object[,] arrParameters = { { "iAccessCode", iAccessCode } };
			Type clsThisType = typeof(CCustomTabsGoogleAuthenticator);
			string strMethodName = "AccessTokenGet(System.String)";
			Exception objException = null;
			CException clsProcessingException = null;
			CException clsBeforeBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Synchronous, clsThis, clsThisType, strMethodName, ref clsBeforeBodyException);
				{
					SAuthenticationResult clsResult = new SAuthenticationResult();

					// The code is sent form-encoded to the token endpoint, with client_id and
					// redirect_uri repeating the values used in Authenticate.
					string strPostData = CURLLogic.QueryBuild(new SURLParameter("code", iAccessCode),//ответ сервера
						new SURLParameter("client_id", mclsSettings.ClientID),//идентификатор. Обязательно должен быть тот же, что и при получении кода
						new SURLParameter("redirect_uri", mclsMetadata.RedirectURL.UnescapedAbsoluteURL),//uri перенаправления. Обязательно должен быть тот же, что и при получении кода
						new SURLParameter("grant_type", "authorization_code"));//тип доступа - код
					SHTTPHeaders clsHeaders = new SHTTPHeaders();
					clsHeaders.ContentType = "application/x-www-form-urlencoded";

					// The request runs asynchronously, so this method returns without waiting and
					// InternalContinue handles the reply.
					Task<SHTTPRequestResult> clsURLDownloadTask = CRequestManager.AsyncHTTPRequestExecute(mclsMetadata.TokenURL.URL.AbsoluteUri, Encoding.UTF8.GetBytes(strPostData), clsHeaders);
					// The success delegate leaves iResult unfilled; it only reads access_token and
					// starts the profile request, so the result the caller receives is the one
					// built in UserInfoGet.
					InternalContinue(clsURLDownloadTask, clsResult, false, delegate(JObject iResponse, SAuthenticationResult iResult)
					{
						string strAccessToken;
						CJSON.TryGetValue(iResponse, "access_token", out strAccessToken);

						UserInfoGet(strAccessToken);
					});
				}
			}
			catch (Exception objProcessException)
			{
				objException = objProcessException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Synchronous, clsThis, objException, clsBeforeBodyException, arrParameters, clsProcessingException);
		}

		/// <summary>
		/// Отправить запрос на получение информации о пользователе
		/// </summary>
		/// <param name="iAccessToken">Токен доступа</param>
		private void UserInfoGet(string iAccessToken)
		{
			IExceptionHandle clsThis = this;
			Object[,] arrParameters = { { "iAccessToken", iAccessToken } };
			Type clsThisType = typeof(CCustomTabsGoogleAuthenticator);
			string strMethodName = "UserInfoGet(System.String)";
			Exception objException = null;
			CException clsProcessingException = null;
			CException clsBeforeBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Synchronous, clsThis, clsThisType, strMethodName, ref clsBeforeBodyException);
				{
					// A fresh result starts out with the token, so the final result holds the
					// token together with the profile fields.
					SAuthenticationResult clsResult = new SAuthenticationResult();
					clsResult.Token = iAccessToken;

					// The token is sent as an access_token query parameter on the info address,
					// and no request body is passed.
					Task<SHTTPRequestResult> clsURLDownloadTask = CRequestManager.AsyncHTTPRequestExecute(CURLLogic.URLBuild(mclsMetadata.InfoURL, new SURLParameter("access_token", iAccessToken)).AbsoluteUri);
					InternalContinue(clsURLDownloadTask, clsResult, true, delegate(JObject iResponse, SAuthenticationResult iResult)
					{
						string strValue;

						// The reply's fields are copied over: sub becomes UserID, email becomes
						// UserEmail, and given_name and family_name become the first and last
						// names.
						CJSON.TryGetValue(iResponse, "sub", out strValue);
						iResult.UserID = strValue;

						CJSON.TryGetValue(iResponse, "email", out strValue);
						iResult.UserEmail = strValue;

						CJSON.TryGetValue(iResponse, "given_name", out strValue);
						iResult.UserFirstName = strValue;

						CJSON.TryGetValue(iResponse, "family_name", out strValue);
						iResult.UserLastName = strValue;
					});
				}
			}
			catch (Exception objProcessException)
			{
				objException = objProcessException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Synchronous, clsThis, objException, clsBeforeBodyException, arrParameters, clsProcessingException);
		}

		#endregion
	}
}
