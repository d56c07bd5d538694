/*
 * Fetches notification definitions from the server and replaces the copies held in the application
 * data. RequestGet sends only request info built from the device ID and the user ID.
 * ResponseResultApply clears SimpleNotifications and SpecialOfferNotifications and rebuilds each
 * list from the response. It copies every notification, its items and their messages field by
 * field into user-data types. The response fully replaces the local lists rather than merging into
 * them.
 */
namespace PGSettingsLogic1 {
	internal static class CNotificationsGetRequestLogic {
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
						GalroRio.MethodErrorHandleTypesEnum.SendToServerAndContinueExecution, clsExceptionHandle, typeof(CNotificationsGetRequestLogic), "RequestGet(GarviViaCommonLogicDecl1.SApplicationData, GarviViaCommonLogicDecl1.SUserData)",
						ref exceptionFromHandle);
				//----- begin of body

				PGNotificationDecl1.SNotificationsGet1Params clsParams = new PGNotificationDecl1.SNotificationsGet1Params();

				// The user ID comes from iUserData, not from the application data's CurrentUser.
				clsParams.RequestInfo = CCommon.ClientRequestInfo2Get(iApplicationData.DeviceID, iUserData.ID);

				// The request is built on every call that does not throw; there is no empty case
				// here.
				clsRequest = new CALTARIOClientLibraryDecl1.SUniqueRequest();
				clsRequest.Params = clsParams;
				clsRequest.RequestName = null;
				clsRequest.ServerUniqueLogicAssemblyName = "PGNotificationManager1";
				clsRequest.ServerUniqueLogicClassName = "PGNotificationManager1.CNotificationsGet1UniqueRequest";
				// Each call gets a new GUID as its request ID.
				clsRequest.RequestID = System.Guid.NewGuid();
			//----- end of body
			} catch(System.Exception exception) {
				exceptionFromProcess = exception;
			}
			GalroRio.CExceptionService.AfterBodyProcess(
					GalroRio.MethodErrorHandleTypesEnum.SendToServerAndContinueExecution, clsExceptionHandle, exceptionFromProcess, exceptionFromHandle, arrMethodKeys, null
					);

			return clsRequest;
		}//RequestGet

		/// <summary>
		/// Takes the response result as object and casts it to the expected result type inside the
		/// try block.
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
						GalroRio.MethodErrorHandleTypesEnum.SendToServerAndContinueExecution, clsExceptionHandle, typeof(CNotificationsGetRequestLogic), "ResponseResultApply(System.Object, GarviViaCommonLogicDecl1.SApplicationData)",
						ref exceptionFromHandle);
				//----- begin of body

				PGNotificationDecl1.SNotificationsGet1Result clsResult = (PGNotificationDecl1.SNotificationsGet1Result)iResponseResult;

				// A result of another type throws at the cast above, before anything is cleared. A
				// null result passes the cast, then throws at the loop below after this list has
				// already been emptied.
				iApplicationData.SimpleNotifications.Clear();
				// Notifications are added in response order; an empty response leaves the list
				// empty.
				foreach(PGNotificationDecl1.SNotificationsGet1SimpleNotification clsSimpleNotification in clsResult.SimpleNotifications) {
					//Simple notification
					PGUserDataDecl1.SSimpleNotification clsCurrentSimpleNotification = new PGUserDataDecl1.SSimpleNotification();
					clsCurrentSimpleNotification.ID = clsSimpleNotification.ID;
					clsCurrentSimpleNotification.BeginDate = clsSimpleNotification.BeginDate;
					clsCurrentSimpleNotification.EndDate = clsSimpleNotification.EndDate;
					clsCurrentSimpleNotification.BeginTime = clsSimpleNotification.BeginTime;
					clsCurrentSimpleNotification.EndTime = clsSimpleNotification.EndTime;
					// The count is copied as the server sent it; it is not computed here.
					clsCurrentSimpleNotification.LastShowUniqueItemsCount = clsSimpleNotification.LastShowUniqueItemsCount;

					// Each item and its messages are copied into new objects; no response object
					// is stored directly.
					foreach(PGNotificationDecl1.SNotificationsGet1SimpleNotificationItem clsSimpleNotificationItem in clsSimpleNotification.Items) {
						PGUserDataDecl1.SSimpleNotificationItem clsCurrentSimpleNotificationItem = new PGUserDataDecl1.SSimpleNotificationItem();
						clsCurrentSimpleNotificationItem.ID = clsSimpleNotificationItem.ID;
						clsCurrentSimpleNotificationItem.Caption = clsSimpleNotificationItem.Caption;

						foreach(PGNotificationDecl1.SNotificationsGet1NotificationItemMessage clsItemMessage in clsSimpleNotificationItem.Messages) {
							PGUserDataDecl1.SNotificationItemMessage clsCurrentItemMessage = new PGUserDataDecl1.SNotificationItemMessage();
							// Position is copied as given, and messages are added in response
							// order; nothing is sorted here.
							clsCurrentItemMessage.Position = clsItemMessage.Position;
							clsCurrentItemMessage.Text = clsItemMessage.Text;
							clsCurrentSimpleNotificationItem.Messages.Add(clsCurrentItemMessage);
						}

						clsCurrentSimpleNotification.Items.Add(clsCurrentSimpleNotificationItem);
					}

					// The notification is added only after all its items are copied, so a throw
					// inside leaves it out of the list.
					iApplicationData.SimpleNotifications.Add(clsCurrentSimpleNotification);
				}

				//Special offer notification
				iApplicationData.SpecialOfferNotifications.Clear();
				foreach(PGNotificationDecl1.SNotificationsGet1SpecialOfferNotification clsSpecialOfferNotification in clsResult.SpecialOfferNotifications) {
					PGUserDataDecl1.SSpecialOfferNotification clsCurrentSpecialOfferNotification = new PGUserDataDecl1.SSpecialOfferNotification();
					clsCurrentSpecialOfferNotification.ID = clsSpecialOfferNotification.ID;
					clsCurrentSpecialOfferNotification.BeginDate = clsSpecialOfferNotification.BeginDate;
					clsCurrentSpecialOfferNotification.EndDate = clsSpecialOfferNotification.EndDate;
					clsCurrentSpecialOfferNotification.BeginTime = clsSpecialOfferNotification.BeginTime;
					clsCurrentSpecialOfferNotification.EndTime = clsSpecialOfferNotification.EndTime;
					// Special-offer notifications also carry a SpecialOfferID, which simple
					// notifications lack.
					clsCurrentSpecialOfferNotification.SpecialOfferID = clsSpecialOfferNotification.SpecialOfferID;
					foreach(PGNotificationDecl1.SNotificationsGet1SpecialOfferNotificationItem clsSpecialOfferNotificationItem in clsSpecialOfferNotification.Items) {
						PGUserDataDecl1.SSpecialOfferNotificationItem clsCurrentSpecialOfferNotificationItem = new PGUserDataDecl1.SSpecialOfferNotificationItem();
						clsCurrentSpecialOfferNotificationItem.ID = clsSpecialOfferNotificationItem.ID;
						clsCurrentSpecialOfferNotificationItem.Caption = clsSpecialOfferNotificationItem.Caption;

						foreach(PGNotificationDecl1.SNotificationsGet1NotificationItemMessage clsItemMessage in clsSpecialOfferNotificationItem.Messages) {
							PGUserDataDecl1.SNotificationItemMessage clsCurrentItemMessage = new PGUserDataDecl1.SNotificationItemMessage();
							clsCurrentItemMessage.Position = clsItemMessage.Position;
							clsCurrentItemMessage.Text = clsItemMessage.Text;
							clsCurrentSpecialOfferNotificationItem.Messages.Add(clsCurrentItemMessage);
						}

						// Special-offer items add BeforeFinishMaxTime and BeforeFinishMinTime; the
						// rest of the item copy matches the simple item copy above.
						clsCurrentSpecialOfferNotificationItem.BeforeFinishMaxTime = clsSpecialOfferNotificationItem.BeforeFinishMaxTime;
						clsCurrentSpecialOfferNotificationItem.BeforeFinishMinTime = clsSpecialOfferNotificationItem.BeforeFinishMinTime;
						clsCurrentSpecialOfferNotification.Items.Add(clsCurrentSpecialOfferNotificationItem);
					}

					// As with simple notifications, a notification enters the list only once it is
					// complete.
					iApplicationData.SpecialOfferNotifications.Add(clsCurrentSpecialOfferNotification);
				}
			//----- end of body
			} catch(System.Exception exception) {
				// A throw partway through leaves each list holding only the notifications copied
				// before it.
				exceptionFromProcess = exception;
			}
			GalroRio.CExceptionService.AfterBodyProcess(
					GalroRio.MethodErrorHandleTypesEnum.SendToServerAndContinueExecution, clsExceptionHandle, exceptionFromProcess, exceptionFromHandle, arrMethodKeys, null
					);
		}//ResponseResultApply
	}//CNotificationsGetRequestLogic
}//PGSettingsLogic1
