/*
 * Holds one signed-in account's tokens and identity values, and turns them into a query string or
 * an SAuthenticationResult. The constructors either take these values directly or read them from a
 * callback URL, where the id_token parameter is decoded into a CJwtToken whose subject, name and
 * email fill the other fields. Every method body runs between CExceptionService.BeforeBodyProcess
 * and AfterBodyProcess. Any exception the body throws is caught there and handed to
 * AfterBodyProcess, together with a table of the method's argument names and values. The
 * IExceptionHandle members let outside code raise, read, subscribe to and unsubscribe from the
 * OnErrorOccurred event.
 */
using GalroRio;
using AIPortableService2;
using System;
using System.Collections.Generic;

namespace PGAppleAuthorizationHelper1
{
    /// <remarks />
    public class CAppleAccount : IExceptionHandle, IDisposable, IChildObjectsDisposeMethod
    {
        #region プロパティ

        /// <summary>
        /// Dispose checks this flag before doing anything. No code in this class sets it, so it
        /// stays false until a caller sets IsInitialized.
        /// </summary>
        private bool mblnIsInitialized;

        /// <summary>
        /// Only the seven-argument constructor sets this field.
        /// </summary>
        private string mstrRealUserStatus;
        /// <summary>
        /// Filled from iUserId or from the decoded token's Subject. The five-argument constructor
        /// leaves it null, so ToAuthenticationResult then reports a null UserID.
        /// </summary>
        private string mstrUserId;
        private string mstrEmail;
        private string mstrName;
        /// <summary>
        /// Decoded ID token. It is null after the parameterless constructor and after
        /// ChildObjectsDispose. NonceGet and ToQueryParameters dereference it, so in that state
        /// they fail inside their try blocks and return null.
        /// </summary>
        private CJwtToken mclsIdToken;
        /// <summary>
        /// Null when the callback URL has no access_token, because TryGetValue writes the default
        /// value when the key is missing.
        /// </summary>
        private string mstrAccessToken;
        /// <summary>
        /// Null when the callback URL has no refresh_token, for the same TryGetValue reason.
        /// </summary>
        private string mstrRefreshToken;

        /// <summary>
        /// 初期化済みかどうか
        /// </summary>
        public bool IsInitialized { get { return this.mblnIsInitialized; } set { this.mblnIsInitialized = value; } }
        #endregion

        #region イベント 

        //例外イベント
        /// <remarks />
        public event OnErrorOccurredDelegate OnErrorOccurred;

        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            // Invokes the event delegate directly, passing this instance as the sender.
            this.OnErrorOccurred(this, iException);
        }

        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
        {
            // Returns the combined delegate of all current subscribers, which is null when there
            // are none.
            return this.OnErrorOccurred;
        }

