/*
 * Uploads finished rating items that have not been sent and marks the ones the server confirms as
 * saved. RequestGet groups items under their rating, identified by RatingID and ContentItemID. It
 * takes an item only if IsSendToServer is false and EndDate has a value. Ratings with no such item
 * are left out, and if none remain the method returns null, meaning nothing to send.
 * ResponseResultApply finds each item the server reports as saved and sets its IsSendToServer, so
 * the next RequestGet leaves it out. Items the server does not list stay unsent and are sent
 * again.
 */
namespace PGSettingsLogic1 {
	internal static class CRatingsSyncRequestLogic {
		public static CALTARIOClientLibraryDecl1.SUniqueRequest RequestGet(GarviViaCommonLogicDecl1.SApplicationData iApplicationData, GarviViaCommonLogicDecl1.SUserData iUserData) {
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
						GalroRio.MethodErrorHandleTypesEnum.SendToServerAndContinueExecution, clsExceptionHandle, typeof(CRatingsSyncRequestLogic), "RequestGet(GarviViaCommonLogicDecl1.SApplicationData, GarviViaCommonLogicDecl1.SUserData)",
						ref exceptionFromHandle);
				//----- begin of body

				PGRatingDecl1.SRatingsSync1Params clsParams = new PGRatingDecl1.SRatingsSync1Params();

				// The user ID comes from iUserData, not from the application data's CurrentUser.
				clsParams.RequestInfo = CCommon.ClientRequestInfo2Get(iApplicationData.DeviceID, iUserData.ID);

				foreach(GarviViaCommonLogicDecl1.SClientUserRatingData clsRating in iUserData.Ratings) {
					PGRatingDecl1.SRatingsSync1RatingData clsRatingData = new PGRatingDecl1.SRatingsSync1RatingData();
					clsRatingData.RatingID = clsRating.RatingID;
					clsRatingData.ContentItemID = clsRating.ContentItemID;
					foreach(GarviViaCommonLogicDecl1.SClientUserRatingItemData clsRatingItem in clsRating.RatingItems) {
						// An item still open (EndDate null) waits until it has an end date; an
						// item already sent is skipped.
						if(!clsRatingItem.IsSendToServer && clsRatingItem.EndDate.HasValue) {
							PGRatingDecl1.SRatingsSync1RatingItemData clsRatingItemData = new PGRatingDecl1.SRatingsSync1RatingItemData();
							clsRatingItemData.ID = clsRatingItem.ID;
							clsRatingItemData.BeginDate = clsRatingItem.BeginDate;
							// Reading Value is safe here because HasValue was checked above.
							clsRatingItemData.EndDate = clsRatingItem.EndDate.Value;
							clsRatingItemData.Value = clsRatingItem.Value;

							clsRatingData.RatingItems.Add(clsRatingItemData);
						}
					}

					// A rating is added only if it has at least one item to send. Example: two
					// unsent open items and one sent item give 0 items, so the rating is left out.
					if(clsRatingData.RatingItems.Count > 0) {
						clsParams.Ratings.Add(clsRatingData);
					}
				}

				// No qualifying rating means null is returned and no request is built.
				if(clsParams.Ratings.Count > 0) {
					clsRequest = new CALTARIOClientLibraryDecl1.SUniqueRequest();
					clsRequest.Params = clsParams;
					clsRequest.RequestName = null;
					clsRequest.ServerUniqueLogicAssemblyName = "PGRatingManager1";
					clsRequest.ServerUniqueLogicClassName = "PGRatingManager1.CRatingsSync1UniqueRequest";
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

		public static void ResponseResultApply(object iResponseResult, GarviViaCommonLogicDecl1.SUserData iUserData) {
			//----------------------------------------------------
			//  Ошибки передать на сервер и продолжить выполнение
			//----------------------------------------------------
			GalroRio.IExceptionHandle clsExceptionHandle = null;
			object[,] arrMethodKeys = new object[,]{{"iResponseResult", iResponseResult}, {"iUserData", iUserData}};
			System.Exception exceptionFromProcess = null;
			GalroRio.CException exceptionFromHandle = null;
			try {
				GalroRio.CExceptionService.BeforeBodyProcess(
						GalroRio.MethodErrorHandleTypesEnum.SendToServerAndContinueExecution, clsExceptionHandle, typeof(CRatingsSyncRequestLogic), "ResponseResultApply(System.Object, GarviViaCommonLogicDecl1.SUserData)",
						ref exceptionFromHandle);
				//----- begin of body

				PGRatingDecl1.SRatingsSync1Result clsResult = (PGRatingDecl1.SRatingsSync1Result)iResponseResult;

				// Marking follows the server's list of saved items, not what was sent; saved
				// entries whose rating or item is not held locally are skipped.
				foreach(PGRatingDecl1.SRatingsSync1SavedRatingItemData clsSavedRating in clsResult.SavedRatingItems) {
					GarviViaCommonLogicDecl1.SClientUserRatingData clsUserRating = System.Linq.Enumerable.FirstOrDefault<GarviViaCommonLogicDecl1.SClientUserRatingData>(iUserData.Ratings,
							(GarviViaCommonLogicDecl1.SClientUserRatingData clsRatingData) => {
								return (clsRatingData.RatingID == clsSavedRating.RatingID) && (clsRatingData.ContentItemID == clsSavedRating.ContentItemID);
							});
					if(clsUserRating != null) {
						GarviViaCommonLogicDecl1.SClientUserRatingItemData clsSendedUserRatingItem = System.Linq.Enumerable.FirstOrDefault<GarviViaCommonLogicDecl1.SClientUserRatingItemData>(
								clsUserRating.RatingItems, (GarviViaCommonLogicDecl1.SClientUserRatingItemData clsItem) => {
									// Within the matched rating, the item is found by ID; only the
									// first match is marked.
									return clsItem.ID == clsSavedRating.UserRatingItemID;
								});
						if(clsSendedUserRatingItem != null) {
							clsSendedUserRatingItem.IsSendToServer = true;
						}
					}
				}
			//----- end of body
			} catch(System.Exception exception) {
				exceptionFromProcess = exception;
			}
			GalroRio.CExceptionService.AfterBodyProcess(
					GalroRio.MethodErrorHandleTypesEnum.SendToServerAndContinueExecution, clsExceptionHandle, exceptionFromProcess, exceptionFromHandle, arrMethodKeys, null
					);
		}//ResponseResultApply
	}//CRatingsSyncRequestLogic
}//PGSettingsLogic1
