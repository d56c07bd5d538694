/*
 * Supplies the Android authenticator for each sign-in service. It lists the services that have
 * settings, builds the matching authenticator object on request, and remembers which authenticator
 * is current. It also implements IContinuableAuthenticator itself, so a sign-in result arriving
 * from outside can be handed to this one object, which forwards it once to the current
 * authenticator when that authenticator supports continuation. The settings dictionary given to
 * the constructor is the only source for both the service list and the per-service settings
 * lookup, and CurrentAuthenticatorSet and Continue share the pending-authenticator field.
 */
using System.Collections.Generic;
using GalroRio;
using AIPortableService2;

namespace AIAndroidApplicationService1
{
    public class CAuthenticatorManager : APlatformSpecificAuthenticatorManager, IContinuableAuthenticator
    {

        //============================================================
        #region "СЛУЖЕБНЫЕ ПЕРЕМЕННЫЕ КЛАССА"
        //--------------------------------------------------

        private SAuthenticatorManagerSettings mclsSettings;


        /// <summary>
        /// Holds the authenticator waiting for a continuation result. It is null when none is
        /// pending, when the current authenticator does not support continuation, or after a result
        /// has been forwarded.
        /// </summary>
        private IContinuableAuthenticator mclsAuthenticatorToContinue;


        //--------------------------------------------------
        #endregion
        //============================================================



        //============================================================
        #region "СЛУЖЕБНЫЕ МЕТОДЫ КЛАССА"
        //--------------------------------------------------

        //============================================================
        public CAuthenticatorManager(SAuthenticatorManagerSettings iSettings)
        {
            const string methodName = "CAuthenticatorManager(AIAndroidApplicationService1.SAuthenticatorManagerSettings)";
            object[,] callerArgs = { { "iSettings", iSettings }
                                   };

            try
            {
                CExceptionService.MethodConstructorLog(this, methodName, callerArgs);


                // The settings are stored as given and read on later calls; nothing is checked
                // here, so missing or empty settings only show up in the methods below.
                mclsSettings = iSettings;
            }
            finally
            {
            }
        }
        //============================================================

        //--------------------------------------------------
        #endregion
        //============================================================



        //============================================================
        #region "СВОЙСТВА УПРАВЛЕНИЯ ДОСТУПОМ К ДАННЫМ"
        //--------------------------------------------------


        //--------------------------------------------------
        #endregion
        //============================================================



        //============================================================
        #region "ОБЩИЕ ПУБЛИЧНЫЕ МЕТОДЫ КЛАССА"
        //--------------------------------------------------


        //============================================================
        public override SPredefinedAccounts PredefinedAccountsGet()
        {
            const string methodName = "PredefinedAccountsGet()";

            SPredefinedAccounts result = default(SPredefinedAccounts);

            try
            {
                CExceptionService.MethodBodyLog(this, methodName);


                // Returns a new default SPredefinedAccounts on each call; this manager fills in no
                // predefined accounts.
                result = new SPredefinedAccounts();
            }
            catch (CException ex)
            {
                ex.MethodThrow(methodName);
            }
            catch (System.Exception ex)
            {
                CExceptionService.MethodExceptionThrow(this, ex);
            }


            return result;
        }
        //============================================================


        //============================================================
        public override List<AuthenticationServicesEnum> AuthenticationServicesGet()
        {
            const string methodName = "AuthenticationServicesGet()";

            var result = default(List<AuthenticationServicesEnum>);

            try
            {
                CExceptionService.MethodBodyLog(this, methodName);


                // The order follows the dictionary's key enumeration, and the list is a separate
                // copy, so the caller can change it without touching the settings; an empty
                // dictionary gives an empty list.
                result = new List<AuthenticationServicesEnum>(mclsSettings.AuthenticatorSettings.Keys);
            }
            catch (CException ex)
            {
                ex.MethodThrow(methodName);
            }
            catch (System.Exception ex)
            {
                CExceptionService.MethodExceptionThrow(this, ex);
            }


            return result;
        }
        //============================================================


        //--------------------------------------------------
        #endregion
        //============================================================



        //============================================================
        #region "СЛУЖЕБНЫЕ МЕТОДЫ КЛАССА"
        //--------------------------------------------------


