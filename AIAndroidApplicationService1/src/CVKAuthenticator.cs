/*
 * Signs in with VK through Xamarin.Auth. The constructor sets the settings, UI scheduler, service
 * kind and URL metadata, and AuthenticatorCreate asks for the email and groups scopes with only a
 * client ID. Unlike the Facebook and Google authenticators, AuthenticationResultsProcess takes the
 * user ID, token and email straight from the account properties returned by the sign-in. It calls
 * the profile URL only for the first and last name, which arrive inside a response array. Errors
 * are rethrown only when MethodExceptionCreate returns an object.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xamarin.Auth;
using GalroRio;
using AIPortableService2;

namespace AIAndroidApplicationService1
{
    public class CVKAuthenticator : AAndroidAuthenticator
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
        public CVKAuthenticator(SAuthenticatorSettings iSettings)
        {
            const string methodName = "CVKAuthenticator(AIAndroidApplicationService1.SAuthenticatorSettings)";
            object[,] callerArgs = { { "iSettings", iSettings }
                                   };

            try
            {
                CExceptionService.MethodConstructorLog(this, methodName, callerArgs);


                mclsSettings = iSettings;

                // Capturing the scheduler needs a synchronization context on the constructing
                // thread; without one this call throws and the catch below decides whether to
                // rethrow.
                mclsUIScheduler = TaskScheduler.FromCurrentSynchronizationContext();

                menmService = AuthenticationServicesEnum.VK;

                // The metadata is looked up by the service kind set just above, so these two lines
                // must stay in this order.
                mclsMetadata = COAuthURLProvider.OAuthMetadataGet(menmService);



            }
            catch (Exception ex)
            {
                CException methodEx;


                methodEx = SolneDex.CXamarinExceptionService.MethodExceptionCreate(this, ex);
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

                // No client secret or token URL is passed, and the scopes are comma-separated.
                result = new OAuth2Authenticator(
                                                 mclsSettings.ClientID,
                                                 "email,groups",
                                                 mclsMetadata.StartURL.URL,
                                                 mclsMetadata.RedirectURL.URL,
                                                 mclsMetadata.EndURL.URL
                                                );



            }
            catch (Exception ex)
            {
                CException methodEx;


                methodEx = SolneDex.CXamarinExceptionService.MethodExceptionCreate(this, ex);
                if (methodEx != null)
                    throw ex;
            }


            // Null when an exception was swallowed in the catch above.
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
                // user_id and access_token are required: a missing key throws from the dictionary
                // indexer before any request is made.
                authenticationResult.UserID = iAccount.Properties["user_id"].ToString();
                authenticationResult.Token = iAccount.Properties["access_token"].ToString();
                // The email is optional here; when the property is absent, TryGetValue leaves
                // UserEmail null instead of failing.
                iAccount.Properties.TryGetValue("email", out authenticationResult.UserEmail);

                OAuth2Request request = new OAuth2Request("GET",
                                                           mclsMetadata.InfoURL.URL,
                                                           null,
                                                           iAccount);
                OAuth2RequestExecute(authenticationResult,
                                    request,
                                    delegate (JObject iResponse, SAuthenticationResult iResult)
                                    {
                                        JArray userProperties;


                                        // The names sit in the first element of the response
                                        // array; a missing or empty array leaves both names unset,
                                        // while the ID, token and email taken above remain.
                                        if (CJSON.TryGetValue(iResponse, "response", out userProperties) && userProperties.Count > 0)
                                        {
                                            JObject userProperty;


                                            // Only element 0 is read; any further elements are
                                            // ignored.
                                            userProperty = userProperties[0].Value<JObject>();
                                            CJSON.TryGetValue(userProperty, "first_name", out iResult.UserFirstName);
                                            CJSON.TryGetValue(userProperty, "last_name", out iResult.UserLastName);
                                        }
                                    });
            }
            catch (Exception ex)
            {
                CException methodEx;


                methodEx = SolneDex.CXamarinExceptionService.MethodExceptionCreate(this, ex);
                // Without a rethrow, the sign-in result is never completed and the method returns
                // normally.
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
