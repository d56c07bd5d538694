/*
 * Builds the request that asks the server for special offers and later copies the server's reply
 * into the application data. RequestGet wraps the device and user request info in a unique request
 * that names a server-side assembly and class, and gives it a fresh random RequestID.
 * ResponseResultApply casts the reply and rebuilds the application's offer list from it. Both
 * methods follow the same pattern: BeforeBodyProcess, then the body in a try, with any caught
 * exception stored and handed to AfterBodyProcess together with the input parameters.
 */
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
    /// Builds the special-offers request for the current device and user and applies its reply.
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

            // The parameter names and values are collected up front so AfterBodyProcess can report
            // them along with any exception from the body.
            object[,] arrInputParams =
            {
                { "iApplicationData", iApplicationData },
                { "iUserData", iUserData },
            };

            Type callerType = typeof(CSpecialOffersGetRequestLogic);
            // This signature string, together with callerType, identifies the method to
            // BeforeBodyProcess.
            string callerMethodName = "RequestGet(GarviViaCommonLogicDecl1.SApplicationData, GarviViaCommonLogicDecl1.SUserData)";

            // Stays null if building the request throws, so callers get null on failure.
            SUniqueRequest returns = null;
            Exception exceptionMethod = null;
            // Nothing in this method assigns this variable, so AfterBodyProcess always receives
            // null for it here.
            CException exception = null;

            CException exceptionLogging = null;

            try
            {
                // Runs before the body and outputs exceptionLogging, which is passed on to
                // AfterBodyProcess at the end.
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
                // The exception is stored rather than rethrown here, so control always reaches
                // AfterBodyProcess.
                exceptionMethod = exceptionCatched;
            }
            // Runs on both paths; exceptionMethod is null when the body finished without error.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ProcessHandle, exceptionHandle, exceptionMethod, exceptionLogging, arrInputParams, exception);

            // Either the fully built request or null, since returns is assigned only in the last
            // step of the try.
            return returns;
        }
        #endregion
        #region ResponseResultApply
        /// <summary>
        /// Replaces the offers kept in the application data with those of the reply.
        /// </summary>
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

            Type callerType = typeof(CSpecialOffersGetRequestLogic);
            string callerMethodName = "ResponseResultApply(System.Object, GarviViaCommonLogicDecl1.SApplicationData)";

            Exception exceptionMethod = null;
            CException exception = null;

            CException exceptionLogging = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ProcessHandle, exceptionHandle, callerType, callerMethodName, out exceptionLogging);

                // The cast comes before Clear, so a reply of the wrong type throws
                // InvalidCastException and leaves the stored offers untouched. A null reply passes
                // the cast but fails at result.SpecialOffers, which is also before Clear.
                SSpecialOffersGet4Result result = (SSpecialOffersGet4Result)iResponseResult;

                // The list is emptied, not merged, so offers missing from the reply disappear and
                // an empty reply leaves no offers. If a later step throws, the list holds only the
                // offers copied before the failure.
                iApplicationData.SpecialOffers.Clear();
                foreach (SSpecialOffersGet4SpecialOffer portableSpecialOffer in result.SpecialOffers)
                {
                    // Each offer is copied field by field into the local type. Only Type goes
                    // through an enum conversion; every other field is assigned as is.
                    PGUserDataDecl1.SSpecialOffer specialOffer = new PGUserDataDecl1.SSpecialOffer();
                    specialOffer.ID = portableSpecialOffer.ID;
                    specialOffer.IsActive = portableSpecialOffer.IsActive;
                    specialOffer.BeginDate = portableSpecialOffer.BeginDate;
                    specialOffer.EndDate = portableSpecialOffer.EndDate;
                    specialOffer.Type = CEnumConvert.SpecialOfferTypeConvert(portableSpecialOffer.Type);
                    specialOffer.Caption = portableSpecialOffer.Caption;
                    specialOffer.Description = portableSpecialOffer.Description;
                    specialOffer.Percent = portableSpecialOffer.Percent;
                    specialOffer.AfterInstallStartTime = portableSpecialOffer.AfterInstallStartTime;
                    specialOffer.AfterInstallDuration = portableSpecialOffer.AfterInstallDuration;
                    specialOffer.OpenLessons = portableSpecialOffer.OpenLessons;
                    specialOffer.InternalCurrencyVersion = portableSpecialOffer.InternalCurrencyVersion;
                    specialOffer.InternalCurrency = portableSpecialOffer.InternalCurrency;
                    specialOffer.AnswersCount = portableSpecialOffer.AnswersCount;
                    specialOffer.MiddleRate = portableSpecialOffer.MiddleRate;
                    specialOffer.PurchasePageCaption = portableSpecialOffer.PurchasePageCaption;
                    specialOffer.PurchasePageDescription = portableSpecialOffer.PurchasePageDescription;
                    specialOffer.PurchasePageBuyButtonCaption = portableSpecialOffer.PurchasePageBuyButtonCaption;
                    specialOffer.OtherPageBuyButtonCaption = portableSpecialOffer.OtherPageBuyButtonCaption;
                    // Each old/new store product ID pair is copied unchanged into the new offer's
                    // own StoreProducts list.
                    foreach (SSpecialOffersGet4StoreProduct portableStoreProduct in portableSpecialOffer.StoreProducts)
                    {
                        PGUserDataDecl1.SSpecialOfferStoreProduct storeProduct = new PGUserDataDecl1.SSpecialOfferStoreProduct();
                        storeProduct.OldStoreProductID = portableStoreProduct.OldStoreProductID;
                        storeProduct.NewStoreProductID = portableStoreProduct.NewStoreProductID;
                        specialOffer.StoreProducts.Add(storeProduct);
                    }

                    // The offer is added only after its store products are filled, and offers keep
                    // the order they have in the reply.
                    iApplicationData.SpecialOffers.Add(specialOffer);
                }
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
