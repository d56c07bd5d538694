/*
 * Fetches debug parameters from the server and applies each one as an application parameter.
 * RequestGet fills an SDebugParamsGet1Params with the application constant, the device ID and the
 * user ID, and wraps it in an SUniqueRequest naming the server handler. ResponseResultApply casts
 * the returned object and passes every key and value to CApplication.ApplicationParameterSet. Both
 * bodies run between BeforeBodyProcess and AfterBodyProcess, with exceptions caught and handed to
 * the latter.
 */
using System;

using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using ElvaNix;
using CALTARIOClientLibraryDecl1;

using GalroRio;
using AIPortableService2;

namespace PGSettingsLogic1
{
    // * класс логики, отвечающей за конструирование запроса 'DebugParamsGet1' и применение его результата * 
    public static class CDebugParamsGetRequestLogic
    {
        // * конструирование объекта запроса *
        public static SUniqueRequest RequestGet(
            SApplicationData iApplicationData,
            SUserData iUserData)
        {
            #region Служебная секция
            // стандартная инициализация
            const MethodErrorHandleTypesEnum ExceptionHandleMode = MethodErrorHandleTypesEnum.WrapException;
            IExceptionHandle exceptionHandle = null;

            // таблица параметров метода, передаются в обработчик ошибок
            var parameters = new object[,]
                {
                    { "iApplicationData", iApplicationData },
                    { "iUserData", iUserData },
                };

            // The owner type and the signature string below identify this method to the error
            // service.
            var methodOwnerType = typeof(CDebugParamsGetRequestLogic);
            const string methodName = "RequestGet(GarviViaCommonLogicDecl1.SApplicationData, GarviViaCommonLogicDecl1.SUserData)";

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
                SDebugParamsGet1Params lParams = new SDebugParamsGet1Params();
                // No RequestInfo object is built here. The application ID comes from
                // CPolyglotConst, and the device and user IDs are copied as they are; a null
                // iApplicationData or iUserData throws and is caught.
                lParams.ApplicationID = CPolyglotConst.APPLICATION_ID;
                lParams.DeviceID = iApplicationData.DeviceID;
                lParams.UserID = iUserData.ID;

                // конструирование запроса
                resultValue = new SUniqueRequest();
                resultValue.Params = lParams;

                resultValue.RequestName = null;
                // The handler lives in a different server assembly from the content and file
                // requests, so both strings must match that assembly's class exactly.
                resultValue.ServerUniqueLogicAssemblyName = "GarviViaServerLogic1";
                resultValue.ServerUniqueLogicClassName = "GarviViaServerLogic1.CDebugParamsGet1UniqueRequest";
                // A fresh Guid is created per call, so repeated requests never share an ID.
                resultValue.RequestID = System.Guid.NewGuid();
            }
            catch (Exception ex)
            {
                // перехват перехваченной ошибки
                catchedException = ex;
            }

            CExceptionService.AfterBodyProcess(ExceptionHandleMode, exceptionHandle, catchedException, exception, parameters, out resultException);

            // Returns null when any step above threw and AfterBodyProcess returned normally.
            return resultValue;
        }
        // * применение результатов ответа на запрос * 
        public static void ResponseResultApply(
            object iResponseResult)
        {
            #region Служебная секция
            // стандартная инициализация
            const MethodErrorHandleTypesEnum ExceptionHandleMode = MethodErrorHandleTypesEnum.WrapException;
            IExceptionHandle exceptionHandle = null;

            // таблица параметров метода, передаются в обработчик ошибок
            var parameters = new object[,]
                {
                    { "iResponseResult", iResponseResult },
                };

            var methodOwnerType = typeof(CDebugParamsGetRequestLogic);
            const string methodName = "ResponseResultApply(System.Object)";

            // перехваченное исключение
            Exception catchedException = null;
            // свернутое исключение
            CException resultException = null;

            // перехватчик ошибок
            CException exception = null;
            #endregion

            // The response is not checked for null first. A null or wrongly typed result fails at
            // the cast or at the loop and is caught below.
            try
            {
                // обработка по умолчанию
                CExceptionService.BeforeBodyProcess(ExceptionHandleMode, exceptionHandle, methodOwnerType, methodName, out exception);

                // основной код

                SDebugParamsGet1Result lResult = (SDebugParamsGet1Result)iResponseResult;

                // Parameters are applied one at a time, in the order the collection enumerates
                // them. If one set throws, those before it stay applied and the rest are skipped.
                foreach (var lParamPair in lResult.DebugParams)
                {
                    // Each key and value is passed unchanged; what a key means is decided inside
                    // ApplicationParameterSet.
                    CApplication.ApplicationParameterSet(lParamPair.Key, lParamPair.Value);
                }
            }
            catch (Exception ex)
            {
                // перехват перехваченной ошибки
                catchedException = ex;
            }

            // Reached on both success and failure, since the catch above only records the
            // exception.
            CExceptionService.AfterBodyProcess(ExceptionHandleMode, exceptionHandle, catchedException, exception, parameters, out resultException);
        }
    }
}
