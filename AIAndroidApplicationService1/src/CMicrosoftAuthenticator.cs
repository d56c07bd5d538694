/*
 * Signs users in through the Microsoft service and reads their profile from its info endpoint.
 * AuthenticatorCreate asks for the wl.basic and wl.emails scopes. AuthenticationResultsProcess
 * then stores the access token and sends a plain GET to InfoURL with the account, copying the id,
 * names and email from the JSON object reply. The constructor captures the current synchronization
 * context, so it must run on a thread that has one.
 */
using GalroRio;
using AIPortableService2;
using SolneDex;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using Xamarin.Auth;

namespace AIAndroidApplicationService1
{
    public class CMicrosoftAuthenticator : AAndroidAuthenticator
    {
        #region Constructors

        public CMicrosoftAuthenticator(SAuthenticatorSettings iSettings)
        {
            CException.HandlingBodyOfMethod(this, new { iSettings },
            delegate ()
            {
                mclsSettings = iSettings;

                mclsUIScheduler = TaskScheduler.FromCurrentSynchronizationContext();

                menmService = AuthenticationServicesEnum.Microsoft;

                mclsMetadata = COAuthURLProvider.OAuthMetadataGet(menmService);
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
                new OAuth2Authenticator(mclsSettings.ClientID, "wl.basic, wl.emails", mclsMetadata.StartURL.URL,
                                        mclsMetadata.RedirectURL.URL, mclsMetadata.EndURL.URL);

                return authenticator;
            });
        }
        #endregion
        #region AAndroidAuthenticator

        public override void AuthenticationResultsProcess(Account iAccount)
        {
            CException.HandlingBodyOfMethod(this, new { iAccount },
            delegate ()
            {
                SAuthenticationResult result = new SAuthenticationResult();

                // Throws if the account has no access_token property, since the dictionary indexer
                // does not tolerate a missing key.
                result.Token = iAccount.Properties["access_token"].ToString();

                // No extra query parameters or signature are added for this service; the request
                // carries only the account.
                OAuth2Request request = new OAuth2Request("GET", mclsMetadata.InfoURL.URL, null, iAccount);

                OAuth2RequestExecute(result, request,
                delegate (JObject iResponse, SAuthenticationResult iResult)
                {
                    CJSON.TryGetValue(iResponse, "id", out iResult.UserID);
                    CJSON.TryGetValue(iResponse, "first_name", out iResult.UserFirstName);
                    CJSON.TryGetValue(iResponse, "last_name", out iResult.UserLastName);

                    // The email sits under account in a nested emails object; if emails is absent,
                    // UserEmail is left unset.
                    if (CJSON.TryGetValue(iResponse, "emails", out JObject emails))
                    {
                        CJSON.TryGetValue(emails, "account", out iResult.UserEmail);
                    }
                });
            });
        }

        #endregion
    }
}
