/*
 * Builds an error record from a CException, adds device, platform, licence, memory, statistics, ad
 * and activity data to it, and sends it in the background to the application server's ELManager1
 * endpoint. The two shorter ExceptionDataSend overloads lead to the three-argument one. That
 * overload builds the record synchronously through ClientErrorLogRecordCreate and hands only the
 * network request to Task.Run, so the caller returns before sending finishes. ErrorTypeGet maps
 * the exception tree status to the record's error type. Every method uses the same frame:
 * BeforeBodyProcess runs first and the body runs inside try, then any captured body exception goes
 * to AfterBodyProcess with the table of argument names and values.
 */
using System;
using System.Threading.Tasks;
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using ELDecl1;
using ELMetadataDecl1;

namespace SolneDex
{
    /// <summary>
    /// Класс для формирования объектов исключений
    /// </summary>
    public static class CExceptionLogic
    {
        #region Analitics

        /// <summary>
        /// Отправляет данные исключения на сервер для логгирования
        /// </summary>
        /// <param name="iApplicationLogic">Объект логики приложения</param>
        /// <param name="iException">Объект исключения</param>
        /// <param name="iCompleteDelegate">Делегат окончания передачи данных. Может быть Null</param>
        public static void ExceptionDataSend(IApplication iApplicationLogic, CException iException,
            Action<Exception> iCompleteDelegate)
        {
            IExceptionHandle LExceptionHandle = null;
            // Pairs each argument name with its value; AfterBodyProcess receives this table
            // together with any exception captured from the body.
            object[,] LInParams =
            {
                {"iApplicationLogic", iApplicationLogic}, {"iException", iException},
                {"iCompleteDelegate", iCompleteDelegate}
            };
            CException LFinalException = null;

            Exception LBodyException = null;
            CException LBodyCustomException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsyncMethod, LExceptionHandle,
                    typeof(CExceptionLogic),
                    "ExceptionDataSend(AIPortableApplicationService1.IApplication, GalroRio.CException, System.Action<System.Exception>)",
                    out LBodyCustomException);

