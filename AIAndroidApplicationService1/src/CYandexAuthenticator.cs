/*
 * Signs users in through the Yandex service and reads their profile with the access token.
 * AuthenticatorCreate uses the configured start URL with an empty scope.
 * AuthenticationResultsProcess puts the token in an oauth_token query parameter on InfoURL and
 * sends it as a GET with the account. OAuth2RequestExecute then copies the id, default email and
 * names from the JSON object reply. Unlike the MailRu and OK authenticators, this one computes no
 * request signature.
 */
using GalroRio;
using AIPortableService2;
using Newtonsoft.Json.Linq;
using System;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Xamarin.Auth;

namespace AIAndroidApplicationService1
{
    public class CYandexAuthenticator : AAndroidAuthenticator
    {
        #region Constructors

        public CYandexAuthenticator(SAuthenticatorSettings iSettings)
        {
            CException.HandlingBodyOfMethod(this, new { iSettings },
            delegate ()
            {
                mclsSettings = iSettings;

                // The calling thread must have a synchronization context, or this line throws.
                mclsUIScheduler = TaskScheduler.FromCurrentSynchronizationContext();

                menmService = AuthenticationServicesEnum.Yandex;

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
                new OAuth2Authenticator(mclsSettings.ClientID, "", mclsMetadata.StartURL.URL,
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

                // The token is stored on the result before the profile call, and it is also sent
                // in the query string below.
                result.Token = iAccount.Properties["access_token"].ToString();

                Uri url = CURLLogic.URLBuild(mclsMetadata.InfoURL, new SURLParameter("oauth_token", result.Token));

                OAuth2Request request = new OAuth2Request("GET", url, null, iAccount);

                OAuth2RequestExecute(result, request,
                delegate (JObject iResponse, SAuthenticationResult iResult)
                {
                    CJSON.TryGetValue(iResponse, "id", out iResult.UserID);
                    CJSON.TryGetValue(iResponse, "default_email", out iResult.UserEmail);
                    CJSON.TryGetValue(iResponse, "first_name", out iResult.UserFirstName);
                    CJSON.TryGetValue(iResponse, "last_name", out iResult.UserLastName);
                });
            });
        }

        #endregion
    }
}
