/*
 * Asks the server for the newest, oldest and critical application versions and stores them on
 * SApplicationData. RequestGet sends the common request info together with the running
 * application's version. ResponseResultApply converts each returned version string into an
 * SVersion. It sets LastApplicationVersion and OldestApplicationVersion, using null when the
 * server sends none, and replaces the contents of CriticalApplicationVersions. Both methods pass
 * any exception from their body to AfterBodyProcess.
 */
using AIPortableService2;

using PGApplicationDecl1;
using GarviViaCommonLogicDecl1;
using CALTARIOClientLibraryDecl1;

using GalroRio;

namespace PGSettingsLogic1
{
    /// <summary>
    /// Holds no fields; results are written into the SApplicationData passed in.
    /// </summary>
    static class CLastApplicationVersionGetRequestLogic
    {
        // * конструирование объекта запроса * тело *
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

            var methodOwnerType = typeof(CLastApplicationVersionGetRequestLogic);
            const string methodName = "RequestGet(GarviViaCommonLogicDecl1.SApplicationData, GarviViaCommonLogicDecl1.SUserData)";

            // возвращаемое значение
            SUniqueRequest resultValue = null;
            // перехваченное исключение
            System.Exception catchedException = null;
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
                SLastApplicationVersionGet1Params lParams = new SLastApplicationVersionGet1Params();
                lParams.RequestInfo = CCommon.ClientRequestInfoGet(iApplicationData.DeviceID, iUserData.ID);
                // The current version is read from ApplicationVersionData; if that is null this
                // throws and no request is returned.
                lParams.ApplicationVersion = iApplicationData.ApplicationVersionData.Version;

                // конструирование запроса
                resultValue = new SUniqueRequest();
                resultValue.Params = lParams;

                resultValue.RequestName = null;
                resultValue.ServerUniqueLogicAssemblyName = "PGApplicationManager1";
                resultValue.ServerUniqueLogicClassName = "PGApplicationManager1.CLastApplicationVersionGet1UniqueRequest";
                // A fresh Guid is created per call.
                resultValue.RequestID = System.Guid.NewGuid();
            }
            catch (System.Exception ex)
            {
                // перехват перехваченной ошибки
                catchedException = ex;
            }

            CExceptionService.AfterBodyProcess(ExceptionHandleMode, exceptionHandle, catchedException, exception, parameters, out resultException);

            return resultValue;
        }

        // * применение результатов ответа на запрос * 
        public static void ResponseResultApply(
            object iResponseResult, 
            SApplicationData iApplicationData)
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
                };

            var methodOwnerType = typeof(CLastApplicationVersionGetRequestLogic);
            const string methodName = "ResponseResultApply(System.Object, GarviViaCommonLogicDecl1.SApplicationData)";

            // перехваченное исключение
            System.Exception catchedException = null;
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

                SLastApplicationVersionGet1Result lResult = (SLastApplicationVersionGet1Result)iResponseResult;
                // A null string maps to null rather than to an SVersion, so a missing value clears
                // an earlier one instead of keeping it.
                if (lResult.LastVersion == null)
                {
                    iApplicationData.LastApplicationVersion = null;
                }
                else
                {
                    // The SVersion is built from the returned string. If construction throws, the
                    // oldest and critical versions keep their previous values.
                    iApplicationData.LastApplicationVersion = new AIPortableService2.SVersion(lResult.LastVersion);
                }
                // Handled the same way, but it runs after LastApplicationVersion has already been
                // set, so a failure here leaves the last version updated and the rest unchanged.
                if (lResult.OldestVersion == null)
                {
                    iApplicationData.OldestApplicationVersion = null;
                }
                else
                {
                    iApplicationData.OldestApplicationVersion = new AIPortableService2.SVersion(lResult.OldestVersion);
                }
                // The list is cleared before refilling, so it ends with exactly the server's
                // versions in response order; an old list of four and a response of two leave two
                // entries. If CriticalVersions is null, the loop throws after the clear and the
                // list stays empty.
                iApplicationData.CriticalApplicationVersions.Clear();
                foreach (string lVersion in lResult.CriticalVersions)
                {
                    iApplicationData.CriticalApplicationVersions.Add(new AIPortableService2.SVersion(lVersion));
                }
            }
            catch (System.Exception ex)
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
