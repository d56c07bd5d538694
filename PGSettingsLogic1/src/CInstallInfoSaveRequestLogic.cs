/*
 * Builds the request that reports install-referral data to the server. RequestGet copies the
 * advertising ID, creation timestamp, first application version, limit-advertising flag and any
 * referral parameters from an SReferrerTrack into SInstallInfoSave1Params. It attaches the common
 * request info and wraps everything in an SUniqueRequest addressed to the server handler by name.
 */
using System;

using AIPortableApplicationService1;
using AIPortableService2;
using GarviViaCommonLogicDecl1;
using ElvaNix;
using CALTARIOClientLibraryDecl1;

using GalroRio;

namespace PGSettingsLogic1
{
    /// <summary>
    /// Holds no fields; everything comes in through the three parameters.
    /// </summary>
    static class CInstallInfoSaveRequestLogic
    {
        // * конструирование объекта запроса * тело *
        public static SUniqueRequest RequestGet(
            SApplicationData iApplicationData,
            SUserData iUserData,
            SReferrerTrack iReferrerTrack)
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
                    { "iReferrerTrack", iReferrerTrack },
                };

            var methodOwnerType = typeof(CInstallInfoSaveRequestLogic);
            const string methodName = "RequestGet(GarviViaCommonLogicDecl1.SApplicationData, GarviViaCommonLogicDecl1.SUserData, AIPortableApplicationService1.SReferrerTrack)";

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
                SInstallInfoSave1Params lParams = new SInstallInfoSave1Params();

                // Device and user IDs identify the caller; a null iApplicationData or iUserData
                // throws here and is caught.
                lParams.RequestInfo = CCommon.ClientRequestInfoGet(iApplicationData.DeviceID, iUserData.ID);
                
                lParams.InstallInfoAdvertisingID = iReferrerTrack.AdvertisingID;
                lParams.InstallInfoCreationTimestamp = iReferrerTrack.CreationTimestamp;
                // A null AppVersion leaves the first-version field unassigned; otherwise its
                // ToString form is sent.
                if (iReferrerTrack.AppVersion != null)
                {
                    lParams.InstallInfoFirstAppVersion = iReferrerTrack.AppVersion.ToString();
                }
                lParams.InstallInfoLimitAdvertisingIDUsage = iReferrerTrack.LimitAdvertisingIDUsage;
                // Null Params adds nothing. Otherwise each pair becomes one entry with the key as
                // name and the value as value, so two pairs give two entries.
                if (iReferrerTrack.Params != null)
                {
                    foreach (var lPair in iReferrerTrack.Params)
                    {
                        SInstallInfoSave1ParamsInstallParamData lInstallParamData = new SInstallInfoSave1ParamsInstallParamData();
                        lInstallParamData.ParamName = lPair.Key;
                        lInstallParamData.ParamValue = lPair.Value;
                        // The list is not created in this method, so Add depends on
                        // SInstallInfoSave1Params supplying it.
                        lParams.InstallInfoParams.Add(lInstallParamData);
                    }
                }

                // конструирование запроса
                resultValue = new SUniqueRequest();
                resultValue.Params = lParams;

                resultValue.RequestName = null;
                resultValue.ServerUniqueLogicAssemblyName = "GarviViaServerLogic1";
                resultValue.ServerUniqueLogicClassName = "GarviViaServerLogic1.CInstallInfoSave1UniqueRequest";
                // A fresh Guid is created per call.
                resultValue.RequestID = System.Guid.NewGuid();
            }
            catch (Exception ex)
            {
                // перехват перехваченной ошибки
                catchedException = ex;
            }

            CExceptionService.AfterBodyProcess(ExceptionHandleMode, exceptionHandle, catchedException, exception, parameters, out resultException);
            
            // Returns null when any step threw, for example on a null iReferrerTrack, provided
            // AfterBodyProcess returns normally.
            return resultValue;
        }
    }
}
