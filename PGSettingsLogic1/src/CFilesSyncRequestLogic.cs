/*
 * Synchronizes user files with the server in two phases. RequestGet describes the local files
 * through CCommon.AllLocalFileInfosGet and builds an SUniqueRequest for the server's file-sync
 * handler. ResponseResultApply takes the server's answer, records server file IDs, and downloads
 * the files the server lists. It then uploads the files the server asks for, unless a dispose has
 * begun or the current user has the debug user ID. The ref flags let the download and upload steps
 * report a dispose start and a settings change back to the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using PGFileDecl1;
using GarviViaCommonLogicDecl1;

using CALTARIOClientLibraryDecl1;
using GalroRio;

namespace PGSettingsLogic1
{
    /// <summary>
    /// Holds no fields; all state is passed in, and the ref flags are written straight into the
    /// caller's variables.
    /// </summary>
    static class CFilesSyncRequestLogic
    {
        // * конструирование объекта запроса *
        public static SUniqueRequest RequestGet(
            Guid iCurrentDeviceID,
            SUserData iUserData,
            List<SUserData> iLinkedUsers,
            Dictionary<string, Guid> iServerFiles,
            Dictionary<string, SFileInfo> iLocalFiles,
            Dictionary<Guid, SFileInfo> iAllLocalFileInfosByID)
        {
            #region Служебная секция
            // стандартная инициализация
            const MethodErrorHandleTypesEnum ExceptionHandleMode = MethodErrorHandleTypesEnum.WrapException;
            IExceptionHandle exceptionHandle = null;
            // Values are boxed into this table at entry, so the error handler gets the ref flags
            // as they were before any step changed them.
            var parameters = new object[,]
                {
                    { "iCurrentDeviceID", iCurrentDeviceID },
                    { "iUserData", iUserData },
                    { "iLinkedUsers", iLinkedUsers },
                    { "iServerFiles", iServerFiles },
                    { "iLocalFiles", iLocalFiles },
                    { "iAllLocalFileInfosByID", iAllLocalFileInfosByID },
                };

            var methodOwnerType = typeof(CFilesSyncRequestLogic);
            const string methodName = "RequestGet(System.Guid, GarviViaCommonLogicDecl1.SUserData, System.Collections.Generic.List<GarviViaCommonLogicDecl1.SUserData>, System.Collections.Generic.Dictionary<System.String, System.Guid>, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.Guid, GarviViaCommonLogicDecl1.SFileInfo>)";

            // возвращаемое значение
            SUniqueRequest resultValue = null;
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

                // конструирование параметров вызова
                SFilesSync2Params lParams = new SFilesSync2Params();

                // The device Guid comes straight from iCurrentDeviceID rather than from
                // application data, and this uses the ClientRequestInfo2Get variant; a null
                // iUserData throws here.
                lParams.RequestInfo = CCommon.ClientRequestInfo2Get(iCurrentDeviceID, iUserData.ID);

                // The file list is assembled from the server ID map, the local files, the current
                // and linked users, and the Guid-keyed index. All five are passed on as they are.
                lParams.Files = CCommon.AllLocalFileInfosGet(
                    iServerFiles,
                    iLocalFiles,
                    iUserData,
                    iLinkedUsers,
                    iAllLocalFileInfosByID);

                // конструирование запроса
                resultValue = new SUniqueRequest();
                resultValue.Params = lParams;

                resultValue.RequestName = null;
                resultValue.ServerUniqueLogicAssemblyName = "PGFileManager1";
                resultValue.ServerUniqueLogicClassName = "PGFileManager1.CFilesSync2UniqueRequest";
                // A fresh Guid is created per call.
                resultValue.RequestID = System.Guid.NewGuid();
            }
            catch (Exception ex)
            {
                // перехват перехваченной ошибки
                catchedException = ex;
            }

            CExceptionService.AfterBodyProcess(ExceptionHandleMode, exceptionHandle, catchedException, exception, parameters, out resultException);

            // Returns null if any step above threw and AfterBodyProcess returned normally.
            return resultValue;
        }
        // * применение результатов ответа на запрос * 
        public static void ResponseResultApply(
            object iResponseResult,
            string iDefaultContentShortID,
            SApplicationData iApplicationData,
            SUserData iUserData,
            SApplicationStatistics iStatistics,
            Dictionary<string, SFileInfo> iLocalFiles,
            Dictionary<string, Guid> iServerFiles,
            Dictionary<Guid, SFileInfo> iAllLocalFileInfosByID,
            ManualResetEvent iDisposeEvent,
            List<CException> iServerExceptions,
            ref bool ioDisposeBeginning,
            ref bool ioSettingsUpdate)
        {
            #region Служебная секция

            // стандартная инициализация
            const MethodErrorHandleTypesEnum ExceptionHandleMode = MethodErrorHandleTypesEnum.WrapException;
            IExceptionHandle exceptionHandle = null;
            var parameters = new object[,]
                {
                    { "iResponseResult", iResponseResult },
                    { "iDefaultContentShortID", iDefaultContentShortID },
                    { "iApplicationData", iApplicationData },
                    { "iUserData", iUserData },
                    { "iStatistics", iStatistics },
                    { "iLocalFiles", iLocalFiles },
                    { "iServerFiles", iServerFiles },
                    { "iAllLocalFileInfosByID", iAllLocalFileInfosByID },
                    { "iDisposeEvent", iDisposeEvent },
                    { "iServerExceptions", iServerExceptions },
                    { "ioDisposeBeginning", ioDisposeBeginning },
                    { "ioSettingsUpdate", ioSettingsUpdate },
                };

            var methodOwnerType = typeof(CFilesSyncRequestLogic);
            const string methodName = "ResponseResultApply(System.Object, System.String, GarviViaCommonLogicDecl1.SApplicationData, GarviViaCommonLogicDecl1.SUserData, GarviViaCommonLogicDecl1.SApplicationStatistics, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, System.Guid>, System.Collections.Generic.Dictionary<System.Guid, GarviViaCommonLogicDecl1.SFileInfo>, System.Threading.ManualResetEvent, System.Collections.Generic.List<GalroRio.CException>, System.Boolean, System.Boolean)";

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
                SFilesSync2Result lResult = (SFilesSync2Result)iResponseResult;

                // iServerFiles may be null. In that case no server IDs are recorded, but download
                // and upload still run with the null map passed on.
                if (iServerFiles != null)
                {
                    // Server IDs are saved before any transfer, so FilesUpload later receives an
                    // iServerFiles map already updated from DownloadFiles, UploadFiles and
                    // FileWithoutIDs.
                    CCommon.ServerFileIDsSave(
                        iServerFiles,
                        lResult.DownloadFiles,
                        lResult.UploadFiles,
                        lResult.FileWithoutIDs,
                        iDefaultContentShortID);
                }

                // Download always runs once the cast succeeds. It identifies the user through
                // iApplicationData.CurrentUser.ID and may change ioDisposeBeginning and
                // ioSettingsUpdate through ref.
                CCommon.FilesDownload(
                    iStatistics,
                    iLocalFiles,
                    lResult.DownloadFiles,
                    iDefaultContentShortID,
                    iApplicationData.CurrentUser.ID,
                    iApplicationData.DeviceID,
                    iDisposeEvent,
                    iServerExceptions,
                    ref ioDisposeBeginning,
                    ref ioSettingsUpdate);

                // Checked after the download, so a dispose started during download stops the
                // upload. For example, if FilesDownload leaves ioDisposeBeginning true, control
                // goes straight to AfterBodyProcess.
                if (!ioDisposeBeginning)
                {
                    // Upload is skipped for the user whose ID equals
                    // CSettingsLogicConst.DEBUD_USERID, although the download above still ran for
                    // that user.
                    if (iApplicationData.CurrentUser.ID != CSettingsLogicConst.DEBUD_USERID)
                    {
                        // Upload receives iUserData.ID, the server's UploadFiles list and the
                        // Guid-keyed index of local file infos. It can also set
                        // ioDisposeBeginning.
                        CCommon.FilesUpload(
                            iStatistics,
                            iLocalFiles,
                            iServerFiles,
                            iUserData.ID,
                            iApplicationData.DeviceID,
                            iDefaultContentShortID,
                            lResult.UploadFiles,
                            iAllLocalFileInfosByID,
                            iDisposeEvent,
                            iServerExceptions,
                            ref ioDisposeBeginning);
                    }
                }
            }
            catch (Exception ex)
            {
                // перехват перехваченной ошибки
                catchedException = ex;
            }

            // Any flag a step already changed through ref stays changed even when an exception was
            // caught, since ref writes land directly in the caller's variables.
            CExceptionService.AfterBodyProcess(ExceptionHandleMode, exceptionHandle, catchedException, exception, parameters, out resultException);
        }
    }
}
