using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace GalroRio
{
    /// <summary>
    /// The forms in which the parts call the service on the object itself (this.X(...)). Each
    /// calls the machinery of CExceptionService for the calling method of the object.
    /// </summary>
    public static partial class CExtensions
    {
        /// <summary>
        /// Порядковый индекс точки входа (метода-расширения) в стеке вызовов.
        /// </summary>
        private const int EXCEPTIONMETHODSTACKINDEX_INPUTPOINT = 1;

        #region Рамка метода

        /// <summary>
        /// With a kind, opens the frame of the object's method that AfterBodyProcess() closes;
        /// without one, nothing is to be checked but the entry line of the log.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BeforeBodyProcess(this IExceptionHandle iObject,
            MethodErrorHandleTypesEnum iMethodErrorHandleType = MethodErrorHandleTypesEnum.None,
            Dictionary<string, object> iParameters = null)
        {
            if (iMethodErrorHandleType == MethodErrorHandleTypesEnum.None)
            {
                CExceptionService.InternalBeforeBodyCheck(iMethodErrorHandleType, iObject, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
            }
            else
            {
                object[,] aobjMethodParams = null;
                if (iParameters != null)
                {
                    aobjMethodParams = new object[iParameters.Count, 2];
                    int iIndex = 0;
                    foreach (KeyValuePair<string, object> kvpParameter in iParameters)
                    {
                        aobjMethodParams[iIndex, 0] = kvpParameter.Key;
                        aobjMethodParams[iIndex, 1] = kvpParameter.Value;
                        iIndex++;
                    }
                }
                CExceptionService.MethodHandlePush(iMethodErrorHandleType, iMethodErrorHandleType, iObject,
                    aobjMethodParams, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
            }
        }

        /// <summary>
        /// Closes the frame opened by BeforeBodyProcess with a kind; the result is the method's
        /// and is returned by the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterBodyProcess(this IExceptionHandle iObject, object iResult = null)
        {
            CExceptionService.MethodHandlePop(iObject, false, null, MethodErrorHandleTypesEnum.None, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Opens the frame of the object's method; ExceptionHandleEnd closes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExceptionHandleBegin(this IExceptionHandle iObject, MethodErrorHandleTypesEnum iMethodErrorHandleType,
            object[,] iMethodParams = null)
        {
            CExceptionService.MethodHandlePush(iMethodErrorHandleType, iMethodErrorHandleType, iObject,
                iMethodParams, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Closes the frame opened by ExceptionHandleBegin.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExceptionHandleEnd(this IExceptionHandle iObject)
        {
            CExceptionService.MethodHandlePop(iObject, false, null, MethodErrorHandleTypesEnum.None, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Opens the frame of the object's method (a dispose kind opens its composite);
        /// ExceptionCatchBlockEnd closes it with the body error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExceptionCatchBlockBegin(this IExceptionHandle iObject, MethodErrorHandleTypesEnum iMethodErrorHandleType,
            params object[] iParameters)
        {
            CExceptionService.MethodHandlePush(iMethodErrorHandleType, iMethodErrorHandleType, iObject,
                CExceptionService.ParametersTableGet(iParameters), EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Closes the frame opened by ExceptionCatchBlockBegin; the body error (if any) goes to the
        /// kind's handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExceptionCatchBlockEnd(this IExceptionHandle iObject, MethodErrorHandleTypesEnum iMethodErrorHandleType,
            Exception iException)
        {
            CExceptionService.MethodHandlePop(iObject, false, iException, iMethodErrorHandleType, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Base constructor of the object: marks it initialized, as the Constructor kind does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BaseExceptionHandleMethodProcess(this IExceptionHandle iObject)
        {
            CExceptionService.InternalBeforeBodyCheck(MethodErrorHandleTypesEnum.Constructor, iObject, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        #endregion

        #region Выполнение кода в рамке метода

        /// <summary>
        /// Runs the code in the frame of the object's method without a kind.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Call(this IExceptionHandle iObject, Action iCode)
        {
            CExceptionService.InternalCodeExecute(null, iObject, iCode, null, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Runs the code in the frame of the object's method of the kind.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Call(this IExceptionHandle iObject, Action iCode, MethodErrorHandleTypesEnum iMethodErrorHandleType)
        {
            CExceptionService.InternalCodeExecute(iMethodErrorHandleType, iObject, iCode, null, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Runs the code in the frame of the object's method while the event is reset, so a
        /// disposal that waits for the event waits for the code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Call(this IExceptionHandle iObject, Action iCode, EventWaitHandle iEvent)
        {
            iEvent.Reset();
            try
            {
                CExceptionService.InternalCodeExecute(null, iObject, iCode, null, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
            }
            finally
            {
                iEvent.Set();
            }
        }

        /// <summary>
        /// Runs the function in the frame of the object's method without a kind.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TResult Call<TResult>(this IExceptionHandle iObject, Func<TResult> iCode)
        {
            return CExceptionService.InternalFunctionExecute(null, iObject, iCode, null, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Runs the function in the frame of the object's method of the kind.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TResult Call<TResult>(this IExceptionHandle iObject, Func<TResult> iCode, MethodErrorHandleTypesEnum iMethodErrorHandleType)
        {
            return CExceptionService.InternalFunctionExecute(iMethodErrorHandleType, iObject, iCode, null, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Runs the function in the frame of the object's method while the event is reset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TResult Call<TResult>(this IExceptionHandle iObject, Func<TResult> iCode, EventWaitHandle iEvent)
        {
            iEvent.Reset();
            try
            {
                return CExceptionService.InternalFunctionExecute(null, iObject, iCode, null, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
            }
            finally
            {
                iEvent.Set();
            }
        }

        /// <summary>
        /// Runs the code in the frame of the object's method of the kind.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Process(this IExceptionHandle iObject, MethodErrorHandleTypesEnum iMethodErrorHandleType, Action iCode)
        {
            CExceptionService.InternalCodeExecute(iMethodErrorHandleType, iObject, iCode, null, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Runs the function in the frame of the object's method of the kind.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TResult Process<TResult>(this IExceptionHandle iObject, MethodErrorHandleTypesEnum iMethodErrorHandleType, Func<TResult> iCode)
        {
            return CExceptionService.InternalFunctionExecute(iMethodErrorHandleType, iObject, iCode, null, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Runs the code in the frame of the object's method without a kind.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExecMethod(this IExceptionHandle iObject, MethodWithoutParamsDelegate iCode)
        {
            CExceptionService.InternalCodeExecute(null, iObject, () => iCode(), null, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Runs the code in the frame of the object's method without a kind, with its parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExecMethod(this IExceptionHandle iObject, object[,] iMethodParams, MethodWithoutParamsDelegate iCode)
        {
            CExceptionService.InternalCodeExecute(null, iObject, () => iCode(), iMethodParams, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Runs the function in the frame of the object's method without a kind.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TResult ExecFunction<TResult>(this IExceptionHandle iObject, Func<TResult> iCode)
        {
            return CExceptionService.InternalFunctionExecute(null, iObject, iCode, null, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Runs the function in the frame of the object's method without a kind, with its
        /// parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TResult ExecFunction<TResult>(this IExceptionHandle iObject, object[,] iMethodParams, Func<TResult> iCode)
        {
            return CExceptionService.InternalFunctionExecute(null, iObject, iCode, iMethodParams, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Runs the constructor body in the frame of the object's constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ProcessConstructor(this IExceptionHandle iObject, string iMethodName, Action iCode)
        {
            CExceptionService.InternalCodeExecute(MethodErrorHandleTypesEnum.Constructor, iObject, iCode, null, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Runs the body in the frame of the object's public method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ProcessPublicMethod(this IExceptionHandle iObject, string iMethodName, Action iCode)
        {
            CExceptionService.InternalCodeExecute(MethodErrorHandleTypesEnum.Public, iObject, iCode, null, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Runs the body in the frame of the object's public method, with its parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ProcessPublicMethod(this IExceptionHandle iObject, string iMethodName, object[,] iMethodParams, Action iCode)
        {
            CExceptionService.InternalCodeExecute(MethodErrorHandleTypesEnum.Public, iObject, iCode, iMethodParams, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Runs the function body in the frame of the object's public method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TResult ProcessPublicMethodWithResult<TResult>(this IExceptionHandle iObject, string iMethodName, Func<TResult> iCode)
        {
            return CExceptionService.InternalFunctionExecute(MethodErrorHandleTypesEnum.Public, iObject, iCode, null, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Runs the function body in the frame of the object's public method, with its parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TResult ProcessPublicMethodWithResult<TResult>(this IExceptionHandle iObject, string iMethodName,
            object[,] iMethodParams, Func<TResult> iCode)
        {
            return CExceptionService.InternalFunctionExecute(MethodErrorHandleTypesEnum.Public, iObject, iCode, iMethodParams, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Runs the function body in the frame of the object's private method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TResult ProcessPrivateMethodWithResult<TResult>(this IExceptionHandle iObject, string iMethodName, Func<TResult> iCode)
        {
            return CExceptionService.InternalFunctionExecute(MethodErrorHandleTypesEnum.Private, iObject, iCode, null, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Runs the event handler in the frame of the object's method; its error goes to the
        /// object's OnErrorOccurred handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ProcessEventHandler(this IExceptionHandle iObject, string iMethodName, object[,] iMethodParams, Action iCode)
        {
            CExceptionService.InternalCodeExecute(MethodErrorHandleTypesEnum.NoErrorRaise, iObject, iCode, iMethodParams, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Runs the child-object disposal in its frame: a composite gathers the errors (for
        /// ObjectDispose(x, true)) and the base disposal runs after the body.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ProcessDestructorMethod(this IExceptionHandle iObject, string iMethodName, Action iCode)
        {
            CExceptionService.InternalCodeExecute(MethodErrorHandleTypesEnum.ChildObjectsDispose, iObject, iCode, null, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// CExceptionService.CodeInCompositeErrorExecute called on the object.
        /// </summary>
        public static void CodeInCompositeErrorExecute(this IExceptionHandle iObject, MethodWithoutParamsDelegate iCode)
        {
            CExceptionService.CodeInCompositeErrorExecute(iCode);
        }

        #endregion

        #region Обработка ошибки объекта

        /// <summary>
        /// Передает ошибку дальше, без изоляции.
        /// </summary>
        public static void OnErrorOccurredNotIsolationHandle(this IExceptionHandle iObject, CException iException)
        {
            CExceptionService.OnErrorOccurredNotIsolationHandle(iObject, iException);
        }

        /// <summary>
        /// Передает ошибку тела метода дальше, без изоляции.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OnErrorOccurredNotIsolationHandle(this IExceptionHandle iObject, object iSender, Exception iException)
        {
            CExceptionService.InternalOnErrorOccurredNotIsolationHandle(iSender, iException, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Raises the object's OnErrorOccurred for the error of its method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OnErrorOccurredMethodInvoke(this IExceptionHandle iObject, string iMethodName, Exception iException)
        {
            CExceptionService.InternalMethodExceptionHandle(MethodErrorHandleTypesEnum.NoErrorRaise, iObject, iException, null, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Raises the object's OnErrorOccurred for the error of its method; a method without a
        /// result passes null for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OnErrorOccurredMethodInvoke(this IExceptionHandle iObject, string iMethodName, object iResult, Exception iException)
        {
            CExceptionService.InternalMethodExceptionHandle(MethodErrorHandleTypesEnum.NoErrorRaise, iObject, iException, null, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Raises the object's OnErrorOccurred for the error of its function; the function's
        /// result becomes its default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OnErrorOccurredMethodInvoke<TResult>(this IExceptionHandle iObject, string iMethodName, out TResult oResult, Exception iException)
        {
            oResult = default(TResult);
            CExceptionService.InternalMethodExceptionHandle(MethodErrorHandleTypesEnum.NoErrorRaise, iObject, iException, null, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// The error of the object's method goes to its OnErrorOccurred handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExceptionProcess(this IExceptionHandle iObject, Exception iException)
        {
            CExceptionService.InternalMethodExceptionHandle(MethodErrorHandleTypesEnum.NoErrorRaise, iObject, iException, null, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Publishes the error of the object's method on its OnErrorOccurred event, with its
        /// description.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void PublishException(this IExceptionHandle iObject, string iDescription, Exception iException)
        {
            CExceptionService.InternalMethodExceptionHandle(MethodErrorHandleTypesEnum.NoErrorRaise, iObject, iException,
                new object[] { new SExceptionParameter("Description", iDescription) }, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Publishes the error of the object's method with its description and its specific
        /// message (SpecificErrorMessageGet).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void PublishException(this IExceptionHandle iObject, string iDescription, Exception iException,
            string iSpecificErrorMessage)
        {
            CExceptionService.InternalMethodExceptionHandle(MethodErrorHandleTypesEnum.NoErrorRaise, iObject, iException,
                new object[] { new SExceptionParameter("Description", iDescription),
                    new SExceptionParameter("SpecificErrorMessage", iSpecificErrorMessage) }, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// The text of the method's parameters ("name: value" lines) for PublishException.
        /// </summary>
        public static string SpecificErrorMessageGet(this IExceptionHandle iObject, object[,] iMethodParams)
        {
            string strResult = String.Empty;
            if (iMethodParams != null)
            {
                for (int iIndex = 0; iIndex <= iMethodParams.GetLength(0) - 1; iIndex++)
                {
                    if (strResult.Length > 0)
                    {
                        strResult += Environment.NewLine;
                    }
                    strResult += iMethodParams[iIndex, 0] + ": " + (iMethodParams[iIndex, 1] == null ? "<null>" : iMethodParams[iIndex, 1].ToString());
                }
            }
            return strResult;
        }

        /// <summary>
        /// The handle-method object of the calling object (itself).
        /// </summary>
        public static IExceptionHandleMethod ExceptionIntercept(this IExceptionHandleMethod iObject)
        {
            return iObject;
        }

        #endregion

        #region Выгрузка

        /// <summary>
        /// Выгружает объект поля и обнуляет поле.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ObjectDispose<T>(this IExceptionHandle iObject, ref T ioObject) where T : class
        {
            CExceptionService.MethodObjectDispose(ioObject, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
            ioObject = null;
        }

        /// <summary>
        /// CExceptionService.DisposeProcess called on the object.
        /// </summary>
        public static void DisposeProcess(this IExceptionHandle iObject, BaseDisposeDelegate iBaseDispose = null)
        {
            CExceptionService.DisposeProcess(iObject, iBaseDispose);
        }

        /// <summary>
        /// CExceptionService.DestructorProcess called on the object.
        /// </summary>
        public static void DestructorProcess(this IExceptionHandle iObject)
        {
            CExceptionService.DestructorProcess(iObject);
        }

        #endregion

        #region Журнал и профиль методов

        /// <summary>
        /// Entry of the object's method in the log.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogMethodCall(this IExceptionHandle iObject, object[,] iMethodParams = null)
        {
            CExceptionService.MethodTraceWrite(true, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Entry of the object's method in the profile (DebugSet); DebugMethodEnd is its exit.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DebugMethodBegin(this IExceptionHandle iObject, params MemberParamInfo[] iParameters)
        {
            CExceptionService.MethodProfileProcess(true, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Exit of the object's method in the profile (with its result).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DebugMethodEnd(this IExceptionHandle iObject, params object[] iResults)
        {
            CExceptionService.MethodProfileProcess(false, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Entry of the named method in the profile; DebugAfterMethodExecute is its exit.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DebugBeforeMethodExecute(this IExceptionHandle iObject, string iMethodName, params string[] iParameters)
        {
            CExceptionService.MethodProfileProcess(true, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Exit of the named method in the profile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DebugAfterMethodExecute(this IExceptionHandle iObject, string iMethodName, params string[] iResults)
        {
            CExceptionService.MethodProfileProcess(false, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        /// <summary>
        /// Prologue of the object's method, called on its parameters (an anonymous object): the
        /// kind's check of the object and the entry line of the log.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MethodExecutingTrace(this object iParameters, object iObject, Type iType, MethodBase iMethod,
            MethodErrorHandleTypesEnum iMethodErrorHandleType)
        {
            CExceptionService.InternalBeforeBodyCheck(iMethodErrorHandleType, iObject, EXCEPTIONMETHODSTACKINDEX_INPUTPOINT);
        }

        #endregion
    }
}