                // The record is built on the caller's thread before the task starts, so its
                // diagnostics reflect the moment of the call. An error while building it falls
                // into this method's own catch, not the task's.
                var LClientErrorLogRecord = ClientErrorLogRecordCreate(iApplicationLogic, iException);
                // The task is neither awaited nor returned, so its outcome is reported only
                // through iCompleteDelegate; when the delegate is null, a failed send is caught
                // inside the task and reported nowhere else.
                Task.Run(() =>
                {
                    try
                    {
                        // With a debugger attached, the exception is also appended to the local
                        // log through CSafeLog before the request is made.
                        if (System.Diagnostics.Debugger.IsAttached)
                            CSafeLog.ExceptionRecordAppend(iException);

                        // Sends the record to the ELManager1.CUniqueLogic endpoint at the
                        // configured server URL, serialized with ProtoBuf2 and with a timeout of
                        // 100 seconds.
                        CRequestManager.UniqueRequestExecute(CApplicationService.Current.ApplicationServerURL,
                            TimeSpan.FromSeconds(100), "ELManager1", "ELManager1.CUniqueLogic", null,
                            LClientErrorLogRecord, SerializationModesEnum.ProtoBuf2, true);

                        if (iCompleteDelegate != null)
                        {
                            // On success the delegate receives null, and it is run through
                            // CodeInCompositeErrorExecute rather than called directly.
                            CExceptionService.CodeInCompositeErrorExecute(() => iCompleteDelegate(null));
                        }
                    }
                    catch (Exception LSendException)
                    {
                        if (iCompleteDelegate != null)
                        {
                            // A failure from local logging or from sending reaches the delegate as
                            // its argument, so a caller tells success from failure by checking it
                            // for null.
                            CExceptionService.CodeInCompositeErrorExecute(() => iCompleteDelegate(LSendException));
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                // Errors from the frame or from building the record are not thrown here; they are
                // passed to AfterBodyProcess below.
                LBodyException = ex;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.AsyncMethod, LExceptionHandle, LBodyException,
                LBodyCustomException, LInParams, LFinalException);
        }

        /// <summary>
        /// Отправляет данные исключения на сервер без делегата окончания передачи.
        /// </summary>
        /// <param name="iApplicationLogic">Объект логики приложения</param>
        /// <param name="iException">Объект исключения</param>
        public static void ExceptionDataSend(IApplication iApplicationLogic, CException iException)
        {
            // Behaves like the full overload without a completion notification, so a failed send
            // cannot be observed by the caller.
            ExceptionDataSend(iApplicationLogic, iException, null);
        }

        /// <summary>
        /// Отправляет данные ошибки на сервер от имени текущего приложения; ошибка, не являющаяся
        /// CException, отправляется как ошибка метода.
        /// </summary>
        /// <param name="iException">Объект исключения</param>
        public static void ExceptionDataSend(Exception iException)
        {
            // A CException is sent as it is; any other exception is wrapped by
            // MethodExceptionCreate with no handle, so plain exceptions produce the same record
            // format.
            CException LException = iException as CException;
            if (LException == null)
            {
                LException = CExceptionService.MethodExceptionCreate(null, iException);
            }
            // Requires the current Xamarin.Forms application object to implement IApplication;
            // otherwise the cast throws here, outside any try.
            ExceptionDataSend((IApplication)Xamarin.Forms.Application.Current, LException, null);
        }

        /// <summary>
        /// LRetValue is assigned only at the end of the body, so the method returns null when any
        /// earlier step throws and AfterBodyProcess returns normally.
        /// </summary>
        private static SError ClientErrorLogRecordCreate(IApplication iApplicationLogic, CException iException)
        {
            IExceptionHandle LExceptionHandle = null;
            object[,] LInParams = {{"iApplicationLogic", iApplicationLogic}, {"iException", iException}};
            CException LFinalException = null;

            Exception LBodyException = null;
            CException LBodyCustomException = null;
            SError LRetValue = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SyncMethod, LExceptionHandle,
                    typeof(CExceptionLogic),
                    "ClientErrorLogRecordCreate(AIPortableApplicationService1.IApplication, GalroRio.CException)",
                    out LBodyCustomException);

                // The time is read once, so the record's Time and its ErrorDateTime parameter hold
                // the same value.
                var LDateTimeNow = DateTime.Now;
                var LLeafExceptions = iException.LeafExceptionsGet();
                // Message and ErrorOrigin come from the first leaf exception, while
                // ExceptionOrigin comes from the root. If the leaf list is empty, this indexing
                // throws and the outer catch captures the error.
                var exception = LLeafExceptions[0];
                var LExceptionMessage = exception.Message;
                var LExceptionErrorOrigin = exception.Source;
                var LExceptionExceptionOrigin = iException.Source;
                var LErrorType = ErrorTypeGet(iException);
                var LPlatformInfo = string.Empty;

                // Each diagnostic below is gathered in its own try, so a failing source fills only
                // its own slot with the error and the other sources are still collected.
                object LLicenseInfo = null;
                object LRoamingStorageQuota = null;
                object LMemoryManagerInfo = null;
                object LPackageName = null;
                object LDeviceInformation = CDeviceInformation.DeviceInformation;
                object LAdManagerState = null;
                object LActivityTrackingData = null;
                try
                {
                    // Builds a space-separated string of runtime platform, device type and
                    // version: platform P, device type D and version V give "P D V". If a step
                    // throws, the string keeps the parts added before it.
                    LPlatformInfo = Xamarin.Forms.Device.RuntimePlatform;
                    if (CDeviceInformation.DeviceInformation != null)
                        LPlatformInfo = LPlatformInfo + " " + CDeviceInformation.DeviceInformation.DeviceType;
                    if (CApplication.Version != null)
                    {
                        LPackageName = CApplication.Version.PackageName;
                        if (LPlatformInfo.Length > 0)
                            LPlatformInfo += " ";
                        LPlatformInfo += CApplication.Version;
                    }
                }
                catch (Exception ex)
                {
                    // Here and for memory info the exception object itself is stored; the later
                    // sources store only ex.Message.
                    LPackageName = ex;
                }
                try
                {
                    LMemoryManagerInfo = iApplicationLogic.MemoryUsageInfoGet();
                }
                catch (Exception ex)
                {
                    LMemoryManagerInfo = ex;
                }
                try
                {
                    LLicenseInfo = CApplicationService.Current.Store.LicenseInfoGet();
                }
                catch (Exception ex)
                {
                    LLicenseInfo = ex.Message;
                }
                object LStatistics = null;
                try
                {
                    LStatistics = CApplicationService.Current.StatisticsGet();
                }
                catch (Exception ex)
                {
                    LStatistics = ex.Message;
                }
                try
                {
                    LAdManagerState = CAdManager.StateGet();
                }
                catch (Exception ex)
                {
                    LAdManagerState = ex.Message;
                }
                try
                {
                    LActivityTrackingData = CActivityTrackingManager.TrackingDataGet();
                }
                catch (Exception ex)
                {
                    LActivityTrackingData = ex.Message;
                }

                try
                {
                    // Application parameters are added under keys prefixed "AppParam: ". A failure
                    // while enumerating keeps the ones already added and records its message under
                    // ApplicationParametersException.
                    foreach (var LKeyValue in CApplication.ApplicationParametersGet())
                    {
                        iException.ParameterAdd("AppParam: " + LKeyValue.Key,
                            LKeyValue.Value);
                    }
                }
                catch (Exception ex)
                {
                    iException.ParameterAdd("ApplicationParametersException", ex.Message);
                }

                // These parameters are attached to the caller's iException object itself, and all
                // of them are added before ExceptionInfoGet reads that exception below.
                iException.ParameterAdd("DeviceInformation", LDeviceInformation);
                iException.ParameterAdd("LicenseInfo", LLicenseInfo);
                iException.ParameterAdd("PackageName", LPackageName);
                iException.ParameterAdd("PackageVersion", LPlatformInfo);
                iException.ParameterAdd("MemoryManagerInfo", LMemoryManagerInfo);
                iException.ParameterAdd("Statistics", LStatistics);
                iException.ParameterAdd("RoamingStorageQuota", LRoamingStorageQuota);
                iException.ParameterAdd("AdManagerState", LAdManagerState);
                iException.ParameterAdd("ActivityTrackingData", LActivityTrackingData);

                // The exception tree, now carrying the new parameters, becomes an info object
                // serialized with ProtoBuf2, which matches the IsProtoBuf2Serialization flag set
                // on the record.
                var LExceptionObject = CExceptionService.ExceptionInfoGet(iException);
                var LExceptionBinary = CSerializer.ObjectSerialize(LExceptionObject,
                    SerializationModesEnum.ProtoBuf2, null);
                LRetValue = new SError
                {
                    Time = LDateTimeNow,
                    IsProtoBuf2Serialization = true,
                    Message = LExceptionMessage,
                    ExceptionBinary = LExceptionBinary
                };
                LRetValue.Parameters.Add(ELParamTypesEnum.ExceptionOrigin,
                    new SErrorParam(ELParamTypesEnum.ExceptionOrigin, LExceptionExceptionOrigin));
                LRetValue.Parameters.Add(ELParamTypesEnum.ErrorOrigin,
                    new SErrorParam(ELParamTypesEnum.ErrorOrigin, LExceptionErrorOrigin));
                // ExceptionNumber holds the count of leaf exceptions, for example 3 when the tree
                // has three leaves.
                LRetValue.Parameters.Add(ELParamTypesEnum.ExceptionNumber,
                    new SErrorParam(ELParamTypesEnum.ExceptionNumber, LLeafExceptions.Count));
                LRetValue.Parameters.Add(ELParamTypesEnum.ErrorType,
                    new SErrorParam(ELParamTypesEnum.ErrorType, LErrorType));
                LRetValue.Parameters.Add(ELParamTypesEnum.ErrorDateTime,
                    new SErrorParam(ELParamTypesEnum.ErrorDateTime, LDateTimeNow));
                LRetValue.Parameters.Add(ELParamTypesEnum.ExceptionTypeFullName,
                    new SErrorParam(ELParamTypesEnum.ExceptionTypeFullName, Xamarin.Forms.Application.Current.GetType().FullName));
                // OsDescription holds the same platform string that is stored as the
                // PackageVersion parameter.
                LRetValue.Parameters.Add(ELParamTypesEnum.OsDescription,
                    new SErrorParam(ELParamTypesEnum.OsDescription, LPlatformInfo));
            }
            catch (Exception ex)
            {
                LBodyException = ex;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SyncMethod, LExceptionHandle, LBodyException,
                LBodyCustomException, LInParams, LFinalException);

            return LRetValue;
        }

        /// <summary>
        /// UnexpectedError maps to Error and every other status maps to Warning; if StatusGet
        /// throws, the result stays Undefined.
        /// </summary>
        private static ELErrorTypesEnum ErrorTypeGet(CException iException)
        {
            IExceptionHandle LExceptionHandle = null;
            object[,] LInParams = {{"iException", iException}};
            CException LFinalException = null;

            Exception LBodyException = null;
            CException LBodyCustomException = null;
            var LRetValue = ELErrorTypesEnum.Undefined;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SyncMethod, LExceptionHandle,
                    typeof(CExceptionLogic),
                    "ErrorTypeGet(GalroRio.CException)",
                    out LBodyCustomException);

                if (iException.StatusGet() == ExceptionTreeStatusesEnum.UnexpectedError)
                    LRetValue = ELErrorTypesEnum.Error;
                else
                    LRetValue = ELErrorTypesEnum.Warning;
            }
            catch (Exception ex)
            {
                LBodyException = ex;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SyncMethod, LExceptionHandle, LBodyException,
                LBodyCustomException, LInParams, LFinalException);

            return LRetValue;
        }

        #endregion
    }
}
