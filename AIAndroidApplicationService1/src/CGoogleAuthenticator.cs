/*
 * Signs in with Google through Xamarin.Auth. The constructor sets the settings, UI scheduler,
 * service kind and URL metadata. AuthenticatorCreate builds an OAuth2Authenticator, and
 * AuthenticationResultsProcess fetches the user's profile with the returned account. Unlike the
 * Facebook and VK authenticators, it passes a client secret and a token URL along with the OpenID
 * scopes, and it reads the profile by its OpenID Connect claim names. Errors follow the same
 * pattern as elsewhere: a method exception is built, and the original is rethrown only when that
 * build returns an object.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xamarin.Auth;
using GalroRio;
using AIPortableService2;

namespace AIAndroidApplicationService1
{
    public class CGoogleAuthenticator : AAndroidAuthenticator
    {

        //============================================================
        #region "СЛУЖЕБНЫЕ ПЕРЕМЕННЫЕ КЛАССА"
        //--------------------------------------------------


        //--------------------------------------------------
        #endregion
        //============================================================



        //============================================================
        #region "СЛУЖЕБНЫЕ МЕТОДЫ КЛАССА"
        //--------------------------------------------------

        //============================================================
        public CGoogleAuthenticator(SAuthenticatorSettings iSettings)
        {
            const string methodName = "CGoogleAuthenticator(AIAndroidApplicationService1.SAuthenticatorSettings)";
            object[,] callerArgs = { { "iSettings", iSettings }
                                   };

            try
            {
                CExceptionService.MethodConstructorLog(this, methodName, callerArgs);

                mclsSettings = iSettings;

                // The scheduler is taken from the constructing thread; without a synchronization
                // context on that thread this call throws, and the catch below handles it.
                mclsUIScheduler = TaskScheduler.FromCurrentSynchronizationContext();

                menmService = AuthenticationServicesEnum.Google;

                // The metadata depends on menmService, so it has to be fetched after the service
                // kind is set.
                mclsMetadata = COAuthURLProvider.OAuthMetadataGet(menmService);


            }
            catch (Exception ex)
            {
                CException methodEx;


                methodEx = SolneDex.CXamarinExceptionService.MethodExceptionCreate(this, ex);
                // If MethodExceptionCreate returns null, construction completes with whatever
                // fields were set before the failure.
                if (methodEx != null)
                    throw ex;
            }

        }
        //============================================================


        //--------------------------------------------------
        #endregion
        //============================================================



        //============================================================
        #region "ОБЩИЕ ПУБЛИЧНЫЕ МЕТОДЫ КЛАССА"
        //--------------------------------------------------

        //============================================================
        public override OAuth2Authenticator AuthenticatorCreate()
        {
            const string methodName = "AuthenticatorCreate()";

            OAuth2Authenticator result = default(OAuth2Authenticator);

            try
            {
                CExceptionService.MethodBodyLog(this, methodName);


                // Besides the client ID, this passes the client secret and the token URL, which
                // the Facebook and VK authenticators leave out; the scopes here are
                // space-separated, while those use commas.
                result = new OAuth2Authenticator(
                                                 mclsSettings.ClientID,
                                                 mclsSettings.ClientSecret,
                                                 "openid email profile",
                                                 mclsMetadata.StartURL.URL,
                                                 mclsMetadata.RedirectURL.URL,
                                                 mclsMetadata.EndURL.URL,
                                                 mclsMetadata.TokenURL.URL
                                                );

            }
            catch (Exception ex)
            {
                CException methodEx;


                methodEx = SolneDex.CXamarinExceptionService.MethodExceptionCreate(this, ex);
                if (methodEx != null)
                    throw ex;
            }


            // Null when an exception was caught and not rethrown.
            return result;
        }
        //============================================================


        //============================================================
        public override void AuthenticationResultsProcess(Account iAccount)
        {
            const string methodName = "AuthenticationResultsProcess(Xamarin.Auth.Account)";
            object[,] callerArgs = { { "iAccount", iAccount }
                                   };

            try
            {
                CExceptionService.MethodBodyLog(this, methodName, callerArgs);


                SAuthenticationResult authenticationResult = new SAuthenticationResult();
                // A missing access_token key throws from the dictionary indexer before the profile
                // request is built.
                authenticationResult.Token = iAccount.Properties["access_token"].ToString();
                // No query parameters are sent; the request carries only the account it was given.
                OAuth2Request request = new OAuth2Request("GET",
                                                           mclsMetadata.InfoURL.URL,
                                                           null,
                                                           iAccount);
                OAuth2RequestExecute(authenticationResult,
                                            request,
                                            delegate (JObject iResponse, SAuthenticationResult iResult)
                                            {
                                                // The user ID comes from the sub claim and the names
                                                // from given_name and family_name, the OpenID
                                                // Connect claim names, rather than the id,
                                                // first_name and last_name used for Facebook.
                                                CJSON.TryGetValue(iResponse, "sub", out iResult.UserID);
                                                CJSON.TryGetValue(iResponse, "email", out iResult.UserEmail);
                                                CJSON.TryGetValue(iResponse, "given_name", out iResult.UserFirstName);
                                                CJSON.TryGetValue(iResponse, "family_name", out iResult.UserLastName);
                                            });
            }


            catch (Exception ex)
            {
                CException methodEx;

                methodEx = SolneDex.CXamarinExceptionService.MethodExceptionCreate(this, ex);
                // Without a rethrow, the failure ends here and the caller sees a normal return.
                if (methodEx != null)
                    throw ex;
            }

        }
        //============================================================


        //--------------------------------------------------
        #endregion
        //============================================================



        //============================================================
        #region "СЛУЖЕБНЫЕ МЕТОДЫ КЛАССА"
        //--------------------------------------------------
        #endregion
        //============================================================
    }
}
