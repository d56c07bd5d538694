/*
 * Static text helpers: class-name validation, file-name-friendly base64, fixed-width column lines
 * for logs, hex dumps, and line-break normalisation. Every public method uses the same wrapper: it
 * records its parameters, calls BeforeBodyProcess, catches any exception from the body into
 * objException, and hands it with the parameters to AfterBodyProcess. It then returns whatever
 * result holds, which stays at its initial value if the body failed before assigning it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using GalroRio;

namespace AIPortableService2
{
    public static class CText
    {
        #region ФУНКЦИИ

        /// <summary>
        /// Only the ClassName mode is handled; any other mode goes to SystemExceptionThrow, whose
        /// exception is caught and passed to AfterBodyProcess. A null iString makes Regex.Matches
        /// throw, and that too ends in AfterBodyProcess.
        /// </summary>
        public static SStringCheckResult StringCheck(string iString, StringCheckModesEnum iCheckMode)
        {
            IExceptionHandle clsExceptionHandle = null;
            object[,] arrMethodParameters = {{"iString", iString}, {"iCheckMode", iCheckMode}};
            Type clsClassType = typeof(CText);
            string strFunctionCanonicalName = "StringCheck(System.String, AIPortableService2.StringCheckModesEnum)";

            SStringCheckResult result = null;
            Exception objException = null;
            CException clsExceptionToThrow = null, clsFirstException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandleNone, clsExceptionHandle, clsClassType, strFunctionCanonicalName, ref clsFirstException);
                result = new SStringCheckResult();;

                if (iCheckMode == StringCheckModesEnum.ClassName)
                {
                    StringBuilder sbDescription = new StringBuilder();

                    // Проверка наличия любых недопустимых символов

                    foreach (var m in new Regex("[^0-9a-zA-Z_]").Matches(iString))
                    {
                        SStringElement el = new SStringElement();
                        el.String = ((Match)m).Value;
                        el.Position = ((Match)m).Index;
                        result.UnsuitableChars.Add(el);
                        string strDescription = "Символ '" + el.String + "' на позиции " + el.Position.ToString();
                        if (sbDescription.Length > 0)
                            sbDescription.Append(Environment.NewLine);
                        sbDescription.Append(strDescription);
                    }

                    // Проверка корректности начала строки

                    if (sbDescription.Length == 0)
                    {
                        // The leading-character rule runs only when the first pass found nothing,
                        // so at most one extra entry is added. For "1abc", the first pass is clean
                        // and this pass reports '1' at position 0. An empty string passes both
                        // checks with an empty description.
                        foreach (var m in new Regex("\\A[^a-zA-Z_]").Matches(iString))
                        {
                            SStringElement el = new SStringElement();
                            el.String = ((Match)m).Value;
                            el.Position = ((Match)m).Index;
                            result.UnsuitableChars.Add(el);
                            string strDescription = "Символ '" + el.String + "' на позиции " + el.Position.ToString();
                            if (sbDescription.Length > 0)
                                sbDescription.Append(Environment.NewLine);
                            sbDescription.Append(strDescription);
                        }
                    }

                    // An empty description means the string is an acceptable class name; entries
                    // are joined with Environment.NewLine.
                    result.UnsuitableCharDescription = sbDescription.ToString();
                }
                else
                    CExceptionService.SystemExceptionThrow("Указан нераспознанный тип проверки.");
            }
            catch (Exception ex)
            {
                objException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandleNone, clsExceptionHandle, objException, clsFirstException, arrMethodParameters, clsExceptionToThrow);

            return result;
        }

        // Кодирует массив байт в строку так, чтобы получившаяся строка была пригодна для использования в качестве имени файла.

        public static string ToFileNameEligibleStringEncode(byte[] iData)
        {
            IExceptionHandle clsExceptionHandle = null;
            object[,] arrMethodParameters = {{"iData", iData}};
            Type clsClassType = typeof(CText);
            string strFunctionCanonicalName = "ToFileNameEligibleStringEncode(System.Byte[])";

            string result = null;
            Exception objException = null;
            CException clsExceptionToThrow = null, clsFirstException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandleNone, clsExceptionHandle, clsClassType, strFunctionCanonicalName, ref clsFirstException);

                // В строке base64 символ '/' заменяем на символ '_'(’черту снизу’). Остальные символы оставляем без изменения, так как большинство из них могут использоваться в именах файлов.

                result = Convert.ToBase64String(iData);
                result = result.Replace('/', '_');
            }
            catch (Exception ex)
            {
                objException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandleNone, clsExceptionHandle, objException, clsFirstException, arrMethodParameters, clsExceptionToThrow);

            return result;
        }

        // Формирует из списка значений строку, где значения дополняются до нужной длины.
        // Используется для того, чтобы сделать длину строки значения в логе фиксированной.

        public static string FixedColumnTextGet(List<object> iValues, List<int> iLengths)
        {
            IExceptionHandle clsExceptionHandle = null;
            object[,] arrMethodParameters = {{"iValues", iValues}, {"iLengths", iLengths}};
            Type clsClassType = typeof(CText);
            string strFunctionCanonicalName = "FixedColumnTextGet(System.Collections.Generic.List<System.Object>, System.Collections.Generic.List<System.Int32>)";

            string result = null;
            Exception objException = null;
            CException clsExceptionToThrow = null, clsFirstException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandleNone, clsExceptionHandle, clsClassType, strFunctionCanonicalName, ref clsFirstException);

                result = string.Empty;
                int iter = 0;
                // Each value is matched by position with iLengths, so iLengths needs at least as
                // many entries as iValues; a shorter list makes the indexer throw into the
                // wrapper.
                foreach (object v in iValues)
                {
                    // Определяем целевую длину строки
                    int len = iLengths[iter];

                    bool align;

                    string s;
                    // Strings are left-aligned; null, shown as "<null>", and every other value are
                    // right-aligned.
                    if (v == null)
                    {
                        s = "<null>";
                        align = true;
                    }
                    else if (v is string)
                    {
                        s = (string)v;
                        align = false;
                    }
                    else
                    {
                        s = v.ToString();
                        align = true;
                    }

                    // Text longer than the column width is cut to that width. Shorter text is
                    // padded: with '.' in the first column and spaces elsewhere.
                    if (s.Length > len)
                        s = s.Substring(0, len);
                    else
                    {
                        int spacesCnt = len - s.Length;
                        StringBuilder sb = new StringBuilder(s);

                        // Различный набор символов для заполнения пробелов
                        char[] aSpaces = new char[spacesCnt];
                        for (int i = 0; i < spacesCnt; i++)
                            if (iter == 0)
                                aSpaces[i] = '.';       // Для первого значения записи заполняем символы до нужной длины символом '.'
                            else
                                aSpaces[i] = ' ';       // Остальные значения записи заполняем до нужной длины пробелами

                        // Выравнивание
                        if (align)
                            sb.Insert(0, aSpaces);      // Справа
                        else
                            sb.Append(aSpaces);         // Влево

                        // Example: values "ab" and 5 with widths 4 and 3 give "ab.." and "  5",
                        // joined as "ab..  |    5".
                        s = sb.ToString();
                    }

                    iter++;
                    // The separator is added only once result is non-empty, so each column after
                    // the first is preceded by "  |  ".
                    if (result.Length > 0)
                        result += "  |  ";
                    result += s;
                }
            }
            catch (Exception ex)
            {
                objException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandleNone, clsExceptionHandle, objException, clsFirstException, arrMethodParameters, clsExceptionToThrow);

            return result;
        }

        // Формирует из буфера строку с шестнадцатеричным представлением буфера.

        public static string HexStringGet(byte[] iData, bool iUpperCase)
        {
            IExceptionHandle clsExceptionHandle = null;
            object[,] arrMethodParameters = {{"iData", iData}, {"iUpperCase", iUpperCase}};
            Type clsClassType = typeof(CText);
            string strFunctionCanonicalName = "HexStringGet(System.Byte[], System.Boolean)";

            string result = null;
            Exception objException = null;
            CException clsExceptionToThrow = null, clsFirstException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandleNone, clsExceptionHandle, clsClassType, strFunctionCanonicalName, ref clsFirstException);

                // The capacity is exactly two characters per byte, since each byte is formatted
                // with two hex digits: byte 10 gives "0a", or "0A" in upper case. An empty array
                // gives an empty string; a null array throws into the wrapper.
                StringBuilder sbResult = new StringBuilder(iData.Length * 2);
                string strFormat;
                if (iUpperCase)
                    strFormat = "X2";
                else
                    strFormat = "x2";
                foreach (byte b in iData)
                    sbResult.Append(b.ToString(strFormat));

                result = sbResult.ToString();
            }
            catch (Exception ex)
            {
                objException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandleNone, clsExceptionHandle, objException, clsFirstException, arrMethodParameters, clsExceptionToThrow);

            return result;
        }

        // Метод, который заменяет во строке все комбинации из \r и \n на platform specific переносы строк.

        public static string NewlineFix(string iSource, string iNewlineReplacement = null)
        {
            IExceptionHandle clsExceptionHandle = null;
            object[,] arrMethodParameters = { { "iSource", iSource }, { "iNewlineReplacement", iNewlineReplacement } };
            Type clsClassType = typeof(CText);
            string strFunctionCanonicalName = "NewlineFix(System.String, System.String)";

            string result = null;
            Exception objException = null;
            CException clsExceptionToThrow = null, clsFirstException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandleNone, clsExceptionHandle, clsClassType, strFunctionCanonicalName, ref clsFirstException);

                // Null or empty input leaves result null, not an empty string.
                if (!string.IsNullOrEmpty(iSource))
                {
                    string Replacement;
                    if (iNewlineReplacement == null)
                        Replacement = Environment.NewLine;
                    else
                        Replacement = iNewlineReplacement;

                    // The alternation takes "\r\n" as one break before trying a lone "\r", so
                    // "a\r\n\rb" becomes "a", two replacements, then "b", rather than three
                    // replacements.
                    result = new Regex("\r?\n|\r").Replace(iSource, Replacement);                   // Вариант на регулярном выражении
                }
            }
            catch (Exception ex)
            {
                objException = ex;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionHandleNone, clsExceptionHandle, objException, clsFirstException, arrMethodParameters, clsExceptionToThrow);

            return result;
        }
        #endregion
    }
}