        void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            OnErrorOccurred += iOnErrorOccurredHandler;
        }

        void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            OnErrorOccurred -= iOnErrorOccurredHandler;
        }
        #endregion

        #region デストラクタ

        /// <remarks />
        public void Dispose()
        {
            // Without this flag set, Dispose does nothing, and cleanup is left to the finalizer.
            if (this.mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this, null);
            }
        }

        /// <remarks />
        ~CAppleAccount()
        {
            // Runs when the object is garbage collected, whatever the IsInitialized value, and
            // hands cleanup to the service.
            CExceptionService.DestructorProcess(this);
        }
        #endregion

        /// <summary>
        /// CAppleAccount のインスタンスを初期化します。
        /// </summary>
        /// <remarks />
        public CAppleAccount()
        {
            //この例外処理は関数に定義(関数実行直後の例外履歴はコールしない)
            IExceptionHandle lclsDomain = this;
            // This constructor has no arguments to pass along, so the table is null.
            object[,] lvarMethodParameters = null;
            Type lclsRuntimeType = typeof(CAppleAccount);
            string lstrMethodName = "CAppleAccount()";
            Exception lclsExceptionMethod = null;
            // The previous-exception slot is never filled anywhere in this class, so it always
            // reaches AfterBodyProcess as null.
            CException lclsExceptionPrevious = null;
            CException lclsExceptionThis = null;
            try
            {
                // BeforeBodyProcess may set lclsExceptionThis through ref, and that same value is
                // later passed to AfterBodyProcess.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsDomain, lclsRuntimeType, lstrMethodName, ref lclsExceptionThis);
            }
            catch (Exception lclsException)
            {
                lclsExceptionMethod = lclsException;
            }
            // Sits outside the try, so it runs whether or not the body threw. lclsExceptionMethod
            // is null when the body succeeded.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsDomain, lclsExceptionMethod, lclsExceptionThis, lvarMethodParameters, lclsExceptionPrevious);
        }

        /// <summary>
        /// CAppleAccount のインスタンスを初期化します。
        /// </summary>
        /// <remarks />
        public CAppleAccount(string iEmail, string iName, string iAccessToken, string iRefreshToken, CJwtToken iIdToken)
        {
            //この例外処理は関数に定義(関数実行直後の例外履歴はコールしない)
            IExceptionHandle lclsDomain = this;
            // Name/value pairs of the arguments, one row per parameter in declaration order,
            // passed to AfterBodyProcess.
            object[,] lvarMethodParameters = new object[,] { { "iEmail", iEmail }, { "iName", iName }, { "iAccessToken", iAccessToken }, { "iRefreshToken", iRefreshToken }, { "iIdToken", iIdToken } };
            Type lclsRuntimeType = typeof(CAppleAccount);
            string lstrMethodName = "CAppleAccount(System.String, System.String, System.String, System.String, PGAppleAuthorizationHelper1.CJwtToken)";
            Exception lclsExceptionMethod = null;
            CException lclsExceptionPrevious = null;
            CException lclsExceptionThis = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsDomain, lclsRuntimeType, lstrMethodName, ref lclsExceptionThis);
                // The values are stored exactly as given, with no checks, so null is accepted for
                // any of them.
                this.mstrEmail = iEmail;
                this.mstrName = iName;
                this.mstrAccessToken = iAccessToken;
                this.mstrRefreshToken = iRefreshToken;
                this.mclsIdToken = iIdToken;
            }
            catch (Exception lclsException)
            {
                lclsExceptionMethod = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsDomain, lclsExceptionMethod, lclsExceptionThis, lvarMethodParameters, lclsExceptionPrevious);
        }

        /// <summary>
        /// CAppleAccount のインスタンスを初期化します。
        /// </summary>
        /// <remarks />
        public CAppleAccount(string iEmail, string iName, string iAccessToken, string iRefreshToken, CJwtToken iIdToken, string iUserId, string iRealUserStatus)
        {
            //この例外処理は関数に定義(関数実行直後の例外履歴はコールしない)
            IExceptionHandle lclsDomain = this;
            // Same table as the five-argument constructor, with two more rows for the user ID and
            // real-user status.
            object[,] lvarMethodParameters = new object[,] { { "iEmail", iEmail }, { "iName", iName }, { "iAccessToken", iAccessToken }, { "iRefreshToken", iRefreshToken }, { "iIdToken", iIdToken }, { "iUserId", iUserId }, { "iRealUserStatus", iRealUserStatus } };
            Type lclsRuntimeType = typeof(CAppleAccount);
            string lstrMethodName = "CAppleAccount(System.String, System.String, System.String, System.String, PGAppleAuthorizationHelper1.CJwtToken, System.String, System.String)";
            Exception lclsExceptionMethod = null;
            CException lclsExceptionPrevious = null;
            CException lclsExceptionThis = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsDomain, lclsRuntimeType, lstrMethodName, ref lclsExceptionThis);
                // Same assignments as the five-argument constructor, plus the user ID and
                // real-user status.
                this.mstrEmail = iEmail;
                this.mstrName = iName;
                this.mstrAccessToken = iAccessToken;
                this.mstrRefreshToken = iRefreshToken;
                this.mclsIdToken = iIdToken;
                this.mstrUserId = iUserId;
                this.mstrRealUserStatus = iRealUserStatus;
            }
            catch (Exception lclsException)
            {
                lclsExceptionMethod = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsDomain, lclsExceptionMethod, lclsExceptionThis, lvarMethodParameters, lclsExceptionPrevious);
        }

        /// <summary>
        /// CAppleAccount のインスタンスを初期化します。
        /// </summary>
        /// <remarks />
        public CAppleAccount(string iUrl)
        {
            //この例外処理は関数に定義(関数実行直後の例外履歴はコールしない)
            IExceptionHandle lclsDomain = this;
            // Records the raw URL string so AfterBodyProcess has it if parsing or decoding fails.
            object[,] lvarMethodParameters = new object[,] { { "iUrl", iUrl } };
            Type lclsRuntimeType = typeof(CAppleAccount);
            string lstrMethodName = "CAppleAccount(System.String)";
            Exception lclsExceptionMethod = null;
            CException lclsExceptionPrevious = null;
            CException lclsExceptionThis = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsDomain, lclsRuntimeType, lstrMethodName, ref lclsExceptionThis);

                // Parse the url
                IDictionary<string, string> parameters = CUtil.UrlParametersParse(iUrl);

                // Decode the ID token
                this.mclsIdToken = CJwtToken.Decode(parameters["id_token"]);

                // Reached only once the id_token key exists and its decode has returned. A missing
                // key makes the dictionary indexer throw KeyNotFoundException first, which leaves
                // every field null.
                this.mstrUserId = this.mclsIdToken.Subject;

                // The name and email come from the token claims, not from the separate name or
                // email URL parameters.
                this.mstrName = this.mclsIdToken.Name;
                this.mstrEmail = this.mclsIdToken.EMail;

                // Get the access token & refresh token if present
                parameters.TryGetValue("access_token", out mstrAccessToken);
                // TryGetValue stores null on a miss. So a URL that carries only id_token leaves
                // both token fields null instead of throwing.
                parameters.TryGetValue("refresh_token", out mstrRefreshToken);
            }
            catch (Exception lclsException)
            {
                lclsExceptionMethod = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, lclsDomain, lclsExceptionMethod, lclsExceptionThis, lvarMethodParameters, lclsExceptionPrevious);
        }

        /// <summary>
        /// NonceGet を取得します。
        /// </summary>

        /// <returns>Nonce</returns>
        /// <remarks />
        public string NonceGet()
        {
            //この例外処理は関数に定義(関数実行直後の例外履歴はコールしない)
            IExceptionHandle lclsDomain = this;
            object[,] lvarMethodParameters = null;
            Type lclsRuntimeType = typeof(CAppleAccount);
            string lstrMethodName = "NonceGet()";
            // Stays null if the body throws, for example when the ID token is null, and that null
            // is what the method returns.
            string lstrNonce = default(string);
            Exception lclsExceptionMethod = null;
            CException lclsExceptionPrevious = null;
            CException lclsExceptionThis = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Read, lclsDomain, lclsRuntimeType, lstrMethodName, ref lclsExceptionThis);
                // The nonce is read from the decoded ID token and is not stored in a field of its
                // own.
                lstrNonce = this.mclsIdToken.Nonce;
            }
            catch (Exception lclsException)
            {
                lclsExceptionMethod = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Read, lclsDomain, lclsExceptionMethod, lclsExceptionThis, lvarMethodParameters, lclsExceptionPrevious);
            return lstrNonce;
        }

        /// <summary>
        /// Convert the data to a string, formatted as query parameters
        /// </summary>
        /// <returns>The account data as query parameters</returns>
        public string ToQueryParameters()
        {
            //この例外処理は関数に定義(関数実行直後の例外履歴はコールしない)
            IExceptionHandle lclsDomain = this;
            object[,] lvarMethodParameters = null;
            Type lclsRuntimeType = typeof(CAppleAccount);
            string lstrMethodName = "ToQueryParameters()";
            string lstrReturn = default(string);
            Exception lclsExceptionMethod = null;
            CException lclsExceptionPrevious = null;
            CException lclsExceptionThis = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Read, lclsDomain, lclsRuntimeType, lstrMethodName, ref lclsExceptionThis);
                // Null strings concatenate as empty text and nothing is URL-encoded. For example,
                // access token "a", no refresh token and Raw "r" give
                // access_token=a&refresh_token=&id_token=r.
                lstrReturn = "access_token=" + this.mstrAccessToken + "&refresh_token=" + this.mstrRefreshToken + "&id_token=" + this.mclsIdToken.Raw;
            }
            catch (Exception lclsException)
            {
                lclsExceptionMethod = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Read, lclsDomain, lclsExceptionMethod, lclsExceptionThis, lvarMethodParameters, lclsExceptionPrevious);
            // Returns null when the body threw, for example after ChildObjectsDispose has cleared
            // the token.
            return lstrReturn;
        }

        /// <summary>
        /// ToAuthenticationResult を取得します。
        /// </summary>
        /// <example>SAuthenticationResult を取得します。</example>

        /// <returns>SAuthenticationResult</returns>
        /// <remarks />
        public SAuthenticationResult ToAuthenticationResult()
        {
            //この例外処理は関数に定義(関数実行直後の例外履歴はコールしない)
            IExceptionHandle lclsDomain = this;
            object[,] lvarMethodParameters = null;
            Type lclsRuntimeType = typeof(CAppleAccount);
            string lstrMethodName = "ToAuthenticationResult()";
            SAuthenticationResult lclsReturn = default(SAuthenticationResult);
            Exception lclsExceptionMethod = null;
            CException lclsExceptionPrevious = null;
            CException lclsExceptionThis = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Read, lclsDomain, lclsRuntimeType, lstrMethodName, ref lclsExceptionThis);
                // A fresh result is built on every call, so later changes to it do not affect this
                // account.
                lclsReturn = new SAuthenticationResult();
                lclsReturn.Token = mstrAccessToken;
                lclsReturn.UserEmail = mstrEmail;
                // The same single name string is placed in both the first-name and last-name
                // fields.
                lclsReturn.UserFirstName = mstrName;
                lclsReturn.UserLastName = mstrName;
                // Null for accounts built with the five-argument constructor, which sets no user
                // ID.
                lclsReturn.UserID = mstrUserId;
            }
            catch (Exception lclsException)
            {
                lclsExceptionMethod = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Read, lclsDomain, lclsExceptionMethod, lclsExceptionThis, lvarMethodParameters, lclsExceptionPrevious);
            // Holds the default SAuthenticationResult value if the body threw before assigning it.
            return lclsReturn;
        }

        /// <remarks />
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            //この例外処理は関数に定義(関数実行直後の例外履歴はコールしない)
            IExceptionHandle lclsDomain = this;
            object[,] lvarMethodParameters = null;
            Type lclsRuntimeType = typeof(CAppleAccount);
            string lstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
            Exception lclsExceptionMethod = null;
            CException lclsExceptionPrevious = null;
            CException lclsExceptionThis = null;
            try
            {
                // Once this runs, mclsIdToken is null, so later calls to NonceGet or
                // ToQueryParameters fail inside their bodies and return null.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.RemoveEvent, lclsDomain, lclsRuntimeType, lstrMethodName, ref lclsExceptionThis);

                //メモリー上の破棄
                CExceptionService.ObjectDispose(mclsIdToken, true);

                //参照解除
                this.mclsIdToken = null;
            }
            catch (Exception lclsException)
            {
                // A failure in ObjectDispose skips the null assignment, so the token reference
                // stays in place.
                lclsExceptionMethod = lclsException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.RemoveEvent, lclsDomain, lclsExceptionMethod, lclsExceptionThis, lvarMethodParameters, lclsExceptionPrevious);
        }
    }
}