        //============================================================
        protected override AAuthenticator InternalAuthenticatorGet(AuthenticationServicesEnum iAuthenticationService)
        {
            const string methodName = "InternalAuthenticatorGet(AIPortableService2.AuthenticationServicesEnum)";
            object[,] callerArgs = { { "iAuthenticationService", iAuthenticationService
                                   }
                                   };

            AAuthenticator result = default(AAuthenticator);

            try
            {
                CExceptionService.MethodBodyLog(this, methodName, callerArgs);


                // A service with no settings entry is rejected before any authenticator is built,
                // so only services returned by AuthenticationServicesGet get past this point.
                if (!mclsSettings.AuthenticatorSettings.TryGetValue(iAuthenticationService, out var authenticatorSettings))
                {
                    CExceptionService.SystemExceptionThrow("Не найдены настройки для аутентификации указанного типа.",
                                                           "iAuthenticationService", iAuthenticationService,
                                                           "mclsSettings.AuthenticatorSettings", mclsSettings.AuthenticatorSettings
                                                          );
                }

                // Each known service maps to its own class, built with that service's settings
                // entry; for example, a Google key yields a CCustomTabsGoogleAuthenticator.
                switch (iAuthenticationService)
                {
                    case AuthenticationServicesEnum.Apple:
                        result = new CAppleAuthenticator(authenticatorSettings);
                        break;
                    case AuthenticationServicesEnum.Facebook:
                        result = new CFacebookAuthenticator(authenticatorSettings);
                        break;
                    case AuthenticationServicesEnum.Google:
                        result = new CCustomTabsGoogleAuthenticator(authenticatorSettings);
                        break;
                    case AuthenticationServicesEnum.VK:
                        result = new CVKAuthenticator(authenticatorSettings);
                        break;
                    case AuthenticationServicesEnum.Odnoklassniki:
                        result = new COKAuthenticator(authenticatorSettings);
                        break;
                    case AuthenticationServicesEnum.Yandex:
                        result = new CYandexAuthenticator(authenticatorSettings);
                        break;
                    case AuthenticationServicesEnum.Microsoft:
                        result = new CMicrosoftAuthenticator(authenticatorSettings);
                        break;
                    case AuthenticationServicesEnum.MailRu:
                        result = new CMailRuAuthenticator(authenticatorSettings);
                        break;
                    default:
                        // A service that has settings but no case here ends in this error, so
                        // adding a service needs both a settings entry and a case.
                        CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора AuthenticationServicesEnum.",
                                                                "iAuthenticationService", iAuthenticationService);
                        break;
                }



            }
            catch (CException ex)
            {
                ex.MethodThrow(methodName);
            }
            catch (System.Exception ex)
            {
                CExceptionService.MethodExceptionThrow(this, ex);
            }


            // A new authenticator is built on every call; nothing is cached between calls.
            return result;
        }
        //============================================================


        //============================================================
        protected override void CurrentAuthenticatorSet(AAuthenticator iAuthenticator)
        {
            const string methodName = "CurrentAuthenticatorSet(AIPortableService2.AAuthenticator)";
            object[,] callerArgs = { { "iAuthenticator", iAuthenticator }
                                   };

            try
            {
                CExceptionService.MethodBodyLog(this, methodName, callerArgs);


                // The as-cast gives null for an authenticator without IContinuableAuthenticator,
                // which makes a later Continue do nothing; each call replaces any earlier pending
                // authenticator.
                mclsAuthenticatorToContinue = iAuthenticator as IContinuableAuthenticator;
            }
            catch (CException ex)
            {
                ex.MethodThrow(methodName);
            }
            catch (System.Exception ex)
            {
                CExceptionService.MethodExceptionThrow(this, ex);
            }
        }
        //============================================================


        //============================================================
        void IContinuableAuthenticator.Continue(string iAuthenticationResult)
        {
            const string methodName = "IContinuableAuthenticator.Continue(System.String)";
            object[,] callerArgs = { { "iAuthenticationResult", iAuthenticationResult }
                                   };

            try
            {
                CExceptionService.MethodBodyLog(this, methodName, callerArgs);


                // With no pending authenticator, the result is dropped without any error.
                if (mclsAuthenticatorToContinue != null)
                {
                    // The field is cleared before forwarding, so a result reaches the
                    // authenticator only once, and an authenticator set during the forwarded call
                    // is not wiped out afterwards.
                    var temp = mclsAuthenticatorToContinue;
                    mclsAuthenticatorToContinue = null;
                    temp.Continue(iAuthenticationResult);
                }
            }
            catch (CException ex)
            {
                ex.MethodThrow(methodName);
            }
            catch (System.Exception ex)
            {
                CExceptionService.MethodExceptionThrow(this, ex);
            }
        }
        //============================================================


        //--------------------------------------------------
        #endregion
        //============================================================
    }
}
