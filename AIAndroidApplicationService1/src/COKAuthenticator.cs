/*
 * Signs users in through the OK service and fetches their profile with a signed
 * users.getCurrentUser call. AuthenticatorCreate adds layout=m to the start URL and asks for
 * GET_EMAIL. AuthenticationResultsProcess reads the access token and session secret from the
 * returned Account and signs the request parameters with MD5. It then hands the JSON object reply
 * to OAuth2RequestExecute, which fills in the id, the names and, when the profile reports one, the
 * email.
 */
using GalroRio;
using AIPortableService2;
using SolneDex;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Auth;

namespace AIAndroidApplicationService1
{
    public class COKAuthenticator : AAndroidAuthenticator
    {
        #region Constructors

        public COKAuthenticator(SAuthenticatorSettings iSettings)
        {
            CException.HandlingBodyOfMethod(this, new { iSettings },
            delegate ()
            {
                mclsSettings = iSettings;

                // FromCurrentSynchronizationContext throws on a thread without a synchronization
                // context, so this must be built on such a thread.
                mclsUIScheduler = TaskScheduler.FromCurrentSynchronizationContext();

                menmService = AuthenticationServicesEnum.OK;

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
                Uri startURL = CURLLogic.URLBuild(mclsMetadata.StartURL, new SURLParameter("layout", "m"));

                OAuth2Authenticator authenticator =
                new OAuth2Authenticator(mclsSettings.ClientID, "GET_EMAIL", startURL, mclsMetadata.RedirectURL.URL, mclsMetadata.EndURL.URL);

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

                result.Token = iAccount.Properties["access_token"].ToString();

                // The session secret is used only as the signing key below and is never sent in
                // the URL; the indexer throws if the account lacks it.
                string secretKey = iAccount.Properties["session_secret_key"].ToString();

                List<SURLParameter> parameters = new List<SURLParameter>();

                // The application_key value comes from ClientSecret in the settings.
                parameters.Add(new SURLParameter("application_key", mclsSettings.ClientSecret));

                parameters.Add(new SURLParameter("method", "users.getCurrentUser"));

                string paramString = string.Empty;

                // Sorting fixes the signed order; with these two names it yields application_key,
                // then method.
                parameters.Sort(delegate (SURLParameter iX, SURLParameter iY) { return iX.Name.CompareTo(iY.Name); });

                foreach (SURLParameter parameter in parameters)
                {
                    paramString = paramString + parameter.Name + "=" + parameter.Value;
                }

                // Example: "application_key=&lt;key&gt;method=users.getCurrentUser&lt;secret&gt;".
                // There are no separators, and the session secret goes last.
                paramString += secretKey;

                byte[] utf8String = Encoding.UTF8.GetBytes(paramString);

                byte[] hash;

                // Hashes the UTF-8 bytes of the joined text; the digest is turned into hex below
                // and sent as sig.
                using (MD5 md5 = MD5.Create())
                {
                    hash = md5.ComputeHash(utf8String);
                }

                string sign = CText.HexStringGet(hash, false);

                // sig is appended after hashing, so it is not part of the signed text, but it is
                // sent along with the two signed parameters.
                parameters.Add(new SURLParameter("sig", sign));

                Uri url = CURLLogic.URLBuild(mclsMetadata.InfoURL, parameters.ToArray());

                OAuth2Request request = new OAuth2Request("GET", url, null, iAccount);

                OAuth2RequestExecute(result, request,
                delegate (JObject iResponse, SAuthenticationResult iResult)
                {
                    CJSON.TryGetValue(iResponse, "uid", out iResult.UserID);
                    CJSON.TryGetValue(iResponse, "first_name", out iResult.UserFirstName);
                    CJSON.TryGetValue(iResponse, "last_name", out iResult.UserLastName);

                    // The email is read only when has_email is present and true; otherwise
                    // UserEmail stays unset.
                    if (CJSON.TryGetValue(iResponse, "has_email", out bool isEmail) && isEmail)
                    {
                        CJSON.TryGetValue(iResponse, "email", out iResult.UserEmail);
                    }
                });
            });
        }

        #endregion
    }
}
