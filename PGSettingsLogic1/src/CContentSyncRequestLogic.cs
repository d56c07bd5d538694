/*
 * Builds the content-sync request for the server and applies the server's answer on the client.
 * RequestGet turns the client's last known main-file versions into a list of content entries. It
 * wraps that list in an SUniqueRequest that names a server-side handler by assembly and class
 * name. ResponseResultApply casts the returned object, stores the main files it carries, and then
 * starts content download with the same dictionaries. Both methods run their body between
 * CExceptionService.BeforeBodyProcess and AfterBodyProcess, and hand any exception caught in
 * between to AfterBodyProcess in WrapException mode.
 */
using System;
using System.Collections.Generic;

using PGContentDecl1;
using GarviViaCommonLogicDecl1;

using CALTARIOClientLibraryDecl1;

using GalroRio;
using AIPortableService2;
using System.Threading;

namespace PGSettingsLogic1
{
    /// <summary>
    /// Holds no fields; every value it works on arrives through parameters or through the static
    /// CApplication and CCommon members it calls.
    /// </summary>
    static class CContentSyncRequestLogic
    {
		// * конструирование объекта запроса *
		public static SUniqueRequest RequestGet(
			SApplicationData iApplicationData, 
			SUserData iUserData,
			Dictionary<string, SFileInfo> iContentMainFileLastVersions, 
			Dictionary<string, SFileInfo> iLocalFiles)
		{
            #region Служебная секция
            // стандартная инициализация
            const MethodErrorHandleTypesEnum ExceptionHandleMode = MethodErrorHandleTypesEnum.WrapException;
            // No custom handler is supplied, so null goes to both BeforeBodyProcess and
            // AfterBodyProcess.
            IExceptionHandle exceptionHandle = null;

            // таблица параметров метода, передаются в обработчик ошибок
            var parameters = new object[,]
                {
                    { "iApplicationData", iApplicationData },
                    { "iUserData", iUserData },
                    { "iContentMainFileLastVersions", iContentMainFileLastVersions },
                    { "iLocalFiles", iLocalFiles },
                };

            var methodOwnerType = typeof(CContentSyncRequestLogic);
            // Written by hand rather than produced by reflection, so it must be edited together
            // with the parameter list whenever the signature changes.
            const string methodName = "RequestGet(GarviViaCommonLogicDecl1.SApplicationData, GarviViaCommonLogicDecl1.SUserData, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>)";

            // возвращаемое значение
            SUniqueRequest resultValue = null;
            // перехваченное исключение
            Exception catchedException = null;
            // свернутое исключение
            CException resultException = null;

            // перехватчик ошибок
            CException exception = null;
            #endregion

            // Everything up to the catch is guarded. If a step throws before the request object
            // exists and AfterBodyProcess then returns normally, the caller receives null.
            try
            {
                // обработка по умолчанию
                CExceptionService.BeforeBodyProcess(ExceptionHandleMode, exceptionHandle, methodOwnerType, methodName, out exception);

                // основной код

				// конструирование параметров вызова
				SContentSync1Params lParams = new SContentSync1Params();

                // Device and user IDs identify the caller. A null iApplicationData or iUserData
                // throws here and is caught below.
                lParams.RequestInfo = CCommon.ClientRequestInfoGet(iApplicationData.DeviceID, iUserData.ID);

				// One entry is produced per dictionary value, and the keys are never read. An
				// empty dictionary yields an empty list, while a null one throws on enumeration
				// and no request is returned.
				lParams.ClientContentVersions = new List<SContentSync1ContentInfo>();
                foreach (KeyValuePair<string, SFileInfo> lFileInfoPair in iContentMainFileLastVersions)
                {
                    SContentSync1ContentInfo lContentInfo = new SContentSync1ContentInfo();
                    lContentInfo.ContentShortID = lFileInfoPair.Value.ContentShortID;
                    // ClientContentVersion and MinContentVersion both receive the same stored
                    // version, so for a stored version v the server is sent v in both fields.
                    lContentInfo.ClientContentVersion = lFileInfoPair.Value.Version;
                    lContentInfo.MinContentVersion = lFileInfoPair.Value.Version;
                    // Inactive content is requested only when the application runs in Debug
                    // runtime mode; every other mode sends false.
                    if (CApplication.RuntimeMode == RuntimeModesEnum.Debug)
                    {
                        lContentInfo.WithInactive = true;
                    }
                    else
                    {
                        lContentInfo.WithInactive = false;
                    }
                    lParams.ClientContentVersions.Add(lContentInfo);
                }
				// конструирование запроса
				resultValue = new SUniqueRequest();
				// The typed parameters travel in Params, to be read by the server-side class named
				// below.
				resultValue.Params = lParams;

				// RequestName stays null, and the handler is identified instead by the assembly
				// and class name strings, which must match the server side exactly.
				resultValue.RequestName = null;
				resultValue.ServerUniqueLogicAssemblyName = "PGContentManager1";
				resultValue.ServerUniqueLogicClassName = "PGContentManager1.CContentSync1UniqueRequest";
				// A fresh Guid is created per call, so two requests built from identical input
				// still carry different IDs.
				resultValue.RequestID = System.Guid.NewGuid();
            }
            catch (Exception ex)
            {
                // перехват перехваченной ошибки
                catchedException = ex;
            }

            // Runs outside the try, so it receives both the caught exception (null on success) and
            // the interceptor produced by BeforeBodyProcess.
            CExceptionService.AfterBodyProcess(ExceptionHandleMode, exceptionHandle, catchedException, exception, parameters, out resultException);

            return resultValue;
		}
		// * применение результатов ответа на запрос * 
		public static void ResponseResultApply(
            object iResponseResult, 
            SApplicationData iApplicationData, 
            SUserData iUserData,
			Dictionary<string, SFileInfo> iContentMainFileLastVersions, 
            SApplicationStatistics iStatistics,
			Dictionary<string, SFileInfo> iLocalFiles, 
            Dictionary<string, SFileInfo> iInstalledFiles,
            ManualResetEvent iDisposeEvent, 
			List<CException> iServerExceptions, 
            ref bool ioDisposeBeginning)
		{
            #region Служебная секция
            // стандартная инициализация
            const MethodErrorHandleTypesEnum ExceptionHandleMode = MethodErrorHandleTypesEnum.WrapException;
            IExceptionHandle exceptionHandle = null;

            // таблица параметров метода, передаются в обработчик ошибок
            var parameters = new object[,]
                {
                    { "iResponseResult", iResponseResult },
                    { "iApplicationData", iApplicationData },
                    { "iUserData", iUserData },
                    { "iContentMainFileLastVersions", iContentMainFileLastVersions },
                    { "iStatistics", iStatistics },
                    { "iLocalFiles", iLocalFiles },
                    { "iInstalledFiles", iInstalledFiles },
                    { "iDisposeEvent", iDisposeEvent },
                    { "iServerExceptions", iServerExceptions },
                    { "ioDisposeBeginning", ioDisposeBeginning },
                };

            var methodOwnerType = typeof(CContentSyncRequestLogic);
            // The ref parameter appears as System.Boolean in this hand-written signature.
            const string methodName = "ResponseResultApply(System.Object, GarviViaCommonLogicDecl1.SApplicationData, GarviViaCommonLogicDecl1.SUserData, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, GarviViaCommonLogicDecl1.SApplicationStatistics, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Threading.ManualResetEvent, System.Collections.Generic.List<GalroRio.CException>, System.Boolean)";

            // перехваченное исключение
            Exception catchedException = null;
            // свернутое исключение
            CException resultException = null;

            // перехватчик ошибок
            CException exception = null;
            #endregion

            try
            {
                // обработка по умолчанию
                CExceptionService.BeforeBodyProcess(ExceptionHandleMode, exceptionHandle, methodOwnerType, methodName, out exception);

                // основной код
                if (iResponseResult != null)
                {
                    // A non-null result must be an SContentSync1Result. Any other type throws
                    // InvalidCastException, which is caught below, and nothing is saved.
                    SContentSync1Result lResult = (SContentSync1Result)iResponseResult;

                    // Main files are saved first. Both calls receive the same dictionaries, so
                    // ContentDownload works on whatever state ContentMainFilesSave left in
                    // iLocalFiles and iContentMainFileLastVersions.
                    CCommon.ContentMainFilesSave(iStatistics, iLocalFiles, lResult.ContentMainFiles, iContentMainFileLastVersions);

                    // ioDisposeBeginning is passed by ref so the download can report a dispose
                    // start back to the caller. The parameters table above boxed the value at
                    // entry, so the error handler sees the entry value, not any updated one.
                    CCommon.ContentDownload(iStatistics, iLocalFiles, iInstalledFiles, iUserData.ID, iApplicationData.DeviceID, 
                        iContentMainFileLastVersions, iDisposeEvent, iServerExceptions, ref ioDisposeBeginning);
                }
            }
            catch (Exception ex)
            {
                // перехват перехваченной ошибки
                catchedException = ex;
            }

            // A null response result skips the body entirely but still passes through
            // AfterBodyProcess with no exception.
            CExceptionService.AfterBodyProcess(ExceptionHandleMode, exceptionHandle, catchedException, exception, parameters, out resultException);
		}
	}
}
