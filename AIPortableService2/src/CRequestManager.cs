/*
 * Static front end for HTTP calls and batched "unique" server requests. Every method relies on the
 * platform-specific manager stored by Init, so Init must run before any other call. The
 * synchronous UniqueRequestExecute overloads go through InternalUniqueRequestExecute, which waits,
 * with a timeout, on the task built by InternalAsyncUniqueRequestExecute. That task serializes the
 * requests into one package and posts it to an endpoint chosen by serialization mode, compressing
 * it when the mode asks for that. A continuation then decodes the reply and sorts each answer into
 * Successful or Faulty, keyed by its original request. PublicIPGet is separate: it fetches plain
 * text and keeps it only if it looks like a dotted IPv4 address.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GalroRio;

namespace AIPortableService2
{
    /// <summary>
    /// Holds no state besides the platform manager reference, which every instance of the program
    /// shares because the class and its field are static.
    /// </summary>
    public static class CRequestManager
    {
        // Переменные класса:

        private static IPlatformSpecificRequestManager mclsPlatformSpecificRequestManager;

        // Методы класса:

        public static void Init(IPlatformSpecificRequestManager iPlatformSpecificRequestManager)
        {
            // Передача параметров:
            mclsPlatformSpecificRequestManager = iPlatformSpecificRequestManager;
        }
        /// <summary>
        /// Forwards to the platform manager and passes null in the argument slot just before the
        /// headers.
        /// </summary>
        public static SHTTPRequestResult HTTPRequestExecute(string iURL, byte[] iData, TimeSpan iTimeout, SHTTPHeaders iHeaders = null)
        {
            // Обработка:
            return mclsPlatformSpecificRequestManager.HTTPRequestExecute(iURL, iData, iTimeout, null, iHeaders);
        }
        /// <summary>
        /// Returns the platform task unchanged, so the caller must await it; nothing here inspects
        /// the result or the timeout.
        /// </summary>
        public static System.Threading.Tasks.Task<SHTTPRequestResult> AsyncHTTPRequestExecute(string iURL, byte[] iData = null, SHTTPHeaders iHeaders = null)
        {
            // Обработка:
            return mclsPlatformSpecificRequestManager.AsyncHTTPRequestExecute(iURL, iData, null, iHeaders);
        }
        /// <summary>
        /// Returns null when the call times out, fails, returns no bytes or returns text that fails
        /// the address check below.
        /// </summary>
        public static string PublicIPGet(TimeSpan iTimeout)
        {
            // Переменные метода:
            SHTTPRequestResult clsRequestResult;
            string strResult;
            string[] arrTmpParts;
            string strHost;
            bool blnMayBeIPAddress;
            // Инициализация:
            strResult = null;
            // Обработка:
            clsRequestResult = mclsPlatformSpecificRequestManager.HTTPRequestExecute("http://api.ipify.org/", null, iTimeout, null, null);
            // Timeout is checked together with Exception and empty data, so any failure leaves
            // strResult null.
            if (!clsRequestResult.Timeout && clsRequestResult.Exception == null && clsRequestResult.ResponseData != null && clsRequestResult.ResponseData.Length > 0)
            {
                // The reply body is decoded as UTF-8 and taken as the candidate address.
                strResult = Encoding.UTF8.GetString(clsRequestResult.ResponseData, 0, clsRequestResult.ResponseData.Length);
                // Рассмотрим предлагаемый ответ как IP-адрес и проверим на корректность:
                strHost = strResult;
                // Разберём хост посимвольно:
                arrTmpParts = strHost.Split('.');
                // The flag starts true and is cleared by the first failing check.
                blnMayBeIPAddress = true;
                if (arrTmpParts.Length == 4)
                {
                    foreach (string strSymbol in arrTmpParts)
                    {
                        // The parsed value is discarded; only whether parsing succeeds matters.
                        byte byt;

                        // Попробуем как byte:
                        if (!byte.TryParse(strSymbol, out byt))
                        {
                            // A single bad part is enough to reject the whole string, so the loop
                            // stops there.
                            blnMayBeIPAddress = false;
                            break;
                        }
                    }
                }
                else
                {
                    // A wrong part count rejects the text without checking any part.
                    blnMayBeIPAddress = false;
                }
                if (!blnMayBeIPAddress)
                {
                    // A rejected candidate is dropped, so callers see null, the same as on a
                    // network failure.
                    strResult = null;
                }
            }
            // Результат:
            return strResult;
        }
        /// <summary>
        /// The params array overload and the IEnumerable overload below share one implementation
        /// and differ only in how the caller supplies the requests.
        /// </summary>
        public static List<CALTARIOClientLibraryDecl1.SUniqueResponse> UniqueRequestExecute(string iServerURL, TimeSpan iTimeout, SerializationModesEnum iSerializationMode, bool iThrowException, params CALTARIOClientLibraryDecl1.SUniqueRequest[] iRequests)
        {
            // Обработка:
            return InternalUniqueRequestExecute(iServerURL, iTimeout, iSerializationMode, iThrowException, iRequests);
        }
        public static List<CALTARIOClientLibraryDecl1.SUniqueResponse> UniqueRequestExecute(string iServerURL, TimeSpan iTimeout, SerializationModesEnum iSerializationMode, bool iThrowException, IEnumerable<CALTARIOClientLibraryDecl1.SUniqueRequest> iRequests)
        {
            // Обработка:
            return InternalUniqueRequestExecute(iServerURL, iTimeout, iSerializationMode, iThrowException, iRequests);
        }
        /// <summary>
        /// Sends one request and returns the Result of the first response, or null when the list
        /// comes back empty, which also happens when iThrowException is false and the package
        /// failed.
        /// </summary>
        public static object UniqueRequestExecute(string iServerURL, TimeSpan iTimeout, String iUniqueRequestAssemblyName, String iUniqueRequestClassName, String iRequestName, object iParams, SerializationModesEnum iSerializationMode, bool iThrowException)
        {
            // Переменные метода:
            CALTARIOClientLibraryDecl1.SUniqueRequest clsRequest;
            List<CALTARIOClientLibraryDecl1.SUniqueResponse> lstResponses;
            object objResult;
            // Инициализация:
            objResult = null;
            // Обработка:
            // Сформируем запрос с получением параметров о сервере:
            clsRequest = new CALTARIOClientLibraryDecl1.SUniqueRequest { RequestID = Guid.NewGuid(), Params = iParams, RequestName = iRequestName, ServerUniqueLogicAssemblyName = iUniqueRequestAssemblyName, ServerUniqueLogicClassName = iUniqueRequestClassName };
            // The single request goes through the params overload, so it follows the same timeout
            // and error rules as a batch.
            lstResponses = UniqueRequestExecute(iServerURL, iTimeout, iSerializationMode, iThrowException, clsRequest);
            // An empty list arrives on error when iThrowException is false, or when the request
            // was faulty.
            if (lstResponses.Count > 0)
            {
                // Only the first response is used; a single request normally yields at most one.
                objResult = lstResponses[0].Result;
            }
            // Результат:
            return objResult;
        }
        /// <summary>
        /// Exposes the asynchronous pipeline directly, with a progress object and no timeout; the
        /// caller decides how long to wait.
        /// </summary>
        public static System.Threading.Tasks.Task<SUniqueRequestPackageResponse> AsyncUniqueRequestExecute(string iServerURL, CProgress iProgress, SerializationModesEnum iSerializationMode, params CALTARIOClientLibraryDecl1.SUniqueRequest[] iRequests)
        {
            // Обработка:
            return InternalAsyncUniqueRequestExecute(iServerURL, iProgress, iSerializationMode, iRequests);
        }
        /// <summary>
        /// Returns a null task when iRequests is null or contains no requests, since the task is
        /// only created once at least one request was packaged.
        /// </summary>
        private static System.Threading.Tasks.Task<SUniqueRequestPackageResponse> InternalAsyncUniqueRequestExecute(string iServerURL, CProgress iProgress, SerializationModesEnum iSerializationMode, IEnumerable<CALTARIOClientLibraryDecl1.SUniqueRequest> iRequests)
        {
            // Переменные метода:
            Dictionary<SGuid, CALTARIOClientLibraryDecl1.SUniqueRequest> dicRequests;
            // Carries every request in one HTTP body.
            CALTARIOClientLibraryDecl1.SRequestsPackage clsRequestsPackage;
            String strURIString;
            byte[] arrSerializedRequests;
            // Set only for the mode whose endpoint expects a compressed body; the same flag later
            // decides whether the reply is decompressed.
            Boolean blnApplyGZip;
            // Stays null unless a non-empty package was built and sent.
            System.Threading.Tasks.Task<SUniqueRequestPackageResponse> tskHTTPRequest;
            // Инициализация:
            tskHTTPRequest = null;
            // Обработка:
            if (iRequests != null)
            {
                // Пакет запросов:
                clsRequestsPackage = new CALTARIOClientLibraryDecl1.SRequestsPackage();
                // Собственно вспомогательный словарь с запросами:
                dicRequests = new Dictionary<SGuid, CALTARIOClientLibraryDecl1.SUniqueRequest>();
                // Если требуется отвечать пакетом:
                clsRequestsPackage.ReturnPackagedResponse = false;
                // Перйдём по всем запросам:
                foreach (CALTARIOClientLibraryDecl1.SUniqueRequest itmRequest in iRequests)
                {
                    // Если пытаемся отправить запросы с параметрами, то их предварительно надо будет сериализовать:
                    if (itmRequest.Params != null)
                    {
                        // This writes into the caller's request objects: the serialized parameters
                        // and their type name stay on them after the call.
                        itmRequest.InternalParams = CSerializer.ObjectSerialize(itmRequest.Params, iSerializationMode);
                        // The assembly-qualified type name is sent with the serialized bytes.
                        itmRequest.ParamsTypeName = itmRequest.Params.GetType().AssemblyQualifiedName;
                    }

                    // Добавим в пакет для обработки:
                    clsRequestsPackage.Requests.Add(itmRequest);

                    // Также дополним словарь уникальных запросов:
                    dicRequests.Add(new SGuid(itmRequest.RequestID), itmRequest);
                }

                // With no requests nothing is sent and the method returns null.
                if (clsRequestsPackage.Requests.Count > 0)
                {
                    // Выбор файла запросов:
                    string strFileName = null;
                    // Reset before the switch so that only the compressed mode turns it on.
                    blnApplyGZip = false;
                    // The serialization mode picks both the server file name and whether gzip
                    // applies.
                    switch (iSerializationMode)
                    {
                        case SerializationModesEnum.DataContractBinary:
                            // Результат - необходимый файл запроса 1-ого типа через DataContractBinary:
                            strFileName = "StandartRequest.vax";
                            break;
                        case SerializationModesEnum.ProtoBufBinary:
                            // Результат - необходимый файл запроса 1-ого типа через ProtoBufBinary:
                            strFileName = "StandartProtoBufBinaryRequest.vax";
                            break;
                        case SerializationModesEnum.ProtoBufBinary2:
                            //Результат - необходимый файл запроса 1-ого типа через ProtoBufBinary2 + запакованный gzip:
                            strFileName = "StandartProtoBufBinary2RequestZipped.vax";
                            blnApplyGZip = true;
                            break;
                        default:
                            // Any other mode is reported through CExceptionService and leaves
                            // strFileName null.
                            CExceptionService.SystemExceptionThrow("Указано неподдерживаемое значение нумератора SerializationModesEnum.", "iSerializationMode", iSerializationMode);
                            break;
                    }

                    // Получаем данные пакета для сериализации:
                    arrSerializedRequests = CSerializer.ObjectSerialize(clsRequestsPackage, iSerializationMode);

                    // Строим URL-запроса:
                    strURIString = new Uri(new Uri(iServerURL), strFileName).AbsoluteUri;

                    // Если необходимо, запакуем пакет:
                    if (blnApplyGZip)
                    {
                        // Compression runs after serialization, so the server has to decompress
                        // before it can deserialize.
                        arrSerializedRequests = mclsPlatformSpecificRequestManager.ZipCompress(arrSerializedRequests);
                    }

                    // Отправка запроса на сервер без ожидания завершения и установка обработчиков завершения:
                    tskHTTPRequest = CTask.TaskContinue<SHTTPRequestResult, SUniqueRequestPackageResponse>(mclsPlatformSpecificRequestManager.AsyncHTTPRequestExecute(strURIString, arrSerializedRequests, iProgress, null), clsRequestResult =>
                    {
                        // Результат сводного ответа (успешные и неуспешные вызовы):
                        SUniqueRequestPackageResponse clsResult;

                        // Создадим итоговый результат:
                        clsResult = new SUniqueRequestPackageResponse();
                        // The raw HTTP result is kept on the package response in every outcome,
                        // success or failure.
                        clsResult.HTTPResponse = clsRequestResult;

                        // Timeout is checked before Exception, so a timed-out call is reported as
                        // a timeout even when an exception is also set.
                        if (clsRequestResult.Timeout)
                        {
                            // A timeout produces a package-level error and no per-request entries.
                            clsResult.Exception = CExceptionService.SystemExceptionCreate("Не удалось дождаться ответа от сервера.");
                        }
                        else if (clsRequestResult.Exception != null)
                        {
                            // A transport exception is wrapped, and the original is kept as a
                            // child for diagnostics.
                            clsResult.Exception = CExceptionService.SystemExceptionCreate("При выполнении запроса произошло исключение.");
                            // The original exception is attached as a child rather than discarded.
                            clsResult.Exception.ChildExceptionAdd(clsRequestResult.Exception);
                        }
                        else
                        {
                            // Ответ, содержащий информацию об исключительной ситуации, произошедшей на сервере:
                            CALTARIOClientLibraryDecl1.SServerExceptionResponse clsServerExceptionResponse;
                            // Подготовка потока байт ответа:
                            System.IO.MemoryStream stmPackageResponse;
                            // Временный поток памяти результата:
                            System.IO.MemoryStream stmTmp;
                            // Буфер для разархивирования данных:
                            Byte[] arrBuffer;
                            // Код результата запроса:
                            Int64 lngRequestCode;
                            // Десериализованный ответ:
                            CALTARIOClientLibraryDecl1.SResponsesPackage clsResponsesPackage;
                            // Запрос, по которому получен тот или иной ответ:
                            CALTARIOClientLibraryDecl1.SUniqueRequest clsRequest;
                            // Успешный ответ сервера:
                            CALTARIOClientLibraryDecl1.SUniqueResponse clsResponse;
                            // Информация об исключительной ситуации для конкретного запроса:
                            GalroRio.CException clsRequestException;

                            // Переходит на случай корректной обработки:
                            stmPackageResponse = new System.IO.MemoryStream(clsRequestResult.ResponseData);
                            // Получим код запроса:
                            arrBuffer = new byte[8];
                            // The first 8 bytes are a status code and are never compressed;
                            // reading them leaves the stream at offset 8, so decompression and
                            // deserialization start after the code.
                            stmPackageResponse.Read(arrBuffer, 0, 8);
                            // BitConverter reads the code in the machine's byte order.
                            lngRequestCode = BitConverter.ToInt64(arrBuffer, 0);
                            // Only code 1 means a response package follows; any other value is
                            // treated as a server-side error.
                            if (lngRequestCode == 1)
                            {
                                // Десериализуем ответы:
                                if (blnApplyGZip)
                                {
                                    // The body after the 8-byte code is decompressed into a new
                                    // stream, and the compressed stream is then released.
                                    stmTmp = new System.IO.MemoryStream();
                                    mclsPlatformSpecificRequestManager.ZipDecompress(stmPackageResponse, stmTmp);
                                    CExceptionService.ObjectDispose(stmPackageResponse);
                                    stmPackageResponse = stmTmp;
                                    // The position is rewound to 0 because decompression leaves it
                                    // at the end and the deserializer reads from the current
                                    // position.
                                    stmPackageResponse.Position = 0;
                                }
                                // The reply is read with the same serialization mode the client
                                // used for the request.
                                clsResponsesPackage = CSerializer.SerializedObjectGet<CALTARIOClientLibraryDecl1.SResponsesPackage>(stmPackageResponse, iSerializationMode);
                                // The stream is disposed as soon as the package has been read.
                                CExceptionService.ObjectDispose(stmPackageResponse);

                                // Если ответы были найдены:
                                if (clsResponsesPackage.Responses.Count > 0)
                                {
                                    // Переход по элементам ответов:
                                    foreach (CALTARIOClientLibraryDecl1.SResponse itmResponse in clsResponsesPackage.Responses)
                                    {
                                        // По умолчанию успешного ответа не существует:
                                        clsResponse = null;
                                        // Получение родительского запроса:
                                        clsRequest = (CALTARIOClientLibraryDecl1.SUniqueRequest)dicRequests[new SGuid(itmResponse.RequestID)];

                                        // Обработка различных видов ответов:
                                        if (itmResponse is CALTARIOClientLibraryDecl1.SUniqueResponse)
                                        {
                                            // Успешный вызов:
                                            clsResponse = itmResponse as CALTARIOClientLibraryDecl1.SUniqueResponse;

                                            // Для параметрических запросов следует десериализовать результат, если он присутствует:
                                            if (clsResponse != null)
                                            {
                                                // В случае разного режима сериализации клиента и сервера возможны варианты, плохо предсказуемые,
                                                // однако считаем их корректными:
                                                if (clsResponse.ResultBody != null)
                                                {
                                                    // The result type is resolved from the name the
                                                    // server sent, and ResultBody is deserialized into
                                                    // that type with the client's mode.
                                                    clsResponse.Result = CSerializer.SerializedObjectGet(clsResponse.ResultBody, Type.GetType(clsResponse.ResultTypeName), iSerializationMode);
                                                }
                                                // Each response is linked back to the request object
                                                // the caller passed in.
                                                clsResponse.Request = clsRequest;
                                            }

                                            // Successful answers are keyed by their original
                                            // request, so callers can match them without comparing
                                            // IDs.
                                            clsResult.Successful.Add(clsRequest, clsResponse);
                                        }
                                        else
                                        {
                                            // Неуспешный вызов:
                                            if (itmResponse is CALTARIOClientLibraryDecl1.SServerExceptionResponse)
                                            {
                                                // A server exception response may carry the
                                                // serialized error details.
                                                clsServerExceptionResponse = (CALTARIOClientLibraryDecl1.SServerExceptionResponse)itmResponse;
                                                // Binary holds a serialized SExceptionInfo; when it
                                                // is absent, a generic error stands in so the
                                                // request still lands in Faulty.
                                                if (clsServerExceptionResponse.Binary != null)
                                                {
                                                    // The server's exception info is rebuilt into a
                                                    // local CException with the same serialization mode.
                                                    clsRequestException = CExceptionService.ExceptionFromInfoCreate(CSerializer.SerializedObjectGet<GalroRio.SExceptionInfo>(clsServerExceptionResponse.Binary, iSerializationMode));
                                                }
                                                else
                                                {
                                                    // Used when the server reported an error but sent no
                                                    // details.
                                                    clsRequestException = CExceptionService.SystemExceptionCreate("С сервера получена информация о том, что при обработке запроса произошла ошибка, но отправить её на клиент не удалось.");
                                                }
                                            }
                                            else
                                            {
                                                // Any response that is neither a success nor a
                                                // server exception is recorded as faulty, and the
                                                // response object is attached.
                                                clsRequestException = CExceptionService.SystemExceptionCreate("Получен ответ неожиданного типа.");
                                                clsRequestException.ParameterAdd("clsResponse", itmResponse);
                                            }
                                            // Faulty entries are keyed by request, like successful
                                            // ones.
                                            clsResult.Faulty.Add(clsRequest, clsRequestException);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A non-1 status code makes the whole package fail, with the code
                                // attached.
                                clsResult.Exception = CExceptionService.SystemExceptionCreate("От сервера получен ответ с описанием ошибки.");
                                // The numeric code is kept as a parameter for diagnostics.
                                clsResult.Exception.ParameterAdd("lngRequestCode", lngRequestCode);
                            }
                        }

                        // Every package-level error from the three failure branches gets the raw
                        // HTTP result attached.
                        if (clsResult.Exception != null)
                        {
                            clsResult.Exception.ParameterAdd("clsRequestResult", clsRequestResult);
                        }

                        // Результат:
                        return clsResult;
                    });
                }
            }
            // Результат:
            return tskHTTPRequest;
        }
        /// <summary>
        /// Turns the asynchronous package call into a list of successful responses, and either
        /// throws or returns an empty list on failure, depending on iThrowException.
        /// </summary>
        private static List<CALTARIOClientLibraryDecl1.SUniqueResponse> InternalUniqueRequestExecute(string iServerURL, TimeSpan iTimeout, SerializationModesEnum iSerializationMode, bool iThrowException, IEnumerable<CALTARIOClientLibraryDecl1.SUniqueRequest> iRequests)
        {
            // Переменные метода:
            SUniqueRequestPackageResponse clsResult;
            GalroRio.CException clsException;
            // Starts empty, so every non-throwing failure path returns an empty, non-null list.
            List<CALTARIOClientLibraryDecl1.SUniqueResponse> lstResult;    // Результат операции
            // Инициализация:
            lstResult = new List<CALTARIOClientLibraryDecl1.SUniqueResponse>();
            // Обработка:
            clsResult = CTask.TaskResultOrExceptionGet(InternalAsyncUniqueRequestExecute(iServerURL, null, iSerializationMode, iRequests), iTimeout, out clsException);
            // A task-level exception takes precedence; the package error is consulted only when
            // the task itself succeeded.
            if (clsException == null)
            {
                clsException = clsResult.Exception;
            }
            // A batch is raised as failed only when every request failed; with at least one
            // success, the faulty ones are dropped silently from the result.
            if (clsException == null && iThrowException && clsResult.Faulty.Count > 0 && clsResult.Successful.Count == 0)
            {
                clsException = CExceptionService.SystemExceptionCreate("При выполнении отдельных запросов пакета произошли ошибки.");
                // Each per-request error becomes a child of the summary exception.
                foreach (GalroRio.CException itmFaultyException in clsResult.Faulty.Values)
                {
                    clsException.ChildExceptionAdd(itmFaultyException);
                }
            }

            // Any error from the three sources above ends here.
            if (clsException != null)
            {
                // With the flag set, the cause is wrapped in one more exception before throwing,
                // so callers always catch the outer "package" error.
                if (iThrowException)
                {
                    GalroRio.CException clsThrow = CExceptionService.SystemExceptionCreate("Ошибка в процессе выполнения пакета запросов.");
                    clsThrow.ChildExceptionAdd(clsException);
                    throw clsThrow;
                }
                else
                {
                    // Иначе просто выходим:
                    return lstResult;
                }
            }

            // Создадим итоговый результат:
            lstResult = new List<CALTARIOClientLibraryDecl1.SUniqueResponse>(clsResult.Successful.Values);

            // Результат:
            return lstResult;
        }
    }
}
