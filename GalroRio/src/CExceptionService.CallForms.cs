using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace GalroRio
{
    /// <summary>
    /// The forms in which the parts call the service besides those of CExceptionService.cs. Every
    /// form is laid onto the same machinery: the before-body step (registration in the call stack
    /// and profile, the initialization check of the kind), the after-body step (handling of the
    /// body error by the kind, closing of the composite), the composite exceptions and the
    /// OnErrorOccurred events.
    /// Forms that bring no composite only check the kind before the body and only hand the error
    /// to the kind's handling after it, so a prologue without an epilogue leaves nothing open.
    /// Forms that name no kind hand the error to the object's OnErrorOccurred event
    /// (NoErrorRaise) and check nothing before the body.
    /// </summary>
    public partial class CExceptionService : IDisposable
    {
        /// <summary>
        /// Вид обработки ошибки для форм, в которых вид не указан.
        /// </summary>
        private const MethodErrorHandleTypesEnum UNSPECIFIED_METHOD_ERROR_HANDLE_TYPE = MethodErrorHandleTypesEnum.NoErrorRaise;

        /// <summary>
        /// Имя параметра исключения для значений, переданных без имени.
        /// </summary>
        private const string UNNAMED_PARAMETER_NAME = "Parameter";

        /// <summary>
        /// Open frames of the forms whose epilogue takes no frame (BeforeBodyProcessEx and
        /// AfterBodyProcess(), ExceptionHandleBegin and ExceptionHandleEnd). Per thread, innermost
        /// on top.
        /// </summary>
        [ThreadStatic]
        private static Stack<CMethodHandle> mstkMethodHandles;

        /// <summary>
        /// The method error kept by a catch form until the finally form of the same method hands
        /// it on, and the object of that method.
        /// </summary>
        [ThreadStatic]
        private static CException mclsPendingMethodException;

        [ThreadStatic]
        private static object mobjPendingObject;

        /// <summary>
        /// Рамка метода, открытая конструктором экземпляра службы.
        /// </summary>
        private CMethodHandle mclsMethodHandle;

        #region Экземпляр службы

        /// <summary>
        /// An instance that opens no frame; MethodImplementation is called on it.
        /// </summary>
        public CExceptionService()
        {
        }

        /// <summary>
        /// Opens the frame of the calling method; Dispose closes it (the using form).
        /// </summary>
        /// <param name="iMethodErrorHandleType">Вид метода описывающего процедуру.</param>
        /// <param name="iMethodParams">Параметры метода описывающего процедуру.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CExceptionService(MethodErrorHandleTypesEnum iMethodErrorHandleType, object[,] iMethodParams)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            mclsMethodHandle = new CMethodHandle(iMethodErrorHandleType, iMethodErrorHandleType, null, null, null, iMethodParams);
            mclsMethodHandle.Begin(iMethodStackIndex);
        }

        /// <summary>
        /// Opens the frame of the calling method without parameters; Dispose closes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CExceptionService(MethodErrorHandleTypesEnum iMethodErrorHandleType)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            mclsMethodHandle = new CMethodHandle(iMethodErrorHandleType, iMethodErrorHandleType, null, null, null, null);
            mclsMethodHandle.Begin(iMethodStackIndex);
        }

        /// <summary>
        /// Закрывает рамку метода, открытую конструктором.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            if (mclsMethodHandle != null)
            {
                mclsMethodHandle.End(null, iMethodStackIndex);
            }
        }

        /// <summary>
        /// Prologue of a method: checks the kind for the object. The stack trace and the
        /// parameters are reported by nothing here, because no error can arise before the body.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MethodImplementation(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
            StackTrace iStackTrace, params object[] iParameters)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalBeforeBodyCheck(iMethodErrorHandleType, iObject, iMethodStackIndex);
        }

        #endregion

        #region Внутренние механизмы форм

        /// <summary>
        /// Before-body step of the forms without a composite: the kind's check of the object
        /// (Constructor marks it initialized; Public, NoErrorRaise and IsolationLevel reject an
        /// object that is not initialized) and the entry line of the log.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InternalBeforeBodyCheck(MethodErrorHandleTypesEnum iMethodErrorHandleType,
            object iObject, int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            MethodTraceWrite(true, iMethodStackIndex);
            IExceptionHandle clsExceptionHandle = iObject as IExceptionHandle;
            if (clsExceptionHandle != null)
            {
                switch (iMethodErrorHandleType)
                {
                    case MethodErrorHandleTypesEnum.Constructor:
                        {
                            clsExceptionHandle.IsInitialized = true;
                            if (Debugger.IsAttached)
                            {
                                ReferencesCheck(mlstReferences, clsExceptionHandle, false);
                            }
                            break;
                        }
                    case MethodErrorHandleTypesEnum.Public:
                    case MethodErrorHandleTypesEnum.NoErrorRaise:
                    case MethodErrorHandleTypesEnum.IsolationLevel:
                        {
                            if (clsExceptionHandle.IsInitialized == false)
                            {
                                CException clsException = new CException(ERROR_INITIALIZEEXCEPTION);
                                clsException.Type = ExceptionTypesEnum.etSystem;
                                if (mclsCurrentStackMethodInfoGetCallback != null)
                                {
                                    clsException.MethodInfo = mclsCurrentStackMethodInfoGetCallback(iMethodStackIndex);
                                    clsException.Source = SourceGet(clsException.MethodInfo);
                                }
                                clsException.ParameterAdd("Объект", clsExceptionHandle);
                                throw clsException;
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Writes the entry or exit line of the calling method to the log, as DebugProcess does,
        /// for the forms that open no frame. Only with debugging and logging switched on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MethodTraceWrite(bool iEnter, int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            if (mblnDebug && mblnWriteLog && mclsCurrentStackMethodInfoGetCallback != null)
            {
                SMethodInfo sMethodInfo = mclsCurrentStackMethodInfoGetCallback(iMethodStackIndex);
                if (sMethodInfo != null)
                {
                    MethodLogWrite(iEnter, SourceGet(sMethodInfo.Method));
                }
            }
        }

        /// <summary>
        /// Writes the entry or exit line of the named method to the log, with the include and
        /// exclude filters of DebugSet.
        /// </summary>
        internal static void MethodLogWrite(bool iEnter, string iMethodName)
        {
            if (mblnDebug && mblnWriteLog && !string.IsNullOrWhiteSpace(iMethodName))
            {
                bool blnLogEnable = (mlstLogIncludeFilters == null || mlstLogIncludeFilters.Count == 0);
                if (!blnLogEnable)
                {
                    foreach (string sIncludeFilter in mlstLogIncludeFilters)
                    {
                        if (iMethodName.Contains(sIncludeFilter))
                        {
                            blnLogEnable = true;
                            break;
                        }
                    }
                }
                if (blnLogEnable && mlstLogExcludeFilters != null)
                {
                    foreach (string sExcludeFilter in mlstLogExcludeFilters)
                    {
                        if (iMethodName.Contains(sExcludeFilter))
                        {
                            blnLogEnable = false;
                            break;
                        }
                    }
                }
                if (blnLogEnable)
                {
                    mclsMessageToLogAddCallback((iEnter ? "Enter " : "Exit  ") + iMethodName);
                }
            }
        }

        /// <summary>
        /// Имя метода для журнала: тип (или тип объекта) и имя метода.
        /// </summary>
        private static string MethodNameGet(object iObject, string iMethodName)
        {
            string strRes = iMethodName;
            Type typCurrent = iObject as Type;
            if (typCurrent == null && iObject != null)
            {
                typCurrent = iObject.GetType();
            }
            if (typCurrent != null)
            {
                strRes = TypeNameGet(typCurrent) + "." + iMethodName;
            }
            return strRes;
        }

        /// <summary>
        /// Adds parameters given in any of the parts' forms: name-value tables, SExceptionParameter
        /// (and MemberParamInfo), dictionaries, anonymous objects (each property is a parameter),
        /// and bare values (named "Parameter", numbered by ParameterAdd).
        /// </summary>
        internal static void ExceptionParameterValuesAdd(CException iException, object[] iParameters)
        {
            if (iParameters != null)
            {
                foreach (object objParameter in iParameters)
                {
                    if (objParameter is object[,])
                    {
                        ExceptionParametersAdd(iException, (object[,])objParameter);
                    }
                    else if (objParameter is SExceptionParameter)
                    {
                        SExceptionParameter clsParameter = (SExceptionParameter)objParameter;
                        iException.ParameterAdd(clsParameter.Name, clsParameter.Value);
                    }
                    else if (objParameter is IDictionary<string, object>)
                    {
                        foreach (KeyValuePair<string, object> kvpParameter in (IDictionary<string, object>)objParameter)
                        {
                            iException.ParameterAdd(kvpParameter.Key, kvpParameter.Value);
                        }
                    }
                    else if (objParameter != null && objParameter.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false))
                    {
                        foreach (PropertyInfo clsProperty in objParameter.GetType().GetProperties())
                        {
                            iException.ParameterAdd(clsProperty.Name, clsProperty.GetValue(objParameter, null));
                        }
                    }
                    else
                    {
                        iException.ParameterAdd(UNNAMED_PARAMETER_NAME, objParameter);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the method error of the calling method around a body error, with the
        /// parameters. A Type stands for a static method and adds no fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CException InternalMethodExceptionCreate(object iObject, Exception iException,
            object[] iParameters, int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            CException clsMethodException = InternalMethodExceptionCreate(iObject is Type ? null : iObject,
                iException, iMethodStackIndex);
            ExceptionParameterValuesAdd(clsMethodException, iParameters);
            return clsMethodException;
        }

        /// <summary>
        /// Hands a method error to the handling of the kind, as the after-body step does:
        /// Constructor disposes the object and throws; Public queues the OnErrorOccurred message
        /// and throws; NoErrorRaise raises OnErrorOccurred (or the root handling); ExceptionHandle
        /// passes it to the unhandled-error callback; IsolationLevel to the root handling; None
        /// drops it as AfterBodyProcess does; Private and the dispose kinds throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InternalMethodExceptionDispatch(MethodErrorHandleTypesEnum iMethodErrorHandleType,
            object iObject, CException iMethodException, int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            IExceptionHandle clsExceptionHandle = iObject as IExceptionHandle;
            IExceptionHandleMethod clsExceptionHandleMethod = iObject as IExceptionHandleMethod;
            switch (iMethodErrorHandleType)
            {
                case MethodErrorHandleTypesEnum.None:
                    {
                        break;
                    }
                case MethodErrorHandleTypesEnum.Constructor:
                    {
                        try
                        {
                            SimpleObjectDispose(clsExceptionHandle);
                        }
                        catch (Exception exc)
                        {
                            iMethodException.ChildExceptionAdd(exc);
                        }
                        throw iMethodException;
                    }
                case MethodErrorHandleTypesEnum.Public:
                    {
                        PublicMethodExceptionHandle(clsExceptionHandle, iMethodException);
                        break;
                    }
                case MethodErrorHandleTypesEnum.NoErrorRaise:
                    {
                        NoErrorRaiseMethodExceptionHandle(clsExceptionHandle, clsExceptionHandleMethod, iMethodException, iMethodStackIndex);
                        break;
                    }
                case MethodErrorHandleTypesEnum.ExceptionHandle:
                    {
                        ExceptionHandleMethodExceptionHandle(iMethodException);
                        break;
                    }
                case MethodErrorHandleTypesEnum.IsolationLevel:
                    {
                        IsolationLevelMethodExceptionHandle(clsExceptionHandle, clsExceptionHandleMethod, iMethodException, iMethodStackIndex);
                        break;
                    }
                default:
                    {
                        PrivateMethodExceptionHandle(iMethodException);
                        break;
                    }
            }
        }

        /// <summary>
        /// Catch step of the forms without a frame: creates the method error with the parameters
        /// and hands it to the kind's handling. Nothing happens for a null error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InternalMethodExceptionHandle(MethodErrorHandleTypesEnum iMethodErrorHandleType,
            object iObject, Exception iException, object[] iParameters, int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            if (iException != null)
            {
                CException clsMethodException = InternalMethodExceptionCreate(iObject, iException, iParameters, iMethodStackIndex);
                InternalMethodExceptionDispatch(iMethodErrorHandleType, iObject, clsMethodException, iMethodStackIndex);
            }
        }

        /// <summary>
        /// Runs a body inside the whole frame: before-body step, the body, after-body step with the
        /// body error, as the canonical try block does. Returns the body's result (default on an
        /// error that the kind does not throw).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TResult InternalBodyExecute<TResult>(MethodErrorHandleTypesEnum iMethodErrorHandleType,
            MethodErrorHandleTypesEnum iExceptionHandleType, object iObject, Type iCallingMethodDeclaringType,
            string iCallingMethodID, Func<TResult> iCode, object[,] iMethodParams,
            out Exception oException, out CException oCompositeException, int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            TResult objResult = default(TResult);
            Exception objE = null;
            CException objBuff = null;
            try
            {
                InternalBeforeBodyProcess(iMethodErrorHandleType, iObject, iObject as IExceptionHandle,
                    iCallingMethodDeclaringType, iCallingMethodID, ref objBuff, iMethodStackIndex);
                objResult = iCode();
            }
            catch (Exception exc)
            {
                objE = exc;
            }
            oException = objE;
            oCompositeException = objBuff;
            InternalAfterBodyProcess(iExceptionHandleType, iObject as IExceptionHandle, iObject as IExceptionHandleMethod,
                objE, objBuff, iMethodParams, iMethodStackIndex);
            return objResult;
        }

        /// <summary>
        /// InternalBodyExecute for a body without a result, the kind given (or None before the
        /// body and NoErrorRaise after it when no kind is named).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InternalCodeExecute(MethodErrorHandleTypesEnum? iMethodErrorHandleType, object iObject,
            Action iCode, object[,] iMethodParams, int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            Exception objE;
            CException objBuff;
            InternalBodyExecute<object>(iMethodErrorHandleType ?? MethodErrorHandleTypesEnum.None,
                iMethodErrorHandleType ?? UNSPECIFIED_METHOD_ERROR_HANDLE_TYPE, iObject, null, null,
                () => { iCode(); return null; }, iMethodParams, out objE, out objBuff, iMethodStackIndex);
        }

        /// <summary>
        /// InternalBodyExecute for a body with a result, the kind as in InternalCodeExecute.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TResult InternalFunctionExecute<TResult>(MethodErrorHandleTypesEnum? iMethodErrorHandleType,
            object iObject, Func<TResult> iCode, object[,] iMethodParams, int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            Exception objE;
            CException objBuff;
            return InternalBodyExecute<TResult>(iMethodErrorHandleType ?? MethodErrorHandleTypesEnum.None,
                iMethodErrorHandleType ?? UNSPECIFIED_METHOD_ERROR_HANDLE_TYPE, iObject, null, null,
                iCode, iMethodParams, out objE, out objBuff, iMethodStackIndex);
        }

        /// <summary>
        /// Before-body step of a frame opened by CMethodHandle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MethodHandleBegin(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
            Type iCallingMethodDeclaringType, string iCallingMethodID, ref CException ioCompositeException,
            int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            InternalBeforeBodyProcess(iMethodErrorHandleType, iObject, iObject as IExceptionHandle,
                iCallingMethodDeclaringType, iCallingMethodID, ref ioCompositeException, iMethodStackIndex);
        }

        /// <summary>
        /// After-body step of a frame opened by CMethodHandle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MethodHandleEnd(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
            Exception iBodyException, CException iCompositeException, object[,] iMethodParams,
            int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            InternalAfterBodyProcess(iMethodErrorHandleType, iObject as IExceptionHandle, iObject as IExceptionHandleMethod,
                iBodyException, iCompositeException, iMethodParams, iMethodStackIndex);
        }

        /// <summary>
        /// Opens a frame that the epilogue of the same method closes without being given it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MethodHandlePush(MethodErrorHandleTypesEnum iMethodErrorHandleType,
            MethodErrorHandleTypesEnum iExceptionHandleType, object iObject, object[,] iMethodParams,
            int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            CMethodHandle clsMethodHandle = new CMethodHandle(iMethodErrorHandleType, iExceptionHandleType,
                iObject, null, null, iMethodParams);
            // A failing before-body step leaves the caller before the body, so the frame is kept
            // only once it is begun.
            clsMethodHandle.Begin(iMethodStackIndex);
            if (mstkMethodHandles == null)
            {
                mstkMethodHandles = new Stack<CMethodHandle>();
            }
            mstkMethodHandles.Push(clsMethodHandle);
        }

        /// <summary>
        /// Closes the innermost frame opened by MethodHandlePush, if it belongs to the object (any
        /// object when iAnyObject is set), handing it the body error. Without such a frame the error
        /// goes to the handling of iMethodErrorHandleType and the exit line is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MethodHandlePop(object iObject, bool iAnyObject, Exception iBodyException,
            MethodErrorHandleTypesEnum iMethodErrorHandleType, int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            if (mstkMethodHandles != null && mstkMethodHandles.Count > 0 &&
                (iAnyObject || mstkMethodHandles.Peek().Object == iObject))
            {
                mstkMethodHandles.Pop().End(iBodyException, iMethodStackIndex);
            }
            else
            {
                MethodTraceWrite(false, iMethodStackIndex);
                InternalMethodExceptionHandle(iMethodErrorHandleType, iObject, iBodyException, null, iMethodStackIndex);
            }
        }

        /// <summary>
        /// Keeps the method error of the calling method until its finally form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PendingMethodExceptionSet(object iObject, Exception iException, object[] iParameters,
            int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            mclsPendingMethodException = InternalMethodExceptionCreate(iObject, iException, iParameters, iMethodStackIndex);
            mobjPendingObject = iObject;
        }

        /// <summary>
        /// Finally step: hands the kept method error (if any) to the kind's handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PendingMethodExceptionHandle(MethodErrorHandleTypesEnum iMethodErrorHandleType,
            int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            CException clsMethodException = mclsPendingMethodException;
            object objObject = mobjPendingObject;
            mclsPendingMethodException = null;
            mobjPendingObject = null;
            MethodTraceWrite(false, iMethodStackIndex);
            if (clsMethodException != null)
            {
                InternalMethodExceptionDispatch(iMethodErrorHandleType, objObject, clsMethodException, iMethodStackIndex);
            }
        }

        /// <summary>
        /// Profile entry or exit of the calling method (DebugProcess) for the forms that call it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MethodProfileProcess(bool iEnter, int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            DebugProcess(iMethodStackIndex, iEnter);
        }

        /// <summary>
        /// ObjectDispose of the calling method for the forms that call it; the error is thrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MethodObjectDispose(object iObject, int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            InternalObjectDispose(iObject, iMethodStackIndex);
        }

        /// <summary>
        /// The composite when the error is a composite still open on this thread; the body error
        /// otherwise. Callers pass one variable for both.
        /// </summary>
        private static bool OpenCompositeExceptionIs(CException iException)
        {
            return iException != null && iException.Type == ExceptionTypesEnum.etComposite && CompositeExceptionExist(iException);
        }

        #endregion

        #region Объекты ObjectDispose, DisposeProcess, композитные ошибки

        /// <summary>
        /// Выполняет выгрузку объектов из списков, коллекций...; ошибка выбрасывается.
        /// </summary>
        /// <param name="iObject">Выгружаемый объект.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ObjectDispose(object iObject)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalObjectDispose(iObject, iMethodStackIndex);
        }

        /// <summary>
        /// Выполняет выгрузку ресурсов и очистку в методе Dispose без базового Dispose.
        /// </summary>
        /// <param name="iObject">Объект-владелец метода.</param>
        public static void DisposeProcess(IExceptionHandle iObject)
        {
            DisposeProcess(iObject, null);
        }

        /// <summary>
        /// Добавляет ошибку в последнюю открытую композитную ошибку потока.
        /// </summary>
        /// <param name="iCompositeElementException">Элемент композитной ошибки.</param>
        public static void CompositeExceptionElementAdd(Exception iCompositeElementException)
        {
            LastCompositeExceptionElementAdd(iCompositeElementException);
        }

        /// <summary>
        /// Добавляет ошибку объекта в последнюю открытую композитную ошибку потока.
        /// </summary>
        /// <param name="iObject">Объект, в методе которого возникла ошибка.</param>
        /// <param name="iCompositeElementException">Элемент композитной ошибки.</param>
        public static void CompositeExceptionElementAdd(object iObject, Exception iCompositeElementException)
        {
            LastCompositeExceptionElementAdd(iCompositeElementException);
        }

        /// <summary>
        /// Adds the error to the innermost composite of the thread. Without an open composite the
        /// block is malformed, and the error is thrown as such.
        /// </summary>
        private static void LastCompositeExceptionElementAdd(Exception iCompositeElementException)
        {
            CException clsComposite = CompositeExceptionStackPeek();
            if (clsComposite == null)
            {
                throw InternalInvalidCompositeHandleExceptionCreate(iCompositeElementException);
            }
            InternalCompositeExceptionElementAdd(clsComposite, iCompositeElementException);
        }

        /// <summary>
        /// Inside an open composite the error becomes its element; otherwise it goes to the
        /// kind's handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CompositeExceptionHandle(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject, Exception iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            if (InternalCompositeExceptionsExist())
            {
                LastCompositeExceptionElementAdd(iException);
            }
            else
            {
                InternalMethodExceptionHandle(iMethodErrorHandleType, iObject, iException, null, iMethodStackIndex);
            }
        }

        /// <summary>
        /// CompositeExceptionHandle without a kind and an object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CompositeExceptionHandle(Exception iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            if (InternalCompositeExceptionsExist())
            {
                LastCompositeExceptionElementAdd(iException);
            }
            else
            {
                InternalMethodExceptionHandle(UNSPECIFIED_METHOD_ERROR_HANDLE_TYPE, null, iException, null, iMethodStackIndex);
            }
        }

        /// <summary>
        /// Closes the composite if it is still open on this thread (the using form of
        /// CompositeExceptionOpen); a composite with elements is thrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OpenCompositeExceptionClose(CException iCompositeException, int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            if (OpenCompositeExceptionIs(iCompositeException))
            {
                CompositeExceptionCheck(iCompositeException);
                InternalCompositeExceptionClose(ref iCompositeException, iMethodStackIndex);
            }
        }

        /// <summary>
        /// Whether an error of the object is on its way on this thread: a method error of the
        /// object waits for its OnErrorOccurred delivery.
        /// </summary>
        public static bool IsExceptionContextExist(object iObject)
        {
            bool blnRes = false;
            lock (mdicOnErrorOccurredMessages)
            {
                List<SOnErrorOccurredMessage> colObjectMessages;
                if (mdicOnErrorOccurredMessages.TryGetValue(Thread.CurrentThread, out colObjectMessages))
                {
                    blnRes = colObjectMessages.Exists(sMessage => sMessage.TerminatedObject == iObject);
                }
            }
            return blnRes;
        }

        /// <summary>
        /// Обрабатывает событие OccurredException не обложенных в Isolation обработкой ошибок для
        /// ошибки тела метода.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OnErrorOccurredNotIsolationHandle(object iObject, Exception iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalOnErrorOccurredNotIsolationHandle(iObject, iException, iMethodStackIndex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InternalOnErrorOccurredNotIsolationHandle(object iObject, Exception iException, int iExceptionMethodStackIndex)
        {
            int iMethodStackIndex = iExceptionMethodStackIndex + 1;
            CException clsException = iException as CException;
            if (clsException == null)
            {
                clsException = InternalMethodExceptionCreate(iObject, iException, null, iMethodStackIndex);
            }
            OnErrorOccurredNotIsolationHandle(iObject, clsException);
        }

        /// <summary>
        /// Выбрасывает системную ошибку с исходной ошибкой.
        /// </summary>
        /// <param name="iDescription">Описание причины ошибки.</param>
        /// <param name="iException">Исходная ошибка.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SystemExceptionThrow(string iDescription, Exception iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            CException clsException = new CException(iDescription);
            clsException.Type = ExceptionTypesEnum.etSystem;
            if (mclsCurrentStackMethodInfoGetCallback != null)
            {
                clsException.MethodInfo = mclsCurrentStackMethodInfoGetCallback(iMethodStackIndex);
                clsException.Source = SourceGet(clsException.MethodInfo);
            }
            if (iException != null)
            {
                clsException.ChildExceptionAdd(iException);
            }
            throw clsException;
        }

        #endregion

        #region BeforeBodyProcess, AfterBodyProcess, AfterFinalizerProcess

        /// <summary>
        /// BeforeBodyProcess for the null object of a static method (the ambiguous null literal).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BeforeBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType,
            IExceptionHandleObject iObject, Type iCallingMethodDeclaringType, string iCallingMethodID,
            ref CException ioCompositeException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalBeforeBodyProcess(iMethodErrorHandleType, iObject, iObject, iCallingMethodDeclaringType,
                iCallingMethodID, ref ioCompositeException, iMethodStackIndex);
        }

        /// <summary>
        /// BeforeBodyProcess with the composite as an out parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BeforeBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
            Type iCallingMethodDeclaringType, string iCallingMethodID, out CException oCompositeException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            oCompositeException = null;
            InternalBeforeBodyProcess(iMethodErrorHandleType, iObject, iObject as IExceptionHandle,
                iCallingMethodDeclaringType, iCallingMethodID, ref oCompositeException, iMethodStackIndex);
        }

        /// <summary>
        /// BeforeBodyProcess with the parameters in place of the method's type and name; the
        /// parameters are reported by the after-body step.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BeforeBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
            object[,] iMethodParams, ref CException ioCompositeException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalBeforeBodyProcess(iMethodErrorHandleType, iObject, iObject as IExceptionHandle, null, null,
                ref ioCompositeException, iMethodStackIndex);
        }

        /// <summary>
        /// Prologue without a composite: the kind's check of the object. The values that follow
        /// (the method's type and name, parameters) are reported by the catch step.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BeforeBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
            params object[] iParameters)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalBeforeBodyCheck(iMethodErrorHandleType, iObject, iMethodStackIndex);
        }

        /// <summary>
        /// Prologue of a static method: nothing to check but the entry line of the log.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BeforeBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalBeforeBodyCheck(iMethodErrorHandleType, null, iMethodStackIndex);
        }

        /// <summary>
        /// Prologue without kind and object: the entry line of the log.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BeforeBodyProcess()
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalBeforeBodyCheck(MethodErrorHandleTypesEnum.None, null, iMethodStackIndex);
        }

        /// <summary>
        /// Opens the frame of the object's method without a kind; AfterBodyProcess(object,
        /// Exception) closes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BeforeBodyProcess(object iObject)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            MethodHandlePush(MethodErrorHandleTypesEnum.None, UNSPECIFIED_METHOD_ERROR_HANDLE_TYPE, iObject, null, iMethodStackIndex);
        }

        /// <summary>
        /// Opens the frame of the object's method without a kind, with its parameters;
        /// AfterBodyProcess(object, Exception) closes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BeforeBodyProcess(object iObject, object[,] iMethodParams)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            MethodHandlePush(MethodErrorHandleTypesEnum.None, UNSPECIFIED_METHOD_ERROR_HANDLE_TYPE, iObject, iMethodParams, iMethodStackIndex);
        }

        /// <summary>
        /// Opens the frame of the method; AfterBodyProcess() closes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BeforeBodyProcessEx(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
            object[,] iMethodParams)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            MethodHandlePush(iMethodErrorHandleType, iMethodErrorHandleType, iObject, iMethodParams, iMethodStackIndex);
        }

        /// <summary>
        /// Opens the frame of the method without parameters; AfterBodyProcess() closes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BeforeBodyProcessEx(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            MethodHandlePush(iMethodErrorHandleType, iMethodErrorHandleType, iObject, null, iMethodStackIndex);
        }

        /// <summary>
        /// Closes the innermost frame opened by BeforeBodyProcessEx.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterBodyProcess()
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            MethodHandlePop(null, true, null, MethodErrorHandleTypesEnum.None, iMethodStackIndex);
        }

        /// <summary>
        /// Closes the frame opened by BeforeBodyProcess(object), handing it the body error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterBodyProcess(object iObject, Exception iBodyException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            MethodHandlePop(iObject, false, iBodyException, UNSPECIFIED_METHOD_ERROR_HANDLE_TYPE, iMethodStackIndex);
        }

        /// <summary>
        /// Catch step of a static method without a kind: the error goes to the OnErrorOccurred
        /// handling (the root handling, as there is no object).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterBodyProcess(Exception iBodyException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(UNSPECIFIED_METHOD_ERROR_HANDLE_TYPE, null, iBodyException, null, iMethodStackIndex);
        }

        /// <summary>
        /// Catch step of a static method: the error goes to the kind's handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, Exception iBodyException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(iMethodErrorHandleType, null, iBodyException, null, iMethodStackIndex);
        }

        /// <summary>
        /// Finally step of a static method: hands the error kept by the catch form to the kind's
        /// handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            PendingMethodExceptionHandle(iMethodErrorHandleType, iMethodStackIndex);
        }

        /// <summary>
        /// Finally step of a static function: as AfterBodyProcess(kind); the result is the
        /// function's and is returned by the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iResult)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            PendingMethodExceptionHandle(iMethodErrorHandleType, iMethodStackIndex);
        }

        /// <summary>
        /// Catch step without a composite: the body error goes to the kind's handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
            Exception iBodyException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(iMethodErrorHandleType, iObject, iBodyException, null, iMethodStackIndex);
        }

        /// <summary>
        /// Catch step without a composite: the body error, with the parameter value, goes to the
        /// kind's handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
            Exception iBodyException, object iParameter)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(iMethodErrorHandleType, iObject, iBodyException, new object[] { iParameter }, iMethodStackIndex);
        }

        /// <summary>
        /// Catch step without a composite: the body error, with the parameter values, goes to the
        /// kind's handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
            Exception iBodyException, object iParameter1, object iParameter2)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(iMethodErrorHandleType, iObject, iBodyException, new object[] { iParameter1, iParameter2 }, iMethodStackIndex);
        }

        /// <summary>
        /// After-body step for one variable that holds the composite of the before-body step or
        /// the body error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
            CException iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            bool blnComposite = OpenCompositeExceptionIs(iException);
            InternalAfterBodyProcess(iMethodErrorHandleType, iObject as IExceptionHandle, iObject as IExceptionHandleMethod,
                blnComposite ? null : iException, blnComposite ? iException : null, null, iMethodStackIndex);
        }

        /// <summary>
        /// AfterBodyProcess without the parameters and the last (null) method error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
            Exception iBodyException, CException iCompositeException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalAfterBodyProcess(iMethodErrorHandleType, iObject as IExceptionHandle, iObject as IExceptionHandleMethod,
                iBodyException, iCompositeException, null, iMethodStackIndex);
        }

        /// <summary>
        /// AfterBodyProcess without the last (null) method error; the parameters are a name-value
        /// table or a single value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
            Exception iBodyException, CException iCompositeException, object iParameters)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalAfterBodyProcess(iMethodErrorHandleType, iObject as IExceptionHandle, iObject as IExceptionHandleMethod,
                iBodyException, iCompositeException, ParametersTableGet(new object[] { iParameters }), iMethodStackIndex);
        }

        /// <summary>
        /// AfterBodyProcess for the null object of a static method (the ambiguous null literal).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, IExceptionHandleObject iObject,
            Exception iBodyException, CException iCompositeException,
            object[,] iMethodParams, CException iNullMethodException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalAfterBodyProcess(iMethodErrorHandleType, iObject, iObject,
                iBodyException, iCompositeException, iMethodParams, iMethodStackIndex);
        }

        /// <summary>
        /// AfterBodyProcess for an object that implements neither interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
            Exception iBodyException, CException iCompositeException,
            object[,] iMethodParams, CException iNullMethodException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalAfterBodyProcess(iMethodErrorHandleType, iObject as IExceptionHandle, iObject as IExceptionHandleMethod,
                iBodyException, iCompositeException, iMethodParams, iMethodStackIndex);
        }

        /// <summary>
        /// AfterBodyProcess whose method error is an out parameter. The after-body step throws or
        /// hands on the method error itself, so null is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
            Exception iBodyException, CException iCompositeException,
            object[,] iMethodParams, out CException oMethodException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            oMethodException = null;
            InternalAfterBodyProcess(iMethodErrorHandleType, iObject as IExceptionHandle, iObject as IExceptionHandleMethod,
                iBodyException, iCompositeException, iMethodParams, iMethodStackIndex);
        }

        /// <summary>
        /// As the out form, with the method's type and name of the before-body step.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
            Exception iBodyException, CException iCompositeException,
            object[,] iMethodParams, out CException oMethodException,
            Type iCallingMethodDeclaringType, string iCallingMethodID)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            oMethodException = null;
            InternalAfterBodyProcess(iMethodErrorHandleType, iObject as IExceptionHandle, iObject as IExceptionHandleMethod,
                iBodyException, iCompositeException, iMethodParams, iMethodStackIndex);
        }

        /// <summary>
        /// AfterFinalizerProcess for the null object of a static method (the ambiguous null
        /// literal).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterFinalizerProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, IExceptionHandleObject iObject,
             CException iMethodException, CException iCompositeException,
             Exception iFinalizerException, object[,] iMethodParams)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalAfterFinalizerProcess(iMethodErrorHandleType, iObject, iObject,
                iMethodException, iCompositeException, iFinalizerException,
                iMethodParams, iMethodStackIndex);
        }

        /// <summary>
        /// AfterFinalizerProcess given the body error instead of the method error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterFinalizerProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
             Exception iBodyException, CException iCompositeException,
             Exception iFinalizerException, object[,] iMethodParams)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            CException clsMethodException = iBodyException as CException;
            if (clsMethodException == null && iBodyException != null)
            {
                clsMethodException = InternalMethodExceptionCreate(iObject, iBodyException, null, iMethodStackIndex);
            }
            InternalAfterFinalizerProcess(iMethodErrorHandleType, iObject as IExceptionHandle, iObject as IExceptionHandleMethod,
                clsMethodException, iCompositeException, iFinalizerException, iMethodParams, iMethodStackIndex);
        }

        /// <summary>
        /// AfterFinalizerProcess with the composite of the finalizer and no method error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterFinalizerProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
             CException iCompositeException, object[,] iMethodParams)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalAfterFinalizerProcess(iMethodErrorHandleType, iObject as IExceptionHandle, iObject as IExceptionHandleMethod,
                null, iCompositeException, null, iMethodParams, iMethodStackIndex);
        }

        /// <summary>
        /// AfterFinalizerProcess without a kind: the method error and the composite of the
        /// finalizer go to the OnErrorOccurred handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterFinalizerProcess(object iObject, CException iMethodException,
             CException iCompositeException, object[,] iMethodParams)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalAfterFinalizerProcess(UNSPECIFIED_METHOD_ERROR_HANDLE_TYPE, iObject as IExceptionHandle, iObject as IExceptionHandleMethod,
                iMethodException, iCompositeException, null, iMethodParams, iMethodStackIndex);
        }

        /// <summary>
        /// AfterFinalizerProcess without a kind and a composite: the method error goes to the
        /// OnErrorOccurred handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterFinalizerProcess(object iObject, CException iMethodException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            if (iMethodException != null)
            {
                InternalMethodExceptionDispatch(UNSPECIFIED_METHOD_ERROR_HANDLE_TYPE, iObject, iMethodException, iMethodStackIndex);
            }
        }

        /// <summary>
        /// Catch step of FinalizerProcess: the finalizer's error, described, goes to the kind's
        /// handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterFinalizerProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
             string iDescription, Exception iFinalizerException, params object[] iParameters)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            if (iFinalizerException != null)
            {
                CException clsMethodException = InternalMethodExceptionCreate(iObject, iFinalizerException, iParameters, iMethodStackIndex);
                clsMethodException.ParameterAdd("Description", iDescription);
                InternalMethodExceptionDispatch(iMethodErrorHandleType, iObject, clsMethodException, iMethodStackIndex);
            }
        }

        /// <summary>
        /// Runs the code of a finally block inside a composite (ObjectDispose(x, true) adds to it);
        /// the composite is closed and thrown if the code failed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FinalizerProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
            string iDescription, Action<object> iCode, params object[] iParameters)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            CException clsComposite = InternalCompositeExceptionOpen(iMethodStackIndex);
            clsComposite.ParameterAdd("Description", iDescription);
            ExceptionParameterValuesAdd(clsComposite, iParameters);
            try
            {
                iCode(iObject);
            }
            catch (Exception exc)
            {
                InternalCompositeExceptionElementAdd(clsComposite, exc);
            }
            InternalCompositeExceptionClose(ref clsComposite, iMethodStackIndex);
        }

        /// <summary>
        /// MethodExceptionCreate for the null object of a static method (the ambiguous null
        /// literal).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CException MethodExceptionCreate(IExceptionHandleObject iObject, Exception iChildException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            return InternalMethodExceptionCreate(iObject, iChildException, iMethodStackIndex);
        }

        #endregion

        #region Обработчики ошибки в блоке catch

        /// <summary>
        /// Обрабатывает ошибку тела метода по виду метода.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExceptionHandle(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject, Exception iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(iMethodErrorHandleType, iObject, iException, null, iMethodStackIndex);
        }

        /// <summary>
        /// Обрабатывает ошибку тела метода по виду метода.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExceptionHandle(object iObject, MethodErrorHandleTypesEnum iMethodErrorHandleType, Exception iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(iMethodErrorHandleType, iObject, iException, null, iMethodStackIndex);
        }

        /// <summary>
        /// Обрабатывает ошибку тела метода без вида: событие OnErrorOccurred объекта.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExceptionHandle(object iObject, Exception iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(UNSPECIFIED_METHOD_ERROR_HANDLE_TYPE, iObject, iException, null, iMethodStackIndex);
        }

        /// <summary>
        /// Обрабатывает ошибку тела метода по виду метода; метод определяется по стеку.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExceptionHandle(Exception iException, object iObject, MethodBase iMethod,
            MethodErrorHandleTypesEnum iMethodErrorHandleType)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(iMethodErrorHandleType, iObject, iException, null, iMethodStackIndex);
        }

        /// <summary>
        /// Обрабатывает ошибку тела метода по виду метода, с параметрами.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExceptionHandle(Exception iException, object iObject, MethodBase iMethod,
            MethodErrorHandleTypesEnum iMethodErrorHandleType, object[,] iMethodParams)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(iMethodErrorHandleType, iObject, iException, new object[] { iMethodParams }, iMethodStackIndex);
        }

        /// <summary>
        /// Обрабатывает ошибку тела метода по виду метода, с параметрами.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExceptionHandle(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
            Type iCallingMethodDeclaringType, object[,] iMethodParams, Exception iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(iMethodErrorHandleType, iObject, iException, new object[] { iMethodParams }, iMethodStackIndex);
        }

        /// <summary>
        /// Проверяет ошибку тела метода и обрабатывает её по виду метода, с параметрами.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CheckErrorHandleAndThrow(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
            object[,] iMethodParams, MethodBase iMethod, Exception iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(iMethodErrorHandleType, iObject, iException, new object[] { iMethodParams }, iMethodStackIndex);
        }

        /// <summary>
        /// Обрабатывает ошибку тела метода: событие OnErrorOccurred объекта.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MethodExceptionHandle(object iObject, Exception iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(UNSPECIFIED_METHOD_ERROR_HANDLE_TYPE, iObject, iException, null, iMethodStackIndex);
        }

        /// <summary>
        /// Обрабатывает ошибку тела метода на уровне изоляции объекта.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MethodExceptionHandleIsolated(object iObject, Exception iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(MethodErrorHandleTypesEnum.IsolationLevel, iObject, iException, null, iMethodStackIndex);
        }

        /// <summary>
        /// Обрабатывает ошибку тела метода: событие OnErrorOccurred объекта.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MethodBodyExceptionProcess(object iObject, Exception iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(UNSPECIFIED_METHOD_ERROR_HANDLE_TYPE, iObject, iException, null, iMethodStackIndex);
        }

        /// <summary>
        /// Обрабатывает ошибку тела метода: событие OnErrorOccurred объекта.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CatchHandle(object iObject, Exception iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(UNSPECIFIED_METHOD_ERROR_HANDLE_TYPE, iObject, iException, null, iMethodStackIndex);
        }

        /// <summary>
        /// Обрабатывает ошибку тела метода без объекта: корневая обработка.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Catch(Exception iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(UNSPECIFIED_METHOD_ERROR_HANDLE_TYPE, null, iException, null, iMethodStackIndex);
        }

        /// <summary>
        /// Записывает ошибку тела метода в журнал ошибок (обработчик необработанных ошибок)
        /// и продолжает работу.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MethodExceptionLogWrite(object iObject, Exception iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(MethodErrorHandleTypesEnum.ExceptionHandle, iObject, iException, null, iMethodStackIndex);
        }

        /// <summary>
        /// Записывает ошибку тела метода с параметрами в журнал ошибок и продолжает работу.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MethodExceptionLogWrite(object iObject, Exception iException, object[,] iMethodParams)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(MethodErrorHandleTypesEnum.ExceptionHandle, iObject, iException, new object[] { iMethodParams }, iMethodStackIndex);
        }

        /// <summary>
        /// Обрабатывает фатальную ошибку: она передаётся обработчику необработанных ошибок;
        /// не фатальная — событию OnErrorOccurred.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FatalExceptionProcess(Exception iException, MethodBase iMethod, bool iIsFatal, object[,] iMethodParams)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(iIsFatal ? MethodErrorHandleTypesEnum.ExceptionHandle : UNSPECIFIED_METHOD_ERROR_HANDLE_TYPE,
                null, iException, new object[] { iMethodParams }, iMethodStackIndex);
        }

        /// <summary>
        /// Выбрасывает ошибку тела метода как ошибку метода (тип - для статического метода).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MethodExceptionThrow(object iObject, Exception iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(MethodErrorHandleTypesEnum.Private, iObject, iException, null, iMethodStackIndex);
        }

        /// <summary>
        /// Выбрасывает ошибку тела метода для обработки в наследнике.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RethrowErrorForInherited(object iObject, Exception iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(MethodErrorHandleTypesEnum.Private, iObject, iException, null, iMethodStackIndex);
        }

        /// <summary>
        /// Выбрасывает ошибку метода выгрузки.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RethrowErrorForDisposeMethod(object iObject, Exception iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(MethodErrorHandleTypesEnum.ChildObjectsDispose, iObject, iException, null, iMethodStackIndex);
        }

        /// <summary>
        /// Выбрасывает ошибку блока finally как ошибку метода.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FinallyExceptionThrow(Exception iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalMethodExceptionHandle(MethodErrorHandleTypesEnum.Private, null, iException, null, iMethodStackIndex);
        }

        /// <summary>
        /// Catch step: keeps the error of the method until FinallyExceptionElementThrow.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CatchExceptionElementThrow(Exception iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            PendingMethodExceptionSet(null, iException, null, iMethodStackIndex);
        }

        /// <summary>
        /// Finally step: throws the error kept by CatchExceptionElementThrow, if any.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FinallyExceptionElementThrow()
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            PendingMethodExceptionHandle(MethodErrorHandleTypesEnum.Private, iMethodStackIndex);
        }

        /// <summary>
        /// Catch step of a function: keeps the error until AfterBodyProcess in finally.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BodyProcessTryBlockFunctionOperatorExceptionCatch(Exception iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            PendingMethodExceptionSet(null, iException, null, iMethodStackIndex);
        }

        /// <summary>
        /// Catch step of a private function: keeps the error until AfterBodyProcess in finally.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BodyProcessTryBlockFunctionPrivateOperatorExceptionCatch(Exception iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            PendingMethodExceptionSet(null, iException, null, iMethodStackIndex);
        }

        /// <summary>
        /// Catch step of a static constructor: keeps the error until AfterBodyProcess in finally.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BodyProcessTryBlockStaticOperatorExceptionCatch(Exception iException)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            PendingMethodExceptionSet(null, iException, null, iMethodStackIndex);
        }

        /// <summary>
        /// Catch step: keeps the error of the object's method, with the parameters, until
        /// AfterFinallyProcess.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BeforeFinallyProcess(object iObject, Exception iException, string iMethodName, Type iType,
            params object[] iParameters)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            PendingMethodExceptionSet(iObject, iException, iParameters, iMethodStackIndex);
        }

        /// <summary>
        /// Finally step: the error kept by BeforeFinallyProcess goes to the object's
        /// OnErrorOccurred handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AfterFinallyProcess(object iObject, string iMethodName, Type iType)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            PendingMethodExceptionHandle(UNSPECIFIED_METHOD_ERROR_HANDLE_TYPE, iMethodStackIndex);
        }

        /// <summary>
        /// Returns the handle-method object of a static method (none).
        /// </summary>
        public static IExceptionHandleMethod MethodExceptionIntercept()
        {
            return null;
        }

        #endregion

        #region Журнал методов

        /// <summary>
        /// Entry of a method body: the entry line of the log for the object's (or type's) method.
        /// </summary>
        public static void MethodBodyLog(object iObject, string iMethodName)
        {
            MethodLogWrite(true, MethodNameGet(iObject, iMethodName));
        }

        /// <summary>
        /// Entry of a method body with its parameters: the entry line of the log.
        /// </summary>
        public static void MethodBodyLog(object iObject, string iMethodName, object[,] iMethodParams)
        {
            MethodLogWrite(true, MethodNameGet(iObject, iMethodName));
        }

        /// <summary>
        /// Entry of a constructor body: marks the object initialized, as the Constructor kind of
        /// the before-body step does, and writes the entry line of the log.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MethodConstructorLog(object iObject, string iMethodName, object[,] iMethodParams)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalBeforeBodyCheck(MethodErrorHandleTypesEnum.Constructor, iObject, iMethodStackIndex);
        }

        /// <summary>
        /// Prologue with the abbreviated name: as BeforeBodyProcess(kind) of a static method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ICE(MethodErrorHandleTypesEnum iMethodErrorHandleType, object[,] iMethodParams)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalBeforeBodyCheck(iMethodErrorHandleType, null, iMethodStackIndex);
        }

        /// <summary>
        /// Return with the abbreviated name: the exit line of the log; the result is returned by
        /// the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RE(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iResult)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            MethodTraceWrite(false, iMethodStackIndex);
        }

        /// <summary>
        /// Base of a virtual method that does nothing: the entry line of the log with its
        /// description.
        /// </summary>
        public static void BaseExceptionHandleMethodProcess(string iDescription)
        {
            MethodLogWrite(true, iDescription);
        }

        /// <summary>
        /// BaseExceptionHandleMethodProcess with the method's parameters.
        /// </summary>
        public static void BaseExceptionHandleMethodProcess(string iDescription, object[,] iMethodParams)
        {
            MethodLogWrite(true, iDescription);
        }

        /// <summary>
        /// A parameter named after the argument expression, for the parameter lists of the
        /// before-body forms.
        /// </summary>
        public static SExceptionParameter MethodBodyParameter(object iValue,
            [CallerArgumentExpression("iValue")] string iName = null)
        {
            return new SExceptionParameter(iName, iValue);
        }

        #endregion

        #region Выполнение кода в рамке метода

        /// <summary>
        /// Opens the frame of the method; disposing the result closes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CMethodHandle BeginBodyProcess(object iObject, MethodErrorHandleTypesEnum iMethodErrorHandleType,
            MethodBase iMethod, object[,] iMethodParams)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            CMethodHandle clsResult = new CMethodHandle(iMethodErrorHandleType, iMethodErrorHandleType, iObject,
                iMethod == null ? null : iMethod.DeclaringType, iMethod == null ? null : iMethod.ToString(), iMethodParams);
            clsResult.Begin(iMethodStackIndex);
            return clsResult;
        }

        /// <summary>
        /// Opens the frame of the method; disposing the result closes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CMethodHandle BodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
            Type iCallingMethodDeclaringType, string iCallingMethodID)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            CMethodHandle clsResult = new CMethodHandle(iMethodErrorHandleType, iMethodErrorHandleType, iObject,
                iCallingMethodDeclaringType, iCallingMethodID, null);
            clsResult.Begin(iMethodStackIndex);
            return clsResult;
        }

        /// <summary>
        /// Opens the frame of the method with its parameters; disposing the result closes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CMethodHandle BodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
            Type iCallingMethodDeclaringType, string iCallingMethodID, object[,] iMethodParams)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            CMethodHandle clsResult = new CMethodHandle(iMethodErrorHandleType, iMethodErrorHandleType, iObject,
                iCallingMethodDeclaringType, iCallingMethodID, iMethodParams);
            clsResult.Begin(iMethodStackIndex);
            return clsResult;
        }

        /// <summary>
        /// Opens the frame of the object's method without a kind; disposing the result closes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CMethodHandle ErrorHandleExecutionBlockCreate(object iObject)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            CMethodHandle clsResult = new CMethodHandle(MethodErrorHandleTypesEnum.None, UNSPECIFIED_METHOD_ERROR_HANDLE_TYPE,
                iObject, null, null, null);
            clsResult.Begin(iMethodStackIndex);
            return clsResult;
        }

        /// <summary>
        /// Opens the frame of the object's method without a kind, with its parameters; disposing
        /// the result closes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CMethodHandle ErrorHandleExecutionBlockCreate(object iObject, object[,] iMethodParams)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            CMethodHandle clsResult = new CMethodHandle(MethodErrorHandleTypesEnum.None, UNSPECIFIED_METHOD_ERROR_HANDLE_TYPE,
                iObject, null, null, iMethodParams);
            clsResult.Begin(iMethodStackIndex);
            return clsResult;
        }

        /// <summary>
        /// Creates the frame of the object's method without a kind, not yet begun:
        /// ExceptionCatch(MethodCallCreate()) begins it, ExceptionCatch() ends it, Free releases it.
        /// </summary>
        public static CMethodHandle MethodExceptionHandlingBlockCreate(object iObject, MethodBase iMethod)
        {
            return new CMethodHandle(MethodErrorHandleTypesEnum.None, UNSPECIFIED_METHOD_ERROR_HANDLE_TYPE,
                iObject, iMethod == null ? null : iMethod.DeclaringType, iMethod == null ? null : iMethod.ToString(), null);
        }

        /// <summary>
        /// Описатель вызывающего метода (по стеку вызовов).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SMethodInfo MethodCallCreate()
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            SMethodInfo sResult = null;
            if (mclsCurrentStackMethodInfoGetCallback != null)
            {
                sResult = mclsCurrentStackMethodInfoGetCallback(iMethodStackIndex);
            }
            return sResult;
        }

        /// <summary>
        /// Описатель вызывающего метода - обработчика события объекта (по стеку вызовов).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SMethodInfo PropertyChangedHandlerCall(object iSender, object iEventArgs)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            SMethodInfo sResult = null;
            if (mclsCurrentStackMethodInfoGetCallback != null)
            {
                sResult = mclsCurrentStackMethodInfoGetCallback(iMethodStackIndex);
            }
            return sResult;
        }

        /// <summary>
        /// Runs the code in the frame of the object's method without a kind.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BodyProcess(object iObject, MethodWithoutParamsDelegate iCode, params object[] iParameters)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalCodeExecute(null, iObject, () => iCode(), ParametersTableGet(iParameters), iMethodStackIndex);
        }

        /// <summary>
        /// Runs the code in the frame of the object's method without a kind.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CodeExecute(object iObject, Action iCode)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalCodeExecute(null, iObject, iCode, null, iMethodStackIndex);
        }

        /// <summary>
        /// Runs the function in the frame of the object's method without a kind and returns its
        /// result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TResult CodeReturn<TResult>(object iObject, Func<TResult> iCode)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            return InternalFunctionExecute(null, iObject, iCode, null, iMethodStackIndex);
        }

        /// <summary>
        /// Runs the code in the frame of a static method without a kind.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Call(Action iCode)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalCodeExecute(null, null, iCode, null, iMethodStackIndex);
        }

        /// <summary>
        /// Runs the function in the frame of a static method without a kind.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TResult Call<TResult>(Func<TResult> iCode)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            return InternalFunctionExecute(null, null, iCode, null, iMethodStackIndex);
        }

        /// <summary>
        /// Runs the code in the frame of a static method of the kind.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Process(MethodErrorHandleTypesEnum iMethodErrorHandleType, Action iCode)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalCodeExecute(iMethodErrorHandleType, null, iCode, null, iMethodStackIndex);
        }

        /// <summary>
        /// Runs the function in the frame of a static method of the kind.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TResult Process<TResult>(MethodErrorHandleTypesEnum iMethodErrorHandleType, Func<TResult> iCode)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            return InternalFunctionExecute(iMethodErrorHandleType, null, iCode, null, iMethodStackIndex);
        }

        /// <summary>
        /// Runs the code in the frame of the object's method of the kind.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ErrorHandle(object iObject, MethodErrorHandleTypesEnum iMethodErrorHandleType, CCodeProcessDelegate iCode)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalCodeExecute(iMethodErrorHandleType, iObject, () => iCode(), null, iMethodStackIndex);
        }

        /// <summary>
        /// Runs the function in the frame of the object's method of the kind.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TResult ErrorHandle<TResult>(object iObject, MethodErrorHandleTypesEnum iMethodErrorHandleType,
            CCodeProcessFuncDelegate<TResult> iCode)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            return InternalFunctionExecute(iMethodErrorHandleType, iObject, () => iCode(), null, iMethodStackIndex);
        }

        /// <summary>
        /// Runs the code in the frame of a static method without a kind, with its parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MethodBodyProcess(Action iCode, object[,] iMethodParams)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalCodeExecute(null, null, iCode, iMethodParams, iMethodStackIndex);
        }

        /// <summary>
        /// Runs the code in the frame of the object's method of the kind, with its parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MethodBodyProcess(object iObject, MethodErrorHandleTypesEnum iMethodErrorHandleType,
            Action iCode, object[,] iMethodParams)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalCodeExecute(iMethodErrorHandleType, iObject, iCode, iMethodParams, iMethodStackIndex);
        }

        /// <summary>
        /// Runs the code in the frame of a static method of the kind; on an error the dispose code
        /// runs inside a composite first (ObjectDispose(x, true) adds to it), and its errors join
        /// the body error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MethodBodyProcess(MethodErrorHandleTypesEnum iMethodErrorHandleType, Action iCode,
            object[,] iMethodParams, Action<object> iDisposeCode, params object[] iParameters)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalCodeExecute(iMethodErrorHandleType, null, () =>
            {
                try
                {
                    iCode();
                }
                catch (Exception exc)
                {
                    if (iDisposeCode != null)
                    {
                        CodeInCompositeErrorExecute(() => iDisposeCode(null));
                    }
                    throw;
                }
            }, iMethodParams, iMethodStackIndex);
        }

        /// <summary>
        /// Runs the code in the frame of the object's method and returns the body error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MethodErrorHandle(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
            Type iCallingMethodDeclaringType, string iCallingMethodID, Action iCode, out Exception oException,
            object[,] iMethodParams)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            CException clsComposite;
            InternalBodyExecute<object>(iMethodErrorHandleType, iMethodErrorHandleType, iObject, iCallingMethodDeclaringType,
                iCallingMethodID, () => { iCode(); return null; }, iMethodParams, out oException, out clsComposite, iMethodStackIndex);
        }

        /// <summary>
        /// Runs the code in the frame of the object's method and returns the body error and the
        /// composite.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MethodErrorHandle(MethodErrorHandleTypesEnum iMethodErrorHandleType, object iObject,
            Type iCallingMethodDeclaringType, string iCallingMethodID, Action iCode, out Exception oException,
            out CException oCompositeException, object[,] iMethodParams)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalBodyExecute<object>(iMethodErrorHandleType, iMethodErrorHandleType, iObject, iCallingMethodDeclaringType,
                iCallingMethodID, () => { iCode(); return null; }, iMethodParams, out oException, out oCompositeException, iMethodStackIndex);
        }

        /// <summary>
        /// Runs the function in the frame of the object's method and returns its result, the body
        /// error and the composite.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MethodErrorHandleWithCommon<TResult>(out TResult oResult, MethodErrorHandleTypesEnum iMethodErrorHandleType,
            object iObject, Type iCallingMethodDeclaringType, string iCallingMethodID, Func<TResult> iCode,
            out Exception oException, out CException oCompositeException, object[,] iMethodParams)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            oResult = InternalBodyExecute<TResult>(iMethodErrorHandleType, iMethodErrorHandleType, iObject, iCallingMethodDeclaringType,
                iCallingMethodID, iCode, iMethodParams, out oException, out oCompositeException, iMethodStackIndex);
        }

        /// <summary>
        /// Runs the code of a static method on the isolation level.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExceptionIsolationCall(MethodWithoutParamsDelegate iCode)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalCodeExecute(MethodErrorHandleTypesEnum.IsolationLevel, null, () => iCode(), null, iMethodStackIndex);
        }

        /// <summary>
        /// Runs the code of a static method of the kind; the code gets no argument (null).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExceptionMonitor(Action<object> iCode, MethodErrorHandleTypesEnum iMethodErrorHandleType)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalCodeExecute(iMethodErrorHandleType, null, () => iCode(null), null, iMethodStackIndex);
        }

        /// <summary>
        /// Runs the code of a static method without a kind, with its parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BaseExceptionHandleMethodProcessMethod(MethodWithoutParamsDelegate iCode, object[,] iMethodParams)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalCodeExecute(null, null, () => iCode(), iMethodParams, iMethodStackIndex);
        }

        /// <summary>
        /// Runs the code of a static method without a kind.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BaseExceptionHandleMethodProcessMethod(MethodWithoutParamsDelegate iCode)
        {
            int iMethodStackIndex = EXCEPTIONMETHODSTACKINDEX_FOREXCEPTIONSERVICEINPUTPOINT;
            InternalCodeExecute(null, null, () => iCode(), null, iMethodStackIndex);
        }

        /// <summary>
        /// Name-value table of the properties of an anonymous object (new { iName, ... }).
        /// </summary>
        internal static object[,] AnonymousParametersTableGet(object iParameters)
        {
            object[,] aobjResult = null;
            if (iParameters != null)
            {
                PropertyInfo[] aclsProperties = iParameters.GetType().GetProperties();
                aobjResult = new object[aclsProperties.Length, 2];
                for (int iIndex = 0; iIndex < aclsProperties.Length; iIndex++)
                {
                    aobjResult[iIndex, 0] = aclsProperties[iIndex].Name;
                    aobjResult[iIndex, 1] = aclsProperties[iIndex].GetValue(iParameters, null);
                }
            }
            return aobjResult;
        }

        /// <summary>
        /// Name-value table of bare values (named "Parameter"), or the table itself if it is the
        /// only value.
        /// </summary>
        internal static object[,] ParametersTableGet(object[] iParameters)
        {
            object[,] aobjResult = null;
            if (iParameters != null && iParameters.Length == 1 && iParameters[0] is object[,])
            {
                aobjResult = (object[,])iParameters[0];
            }
            else if (iParameters != null && iParameters.Length > 0)
            {
                aobjResult = new object[iParameters.Length, 2];
                for (int iIndex = 0; iIndex < iParameters.Length; iIndex++)
                {
                    aobjResult[iIndex, 0] = UNNAMED_PARAMETER_NAME;
                    aobjResult[iIndex, 1] = iParameters[iIndex];
                }
            }
            return aobjResult;
        }

        #endregion
    }
}
