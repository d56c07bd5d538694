/*
 * Calls the Android Publisher and OAuth token services over HTTP and maps their JSON replies into
 * SGoogleProduct, SGoogleSubscription or an access token string. A caller first obtains a token
 * with AccessTokenRefresh and passes it to PurchaseStatusGet or SubscriptionStatusGet, which send
 * it as a bearer header. All three methods follow the same flow: build the request, take a call ID
 * from the shared counter, optionally log the request, send it through
 * CRequestManager.HTTPRequestExecute, then parse the reply with Json.NET on success or raise a
 * CException carrying the failure details. Every exception raised inside a body, including JSON
 * parse errors, ends up in AfterBodyProcess with ThrowException.
 */
using GalroRio;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Text;
using System.Threading;

namespace AIPortableService2
{
    public static class CGoogleAPI
    {
        /// <summary>
        /// Used both as the key passed to CSafeLog.VerboseLogRequiredGet and, with ".log" appended,
        /// as the log file name. Because it is a mutable public field, changing it affects all
        /// three methods.
        /// </summary>
        public static string LOG_CONTEXT = "CGoogleAPI";
        /// <summary>
        /// Counter shared by all three request methods. Interlocked.Increment gives each call its
        /// own number even across threads, starting at 1, so the request and response log entries
        /// of one call can be paired.
        /// </summary>
        private static long mlngCallID;

