/*
 * Signs users in through the MailRu service and then fetches their profile with a signed API call.
 * AuthenticatorCreate builds the OAuth2 login and asks for the mobile page layout. Once that login
 * yields an Account, AuthenticationResultsProcess takes the access token and user id from it and
 * builds a users.getInfo request. That request is signed with an MD5 over the sorted parameters,
 * and the JSON array reply is handed to OAuth2RequestExecute, which fills in the id, names and
 * email.
 */
using GalroRio;
using AIPortableService2;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Auth;

namespace AIAndroidApplicationService1
{
    public class CMailRuAuthenticator : AAndroidAuthenticator
    {
        #region Constructors

        public CMailRuAuthenticator(SAuthenticatorSettings iSettings)
        {
            CException.HandlingBodyOfMethod(this, new { iSettings },
            delegate ()
            {
                mclsSettings = iSettings;

                // The calling thread needs a synchronization context, otherwise
                // FromCurrentSynchronizationContext throws.
                mclsUIScheduler = TaskScheduler.FromCurrentSynchronizationContext();

                menmService = AuthenticationServicesEnum.MailRu;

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
                // Adds display=mobile to the configured start URL; the scope passed below is
                // empty.
                Uri startURL = CURLLogic.URLBuild(mclsMetadata.StartURL, new SURLParameter("display", "mobile"));

                OAuth2Authenticator authenticator =
                new OAuth2Authenticator(mclsSettings.ClientID, "", startURL, mclsMetadata.RedirectURL.URL, mclsMetadata.EndURL.URL);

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

                // Both properties must be present on the account, since the dictionary indexer
                // throws when a key is missing.
                result.Token = iAccount.Properties["access_token"].ToString();

                result.UserID = iAccount.Properties["x_mailru_vid"].ToString();

                List<SURLParameter> parameters = new List<SURLParameter>();

                parameters.Add(new SURLParameter("app_id", mclsSettings.ClientID));

                parameters.Add(new SURLParameter("method", "users.getInfo"));

                parameters.Add(new SURLParameter("session_key", result.Token));

                parameters.Add(new SURLParameter("secure", "0"));

                string paramString = string.Empty;

                // The signature depends on parameter order, so the names are sorted first: app_id,
                // method, secure, session_key.
                parameters.Sort(delegate (SURLParameter iX, SURLParameter iY) { return iX.Name.CompareTo(iY.Name); });

                foreach (SURLParameter parameter in parameters)
                {
                    // Name and value are joined with '=', but no separator goes between pairs.
                    paramString = paramString + parameter.Name + "=" + parameter.Value;
                }

                // Example:
                // "&lt;vid&gt;app_id=&lt;id&gt;method=users.getInfosecure=0session_key=&lt;token&gt;&lt;secret&gt;".
                // The user id goes first and the client secret last.
                paramString = result.UserID + paramString + mclsSettings.ClientSecret;

                byte[] utf8String = Encoding.UTF8.GetBytes(paramString);

                byte[] hash;

                using (var md5 = MD5.Create())
                {
                    hash = md5.ComputeHash(utf8String);
                }

                string sign = CText.HexStringGet(hash, false);

                // Added only after hashing, so sig is never part of its own input; it goes into
                // the URL together with the four signed parameters.
                parameters.Add(new SURLParameter("sig", sign));

                Uri url = CURLLogic.URLBuild(mclsMetadata.InfoURL, parameters.ToArray());

                OAuth2Request request = new OAuth2Request("GET", url, null, iAccount);

                OAuth2RequestExecute(result, request,
                delegate (JArray iResponse, SAuthenticationResult iResult)
                {
                    // The reply is read as an array and only its first element is used; an empty
                    // array makes this index throw.
                    JObject responseObj = iResponse[0].Value<JObject>();
                    // The uid from the reply overwrites the id taken earlier from x_mailru_vid.
                    CJSON.TryGetValue(responseObj, "uid", out iResult.UserID);
                    CJSON.TryGetValue(responseObj, "first_name", out iResult.UserFirstName);
                    CJSON.TryGetValue(responseObj, "last_name", out iResult.UserLastName);
                    CJSON.TryGetValue(responseObj, "email", out iResult.UserEmail);
                });
            });
        }

        #endregion
    }
}
