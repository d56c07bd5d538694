/*
 * Builds, parses and compares URLs. Parsing in InternalURLInfoGet is reached from URLInfoGet and
 * from the Uri and string URLBuild overloads. It splits a Uri into an SURLInfo holding lowercased
 * host suffixes, folder segments, a document name, and query and fragment dictionaries that map
 * each name to a list of values. Building goes the other way: InternalURLParametersGet flattens a
 * parameter dictionary into SURLParameter items, InternalQueryBuild escapes and joins them, and
 * InternalURLBuild assembles scheme, host, path and query with UriBuilder; after that, callers
 * restore a non-default port. Every method wraps its body the same way: BeforeBodyProcess first,
 * then a catch that only stores the exception, then AfterBodyProcess with the argument name/value
 * pairs, and finally the result as it stood.
 */
using GalroRio;
using System;
using System.Collections.Generic;
using System.Text;

namespace AIPortableService2
{
    /// <summary>
    /// Класс для работы с URL.
    /// </summary>
	public static class CURLLogic
	{
        /// <summary>
        /// Построить URL.
        /// </summary>
        /// <param name="iBaseURL"> Исходный URL. </param>
        /// <param name="iParameters"> Параметры. </param>
        /// <returns> Построенный URL. </returns>
        public static Uri URLBuild(SURLInfo iBaseURL, params SURLParameter[] iParameters)
        {
            // Exceptions stays null and is passed as is to both CExceptionService calls. LT and LM
            // name the class and the signature for BeforeBodyProcess. LE pairs each argument name
            // with its value and goes only to AfterBodyProcess.
            IExceptionHandle Exceptions = null;
            object[,] LE = { { "iBaseURL", iBaseURL }, { "iParameters", iParameters } };
            Type LT = typeof(CURLLogic);
            string LM = "URLBuild(AIPortableService2.SURLInfo, AIPortableService2.SURLParameter[])";
            Uri Result = null;
            Exception LException = null;
            CException LInnerException = null;
            CException LOuterException = null;
            // Any exception thrown in the body, including one from BeforeBodyProcess, lands in the
            // catch and is only stored; what happens to it is left to AfterBodyProcess, which runs
            // on both paths. If that call returns, the method returns Result as it stood when the
            // exception hit, here null.
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LT, LM, ref LOuterException);
                // Base query parameters come first and iParameters are appended after them with no
                // merging, so a base of ?a=1 plus ("a","2") gives a=1&a=2. Only Parameters is
                // read, so the base fragment is not carried into the result.
                List<SURLParameter> LParameters = InternalURLParametersGet(iBaseURL);
                // An explicit null params array adds nothing, the same as an empty one.
                if (iParameters != null)
                {
                    LParameters.AddRange(iParameters);
                }
                // Scheme, Host and Path come from the SURLInfo fields rather than from its URL, so
                // an SURLInfo edited after parsing is built from the edited values; the port,
                // however, is read from URL on the next line.
                Result = InternalURLBuild(iBaseURL.Scheme, iBaseURL.Host, iBaseURL.Path, LParameters);
                Result = iBaseURL.URL.IsDefaultPort ? Result : new UriBuilder(Result) { Port = iBaseURL.URL.Port }.Uri;
            }
            catch (Exception LBodyException)
            {
                LException = LBodyException;
            }
            // AfterBodyProcess receives the stored exception, LOuterException as BeforeBodyProcess
            // left it through ref, and the LE argument pairs.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LException, LOuterException, LE, LInnerException);
            return Result;
        }

        /// <summary>
        /// Построить URL.
        /// </summary>
        /// <param name="iBaseURL"> Исходный URL. </param>
        /// <param name="iParameters"> Параметры. </param>
        /// <returns> Построенный URL. </returns>
        public static Uri URLBuild(Uri iBaseURL, params SURLParameter[] iParameters)
        {
            IExceptionHandle Exceptions = null;
            object[,] LE = { { "iBaseURL", iBaseURL }, { "iParameters", iParameters } };
            Type LT = typeof(CURLLogic);
            string LM = "URLBuild(System.Uri, AIPortableService2.SURLParameter[])";
            Uri Result = null;
            Exception LException = null;
            CException LInnerException = null;
            CException LOuterException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LT, LM, ref LOuterException);
                SURLInfo LURL = InternalURLInfoGet(iBaseURL);
                // The Uri is parsed once; its Parameters dictionary supplies the base query pairs
                // placed in front of iParameters, and the rest follows the SURLInfo overload.
                List<SURLParameter> LParameters = InternalURLParametersGet(LURL);
                if (iParameters != null)
                {
                    LParameters.AddRange(iParameters);
                }
                Result = InternalURLBuild(LURL.Scheme, LURL.Host, LURL.Path, LParameters);
                // The address keeps its port (a server on another than the scheme's port).
                Result = LURL.URL.IsDefaultPort ? Result : new UriBuilder(Result) { Port = LURL.URL.Port }.Uri;
            }
            catch (Exception LBodyException)
            {
                LException = LBodyException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LException, LOuterException, LE, LInnerException);
            return Result;
        }

        /// <summary>
        /// Построить URL.
        /// </summary>
        /// <param name="iBaseURL"> Исходный URL. </param>
        /// <param name="iParameters"> Параметры. </param>
        /// <returns> Построенный URL. </returns>
        public static Uri URLBuild(string iBaseURL, params SURLParameter[] iParameters)
        {
            IExceptionHandle Exceptions = null;
            object[,] LE = { { "iBaseURL", iBaseURL }, { "iParameters", iParameters } };
            Type LT = typeof(CURLLogic);
            string LM = "URLBuild(System.String, AIPortableService2.SURLParameter[])";
            Uri Result = null;
            Exception LException = null;
            CException LInnerException = null;
            CException LOuterException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LT, LM, ref LOuterException);
                // new Uri(string) throws for a relative or malformed string, and the catch hands
                // that to AfterBodyProcess. No UriBuilder fallback is tried as in
                // URLInfoGet(string), so "example.com/a" fails here.
                SURLInfo LURL = InternalURLInfoGet(new Uri(iBaseURL));
                List<SURLParameter> LParameters = InternalURLParametersGet(LURL);
                if (iParameters != null)
                {
                    LParameters.AddRange(iParameters);
                }
                Result = InternalURLBuild(LURL.Scheme, LURL.Host, LURL.Path, LParameters);
                // The address keeps its port (a server on another than the scheme's port).
                Result = LURL.URL.IsDefaultPort ? Result : new UriBuilder(Result) { Port = LURL.URL.Port }.Uri;
            }
            catch (Exception LBodyException)
            {
                LException = LBodyException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LException, LOuterException, LE, LInnerException);
            return Result;
        }

        /// <summary>
        /// Получить URL сервиса.
        /// </summary>
        /// <param name="iBaseURL"> Исходный URL. </param>
        /// <param name="iServiceName"> Имя сервиса. </param>
        /// <param name="iParameters"> Параметры. </param>
        /// <returns> Полученный URL. </returns>
        public static Uri ServiceURLGet(string iBaseURL, string iServiceName, params SURLParameter[] iParameters)
        {
            IExceptionHandle Exceptions = null;
            object[,] LE = { { "iBaseURL", iBaseURL }, { "iServiceName", iServiceName }, { "iParameters", iParameters } };
            Type LT = typeof(CURLLogic);
            string LM = "ServiceURLGet(System.String, System.String, AIPortableService2.SURLParameter[])";
            Uri Result = null;
            Exception LException = null;
            CException LInnerException = null;
            CException LOuterException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LT, LM, ref LOuterException);
                // The base must be an absolute address; a relative string makes new Uri throw and
                // the exception goes to AfterBodyProcess.
                Uri LBaseURL = new Uri(iBaseURL);
                Result = new Uri(new Uri(LBaseURL.GetComponents(UriComponents.SchemeAndServer | UriComponents.Path, UriFormat.Unescaped).TrimEnd('/') + '/', UriKind.Absolute), iServiceName);
                // A rebuild is needed only when there are extra parameters or the base had a
                // query; otherwise the Uri from the previous line is final, port included.
                if (iParameters.Length != 0 || !string.IsNullOrWhiteSpace(LBaseURL.Query))
                {
                    List<SURLParameter> LParameters = new List<SURLParameter>(iParameters);
                    // URLInfoGet re-parses the base string; since it already parsed as an absolute
                    // Uri above, it takes the TryCreate path there.
                    List<SURLParameter> LBaseURLParameters = InternalURLParametersGet(URLInfoGet(iBaseURL));
                    LParameters.AddRange(LBaseURLParameters);
                    // Rebuilding from Scheme, Host and AbsolutePath, then restoring the port
                    // of the base address.
                    Result = new UriBuilder(InternalURLBuild(Result.Scheme, Result.Host, Result.AbsolutePath, LParameters)) { Port = LBaseURL.Port }.Uri;
                }
            }
            catch (Exception LBodyException)
            {
                LException = LBodyException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LException, LOuterException, LE, LInnerException);
            return Result;
        }

        /// <summary>
        /// Получить список параметров URL.
        /// </summary>
        /// <param name="iURL"> Информация об URL. </param>
        /// <returns> Список полученных параметров. </returns>
        public static List<SURLParameter> URLParametersGet(SURLInfo iURL)
        {
            IExceptionHandle Exceptions = null;
            object[,] LE = { { "iURL", iURL } };
            Type LT = typeof(CURLLogic);
            string LM = "URLParametersGet(AIPortableService2.SURLInfo)";
            List<SURLParameter> Result = null;
            Exception LException = null;
            CException LInnerException = null;
            CException LOuterException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LT, LM, ref LOuterException);
                // Delegates to the private helper, which returns an empty list rather than null
                // for a null iURL.
                Result = InternalURLParametersGet(iURL);
            }
            catch (Exception LBodyException)
            {
                LException = LBodyException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LException, LOuterException, LE, LInnerException);
            return Result;
        }

        /// <summary>
        /// Получить список параметров URL.
        /// </summary>
        /// <param name="iURL"> Информация об URL. </param>
        /// <returns> Список полученных параметров. </returns>
        private static List<SURLParameter> InternalURLParametersGet(SURLInfo iURL)
        {
            IExceptionHandle Exceptions = null;
            object[,] LE = { { "iURL", iURL } };
            Type LT = typeof(CURLLogic);
            string LM = "InternalURLParametersGet(AIPortableService2.SURLInfo)";
            List<SURLParameter> Result = null;
            Exception LException = null;
            CException LInnerException = null;
            CException LOuterException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.INTERNAL_ERROR_HANDLE, Exceptions, LT, LM, ref LOuterException);
                // The list is created before the null check, so a null iURL yields an empty list.
                Result = new List<SURLParameter>();
                if (iURL != null)
                {
                    // Items come out in the dictionary's enumeration order, key by key, with each
                    // key's values kept in list order.
                    foreach (KeyValuePair<string, List<string>> LItem in iURL.Parameters)
                    {
                        // A null list marks a name written without '=' in the query. It becomes
                        // one parameter with a null Value, which InternalQueryBuild writes as the
                        // bare name, so ?a=1&a=2&b flattens to (a,1), (a,2), (b,null) and rebuilds
                        // as a=1&a=2&b. A value list of [""] from "c=" also rebuilds as the bare
                        // c.
                        if (LItem.Value != null)
                        {
                            foreach (string LValue in LItem.Value)
                            {
                                SURLParameter LParameter = new SURLParameter();
                                LParameter.Name = LItem.Key;
                                LParameter.Value = LValue;
                                Result.Add(LParameter);
                            }
                        }
                        else
                        {
                            SURLParameter LParameter = new SURLParameter();
                            LParameter.Name = LItem.Key;
                            Result.Add(LParameter);
                        }
                    }
                }
            }
            catch (Exception LBodyException)
            {
                LException = LBodyException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.INTERNAL_ERROR_HANDLE, Exceptions, LException, LOuterException, LE, LInnerException);
            return Result;
        }

        /// <summary>
        /// Построить URL.
        /// </summary>
        /// <param name="iScheme"> Тип схемы URL: http, https, ws, ftp итд. </param>
        /// <param name="iHost"> Хост. </param>
        /// <param name="iPath"> Путь. </param>
        /// <param name="iParameters"> Параметры. </param>
        /// <returns> Построенный URL. </returns>
        private static Uri InternalURLBuild(string iScheme, string iHost, string iPath, IEnumerable<SURLParameter> iParameters)
        {
            IExceptionHandle Exceptions = null;
            object[,] LE = { { "iScheme", iScheme }, { "iHost", iHost }, { "iPath", iPath }, { "iParameters", iParameters } };
            Type LT = typeof(CURLLogic);
            string LM = "InternalURLBuild(System.String, System.String, System.String, System.Collections.Generic.IEnumerable<AIPortableService2.SURLParameter>)";
            Uri Result = null;
            Exception LException = null;
            CException LInnerException = null;
            CException LOuterException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.INTERNAL_ERROR_HANDLE, Exceptions, LT, LM, ref LOuterException);
                // UriBuilder starts with no port, so the Uri takes the scheme default and callers
                // restore a custom port themselves. EscapeUriString leaves '/' as it is, so the
                // path keeps its separators; the query is escaped piece by piece in
                // InternalQueryBuild instead.
                Result = new UriBuilder()
                {
                    Scheme = iScheme,
                    Host = Uri.EscapeUriString(iHost),
                    Path = Uri.EscapeUriString(iPath),
                    Query = InternalQueryBuild(iParameters)
                }.Uri;
            }
            catch (Exception LBodyException)
            {
                LException = LBodyException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.INTERNAL_ERROR_HANDLE, Exceptions, LException, LOuterException, LE, LInnerException);
            return Result;
        }

        /// <summary>
        /// Построить URL.
        /// </summary>
        /// <param name="iScheme"> Тип схемы URL: http, https, ws, ftp итд. </param>
        /// <param name="iHost"> Хост. </param>
        /// <param name="iPath"> Путь. </param>
        /// <param name="iParameters"> Параметры. </param>
        /// <returns> Построенный URL. </returns>
        public static Uri URLBuild(string iScheme, string iHost, string iPath, params SURLParameter[] iParameters)
        {
            IExceptionHandle Exceptions = null;
            object[,] LE = { { "iScheme", iScheme }, { "iHost", iHost }, { "iPath", iPath }, { "iParameters", iParameters } };
            Type LT = typeof(CURLLogic);
            string LM = "URLBuild(System.String, System.String, System.String, AIPortableService2.SURLParameter[])";
            Uri Result = null;
            Exception LException = null;
            CException LInnerException = null;
            CException LOuterException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LT, LM, ref LOuterException);
                // Parameters go straight to InternalURLBuild with no base query to merge, and the
                // result always carries the scheme's default port.
                Result = InternalURLBuild(iScheme, iHost, iPath, iParameters);
            }
            catch (Exception LBodyException)
            {
                LException = LBodyException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LException, LOuterException, LE, LInnerException);
            return Result;
        }

        /// <summary>
        /// Построить строку запроса.
        /// </summary>
        /// <param name="iParameters"> Параметры. </param>
        /// <returns> Построенная строка запроса. </returns>
        public static string QueryBuild(params SURLParameter[] iParameters)
        {
            IExceptionHandle Exceptions = null;
            object[,] LE = { { "iParameters", iParameters } };
            Type LT = typeof(CURLLogic);
            string LM = "QueryBuild(AIPortableService2.SURLParameter[])";
            string Result = null;
            Exception LException = null;
            CException LInnerException = null;
            CException LOuterException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LT, LM, ref LOuterException);
                // Returns the query without a leading '?', ready for UriBuilder.Query or for
                // appending after a '?' the caller supplies.
                Result = InternalQueryBuild(iParameters);
            }
            catch (Exception LBodyException)
            {
                LException = LBodyException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LException, LOuterException, LE, LInnerException);
            return Result;
        }

        /// <summary>
        /// Построить строку запроса.
        /// </summary>
        /// <param name="iParameters"> Параметры. </param>
        /// <returns> Построенная строка запроса. </returns>
        internal static string InternalQueryBuild(IEnumerable<SURLParameter> iParameters)
        {
            IExceptionHandle Exceptions = null;
            object[,] LE = { { "iParameters", iParameters } };
            Type LT = typeof(CURLLogic);
            string LM = "InternalQueryBuild(System.Collections.Generic.IEnumerable<AIPortableService2.SURLParameter>)";
            string Result = null;
            Exception LException = null;
            CException LInnerException = null;
            CException LOuterException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LT, LM, ref LOuterException);
                StringBuilder LQuery = new StringBuilder();
                // A null sequence gives an empty string, not null, because the empty builder is
                // still converted.
                if (iParameters != null)
                {
                    foreach (SURLParameter LParameter in iParameters)
                    {
                        // Parameters with a null or empty Name are skipped entirely, value
                        // included, and no '&' is written for them.
                        if (!string.IsNullOrEmpty(LParameter.Name))
                        {
                            // The separator is written only before the second and later kept
                            // names, so no leading or trailing '&' appears.
                            if (LQuery.Length > 0)
                            {
                                LQuery.Append("&");
                            }
                            // EscapeDataString also escapes reserved characters, so a name or
                            // value containing '&' or '=' cannot break the pairs: ("q","a&b c")
                            // becomes q=a%26b%20c.
                            LQuery.Append(Uri.EscapeDataString(LParameter.Name));
                            // A null or empty Value writes the bare name without '=', so ("x","")
                            // and ("x",null) both give x.
                            if (!string.IsNullOrEmpty(LParameter.Value))
                            {
                                LQuery.Append("=" + Uri.EscapeDataString(LParameter.Value));
                            }
                        }
                    }
                }
                Result = LQuery.ToString();
            }
            catch (Exception LBodyException)
            {
                LException = LBodyException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LException, LOuterException, LE, LInnerException);
            return Result;
        }

        /// <summary>
        /// Получить значение параметра.
        /// </summary>
        /// <typeparam name="T"> Тип возвращаемого значения. </typeparam>
        /// <param name="iURLInfo"> Информация об URL. </param>
        /// <param name="iParameterKey"> Ключ параметра. </param>
        /// <returns> Полуаемое значение. </returns>
        public static T FirstParameterValueGet<T>(SURLInfo iURLInfo, string iParameterKey)
        {
            IExceptionHandle Exceptions = null;
            object[,] LE = { { "iURLInfo", iURLInfo }, { "iParameterKey", iParameterKey } };
            Type LT = typeof(CURLLogic);
            string LM = "FirstParameterValueGet(AIPortableService2.SURLInfo, System.String)";
            // Result starts as default(T), which is returned if the body fails and
            // AfterBodyProcess returns.
            T Result = default(T);
            Exception LException = null;
            CException LInnerException = null;
            CException LOuterException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LT, LM, ref LOuterException);
                // LValue stays null when the key is absent or was written without '=' (null list),
                // and that null is what CConverter.StringValueConvert receives.
                string LValue = null;
                List<string> LList;
                // Parameters is created with the default comparer, so the lookup is case-sensitive
                // and "ID" does not find "id". A null iParameterKey makes TryGetValue throw
                // ArgumentNullException, which goes to AfterBodyProcess.
                if (iURLInfo.Parameters.TryGetValue(iParameterKey, out LList))
                {
                    if (LList != null)
                    {
                        // Only the first value is used: for ?a=1&a=2 the string "1" is converted.
                        LValue = LList[0];
                    }
                }
                Result = CConverter.StringValueConvert<T>(LValue);
            }
            catch (Exception LBodyException)
            {
                LException = LBodyException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LException, LOuterException, LE, LInnerException);
            return Result;
        }

        /// <summary>
        /// Вычислить целевой абсолютный путь, что б адрес был абсолютным стоит указать имя протокола.
        /// </summary>
        /// <param name="iBaseAbsoluteURL"> Абсолютный базовый адрес, НЕ УКАЗЫВАЕМЫЙ ДО ДОКУМЕНТА. </param>
        /// <param name="iRelativeOrAbsoluteURL"> Относительно или абсолютный адрес. </param>
        /// <param name="iSchemeName"> Имя схемы, ожидается http, https, ws, если не указывать будет взят из исходного адреса. </param>
        /// <returns> Вычисленный URL. </returns>
        public static string TargetAbsoluteURLCompute(string iBaseAbsoluteURL, string iRelativeOrAbsoluteURL, string iSchemeName)
        {
            IExceptionHandle Exceptions = null;
            object[,] LE = { { "iBaseAbsoluteURL", iBaseAbsoluteURL }, { "iRelativeOrAbsoluteURL", iRelativeOrAbsoluteURL }, { "iSchemeName", iSchemeName } };
            Type LT = typeof(CURLLogic);
            string LM = "TargetAbsoluteURLCompute(System.String, System.String, System.String)";
            string Result = null;
            Exception LException = null;
            CException LInnerException = null;
            CException LOuterException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LT, LM, ref LOuterException);
                UriBuilder LUrl;
                Uri LBase = new Uri(iRelativeOrAbsoluteURL, UriKind.RelativeOrAbsolute);
                if (LBase.IsAbsoluteUri)
                {
                    LUrl = new UriBuilder(LBase);
                }
                else
                {
                    string LBaseURL = iBaseAbsoluteURL;
                    // Parsing splits off DocumentName, the last path segment when the path does
                    // not end in '/'. With a trailing '/' or an empty path, DocumentName is empty
                    // and the base is used unchanged.
                    SURLInfo LURLInfo = URLInfoGet(iBaseAbsoluteURL);
                    if (!string.IsNullOrEmpty(LURLInfo.DocumentName))
                    {
                        // Only the presence of a dot matters: a last segment v1.2 counts as a
                        // document and is replaced during resolution, while docs is kept as a
                        // folder.
                        if (LURLInfo.DocumentName.IndexOf('.') == -1)
                        {
                            LBaseURL += "/";
                        }
                    }
                    // Resolution follows the Uri rules for relative references, so "../y" climbs
                    // one folder and "/y" starts at the root of the base host.
                    LUrl = new UriBuilder(new Uri(new Uri(LBaseURL, UriKind.Absolute), iRelativeOrAbsoluteURL));
                }
                // A blank iSchemeName keeps the scheme of the resolved address.
                if (!string.IsNullOrWhiteSpace(iSchemeName))
                {
                    if (LUrl.Uri.IsDefaultPort)
                    {
                        LUrl.Port = -1;
                    }
                    LUrl.Scheme = iSchemeName;
                }
                // AbsoluteUri returns the escaped form of the assembled address.
                Result = LUrl.Uri.AbsoluteUri;
            }
            catch (Exception LBodyException)
            {
                LException = LBodyException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LException, LOuterException, LE, LInnerException);
            return Result;
        }

        /// <summary>
        /// Сравнить URL.
        /// </summary>
        /// <param name="iPattern"> Исходный URL для сравнения. </param>
        /// <param name="iValue"> URL для сравнения с исходным. </param>
        /// <returns> Результат. </returns>
        public static bool URLsCompare(SURLInfo iPattern, SURLInfo iValue)
        {
            IExceptionHandle Exceptions = null;
            object[,] LE = { { "iPattern", iPattern }, { "iValue", iValue } };
            Type LT = typeof(CURLLogic);
            string LM = "URLsCompare(AIPortableService2.SURLInfo, AIPortableService2.SURLInfo)";
            bool Result = false;
            Exception LException = null;
            CException LInnerException = null;
            CException LOuterException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LT, LM, ref LOuterException);
                // Result starts true and each stage below can only clear it. Once it is false,
                // later stages are skipped by their Result guards, and the parameter loop breaks
                // out directly.
                Result = true;
                // Only keys in the pattern are checked, so extra keys in the value are allowed. A
                // pattern key with a null list, written without '=', only needs to be present, so
                // pattern ?id matches value ?id=7.
                foreach (KeyValuePair<string, List<string>> LParameter in iPattern.Parameters)
                {
                    List<string> LMatchedValue;
                    if (!iValue.Parameters.TryGetValue(LParameter.Key, out LMatchedValue))
                    {
                        Result = false;
                        break;
                    }
                    // The lambda given to CComparer.Compare yields -1 when any pattern value is
                    // missing from the value's list and 0 otherwise; a nonzero outcome clears
                    // Result. With this lambda, pattern ?a=1 fits value ?a=1&a=2, but pattern
                    // ?a=1&a=3 does not. List Contains compares the values case-sensitively.
                    if ((LParameter.Value != null) && (CComparer.Compare(LParameter.Value, LMatchedValue, (iX, iY) => {
                        int LResult = 0;
                        foreach (string LItem in iX)
                        {
                            if (!iY.Contains(LItem))
                            {
                                LResult = -1;
                                break;
                            }
                        }
                        return LResult;
                    }) != 0))
                    {
                        Result = false;
                        break;
                    }
                }
                // The pattern folders must be a prefix of the value folders, compared ignoring
                // case; when the pattern has more folders than the value the result is cleared.
                if (Result && (iPattern.VirtualDirectory.Count > iValue.VirtualDirectory.Count))
                {
                    Result = false;
                }
                if (Result && (iPattern.VirtualDirectory.Count <= iValue.VirtualDirectory.Count))
                {
                    // Only the first pattern-count entries of the value are compared, so pattern
                    // folders ["a/"] match value folders ["A/", "b/"].
                    for (int LIndex = 0; LIndex < iPattern.VirtualDirectory.Count; LIndex++)
                    {
                        string LPatternBlock = iPattern.VirtualDirectory[LIndex];
                        string LValueBlock = iValue.VirtualDirectory[LIndex];
                        if (!LPatternBlock.Equals(LValueBlock, StringComparison.CurrentCultureIgnoreCase))
                        {
                            Result = false;
                            break;
                        }
                    }
                }
                // The document check clears the result when the document names differ, and an
                // empty pattern document skips the check.
                if (Result && (iPattern.DocumentName.Length > 0) && !iPattern.DocumentName.Equals(iValue.DocumentName, StringComparison.CurrentCultureIgnoreCase))
                {
                    Result = false;
                }
                if (Result)
                {
                    Result = false;
                    // The value's HostBlocks lists its host suffixes shortest first, and the
                    // pattern host must equal one of them. Pattern host example.com matches value
                    // host api.example.com through its block example.com, but not myexample.com,
                    // whose blocks are com and myexample.com. Scheme and port are never compared,
                    // so http and https addresses of the same host can match.
                    foreach (string LHostBlock in iValue.HostBlocks)
                    {
                        if (LHostBlock.Equals(iPattern.URL.Host, StringComparison.CurrentCultureIgnoreCase))
                        {
                            Result = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception LBodyException)
            {
                LException = LBodyException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LException, LOuterException, LE, LInnerException);
            return Result;
        }

        /// <summary>
        /// Получить информацию об URL.
        /// </summary>
        /// <param name="iURL"> URL. </param>
        /// <returns> Получеенная информация об URL. </returns>
        public static SURLInfo URLInfoGet(Uri iURL)
        {
            IExceptionHandle Exceptions = null;
            object[,] LE = { { "iURL", iURL } };
            Type LT = typeof(CURLLogic);
            string LM = "URLInfoGet(System.Uri)";
            SURLInfo Result = null;
            Exception LException = null;
            CException LInnerException = null;
            CException LOuterException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LT, LM, ref LOuterException);
                // A null Uri gives a null SURLInfo instead of an exception.
                if (iURL != null)
                {
                    Result = InternalURLInfoGet(iURL);
                }
            }
            catch (Exception LBodyException)
            {
                LException = LBodyException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LException, LOuterException, LE, LInnerException);
            return Result;
        }

        /// <summary>
        /// Получить информацию об URL.
        /// </summary>
        /// <param name="iURL"> URL. </param>
        /// <returns> Получеенная информация об URL. </returns>
        public static SURLInfo URLInfoGet(string iURL)
        {
            IExceptionHandle Exceptions = null;
            object[,] LE = { { "iURL", iURL } };
            Type LT = typeof(CURLLogic);
            string LM = "URLInfoGet(System.String)";
            SURLInfo Result = null;
            Exception LException = null;
            CException LInnerException = null;
            CException LOuterException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LT, LM, ref LOuterException);
                // Null, empty or whitespace input returns null without parsing.
                if (!string.IsNullOrWhiteSpace(iURL))
                {
                    Uri LUri;
                    if (!Uri.TryCreate(iURL, UriKind.Absolute, out LUri))
                    {
                        LUri = new UriBuilder(iURL).Uri;
                    }
                    Result = InternalURLInfoGet(LUri);
                }
            }
            catch (Exception LBodyException)
            {
                LException = LBodyException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LException, LOuterException, LE, LInnerException);
            return Result;
        }

        /// <summary>
        /// Получить информацию об URL.
        /// </summary>
        /// <param name="iURL"> URL. </param>
        /// <returns> Получеенная информация об URL. </returns>
        private static SURLInfo InternalURLInfoGet(Uri iURL)
        {
            IExceptionHandle Exceptions = null;
            object[,] LE = { { "iURL", iURL } };
            Type LT = typeof(CURLLogic);
            string LM = "InternalURLInfoGet(System.Uri)";
            SURLInfo Result = null;
            Exception LException = null;
            CException LInnerException = null;
            CException LOuterException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.INTERNAL_ERROR_HANDLE, Exceptions, LT, LM, ref LOuterException);
                // The SURLInfo constructor creates the empty lists and dictionaries that the steps
                // below fill.
                Result = new SURLInfo();
                Result.URL = iURL;
                // OriginalString keeps the text the Uri was created from, so UnescapedAbsoluteURL
                // follows that text, with %XX sequences decoded, rather than the Uri's normalised
                // form.
                Result.UnescapedAbsoluteURL = Uri.UnescapeDataString(iURL.OriginalString);
                string[] LHostBlocks = iURL.Host.Split('.');
                string LFullBlock = string.Empty;
                for (int LBlockIndex = 0; LBlockIndex < LHostBlocks.Length; LBlockIndex++)
                {
                    if (LFullBlock.Length > 0)
                    {
                        LFullBlock = "." + LFullBlock;
                    }
                    LFullBlock = LHostBlocks[LHostBlocks.Length - LBlockIndex - 1] + LFullBlock;
                    LFullBlock = LFullBlock.ToLower();
                    Result.HostBlocks.Add(LFullBlock);
                }
                Result.Scheme = iURL.Scheme;
                Result.Host = iURL.Host;
                // DocumentName starts empty, not null, so callers such as URLsCompare can read its
                // Length without a null check.
                Result.DocumentName = string.Empty;
                List<string> LVirtualBlocks = new List<string>();
                // LocalPath is split on '/'. For /a/b/page.html the pieces are "", a, b,
                // page.html, which become the blocks "/", "a/", "b/", "page.html". Every piece but
                // the last gets a trailing '/', and the last is kept only if non-empty, so /a/b/
                // gives "/", "a/", "b/".
                string[] LBlocks = iURL.LocalPath.Split('/');
                for (int LBlockIndex = 0; LBlockIndex < LBlocks.Length; LBlockIndex++)
                {
                    if (LBlockIndex == 0)
                    {
                        // For a path starting with '/', index 0 is the empty piece before that
                        // slash, so it stands for the root.
                        LVirtualBlocks.Add("/");
                    }
                    else
                    {
                        if (LBlockIndex < (LBlocks.Length - 1))
                        {
                            LVirtualBlocks.Add(LBlocks[LBlockIndex] + "/");
                        }
                        else
                        {
                            if (LBlocks[LBlockIndex].Length > 0)
                            {
                                LVirtualBlocks.Add(LBlocks[LBlockIndex]);
                            }
                        }
                    }
                }
                // Blocks with a '/' and more than one character become VirtualDirectory entries,
                // and a lone "/" is dropped. The remaining block, which can only be the last
                // piece, becomes DocumentName. For /a/b/page.html this gives folders a/ and b/ and
                // the document page.html; for / both stay empty.
                foreach (string LBlock in LVirtualBlocks)
                {
                    if ((LBlock.IndexOf('/') >= 0) && (LBlock.Length > 1))
                    {
                        Result.VirtualDirectory.Add(LBlock);
                    }
                    else
                    {
                        if (!LBlock.Equals("/", StringComparison.CurrentCultureIgnoreCase))
                        {
                            Result.DocumentName = LBlock;
                        }
                    }
                }
                // Path is the unescaped path from Uri.GetComponents, which URLBuild(SURLInfo)
                // later feeds back to InternalURLBuild for re-escaping.
                Result.Path = iURL.GetComponents(UriComponents.Path, UriFormat.Unescaped);
                // Uri.Query and Uri.Fragment keep their leading '?' and '#', which
                // URLParametersParse strips. The fragment is parsed with the same name=value
                // rules, so #token=abc gives Fragments["token"] = ["abc"].
                URLParametersParse(iURL.Query, Result.Parameters);
                URLParametersParse(iURL.Fragment, Result.Fragments);
                if (!string.IsNullOrEmpty(Result.DocumentName))
                {
                    int LDocumentIndex = Result.UnescapedAbsoluteURL.LastIndexOf(Result.DocumentName);
                    Result.AbsolutePathWithoutDocument = Result.UnescapedAbsoluteURL.Substring(0, LDocumentIndex - 1);
                }
                else
                {
                    Result.AbsolutePathWithoutDocument = Result.UnescapedAbsoluteURL;
                }
            }
            catch (Exception LBodyException)
            {
                LException = LBodyException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.INTERNAL_ERROR_HANDLE, Exceptions, LException, LOuterException, LE, LInnerException);
            return Result;
        }

        /// <summary>
        /// Разобрать параметры URL.
        /// </summary>
        /// <param name="iQuery"> Исходный список параметров URL. </param>
        /// <param name="iTargetCollection"> Целевая коллекция. </param>
        private static void URLParametersParse(string iQuery, Dictionary<string, List<string>> iTargetCollection)
        {
            IExceptionHandle Exceptions = null;
            object[,] LE = { { "iQuery", iQuery }, { "iTargetCollection", iTargetCollection } };
            Type LT = typeof(CURLLogic);
            string LM = "URLParametersParse(System.String, System.Collections.Generic.Dictionary<System.String, System.Collections.Generic.List<System.String>>)";
            Exception LException = null;
            CException LInnerException = null;
            CException LOuterException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.INTERNAL_ERROR_HANDLE, Exceptions, LT, LM, ref LOuterException);
                // Entries are added to the caller's dictionary in place, with nothing cleared
                // first. Blank input, or a single character such as a bare "?" or "#", leaves the
                // dictionary untouched.
                if (!string.IsNullOrWhiteSpace(iQuery) && (iQuery.Length > 1))
                {
                    // Substring(1) drops the leading '?' or '#', so ?a=1&b splits into the pieces
                    // a=1 and b.
                    string[] LParameters = iQuery.Substring(1).Split('&');
                    foreach (string LQueryParameter in LParameters)
                    {
                        // Only the first "=" separates name and value, so "a=b=c"
                        // stores "b=c".
                        string[] LParameter = LQueryParameter.Split(new char[] { '=' }, 2);
                        string LParameterName = null;
                        string LParameterValue = null;
                        if (LParameter.Length != 0)
                        {
                            // Split always returns at least one element, so the name is always
                            // set. Names and values are decoded with UnescapeDataString, which
                            // turns %XX sequences back into characters but leaves '+' as '+'.
                            LParameterName = Uri.UnescapeDataString(LParameter[0]);
                        }
                        if (LParameter.Length > 1)
                        {
                            // Repeated names collect their values in order: ?a=1&a=2 stores a →
                            // [1, 2], and "c=" stores c → [""].
                            LParameterValue = Uri.UnescapeDataString(LParameter[1]);
                            List<string> LCreteria;
                            if (!iTargetCollection.TryGetValue(LParameterName, out LCreteria))
                            {
                                LCreteria = new List<string>();
                                // A new list is registered under the name before the first value
                                // is added to it.
                                iTargetCollection.Add(LParameterName, LCreteria);
                            }
                            LCreteria.Add(LParameterValue);
                        }
                        else
                        {
                            // A piece without '=' stores the name with a null list, which the
                            // readers in this class treat as a name with no value.
                            iTargetCollection.Add(LParameterName, null);
                        }
                    }
                }
            }
            catch (Exception LBodyException)
            {
                LException = LBodyException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.INTERNAL_ERROR_HANDLE, Exceptions, LException, LOuterException, LE, LInnerException);
        }

        /// <summary>
        /// Получить свойство из имеющегося URL.
        /// </summary>
        /// <param name="iURLInfo"> Инфромация об URL. </param>
        /// <param name="iPropertyName"> Имя свойства. </param>
        /// <param name="oPropertyValue"> Значение свойства. </param>
        /// <returns> Признак наличия свойства. </returns>
        public static bool URLPropertyGet(SURLInfo iURLInfo, string iPropertyName, out string oPropertyValue)
        {
            IExceptionHandle Exceptions = null;
            object[,] LE = { { "iURLInfo", iURLInfo }, { "iPropertyName", iPropertyName } };
            Type LT = typeof(CURLLogic);
            string LM = "URLPropertyGet(AIPortableService2.SURLInfo, System.String, System.String)";
            bool Result = false;
            string LPropertyValue = null;
            Exception LException = null;
            CException LInnerException = null;
            CException LOuterException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LT, LM, ref LOuterException);
                List<string> LValue;
                if (iURLInfo.Parameters.TryGetValue(iPropertyName, out LValue))
                {
                    // A name present without a value (null list) does not count. The search then
                    // falls through to the fragments and, failing there too, returns false with a
                    // null value.
                    if (LValue != null && LValue.Count > 0)
                    {
                        LPropertyValue = LValue[0];
                        Result = true;
                    }
                }
                if (!Result)
                {
                    if (iURLInfo.Fragments.TryGetValue(iPropertyName, out LValue))
                    {
                        if (LValue != null && LValue.Count > 0)
                        {
                            LPropertyValue = LValue[0];
                            Result = true;
                        }
                    }
                }
            }
            catch (Exception LBodyException)
            {
                LException = LBodyException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.STANDARD_ERROR_HANDLE, Exceptions, LException, LOuterException, LE, LInnerException);
            // The out value is assigned after AfterBodyProcess, so it is set on both paths. If the
            // body failed and AfterBodyProcess returns, it carries whatever was found before the
            // failure.
            oPropertyValue = LPropertyValue;
            return Result;
        }
    }
}