        /// <summary>
        /// Получить состояние покупки.
        /// </summary>
        /// <param name="iTransactionID">Transaction ID предыдущей покупки.</param>
        /// <param name="iAccessToken">Access token для работы с Android Publisher API.</param>
        /// <param name="iTimeout">Таймаут выполнения операции.</param>
        public static SGoogleProduct PurchaseStatusGet(string iPackageName, string iProductID, string iTransactionID, string iAccessToken, TimeSpan iTimeout)
        {
            IExceptionHandle lclsExceptionHandle = null;
            object[,] lobjMethodParameters = new object[,] { { "iPackageName", iPackageName }, { "iProductID", iProductID }, { "iTransactionID", iTransactionID }, { "iAccessToken", iAccessToken }, { "iTimeout", iTimeout } };
            Type lclsExceptionSourceType = typeof(CGoogleAPI);
            string lstrExceptionSourceMethod = "PurchaseStatusGet(System.String, System.String, System.String, System.String, System.TimeSpan)";
            SGoogleProduct lclsResult = default;
            Exception lclsMethodException = null;
            CException lclsPredefinedException = null;
            CException lclsException = null;
            try
            {
                // Инициализация метода
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ThrowException, lclsExceptionHandle, lclsExceptionSourceType, lstrExceptionSourceMethod, ref lclsPredefinedException);
                // Тело метода

                string lstrURL = "https://www.googleapis.com/androidpublisher/v3/applications/" + iPackageName + "/purchases/products/" + iProductID + "/tokens/" + iTransactionID;

                // Only the access token travels in a header. The package, product and transaction
                // IDs sit in the URL path, so they appear in the verbose log while the token does
                // not.
                var lclsHeaders = new SHTTPHeaders();
                lclsHeaders.Authorization = "Bearer " + iAccessToken;

                long llngCallID = Interlocked.Increment(ref mlngCallID);
                // The log entry is built inside this check, so no string work is done when verbose
                // logging is off for this context.
                if (CSafeLog.VerboseLogRequiredGet(LOG_CONTEXT))
                {
                    string lstrRequest = LOG_CONTEXT + " callID: " + llngCallID.ToString() + " (request)" + Environment.NewLine +
                        "strURL: " + lstrURL;
                    CSafeLog.RecordAppend(LOG_CONTEXT + ".log", lstrRequest);
                }

                // A null body is passed; unlike AccessTokenRefresh, no payload is sent.
                SHTTPRequestResult lclsRequestResult = CRequestManager.HTTPRequestExecute(lstrURL, null, iTimeout, lclsHeaders);
                // Success is judged only from the cancel, timeout and exception flags of the
                // request result.
                if (!lclsRequestResult.Cancelled && !lclsRequestResult.Timeout && lclsRequestResult.Exception == null)
                {
                    // The whole response buffer is decoded as UTF-8 once and then used for both
                    // logging and parsing.
                    string strResponse = Encoding.UTF8.GetString(lclsRequestResult.ResponseData, 0, lclsRequestResult.ResponseData.Length);
                    if (CSafeLog.VerboseLogRequiredGet(LOG_CONTEXT))
                    {
                        string lstrRequest = LOG_CONTEXT + " callID: " + llngCallID.ToString() + " (response)" + Environment.NewLine +
                            "strURL: " + lstrURL + Environment.NewLine +
                            "Response: " + strResponse;
                        CSafeLog.RecordAppend(LOG_CONTEXT + ".log", lstrRequest);
                    }
                    // JObject.Parse throws if the text is not a JSON object. That exception is
                    // caught below and passed to AfterBodyProcess, and lclsResult has not yet been
                    // assigned at that point.
                    Newtonsoft.Json.Linq.JObject jsonDataObject = Newtonsoft.Json.Linq.JObject.Parse(strResponse);
                    lclsResult = new SGoogleProduct();

                    // consumptionState is read as a number and turned into IsComsumed with
                    // Convert.ToBoolean: 0 gives false, and any other value, such as 1, gives
                    // true.
                    CJSON.TryGetValue<long, bool>(jsonDataObject, "consumptionState",
                        Convert.ToBoolean,
                        out lclsResult.IsComsumed);
                    CJSON.TryGetValue(jsonDataObject, "developerPayload", out lclsResult.DeveloperPayload);
                    CJSON.TryGetValue(jsonDataObject, "kind", out lclsResult.Kind);
                    // purchaseTimeMillis is read as a long and converted to a DateTime by
                    // CConverter.EpochTimeConvert.
                    CJSON.TryGetValue<long, DateTime>(jsonDataObject, "purchaseTimeMillis",
                        CConverter.EpochTimeConvert,
                        out lclsResult.PurchaseTime);
                    // purchaseState is mapped only when it is present: 0 becomes Purchased, 1
                    // becomes Cancelled, and any other number, for example 2, becomes Unknown. If
                    // the key is absent, PurchaseState keeps the value that new SGoogleProduct
                    // gave it.
                    if (CJSON.TryGetValue(jsonDataObject, "purchaseState", out long llngValue))
                    {
                        switch (llngValue)
                        {
                            case 0:
                                lclsResult.PurchaseState = GoogleProductPurchaseStatesEnum.Purchased;
                                break;

                            case 1:
                                lclsResult.PurchaseState = GoogleProductPurchaseStatesEnum.Cancelled;
                                break;

                            default:
                                lclsResult.PurchaseState = GoogleProductPurchaseStatesEnum.Unknown;
                                break;
                        }
                    }
                }
                else
                {
                    // Запрос состояния покупки завершился неудачей.
                    CException lclsRequestException = CExceptionService.SystemExceptionCreate("Ошибка при попытке получить состояние покупки продукта.");
                    if (lclsRequestResult.Exception != null)
                    {
                        lclsRequestException.ChildExceptionAdd(lclsRequestResult.Exception);
                    }
                    else
                    {
                        lclsRequestException.ParameterAdd("clsRequestResult", lclsRequestResult);
                    }
                    lclsRequestException.ParameterAdd("strURL", lstrURL);
                    lclsRequestException.ParameterAdd("clsResult", lclsResult);
                    // Thrown inside the try, so it is caught below and goes through
                    // AfterBodyProcess like any other error.
                    throw lclsRequestException;
                }
                // Завершение метода
            }
            catch (Exception ex)
            {
                lclsMethodException = ex;
            }
            // Стандартная завершающая секция метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ThrowException, lclsExceptionHandle, lclsMethodException, lclsPredefinedException, lobjMethodParameters, lclsException);
            // After a failure, lclsResult is still its default, and that is what the caller
            // receives if AfterBodyProcess returns without throwing.
            return lclsResult;
        }

