/*
 * Signs in with Facebook through Xamarin.Auth. The constructor records the settings, the UI task
 * scheduler, the service kind and the OAuth URL metadata that the other two methods read.
 * AuthenticatorCreate builds an OAuth2Authenticator from the client ID, the email and public
 * profile scopes and the metadata URLs. AuthenticationResultsProcess turns the returned account
 * into an SAuthenticationResult: it takes the access token, then queries the profile URL for the
 * user's ID, email and names. Each method catches any exception, builds a method exception from
 * it, and rethrows the original only when that build returns an object.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xamarin.Auth;
using GalroRio;
using AIPortableService2;

namespace AIAndroidApplicationService1
{
    public class CFacebookAuthenticator : AAndroidAuthenticator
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
        public CFacebookAuthenticator(SAuthenticatorSettings iSettings)
        {
            const string methodName = "CFacebookAuthenticator(AIAndroidApplicationService1.SAuthenticatorSettings)";
            object[,] callerArgs = { { "iSettings", iSettings }
                                   };

            try
            {
                CExceptionService.MethodConstructorLog(this, methodName, callerArgs);


                mclsSettings = iSettings;

                // FromCurrentSynchronizationContext throws when the creating thread has no
                // synchronization context, so this object has to be built on a thread that has
                // one, such as the UI thread.
                mclsUIScheduler = TaskScheduler.FromCurrentSynchronizationContext();

                menmService = AuthenticationServicesEnum.Facebook;

                // The lookup reads menmService, so the service kind must be assigned on the line
                // above first.
                mclsMetadata = COAuthURLProvider.OAuthMetadataGet(menmService);


            }
            catch (Exception ex)
            {
                // The original exception is rethrown only when MethodExceptionCreate returns an
                // object; otherwise it is swallowed, and the fields assigned before the failure
                // keep their values.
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

                // Only a client ID, scopes and URLs are passed, with no client secret or token
                // URL; the scopes are comma-separated.
                result = new OAuth2Authenticator(
                                                 mclsSettings.ClientID,
                                                 "email,public_profile",
                                                 mclsMetadata.StartURL.URL,
                                                 mclsMetadata.RedirectURL.URL,
                                                 mclsMetadata.EndURL.URL
                                                );

            }
            catch (Exception ex)
            {
                CException methodEx;


                methodEx = SolneDex.CXamarinExceptionService.MethodExceptionCreate(this, ex);
                // When the exception is not rethrown, the method returns null.
                if (methodEx != null)
                    throw ex;
            }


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
                // Properties is a string dictionary, so a missing access_token key throws here,
                // before any request is made.
                authenticationResult.Token = iAccount.Properties["access_token"].ToString();

                Dictionary<string, string> queries = new Dictionary<string, string>();
                // The fields query names which profile fields the info URL should return: email
                // and both name parts.
                queries.Add("fields", "email,first_name,last_name");

                OAuth2Request request = new OAuth2Request("GET",
                                                          mclsMetadata.InfoURL.URL,
                                                          queries,
                                                          iAccount);
                // The delegate copies Facebook's id field into UserID and the email, first_name
                // and last_name fields into the matching members of the result.
                OAuth2RequestExecute(authenticationResult,
                                     request,
                                     delegate (JObject iResponse, SAuthenticationResult iResult)
                                     {
                                         CJSON.TryGetValue(iResponse, "id", out iResult.UserID);
                                         CJSON.TryGetValue(iResponse, "email", out iResult.UserEmail);
                                         CJSON.TryGetValue(iResponse, "first_name", out iResult.UserFirstName);
                                         CJSON.TryGetValue(iResponse, "last_name", out iResult.UserLastName);
                                     });
            }
            catch (Exception ex)
            {
                CException methodEx;

                methodEx = SolneDex.CXamarinExceptionService.MethodExceptionCreate(this, ex);
                // When the exception is not rethrown, no result is produced and the call returns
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
