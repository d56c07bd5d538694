/*
 * Asks the server for the current value of each rating the user holds and stores the returned
 * figures on the matching local rating records. Both directions identify a rating by the pair of
 * RatingID and ContentItemID. RequestGet returns null when the user holds no ratings, so there is
 * then nothing to send. ResponseResultApply updates each matching record and adds a record for any
 * pair not held locally.
 */
namespace PGSettingsLogic1 {
	internal static class CRatingCurrentValueGetRequestLogic {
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
						GalroRio.MethodErrorHandleTypesEnum.SendToServerAndContinueExecution, clsExceptionHandle, typeof(CRatingCurrentValueGetRequestLogic), "RequestGet(GarviViaCommonLogicDecl1.SApplicationData, GarviViaCommonLogicDecl1.SUserData)",
						ref exceptionFromHandle);
				//----- begin of body

				PGRatingDecl1.SRatingCurrentValueGet1Params clsParams = new PGRatingDecl1.SRatingCurrentValueGet1Params();

				// The user ID comes from iUserData, not from the application data's CurrentUser.
				clsParams.RequestInfo = CCommon.ClientRequestInfo2Get(iApplicationData.DeviceID, iUserData.ID);

				// One entry per local rating, whatever its items are; only the ID pair is sent.
				foreach(GarviViaCommonLogicDecl1.SClientUserRatingData clsRating in iUserData.Ratings) {
					PGRatingDecl1.SRatingCurrentValueGet1ParamsRatingData clsRatingData = new PGRatingDecl1.SRatingCurrentValueGet1ParamsRatingData();
					clsRatingData.RatingID = clsRating.RatingID;
					clsRatingData.ContentItemID = clsRating.ContentItemID;
					clsParams.Ratings.Add(clsRatingData);
				}

				// With no ratings the method returns null. Example: a user with 0 ratings gets
				// null, not a request with an empty list.
				if(clsParams.Ratings.Count > 0) {
					clsRequest = new CALTARIOClientLibraryDecl1.SUniqueRequest();
					clsRequest.Params = clsParams;
					clsRequest.RequestName = null;
					clsRequest.ServerUniqueLogicAssemblyName = "PGRatingManager1";
					clsRequest.ServerUniqueLogicClassName = "PGRatingManager1.CRatingCurrentValueGet1UniqueRequest";
					// Each request built gets a new GUID as its request ID.
					clsRequest.RequestID = System.Guid.NewGuid();
				}
			//----- end of body
			} catch(System.Exception exception) {
				exceptionFromProcess = exception;
			}
			GalroRio.CExceptionService.AfterBodyProcess(
					GalroRio.MethodErrorHandleTypesEnum.SendToServerAndContinueExecution, clsExceptionHandle, exceptionFromProcess, exceptionFromHandle, arrMethodKeys, null
					);

			return clsRequest;
		}//RequestGet

		public static void ResponseResultApply(object iResponseResult, GarviViaCommonLogicDecl1.SApplicationData iApplicationData, GarviViaCommonLogicDecl1.SUserData iUserData) {
			//----------------------------------------------------
			//  Ошибки передать на сервер и продолжить выполнение
			//----------------------------------------------------
			GalroRio.IExceptionHandle clsExceptionHandle = null;
			object[,] arrMethodKeys = new object[,]{{"iResponseResult", iResponseResult}, {"iApplicationData", iApplicationData}, {"iUserData", iUserData}};
			System.Exception exceptionFromProcess = null;
			GalroRio.CException exceptionFromHandle = null;
			try {
				GalroRio.CExceptionService.BeforeBodyProcess(
						GalroRio.MethodErrorHandleTypesEnum.SendToServerAndContinueExecution, clsExceptionHandle, typeof(CRatingCurrentValueGetRequestLogic), 
						"ResponseResultApply(System.Object, GarviViaCommonLogicDecl1.SApplicationData, GarviViaCommonLogicDecl1.SUserData)", ref exceptionFromHandle);
				//----- begin of body

				PGRatingDecl1.SRatingCurrentValueGet1Result clsResult = (PGRatingDecl1.SRatingCurrentValueGet1Result)iResponseResult;

				foreach(PGRatingDecl1.SRatingCurrentValueGet1ResultRatingData clsRating in clsResult.Ratings) {
					// A linear search by ID pair; only the first matching record is updated.
					GarviViaCommonLogicDecl1.SClientUserRatingData clsUserRating = System.Linq.Enumerable.FirstOrDefault<GarviViaCommonLogicDecl1.SClientUserRatingData>(iUserData.Ratings,
							(GarviViaCommonLogicDecl1.SClientUserRatingData clsRatingData) => {
								return (clsRatingData.RatingID == clsRating.RatingID) && (clsRatingData.ContentItemID == clsRating.ContentItemID);
							});
					// A pair the user does not hold gets a new record carrying only the IDs and
					// the figures below.
					if(clsUserRating == null) {
						clsUserRating = new GarviViaCommonLogicDecl1.SClientUserRatingData();
						clsUserRating.RatingID = clsRating.RatingID;
						clsUserRating.ContentItemID = clsRating.ContentItemID;
						iUserData.Ratings.Add(clsUserRating);
					}

					// The three figures are overwritten from the response; the record's
					// RatingItems are left untouched.
					clsUserRating.RatingCurrentValue = clsRating.RatingCurrentValue;
					clsUserRating.AllUserRatingsCount = clsRating.AllUserRatingsCount;
					clsUserRating.UserRatingsLessCurrentValue = clsRating.UserRatingsLessCurrentValue;
				}
			//----- end of body
			} catch(System.Exception exception) {
				exceptionFromProcess = exception;
			}
			GalroRio.CExceptionService.AfterBodyProcess(
					GalroRio.MethodErrorHandleTypesEnum.SendToServerAndContinueExecution, clsExceptionHandle, exceptionFromProcess, exceptionFromHandle, arrMethodKeys, null
					);
		}//ResponseResultApply
	}//CRatingCurrentValueGetRequestLogic
}//PGSettingsLogic1
