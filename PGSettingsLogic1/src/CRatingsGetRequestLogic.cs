/*
 * Builds the request that asks the server's rating handler for active ratings, and turns the
 * server's reply into the application's local list of ratings. RequestGet identifies the caller by
 * the device and a given user, gives the request a fresh ID and names the server assembly and
 * class that handle it. ResponseResultApply copies each returned rating into a local rating,
 * converting its enums. Both methods report any exception to the exception service and carry on,
 * so a failed RequestGet can return null.
 */
namespace PGSettingsLogic1 {
	/// <summary>
	/// Builds a request for ratings and applies its reply.
	/// </summary>
	internal static class CRatingsGetRequestLogic {
		public static CALTARIOClientLibraryDecl1.SUniqueRequest RequestGet(GarviViaCommonLogicDecl1.SApplicationData iApplicationData,
				GarviViaCommonLogicDecl1.SUserData iUserData) {
			CALTARIOClientLibraryDecl1.SUniqueRequest clsRequest = null;

			//----------------------------------------------------
			//  Ошибки передать на сервер и продолжить выполнение
			//----------------------------------------------------
			GalroRio.IExceptionHandle clsExceptionHandle = null;
			object[,] arrMethodKeys = new object[,]{{"iApplicationData", iApplicationData}, {"iUserData", iUserData}};
			System.Exception exceptionFromProcess = null;
			GalroRio.CException exceptionFromHandle = null;
			try {
				GalroRio.CExceptionService.BeforeBodyProcess(
						GalroRio.MethodErrorHandleTypesEnum.SendToServerAndContinueExecution, clsExceptionHandle, typeof(CRatingsGetRequestLogic), "RequestGet(GarviViaCommonLogicDecl1.SApplicationData, GarviViaCommonLogicDecl1.SUserData)",
						ref exceptionFromHandle);
				//----- begin of body

				PGRatingDecl1.SRatingsGet1Params clsParams = new PGRatingDecl1.SRatingsGet1Params();

				// The requesting user comes from iUserData, not from the current user held in
				// iApplicationData.
				clsParams.RequestInfo = CCommon.ClientRequestInfo2Get(iApplicationData.DeviceID, iUserData.ID);
				// Only active ratings are requested.
				clsParams.OnlyActive = true;

				clsRequest = new CALTARIOClientLibraryDecl1.SUniqueRequest();
				clsRequest.Params = clsParams;
				clsRequest.RequestName = null;
				// The assembly and full class name together pick the server handler that answers
				// this request.
				clsRequest.ServerUniqueLogicAssemblyName = "PGRatingManager1";
				clsRequest.ServerUniqueLogicClassName = "PGRatingManager1.CRatingsGet1UniqueRequest";
				// A new GUID on every call keeps each request distinct, even with identical
				// parameters.
				clsRequest.RequestID = System.Guid.NewGuid();
			//----- end of body
			} catch(System.Exception exception) {
				exceptionFromProcess = exception;
			}
			// Called outside the try so that a caught exception is reported before clsRequest,
			// possibly null, is returned.
			GalroRio.CExceptionService.AfterBodyProcess(
					GalroRio.MethodErrorHandleTypesEnum.SendToServerAndContinueExecution, clsExceptionHandle, exceptionFromProcess, exceptionFromHandle, arrMethodKeys, null
					);

			return clsRequest;
		}//RequestGet

		/// <summary>
		/// The list is cleared before it is refilled, so it holds exactly the ratings of this reply.
		/// </summary>
		public static void ResponseResultApply(object iResponseResult, GarviViaCommonLogicDecl1.SApplicationData iApplicationData) {
			//----------------------------------------------------
			//  Ошибки передать на сервер и продолжить выполнение
			//----------------------------------------------------
			GalroRio.IExceptionHandle clsExceptionHandle = null;
			object[,] arrMethodKeys = new object[,]{{"iResponseResult", iResponseResult}, {"iApplicationData", iApplicationData}};
			System.Exception exceptionFromProcess = null;
			GalroRio.CException exceptionFromHandle = null;
			try {
				GalroRio.CExceptionService.BeforeBodyProcess(
						GalroRio.MethodErrorHandleTypesEnum.SendToServerAndContinueExecution, clsExceptionHandle, typeof(CRatingsGetRequestLogic), "ResponseResultApply(System.Object, GarviViaCommonLogicDecl1.SApplicationData)",
						ref exceptionFromHandle);
				//----- begin of body

				PGRatingDecl1.SRatingsGet1Result clsResult = (PGRatingDecl1.SRatingsGet1Result)iResponseResult;

				// A result of the wrong type already failed at the cast above, before this Clear,
				// so the previous ratings stay. A throw inside the loop instead leaves only the
				// ratings added so far.
				iApplicationData.Ratings.Clear();
				foreach(PGRatingDecl1.SRatingsGet1RatingData clsRatingData in clsResult.Ratings) {
					PGUserDataDecl1.SRating clsRating = new PGUserDataDecl1.SRating();
					clsRating.ID = clsRatingData.ID;
					clsRating.Name = clsRatingData.Name;
					clsRating.BeginDate = clsRatingData.BeginDate;
					clsRating.EndDate = clsRatingData.EndDate;
					clsRating.ContentShortID = clsRatingData.ContentShortID;
					// Type and PeriodItemType go through CEnumConvert to become local enum values.
					// The other fields are assigned directly from the server data.
					clsRating.Type = CEnumConvert.RatingTypeConvert(clsRatingData.Type);
					clsRating.PeriodItemType = CEnumConvert.RatingPeriodItemTypeConvert(clsRatingData.PeriodItemType);
					clsRating.PeriodItemsCount = clsRatingData.PeriodItemsCount;
					clsRating.HistoryPeriodsCount = clsRatingData.HistoryPeriodsCount;
					clsRating.Remark = clsRatingData.Remark;
					clsRating.ContentItemIDs = clsRatingData.ContentItemIDs;
					clsRating.SupportNullContentItemID = clsRatingData.SupportNullContentItemID;

					iApplicationData.Ratings.Add(clsRating);
				}
			//----- end of body
			} catch(System.Exception exception) {
				exceptionFromProcess = exception;
			}
			// Errors caught in the body are only reported here. The caller gets no signal that the
			// list may be stale or incomplete.
			GalroRio.CExceptionService.AfterBodyProcess(
					GalroRio.MethodErrorHandleTypesEnum.SendToServerAndContinueExecution, clsExceptionHandle, exceptionFromProcess, exceptionFromHandle, arrMethodKeys, null
					);
		}//ResponseResultApply
	}//CRatingsGetRequestLogic
}//PGSettingsLogic1