        /// <summary>
        /// Получить состояние подписки.
        /// </summary>
        /// <param name="iTransactionID">Transaction ID предыдущей покупки.</param>
        /// <param name="iAccessToken">Access token для работы с Android Publisher API.</param>
        /// <param name="iTimeout">Таймаут выполнения операции.</param>
        public static SGoogleSubscription SubscriptionStatusGet(string iPackageName, string iSubscriptionID, string iTransactionID, string iAccessToken, TimeSpan iTimeout)
        {
            // Follows the same request, log and parse flow as PurchaseStatusGet, but uses the
            // subscription path and has a separate outcome for status 410.
            IExceptionHandle lclsExceptionHandle = null;
            object[,] lobjMethodParameters = new object[,] { { "iPackageName", iPackageName }, { "iSubscriptionID", iSubscriptionID }, { "iTransactionID", iTransactionID }, { "iAccessToken", iAccessToken }, { "iTimeout", iTimeout } };
            Type lclsExceptionSourceType = typeof(CGoogleAPI);
            string lstrExceptionSourceMethod = "SubscriptionStatusGet(System.String, System.String, System.String, System.String, System.TimeSpan)";
            SGoogleSubscription lclsResult = default;
            Exception lclsMethodException = null;
            CException lclsPredefinedException = null;
            CException lclsException = null;
            try
            {
                // Инициализация метода
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ThrowException, lclsExceptionHandle, lclsExceptionSourceType, lstrExceptionSourceMethod, ref lclsPredefinedException);
                // Тело метода

                string lstrURL = "https://www.googleapis.com/androidpublisher/v3/applications/" + iPackageName + "/purchases/subscriptions/" + iSubscriptionID + "/tokens/" + iTransactionID;

                var lclsHeaders = new SHTTPHeaders();
                lclsHeaders.Authorization = "Bearer " + iAccessToken;

                long llngCallID = Interlocked.Increment(ref mlngCallID);
                if (CSafeLog.VerboseLogRequiredGet(LOG_CONTEXT))
                {
                    string lstrRequest = LOG_CONTEXT + " callID: " + llngCallID.ToString() + " (request)" + Environment.NewLine +
                        "strURL: " + lstrURL;
                    CSafeLog.RecordAppend(LOG_CONTEXT + ".log", lstrRequest);
                }

                SHTTPRequestResult lclsRequestResult = CRequestManager.HTTPRequestExecute(lstrURL, null, iTimeout, lclsHeaders);
                if (!lclsRequestResult.Cancelled && !lclsRequestResult.Timeout && lclsRequestResult.Exception == null)
                {
                    string strResponse = Encoding.UTF8.GetString(lclsRequestResult.ResponseData, 0, lclsRequestResult.ResponseData.Length);
                    if (CSafeLog.VerboseLogRequiredGet(LOG_CONTEXT))
                    {
                        string lstrRequest = LOG_CONTEXT + " callID: " + llngCallID.ToString() + " (response)" + Environment.NewLine +
                            "strURL: " + lstrURL + Environment.NewLine +
                            "Response: " + strResponse;
                        CSafeLog.RecordAppend(LOG_CONTEXT + ".log", lstrRequest);
                    }
                    Newtonsoft.Json.Linq.JObject jsonDataObject = Newtonsoft.Json.Linq.JObject.Parse(strResponse);
                    lclsResult = new SGoogleSubscription();

                    // These fields are copied straight into the result, each read with the type of
                    // its target field.
                    CJSON.TryGetValue(jsonDataObject, "autoRenewing", out lclsResult.AutoRenewing);
                    CJSON.TryGetValue(jsonDataObject, "countryCode", out lclsResult.CountryCode);
                    CJSON.TryGetValue(jsonDataObject, "developerPayload", out lclsResult.DeveloperPayload);
                    // Expiry time uses nullable long and DateTime, unlike startTimeMillis below,
                    // so the converter receives a long? and yields a DateTime?.
                    CJSON.TryGetValue<long?, DateTime?>(jsonDataObject, "expiryTimeMillis",
                        CConverter.EpochTimeConvert,
                        out lclsResult.ExpiryTime);
                    CJSON.TryGetValue<long, DateTime>(jsonDataObject, "startTimeMillis",
                        CConverter.EpochTimeConvert,
                        out lclsResult.StartTime);
                    CJSON.TryGetValue(jsonDataObject, "priceAmountMicros", out lclsResult.PriceAmountMicros);
                    CJSON.TryGetValue(jsonDataObject, "priceCurrencyCode", out lclsResult.PriceCurrencyCode);
                    // paymentState becomes PaymentReceived through Convert.ToBoolean: 0 gives
                    // false, while 1 or 2 both give true.
                    CJSON.TryGetValue<long, bool>(jsonDataObject, "paymentState",
                        Convert.ToBoolean,
                        out lclsResult.PaymentReceived);
                    // cancelReason is mapped only when it is present: 0 becomes User, 1 becomes
                    // System, and any other value, such as 3, becomes Other. If the key is absent,
                    // CancelReason keeps its initial value.
                    if (CJSON.TryGetValue(jsonDataObject, "cancelReason", out long llngValue))
                    {
                        switch (llngValue)
                        {
                            case 0:
                                lclsResult.CancelReason = GoogleSubscriptionCancellationReason.User;
                                break;

                            case 1:
                                lclsResult.CancelReason = GoogleSubscriptionCancellationReason.System;
                                break;

                            default:
                                lclsResult.CancelReason = GoogleSubscriptionCancellationReason.Other;
                                break;
                        }
                    }
                }
                else if (lclsRequestResult.StatusCode.HasValue && lclsRequestResult.StatusCode == 410)
                {
                    lclsResult = new SGoogleSubscription();
                    // Only PurchaseExpired is set; every other field keeps the value of a newly
                    // created SGoogleSubscription.
                    lclsResult.PurchaseExpired = true;
                }
                else
                {
                    // Запрос состояния покупки завершился неудачей.
                    CException lclsRequestException = CExceptionService.SystemExceptionCreate("Ошибка при попытке получить состояние покупки подписки.");
                    if (lclsRequestResult.Exception != null)
                    {
                        lclsRequestException.ChildExceptionAdd(lclsRequestResult.Exception);
                    }
                    else
                    {
                        lclsRequestException.ParameterAdd("clsRequestResult", lclsRequestResult);
                    }
                    lclsRequestException.ParameterAdd("strURL", lstrURL);
                    lclsRequestException.ParameterAdd("clsResult", lclsResult);
                    throw lclsRequestException;
                }
                // Завершение метода
            }
            catch (Exception ex)
            {
                lclsMethodException = ex;
            }
            // Стандартная завершающая секция метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ThrowException, lclsExceptionHandle, lclsMethodException, lclsPredefinedException, lobjMethodParameters, lclsException);
            return lclsResult;
        }

        /// <summary>
        /// Обновить Access token для работы с Android Publisher API.
        /// </summary>
        /// <param name="iClientID">Client ID из данных Google API.</param>
        /// <param name="iClientSecret">Client Secret из данных Google API.</param>
        /// <param name="iRefreshToken">Refresh token из данных Google API.</param>
        /// <param name="iTimeout">Таймаут выполнения операции.</param>
        public static string AccessTokenRefresh(string iClientID, string iClientSecret, string iRefreshToken, TimeSpan iTimeout)
        {
            // Exchanges a refresh token for an access token by sending a form body to the OAuth
            // token endpoint. The result is the access_token string, or null when the reply lacks
            // that key.
            IExceptionHandle lclsExceptionHandle = null;
            object[,] lobjMethodParameters = new object[,] { { "iClientID", iClientID }, { "iClientSecret", iClientSecret }, { "iRefreshToken", iRefreshToken }, { "iTimeout", iTimeout } };
            Type lclsExceptionSourceType = typeof(CGoogleAPI);
            string lstrExceptionSourceMethod = "AccessTokenRefresh(System.String, System.String, System.String, System.TimeSpan)";
            string lstrResult = null;
            Exception lclsMethodException = null;
            CException lclsPredefinedException = null;
            CException lclsException = null;
            try
            {
                // Инициализация метода
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ThrowException, lclsExceptionHandle, lclsExceptionSourceType, lstrExceptionSourceMethod, ref lclsPredefinedException);
                // Тело метода

                string lstrRequest = CURLLogic.QueryBuild(new SURLParameter[]
                {
                new SURLParameter("grant_type", "refresh_token"),
                new SURLParameter("client_id", iClientID),
                new SURLParameter("client_secret", iClientSecret),
                new SURLParameter("refresh_token", iRefreshToken),
                });

                // Запрос для журнала и ошибок, без секретных значений.
                string lstrRequestMasked = CURLLogic.QueryBuild(new SURLParameter[]
                {
                new SURLParameter("grant_type", "refresh_token"),
                new SURLParameter("client_id", iClientID),
                new SURLParameter("client_secret", "***"),
                new SURLParameter("refresh_token", "***"),
                });

                // Only the real query, which holds the client secret and refresh token, is encoded
                // into the body. lstrRequestMasked, built from the same parameters with those two
                // values replaced, is what appears in logs and in error parameters.
                byte[] lobjRequestData = Encoding.UTF8.GetBytes(lstrRequest);

                var lclsHeaders = new SHTTPHeaders();
                // Tells the token endpoint to read the body as URL-encoded form fields, matching
                // the query string built above.
                lclsHeaders.ContentType = "application/x-www-form-urlencoded";
                
                long llngCallID = Interlocked.Increment(ref mlngCallID);
                if (CSafeLog.VerboseLogRequiredGet(LOG_CONTEXT))
                {
                    string lstrRequestTrace = LOG_CONTEXT + " callID: " + llngCallID.ToString() + " (request)" + Environment.NewLine +
                        "token request: " + lstrRequestMasked;
                    CSafeLog.RecordAppend(LOG_CONTEXT + ".log", lstrRequestTrace);
                }

                // Unlike the two status methods, a body is sent and no authorization header is
                // set; the credentials travel inside the body.
                SHTTPRequestResult lclsRequestResult = CRequestManager.HTTPRequestExecute("https://accounts.google.com/o/oauth2/token", lobjRequestData, iTimeout, lclsHeaders);
                if (!lclsRequestResult.Cancelled && !lclsRequestResult.Timeout && lclsRequestResult.Exception == null)
                {
                    string strResponse = Encoding.UTF8.GetString(lclsRequestResult.ResponseData, 0, lclsRequestResult.ResponseData.Length);
                    // Only the response length is logged, not its text, because the reply holds
                    // the new access token.
                    if (CSafeLog.VerboseLogRequiredGet(LOG_CONTEXT))
                    {
                        string lstrRequestTrace = LOG_CONTEXT + " callID: " + llngCallID.ToString() + " (response)" + Environment.NewLine +
                            "token request: " + lstrRequestMasked + Environment.NewLine +
                            "Response length: " + strResponse.Length.ToString();
                        CSafeLog.RecordAppend(LOG_CONTEXT + ".log", lstrRequestTrace);
                    }
                    Newtonsoft.Json.Linq.JObject jsonDataObject = Newtonsoft.Json.Linq.JObject.Parse(strResponse);

                    // If access_token is absent, for example in an error reply that arrives
                    // without a transport failure, lstrResult stays null and no exception is
                    // raised.
                    if (jsonDataObject.TryGetValue("access_token", out Newtonsoft.Json.Linq.JToken lobjAccessTokenValue))
                    {
                        lstrResult = lobjAccessTokenValue.Value<string>();
                    }
                }
                else
                {
                    // Запрос токена доступа завершился неудачей.
                    CException lclsRequestException = CExceptionService.SystemExceptionCreate("Ошибка при попытке получить токен доступа к Google API.");
                    // Unlike the status methods, the request result is added whether or not a
                    // transport exception exists.
                    if (lclsRequestResult.Exception != null)
                    {
                        lclsRequestException.ChildExceptionAdd(lclsRequestResult.Exception);
                    }
                    lclsRequestException.ParameterAdd("strRequest", lstrRequestMasked);
                    lclsRequestException.ParameterAdd("clsResult", lclsRequestResult);
                    throw lclsRequestException;
                }
                // Завершение метода
            }
            catch (Exception ex)
            {
                lclsMethodException = ex;
            }
            // Стандартная завершающая секция метода
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ThrowException, lclsExceptionHandle, lclsMethodException, lclsPredefinedException, lobjMethodParameters, lclsException);
            return lstrResult;
        }
    }
}
