/*
 * Sign-in with an external provider in two steps. SignInUrlGet makes a fresh state and nonce,
 * stores them in static fields and builds the sign-in URL. Callback later parses the redirect URL
 * and accepts the account only if its nonce equals the stored one, so SignInUrlGet must run first.
 * The static fields are shared by all callers, and each new SignInUrlGet call replaces them.
 */
using System;
using GalroRio;
using AIPortableService2;
using GarviViaCommonLogic1;

namespace PGAppleAuthorizationHelper1
{
    public static class CWebAppleAuthorization
    {
        private static string mstrCurrentState;
        /// <summary>
        /// Written by SignInUrlGet and read by Callback to check the returned nonce.
        /// </summary>
        private static string mstrCurrentNonce;
        
        /// <summary>
        /// Returns a result that starts with only the service and timestamp set. Parsing errors and
        /// nonce errors are reported through the result's Exception rather than thrown.
        /// </summary>
        public static SAuthenticationResult Callback(string iUrl)
        {
            IExceptionHandle lobjErrorHandler = null;
            object[,] larrInput = new object[,] { { "iUrl", iUrl } };
            System.Type lobjTypeOf = typeof(CWebAppleAuthorization);
            MethodErrorHandleTypesEnum lintMethodKindID = MethodErrorHandleTypesEnum.Static;
            string lstrMethodName = "Callback(System.String)";
            SAuthenticationResult lfrmAuthenticationResult = null;
            CAppleAccount lobjAppleAccount = null;
            Exception lobjException = null;
            CException lobjErrorStackPosition = null;
            CException lobjExceptionComposite = null;
            try
            {
                CExceptionService.BeforeBodyProcess(lintMethodKindID, lobjErrorHandler, lobjTypeOf, lstrMethodName, ref lobjExceptionComposite);


                lfrmAuthenticationResult = new SAuthenticationResult();
                lfrmAuthenticationResult.AuthenticationService = AuthenticationServicesEnum.Apple;
                lfrmAuthenticationResult.Timestamp = DateTime.Now;
                Uri lobjUri = new Uri(iUrl);
                // If the scheme does not match, the result is returned with no account data and no
                // Exception.
                if (lobjUri.Scheme.StartsWith("signinwithapple"))
                {
                    try
                    {
                        lobjAppleAccount = new CAppleAccount(iUrl);
                        var lstrNonce = lobjAppleAccount.NonceGet();
                        // Compares against the nonce from the most recent SignInUrlGet call. On a
                        // mismatch the partial result is kept and an error is attached.
                        if (lstrNonce != mstrCurrentNonce)
                            lfrmAuthenticationResult.Exception =
                                CExceptionService.SystemExceptionCreate("Параметр nonce неверный");
                        else
                            lfrmAuthenticationResult = lobjAppleAccount.ToAuthenticationResult();
                    }
                    catch (Exception lobjE)
                    {
                        // Any failure while reading the account is attached as a child of a
                        // general error, so the caller gets a result instead of an exception.
                        lfrmAuthenticationResult.Exception =
                            CExceptionService.SystemExceptionCreate("Ошибка аутентификации");
                        ((CException)lfrmAuthenticationResult.Exception).ChildExceptionAdd(lobjE);
                    }
                }
            }
            catch (Exception lobjE)
            {
                lobjErrorStackPosition = CExceptionService.MethodExceptionCreate(lobjErrorHandler, lobjE);
            }
            finally
            {
                try
                {
                    lobjExceptionComposite = CExceptionService.CompositeExceptionOpen();
                    // Runs on success and on failure. An error raised while disposing is kept in
                    // lobjException and passed on to AfterFinalizerProcess.
                    CExceptionService.ObjectDispose(lobjAppleAccount, true);
                }
                catch (Exception lobjE)
                {
                    lobjException = lobjE;
                }
                CExceptionService.AfterFinalizerProcess(lintMethodKindID, lobjErrorHandler, lobjErrorStackPosition, lobjExceptionComposite, lobjException, larrInput);
            }

            return lfrmAuthenticationResult;
        }

        public static string SignInUrlGet()
        {
            IExceptionHandle lobjErrorHandler = null;
            object[,] larrInput = null;
            System.Type lobjTypeOf = typeof(CWebAppleAuthorization);
            MethodErrorHandleTypesEnum lintMethodKindID = MethodErrorHandleTypesEnum.Static;
            string lstrMethodName = "SignInUrlGet()";
            string lstrResult = null;
            Exception lobjException = null;
            CException lobjErrorStackPosition = null;
            CException lobjExceptionComposite = null;
            try
            {
                CExceptionService.BeforeBodyProcess(lintMethodKindID, lobjErrorHandler, lobjTypeOf, lstrMethodName, ref lobjExceptionComposite);

                mstrCurrentState = CUtil.StateGenerate();
                // The app suffix is part of the nonce that Callback compares. For example, a
                // generated "abc" with ShortAppID "X1" is stored as "abc_X1".
                mstrCurrentNonce = CUtil.NonceGenerate() + "_" + CApplicationInfo.ShortAppID;
                // Produces the base URL followed by
                // "applesignin_auth.vax?state=<state>&nonce=<nonce>".
                lstrResult = CPolyglotConst.AppleAuthenticationURL + "applesignin_auth.vax?state=" + mstrCurrentState +
                             "&nonce=" + mstrCurrentNonce;
            }
            catch (Exception lobjE)
            {
                // On failure lstrResult stays null, and the exception is handed to
                // AfterBodyProcess.
                lobjException = lobjE;
            }
            CExceptionService.AfterBodyProcess(lintMethodKindID, lobjErrorHandler, lobjException, lobjExceptionComposite, larrInput, lobjErrorStackPosition);

            return lstrResult;
        }
    }
}
