/*
 * Extension helpers: one maps a runtime kind to a yes/no flag, and the other builds a text
 * description of an exception from its message, stack trace, data entries and inner exceptions.
 * SafeDescriptionGet creates a stack and passes it to InternalSafeDescriptionGet, which pushes the
 * exception, describes it and pops it before returning. Failures while describing are turned into
 * text instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalroRio
{
    public static partial class CExtensions
    {
        // Определяет использовать ли расширенный функционал ОС Windows.
        public static Boolean IsWindowsStore(this RuntimeTypesEnum iRuntimeType)
        {
            // True only for UWP and WindowsStore8_1; every other runtime kind gives false.
            var Result = false;

            if ((iRuntimeType == RuntimeTypesEnum.UWP)
                || (iRuntimeType == RuntimeTypesEnum.WindowsStore8_1))
            {
                Result = true;
            }

            return Result;
        }

        public static String SafeDescriptionGet(this Exception iException)
        {
            // Each call starts with an empty stack.
            var ExceptionStack = new Stack<Exception>();

            return InternalSafeDescriptionGet(iException, ExceptionStack);
        }

        private static String InternalSafeDescriptionGet(this Exception iException, Stack<Exception> iExceptionStack)
        {
            var Result = String.Empty;

            // Проверяет чтобы не было рекурсивных ссылок.
            if (!iExceptionStack.Contains(iException))
            {
                iExceptionStack.Push(iException);

                try
                {
                    if (iException is CException)
                    {
                        // CException supplies its own text, so none of the parts below are added
                        // for it.
                        Result = (iException as CException).ToString();
                    }
                    else
                    {
                        Result = "Message: " + iException.Message;

                        if (iException.StackTrace != null)
                        {
                            Result = Result + Environment.NewLine + "StackTrace: " + iException.StackTrace;
                        }

                        // Each data entry becomes a line "key: value", with <null> for a missing
                        // value; the heading is written even when there are no entries.
                        if (iException.Data != null)
                        {
                            Result = Result + Environment.NewLine + "Exception data:";

                            foreach (System.Collections.DictionaryEntry LItem in iException.Data)
                            {
                                Result = Result + Environment.NewLine + LItem.Key.ToString() + ": ";

                                if (LItem.Value != null)
                                {
                                    Result += LItem.Value.ToString();
                                }
                                else
                                {
                                    Result += "<null>";
                                }
                            }
                        }

                        if (iException.InnerException != null)
                        {
                            // Inner exceptions are described through the public method, so each
                            // one gets its own fresh stack.
                            Result = Result + Environment.NewLine + "Inner exception: " + Environment.NewLine + iException.InnerException.SafeDescriptionGet();
                        }

                        if (iException is AggregateException)
                        {
                            var AggregateException = (AggregateException)iException;

                            if (AggregateException.InnerExceptions != null)
                            {
                                // Every item of an aggregate is appended after the InnerException
                                // part.
                                foreach (Exception LException in AggregateException.InnerExceptions)
                                {
                                    Result = Result + Environment.NewLine + "Inner exception item: " + Environment.NewLine + LException.SafeDescriptionGet();
                                }
                            }
                        }
                    }
                }
                catch(Exception LException)
                {
                    // Reading LException.Message can itself throw, so it is guarded, and such a
                    // failure leaves Result as it was.
                    try
                    {
                        Result = "Ошибка при получении описания ошибки: " + LException.Message;
                    }
                    catch
                    {
                        // Необрабатываемая ошибка.
                    }
                }

                // The pop sits outside the try, so it runs after both success and a handled
                // failure.
                iExceptionStack.Pop();
            }

            return Result;
        }
    }
}
