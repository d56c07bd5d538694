/*
 * Asks the server for its current date and stores how far the server clock is from the client
 * clock. RequestGet builds an SUniqueRequest with no params that names a server-side logic class
 * by assembly and class name. ResponseResultApply takes the reply, reads its ServerDate and saves
 * the server-minus-client UTC difference on the application data. Both methods run their body
 * between CExceptionService.BeforeBodyProcess and AfterBodyProcess. Any exception caught in the
 * body is handed to AfterBodyProcess instead of being thrown from here.
 */
using System;
#region Package Link
using GalroRio;
using GarviViaCommonLogicDecl1;
using ElvaNix;
using CALTARIOClientLibraryDecl1;
#endregion

namespace PGSettingsLogic1
{
    #region Class CServerDateGetRequestLogic
    internal static class CServerDateGetRequestLogic
    {
        #region Methods
        #region RequestGet
        /// <summary>
        /// Get response result for CServerDateGet.
        /// </summary>
        /// <param name="returns">Created params.</param>
        public static SUniqueRequest RequestGet()
        {
            IExceptionHandle exceptionHandle = null;

            object[,] arrInputParams = null;

            Type callerType = typeof(CServerDateGetRequestLogic);
            string callerMethodName = "RequestGet()";

            SUniqueRequest returns = null;
            Exception exceptionMethod = null;
            CException exception = null;

            CException exceptionLogging = null;

            try
            {
                // Initialize exception logging
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcessHandle, exceptionHandle, callerType, callerMethodName, out exceptionLogging);

                // RequestID comes from Guid.NewGuid on every call, so each request built here
                // carries its own ID. Params and RequestName stay null.
                returns = new SUniqueRequest()
                {
                    Params = null,
                    RequestName = null,
                    ServerUniqueLogicAssemblyName = "GarviViaServerLogic1",
                    ServerUniqueLogicClassName = "GarviViaServerLogic1.CServerDateGet1UniqueRequest",
                    RequestID = Guid.NewGuid(),
                };
            }
            catch (Exception exceptionCatched)
            {
                // The exception is only recorded here; what happens to it is left to
                // AfterBodyProcess below.
                exceptionMethod = exceptionCatched;
            }
            // This sits after the try/catch, so it runs on both the success and the failure path.
            // On failure, returns may still be null when it is returned.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcessHandle, exceptionHandle, exceptionMethod, exceptionLogging, arrInputParams, exception);

            return returns;
        }
        #endregion

        #region ResponseResultApply
        /// <summary>
        /// Apply response result for CServerDateGet.
        /// </summary>
        /// <param name="iResponseResult">Response result. Parameter is not null.</param>
        public static void ResponseResultApply(
            object iResponseResult,
            SApplicationData iApplicationData)
        {
            IExceptionHandle exceptionHandle = null;

            object[,] arrInputParams =
            {
                { "iResponseResult", iResponseResult },
                { "iApplicationData", iApplicationData },
            };

            Type callerType = typeof(CServerDateGetRequestLogic);
            string callerMethodName = "ResponseResultApply(System.Object, GarviViaCommonLogicDecl1.SApplicationData)";

            Exception exceptionMethod = null;
            CException exception = null;

            CException exceptionLogging = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcessHandle, exceptionHandle, callerType, callerMethodName, out exceptionLogging);

                // A reply of any other type makes this cast throw, and the catch below receives
                // the exception.
                SServerDateGet1Result result = (SServerDateGet1Result)iResponseResult;

                // Both dates are compared in UTC; an Unspecified ServerDate is treated as local by
                // ToUniversalTime. Example: server 12:00:05 UTC and client 12:00:00 UTC store +5
                // seconds, so a server-side time can later be estimated as client UTC plus this
                // offset.
                iApplicationData.ServerDateMinusClientDate = result.ServerDate.ToUniversalTime().Subtract(DateTime.UtcNow);
            }
            catch (Exception exceptionCatched)
            {
                exceptionMethod = exceptionCatched;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcessHandle, exceptionHandle, exceptionMethod, exceptionLogging, arrInputParams, exception);
        }
        #endregion
        #endregion
    }
    #endregion
}
