/*
 * Turns an SStructureInfo tree that describes an exception parameter into readable multi-line
 * text. ParameterDescriptionGet switches on each node's type and recurses into fields, collection
 * elements and dictionary keys and values. All of these calls share one parent-chain list, so a
 * node already on the current path is printed as <Recursive> instead of being walked again. A
 * nested result that spans several lines is wrapped in its type name and braces and shifted right
 * by TextIndent; IsSubstringCheck decides whether a result spans lines. Each method runs its body
 * between CExceptionService.BeforeBodyProcess and AfterBodyProcess and hands over any caught
 * exception together with a table of its arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace GalroRio
{
    /// <summary>
    /// Stateless helpers: every member is static, and the only shared data are the two constants
    /// below.
    /// </summary>
    public static class CExceptionView
    {               
        /// <summary>
        /// Number of spaces per indentation level; TextIndent multiplies it by the level, so level
        /// 1 gives four spaces and level 2 gives eight.
        /// </summary>
        public const int INDENTATION_SPACE_COUNT = 4;
        /// <summary>
        /// Placeholder written wherever a node, its simple value or its field, collection or
        /// dictionary payload is null, so a missing value never shows as an empty gap.
        /// </summary>
        public const string NULL_TEXT = "<Null>";


        // Получение к строковому описанию структуры.
        // iParentChain - Цепочка вложенности элементов, используется для защиты от рекурсии. Если значение равно null то в цепочке еще нет элементов текущей структуры.
        // Если пустое значение возвращается то null.
        public static String ParameterDescriptionGet(
            Dictionary<String, String> iSerializedParameterData
            , SExceptionInfo iExceptionInfo
            , SStructureInfo iParameter
            , List<SStructureInfo> iParentChain = null)
        {    
            // Handler slot passed to both service calls; it is left null here. ParametersInfo
            // pairs each argument name with its value, so AfterBodyProcess receives the call's
            // inputs along with any exception.
            IExceptionHandle ExceptionHandle = null;
            var ParametersInfo = new object[,] { { "iSerializedParameterData", iSerializedParameterData }
                , { "iExceptionInfo", iExceptionInfo }
                , { "iParameter", iParameter }
                , { "iParentChain", iParentChain } };
            var __Type = typeof(CExceptionView);
            // Full signature text that names this method in the service calls; it has to be kept
            // in step with the parameter list if the signature changes.
            var __MethodName = "ParameterDescriptionGet(System.Collections.Generic.Dictionary<System.String, System.String>, GalroRio.SExceptionInfo, GalroRio.SStructureInfo, System.Collections.Generic.List<GalroRio.SStructureInfo>)";
            String Result = default(String);
            // Set only by the outer catch and handed to AfterBodyProcess; ReturnException stays at
            // its default and is passed through unchanged.
            Exception lExceptionBody = default(Exception);
            CException ReturnException = default(CException);
            CException lExceptionConvertationResult = default(CException);

            try
            {
                // Runs before any work. lExceptionConvertationResult is passed by ref so the
                // service can fill it, and it is later handed back to AfterBodyProcess.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, ExceptionHandle, __Type, __MethodName, ref lExceptionConvertationResult);

                // The inner try turns any failure while reading the tree into a text result, so
                // the caller still gets a string. Examples are a serialized ID missing from the
                // dictionary or a null Exception member.
                try
                {
                    // Проверка параметров.
                    if (iParameter == null)
                    {
                        // A null node yields <Null> and touches neither the chain nor the switch.
                        Result = NULL_TEXT;
                    }
                    else
                    {
                        // The same list instance goes to every recursive call, so it holds exactly
                        // the path from the top node down to the current one. A list passed in by
                        // the caller is extended during the call and restored by the finally
                        // block.
                        List<SStructureInfo> ParentChain = iParentChain;
                        if (ParentChain == null)
                        {
                            ParentChain = new List<SStructureInfo>();
                        }


                        // A node equal to one already on the path is printed as "[TypeName]
                        // <Recursive>" rather than walked again. Siblings that share a node are
                        // not flagged, because each node leaves the chain when its own call ends.
                        if (ParentChain.Contains(iParameter))
                        {
                            Result = "[" + iParameter.TypeName + "] <Recursive>";
                        }
                        else
                        {
                            // Added before the switch so that every recursive call below sees this
                            // node as a parent; the matching removal is in the finally block.
                            ParentChain.Add(iParameter);
                            try
                            {

                            switch (iParameter.Type)
                            {
                                case StructureTypesEnum.Serialized:
                                    if(iParameter.SerializedDataID != null)
                                    {
                                        // Serialized text is kept outside the tree and looked up
                                        // by ID. An ID absent from the dictionary makes the
                                        // indexer throw, and the result becomes the inner catch's
                                        // error text.
                                        Result = iSerializedParameterData[iParameter.SerializedDataID];
                                    }
                                    else
                                    {
                                        Result = "<Не найден идентификатор сериализованных данных.>";
                                    }
                                    break;
                                case StructureTypesEnum.Simple:
                                    if (iParameter.SimpleData != null)
                                    {
                                        Result = iParameter.SimpleData;
                                    }
                                    else
                                    {
                                        Result = NULL_TEXT;
                                    }
                                    
                                    // Добавляется в сообщения с дополнительными параметрами для того чтобы понимать более конкретно что это за тип т.к. иногда бывают примитивные типы с пользовательской логикой обработки, 
                                    // которые сериализуются в текст, либо возвращаются непосредственно в негопризводных типах, которые тоже маркируются как простые типы.
                                    // Если результат содержит знак перевода строки, то добавление не производится.
                                    if ((ParentChain.Count > 1) && (!IsSubstringCheck(Result, Environment.NewLine)))
                                    {
                                        // A count above 1 means this value sits inside a field,
                                        // element or entry, since the chain then holds at least
                                        // the parent and this node. For example, a nested value 5
                                        // becomes "[TypeName] '5'", while the same value at top
                                        // level stays "5".
                                        Result = "[" + iParameter.TypeName + "] '" + Result + "'";
                                    }
                                    break;

                                case StructureTypesEnum.Truncated:
                                    // Truncated nodes carry no value, only their type name, giving
                                    // "[TypeName] <Truncated>".
                                    Result = "[" + iParameter.TypeName + "] <Truncated>";
                                    break;

                                case StructureTypesEnum.ExceptionInfo:
                                    if(iParameter.ExceptionInfo != null)
                                    {
                                        // Nested exception data is rendered by serializing it, not
                                        // by walking it as a structure.
                                        Result = ExceptionInfoStringGet(iParameter.ExceptionInfo);
                                    }
                                    else
                                    {
                                        Result = "<Не найдены данные ошибки.>";
                                    }
                                    break;

                                case StructureTypesEnum.Exception:
                                    // Describes a failure recorded while the structure was
                                    // gathered, as its message and stack trace on separate lines.
                                    // The result always spans lines, so a parent wraps it in
                                    // braces.
                                    Result = "Ошибка при получении информации по структуре: " + Environment.NewLine
                                    + iParameter.Exception.Message + Environment.NewLine
                                    + iParameter.Exception.StackTrace;
                                    break;

                                case StructureTypesEnum.Fields:
                                    // Builds one "name: value" entry per field; an empty field set
                                    // gives an empty string.
                                    var Builder1 = new StringBuilder();

                                    if (iParameter.FieldsInfo == null)
                                    {
                                        Builder1.Append(NULL_TEXT);
                                    }
                                    else
                                    {
                                        foreach (var LField in iParameter.FieldsInfo.Fields)
                                        {
                                            // The shared chain goes down, so this node counts as a
                                            // parent of each field while that field is described.
                                            var FieldResult = ParameterDescriptionGet(iSerializedParameterData, iExceptionInfo, LField.Value, ParentChain);
                     
                                            // The separator goes before every field except the
                                            // first, so the text has no leading or trailing
                                            // newline.
                                            if (Builder1.Length > 0)
                                            {
												Builder1.Append(Environment.NewLine);
                                            }

                                            // A one-line value stays after "Name: ". A value of
                                            // two lines becomes "Name: ", a newline, the field's
                                            // TypeName, "{", both lines each prefixed with four
                                            // spaces, then "}".
                                            Builder1.Append(LField.Key + ": ");

                                            // Добавляет на следующую строку в ассоциации с именем поля.
                                            if (IsSubstringCheck(FieldResult, Environment.NewLine))
                                            {
                                                // Описание структуры начинается с новой строки.
                                                Builder1.Append(
                        Environment.NewLine + LField.Value.TypeName + Environment.NewLine
                        + "{" + Environment.NewLine
                        + TextIndent(FieldResult, 1) + Environment.NewLine
                        + "}");
                                            }
                                            else
                                            {
                                                Builder1.Append(FieldResult);
                                            }
                                        }
                                    }

                                    Result = Builder1.ToString();
                                    break;

                                case StructureTypesEnum.Collection:
                                    {
                                        // Collection text is an optional type header, then a
                                        // <Count> part, then one line per element.
                                        var Builder2 = new StringBuilder();

                                        // Записать тип, если коллекция пустая.
                                        if((iParameter.CollectionInfo == null)
                                            || (iParameter.CollectionInfo.Elements.Count == 0))
                                        {
                                            // The type header appears only when no element can
                                            // show what the collection holds: an empty collection
                                            // gives "[TypeName] <Count>: 0" and a null one gives
                                            // "[TypeName] <Null>".
                                            Builder2.Append("[" + iParameter.TypeName + "] ");                                            
                                        }

                                        if (iParameter.CollectionInfo == null)
                                        {
                                            Builder2.Append(NULL_TEXT);                                            
                                        }
                                        else
                                        { 
                                            // The count comes from CollectionInfo.Count, not from
                                            // the number of Elements iterated below; the two are
                                            // printed independently.
                                            Builder2.Append("<Count>: " + iParameter.CollectionInfo.Count.ToString());

                                            foreach (var LElement in iParameter.CollectionInfo.Elements)
                                            {                                                
                                                var ElementResult = ParameterDescriptionGet(iSerializedParameterData, iExceptionInfo, LElement, ParentChain);

                                                // Always true here because the count was already
                                                // written, so each element starts on its own line.
                                                if (Builder2.Length > 0)
                                                {
                                                    Builder2.Append(Environment.NewLine);
                                                }

                                                // Элементы переносятся на новую строку.
                                                if (IsSubstringCheck(ElementResult, Environment.NewLine))
                                                {
                                                    // A multi-line element is wrapped in its TypeName
                                                    // and braces, with its text indented one level.
                                                    // Unlike fields, no newline comes before the type
                                                    // name, because the element already starts a fresh
                                                    // line.
                                                    Builder2.Append(
                        LElement.TypeName + Environment.NewLine
                        + "{" + Environment.NewLine
                        + TextIndent(ElementResult, 1) + Environment.NewLine
                        + "}");
                                                }
                                                else
                                                {
                                                    Builder2.Append(ElementResult);
                                                }
                                            }
                                        }

                                        Result = Builder2.ToString();
                                        break;
                                    }

                                case StructureTypesEnum.Dictionary:
                                    {
                                        var Builder3 = new StringBuilder();

                                        // Записать тип, если коллекция пустая.
                                        if ((iParameter.DictionaryInfo == null)
                                            || (iParameter.DictionaryInfo.Elements.Count == 0))
                                        {
                                            // Same header rule as for collections: only a null or
                                            // empty dictionary shows its type name.
                                            Builder3.Append("[" + iParameter.TypeName + "] ");
                                        }

                                        if (iParameter.DictionaryInfo == null)
                                        {
                                            Builder3.Append(NULL_TEXT);
                                        }
                                        else
                                        {
                                            Builder3.Append("<Count>: " + iParameter.DictionaryInfo.Count.ToString());

                                            foreach (var LElement in iParameter.DictionaryInfo.Elements)
                                            {
                                                // Keys and values are each described recursively
                                                // with the shared chain, so a key or value that
                                                // points back to an ancestor prints as <Recursive>.
                                                var KeyResult = ParameterDescriptionGet(iSerializedParameterData, iExceptionInfo, LElement.Key, ParentChain);
                                                var ValueResult = ParameterDescriptionGet(iSerializedParameterData, iExceptionInfo, LElement.Value, ParentChain);

                                                if (Builder3.Length > 0)
                                                {
                                                    Builder3.Append(Environment.NewLine);
                                                }

                                                // Элементы переносятся на новую строку.
                                                if (IsSubstringCheck(KeyResult, Environment.NewLine))
                                                {
                                                    // A multi-line key is written as its TypeName and an
                                                    // indented braced block on the current line; a
                                                    // one-line key is written as it is.
                                                    Builder3.Append(
                        LElement.Key.TypeName + Environment.NewLine
                        + "{" + Environment.NewLine
                        + TextIndent(KeyResult, 1) + Environment.NewLine
                        + "}");
                                                }
                                                else
                                                {
                                                    Builder3.Append(KeyResult);
                                                }

                                                // Separates key and value, which gives "key: value"
                                                // for a pair of one-line texts.
                                                Builder3.Append(": ");

                                                // Элементы переносятся на новую строку.
                                                if (IsSubstringCheck(ValueResult, Environment.NewLine))
                                                {
                                                    // As with field values, a multi-line value moves to
                                                    // the next line after "key: ", followed by its
                                                    // TypeName and an indented braced block.
                                                    Builder3.Append(
                        Environment.NewLine + LElement.Value.TypeName + Environment.NewLine
                        + "{" + Environment.NewLine
                        + TextIndent(ValueResult, 1) + Environment.NewLine
                        + "}");
                                                }
                                                else
                                                {
                                                    Builder3.Append(ValueResult);
                                                }
                                            }
                                        }

                                        Result = Builder3.ToString();
                                        break;
                                    }

                                default:
                                    // An unrecognized enum value is reported in the text instead
                                    // of throwing, so the rest of the description survives.
                                    Result = "Указан нераспознанный тип структуры с описанием параметра ошибки: " + iParameter.Type.ToString();
                                    break;
                            }

                            // Обработка дополнительной информации.
                            if (!String.IsNullOrEmpty(iParameter.SerializationException))
                            {
                                // Applies after every case. A recorded serialization error is
                                // placed on a line above the node's description. Because the
                                // prefix includes a newline, a parent then treats the result as
                                // multi-line.
                                Result = "Ошибка сериализации: " + iParameter.SerializationException + Environment.NewLine + Result;
                            }

                            }
                            finally
                            {
                                // Runs even when a case throws, so the chain returns to its state
                                // on entry and this node stops counting as a parent for its
                                // siblings. Removing the last entry is correct because every
                                // nested call removes exactly what it added.
                                ParentChain.RemoveAt(ParentChain.Count - 1);
                            }
                        }
                    }
                   
                }                
                catch (Exception LException)
                {
                    // The failure text replaces this node's whole description; the finally block
                    // has already removed the node from the chain.
                    Result = "<Ошибка при чтении данных параметра: " + LException.SafeDescriptionGet() + ">";
                }
            }
            catch (Exception LException)
            {
                // Reached only by failures outside the inner try, such as from BeforeBodyProcess;
                // Result then keeps whatever it held.
                lExceptionBody = LException;
            }
            
            // Called after both success and failure. Result may still be null if the body never
            // set it.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, ExceptionHandle, lExceptionBody, lExceptionConvertationResult, ParametersInfo, ReturnException);
            
            return Result;
        }

        // Добавления отступа для каждой строки.
        private static String TextIndent(String iText, int iIndentation)
        {
            IExceptionHandle ExceptionHandle = null;
            var ParametersInfo = new object[,] { { "iText", iText }
                , {"iIndentation", iIndentation} };
            var __Type = typeof(CExceptionView);
            var __MethodName = "TextIndent(System.String, System.Int32)";
            String Result = default(String);
            Exception lExceptionBody = default(Exception);
            CException ReturnException = default(CException);
            CException lExceptionConvertationResult = default(CException);
            
            try
            {
                // Same wrapper as ParameterDescriptionGet, marked Private in both service calls.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, ExceptionHandle, __Type, __MethodName, ref lExceptionConvertationResult);

                var IndentationBuilder = new StringBuilder();
                // Builds the indent string. Level 0 gives an empty indent; a negative count makes
                // Append throw, and the catch hands that exception to AfterBodyProcess.
                IndentationBuilder.Append(' ', INDENTATION_SPACE_COUNT * iIndentation);

                var Indentation = IndentationBuilder.ToString();

                // The pattern is the newline text itself, which has no regex meaning, so every
                // newline becomes newline plus indent. The first line has no newline before it, so
                // it gets the indent on the next line. For example, "a\r\nb" at level 1 becomes "
                // a\r\n    b".
                Result = new Regex(Environment.NewLine).Replace(iText, Environment.NewLine + Indentation);
                Result = Indentation + Result;
            }
            catch (Exception LException)
            {
                lExceptionBody = LException;
            }
            
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Private, ExceptionHandle, lExceptionBody, lExceptionConvertationResult, ParametersInfo, ReturnException);
            
            return Result;
        }

        private static Boolean IsSubstringCheck(String iString, String iSubstring)
        {
            IExceptionHandle ExceptionHandle = null;
            var ParametersInfo = new object[,] { { "iString", iString }
                , {"iSubstring", iSubstring} };
            var __Type = typeof(CExceptionView);
            var __MethodName = "IsSubstringCheck(System.String, System.String)";
            Boolean Result = default(Boolean);
            Exception lExceptionBody = default(Exception);
            CException ReturnException = default(CException);
            CException lExceptionConvertationResult = default(CException);
            
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, ExceptionHandle, __Type, __MethodName, ref lExceptionConvertationResult);

                // The second argument is used as a regex pattern, so this equals a plain substring
                // test only for text without regex metacharacters. The newline strings passed in
                // this class have none.
                Result = new Regex(iSubstring).IsMatch(iString);
            }
            catch (Exception LException)
            {
                lExceptionBody = LException;
            }
            
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Private, ExceptionHandle, lExceptionBody, lExceptionConvertationResult, ParametersInfo, ReturnException);
            
            return Result;
        }

        private static String ExceptionInfoStringGet(SExceptionInfo iExceptionInfo)
        {
            IExceptionHandle ExceptionHandle = null;
            var ParametersInfo = new object[,] { { "iExceptionInfo", iExceptionInfo } };
            var __Type = typeof(CExceptionView);
            var __MethodName = "ExceptionInfoStringGet(GalroRio.SExceptionInfo)";
            String Result = default(String);
            Exception lExceptionBody = default(Exception);
            CException ReturnException = default(CException);
            CException lExceptionConvertationResult = default(CException);
            
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Private, ExceptionHandle, __Type, __MethodName, ref lExceptionConvertationResult);
                // The exception data is serialized by the service's serializer, and the bytes are
                // read back as UTF-8 text, which becomes the node's description.
                var Bytes = CExceptionService.Serializer.ObjectSerialize(iExceptionInfo, true, null);
                Result = Encoding.UTF8.GetString(Bytes, 0, Bytes.Length);
            }
            catch (Exception LException)
            {
                lExceptionBody = LException;
            }
            
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Private, ExceptionHandle, lExceptionBody, lExceptionConvertationResult, ParametersInfo, ReturnException);
            
            return Result;
        }
    }
}
