using System;
#region Package Link
using GalroRio;
using GarviViaCommonLogicDecl1;
using PGSpecialOfferDecl1;
using CALTARIOClientLibraryDecl1;
#endregion

namespace PGSettingsLogic1
{
    #region Class CSpecialOffersGetRequestLogic
    /// <summary>
    /// Builds the special-offers request for the current device and user.
    /// </summary>
    internal static class CSpecialOffersGetRequestLogic
    {
        #region Methods
        #region RequestGet
        /// <summary>
        /// Get response result for CSpecialOffersGet.
        /// </summary>
        /// <param name="returns">Created params. Returns is not null. </param>
        /// <param name="iApplicationData">Данные приложения.</param>
        /// <param name="iUserData">Данные пользователя.</param>
        public static SUniqueRequest RequestGet(
            SApplicationData iApplicationData, 
            SUserData iUserData)
        {
            IExceptionHandle exceptionHandle = null;

            object[,] arrInputParams =
            {
                { "iApplicationData", iApplicationData },
                { "iUserData", iUserData },
            };

            Type callerType = typeof(CSpecialOffersGetRequestLogic);
            string callerMethodName = "RequestGet(GarviViaCommonLogicDecl1.SApplicationData, GarviViaCommonLogicDecl1.SUserData)";

            SUniqueRequest returns = null;
            Exception exceptionMethod = null;
            CException exception = null;

            CException exceptionLogging = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcessHandle, exceptionHandle, callerType, callerMethodName, out exceptionLogging);

                // The request info ties the request to this device and user; both arguments must
                // be non-null, otherwise the exception goes to AfterBodyProcess and null is
                // returned.
                SSpecialOffersGet4Params uniqueParams = 
                   new SSpecialOffersGet4Params()
                   {
                       RequestInfo = CCommon.ClientRequestInfo2Get(iApplicationData.DeviceID, iUserData.ID),
                   };
                // UniqueParams
                returns = new SUniqueRequest()
                {
                    Params = uniqueParams,
                    RequestName = null,
                    ServerUniqueLogicAssemblyName = "PGSpecialOfferManager1",
                    ServerUniqueLogicClassName = "PGSpecialOfferManager1.CSpecialOffersGet4UniqueRequest",
                    RequestID = Guid.NewGuid(),
                };
            }
            catch (Exception exceptionCatched)
            {
                exceptionMethod = exceptionCatched;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcessHandle, exceptionHandle, exceptionMethod, exceptionLogging, arrInputParams, exception);

            return returns;
        }
        #endregion
        #endregion
    }
    #endregion
}
