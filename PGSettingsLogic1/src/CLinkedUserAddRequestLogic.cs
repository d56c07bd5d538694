/*
 * Adds a linked user to the current user through the server. RequestParamsGet packs the device ID,
 * the current user ID, the linked application ID and converted authentication data into
 * SLinkedUserAdd1Params. ResponseResultApply reads those params back from the same request object.
 * On a successful result it records the new linked user in CurrentUser.LinkedUsers and returns its
 * ID. The outcome is returned through an out parameter, with Error standing for a missing or
 * wrongly typed result.
 */
using System;

using GarviViaCommonLogicDecl1;

using PGUserDataDecl1;
using PGUserDecl1;

using CALTARIOClientLibraryDecl1;

using GalroRio;

namespace PGSettingsLogic1
{
    /// <summary>
    /// Holds no fields; the only state it changes is CurrentUser.LinkedUsers on the application
    /// data passed in.
    /// </summary>
    static class CLinkedUserAddRequestLogic
    {
        // * конструирование объекта запроса * тело *
        public static SUniqueRequest RequestParamsGet(
            SApplicationData iApplicationData,
            SAuthentication iAuthentication,
            Guid iLinkedUserApplicationID)
        {
            #region Служебная секция
            // стандартная инициализация
            const MethodErrorHandleTypesEnum ExceptionHandleMode = MethodErrorHandleTypesEnum.WrapException;
            IExceptionHandle exceptionHandle = null;

            // таблица параметров метода, передаются в обработчик ошибок
            var parameters = new object[,]
                {
                    { "iApplicationData", iApplicationData },
                    { "iAuthentication", iAuthentication },
                    { "iLinkedUserApplicationID", iLinkedUserApplicationID },
                };

            var methodOwnerType = typeof(CLinkedUserAddRequestLogic);
            const string methodName = "RequestParamsGet(GarviViaCommonLogicDecl1.SApplicationData, PGUserDataDecl1.SAuthentication, System.Guid)";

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
                SLinkedUserAdd1Params lParams = new SLinkedUserAdd1Params();
                // The user ID is taken from iApplicationData.CurrentUser, not from a parameter,
                // and this uses the ClientRequestInfo2Get variant.
                lParams.RequestInfo = CCommon.ClientRequestInfo2Get(iApplicationData.DeviceID, iApplicationData.CurrentUser.ID);
                lParams.LinkedUserApplicationID = iLinkedUserApplicationID;
                // The authentication type is converted to the request's enum through CEnumConvert;
                // the other-system user ID is copied unchanged.
                lParams.AuthenticationType = CEnumConvert.LinkedUserAddAuthenticationTypeConvert(iAuthentication.Type);
                lParams.OtherSystemUserID = iAuthentication.OtherSystemUserID;

                // конструирование запроса
                resultValue = new SUniqueRequest();
                // Properties are set in a different order than in the other builders, which does
                // not matter because each assignment is independent.
                resultValue.RequestID = System.Guid.NewGuid();
                resultValue.ServerUniqueLogicAssemblyName = "PGUserManager1";
                resultValue.ServerUniqueLogicClassName = "PGUserManager1.CLinkedUserAdd1UniqueRequest";
                resultValue.RequestName = null;
                resultValue.Params = lParams;
            }
            catch (Exception ex)
            {
                // перехват перехваченной ошибки
                catchedException = ex;
            }

            CExceptionService.AfterBodyProcess(ExceptionHandleMode, exceptionHandle, catchedException, exception, parameters, out resultException);

            return resultValue;
        }
        /// <summary>
        /// Expects iRequest to be the request built by RequestParamsGet, because its Params are
        /// cast back to SLinkedUserAdd1Params to read the linked application ID.
        /// </summary>
        public static void ResponseResultApply(
            SUniqueRequest iRequest,
            SUniqueResponse iResponse,
            SApplicationData iApplicationData,
            out Guid? oUserID,
            out LinkedUserAdd1ResultsEnum oResultType)
        {
            #region Служебная секция
            // стандартная инициализация
            const MethodErrorHandleTypesEnum ExceptionHandleMode = MethodErrorHandleTypesEnum.WrapException;
            IExceptionHandle exceptionHandle = null;

            // таблица параметров метода, передаются в обработчик ошибок
            var parameters = new object[,]
                {
                    { "iRequest", iRequest },
                    { "iResponse", iResponse },
                    { "iApplicationData", iApplicationData },
                };

            var methodOwnerType = typeof(CLinkedUserAddRequestLogic);
            const string methodName = "ResponseResultApply(CALTARIOClientLibraryDecl1.SUniqueRequest, CALTARIOClientLibraryDecl1.SUniqueResponse, GarviViaCommonLogicDecl1.SApplicationData, System.Nullable<System.Guid>, PGUserDecl1.LinkedUserAdd1ResultsEnum)";

            // перехваченное исключение
            Exception catchedException = null;
            // свернутое исключение
            CException resultException = null;

            // перехватчик ошибок
            CException exception = null;
            #endregion

            // Both outs are assigned before the try, so they hold null and None even when the body
            // throws. None survives only if an exception stops the body before the result type is
            // set.
            oUserID = null;
            oResultType = LinkedUserAdd1ResultsEnum.None;
            try
            {
                // обработка по умолчанию
                CExceptionService.BeforeBodyProcess(ExceptionHandleMode, exceptionHandle, methodOwnerType, methodName, out exception);

                // основной код

                SLinkedUserAdd1Params lParams = (SLinkedUserAdd1Params)iRequest.Params;

                // A null response, or a Result of another type, leaves lResult null, because the
                // as operator yields null instead of throwing.
                SLinkedUserAdd1Result lResult = null;
                if (iResponse != null)
                {
                    lResult = iResponse.Result as SLinkedUserAdd1Result;
                }

                // Only Success records a linked user; any other result type is returned with
                // oUserID left null.
                if (lResult != null
                    && lResult.ResultType == LinkedUserAdd1ResultsEnum.Success)
                {
                    oUserID = lResult.LinkedUserID;

                    SLinkedUser lUser = new SLinkedUser();
                    lUser.LinkedUserID = oUserID.Value;
                    lUser.LinkedUserApplicationID = lParams.LinkedUserApplicationID;
                    // The new entry is keyed by the linked user ID. If this add throws, oUserID
                    // already holds the ID while oResultType stays None.
                    iApplicationData.CurrentUser.LinkedUsers.Add(lUser.LinkedUserID, lUser);
                }

                // A missing result is reported as Error, so a null iResponse gives a null oUserID
                // and Error.
                if (lResult == null)
                {
                    oResultType = LinkedUserAdd1ResultsEnum.Error;
                }
                else
                {
                    oResultType = lResult.ResultType;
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
