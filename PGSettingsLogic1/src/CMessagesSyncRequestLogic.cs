/*
 * Keeps the user's messages in step with the server, in two steps. RequestGet goes through the
 * user's messages and reports each one not yet sent. It also reports any message with unsent show
 * dates, together with those dates. ResponseResultApply merges the messages the server returns
 * into the same dictionary, then marks as sent exactly what the request listed. The IsSendToServer
 * flags on messages and on their shows are the shared state: RequestGet reads them, and
 * ResponseResultApply clears them for received messages and sets them for sent items.
 * ResponseResultApply casts iRequest to the params type, so it must get the Params of the request
 * built here.
 */
namespace PGSettingsLogic1 {
	internal static class CMessagesSyncRequestLogic {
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
						GalroRio.MethodErrorHandleTypesEnum.SendToServerAndContinueExecution, clsExceptionHandle, typeof(CMessagesSyncRequestLogic), "RequestGet(GarviViaCommonLogicDecl1.SApplicationData, GarviViaCommonLogicDecl1.SUserData)",
						ref exceptionFromHandle);
				//----- begin of body

				PGMessageDecl1.SMessagesSync1Params clsParams = new PGMessageDecl1.SMessagesSync1Params();

				// The application ID is a constant, not a value taken from the application data.
				clsParams.ApplicationID = GarviViaCommonLogic1.CPolyglotConst.APPLICATION_ID;
				clsParams.DeviceID = iApplicationData.DeviceID;
				clsParams.UserID = iUserData.ID;

				// Goes through the dictionary's values, so messages are added to the request in
				// dictionary order.
				foreach(GarviViaCommonLogicDecl1.SUserMessageData clsMessageData in iUserData.Messages.Values) {
					PGMessageDecl1.SMessagesSync1ParamsMessageData clsMessageDataParams = new PGMessageDecl1.SMessagesSync1ParamsMessageData();
					clsMessageDataParams.MessageID = clsMessageData.ID;
					// Sends back the server date stored on the message when ResponseResultApply
					// last received it.
					clsMessageDataParams.ReceiveServerDate = clsMessageData.ReceiveServerDate;

					//My message show
					foreach(GarviViaCommonLogicDecl1.SUserMessageShowData clsMyShow in clsMessageData.Shows) {
						// Only shows not yet acknowledged are added, so an acknowledged show is
						// never sent twice.
						if(!clsMyShow.IsSendToServer) {
							PGMessageDecl1.SMessagesSync1ParamsMessageShowData clsMessageShowDataParams = new PGMessageDecl1.SMessagesSync1ParamsMessageShowData();
							clsMessageShowDataParams.Date = clsMyShow.Date;
							clsMessageDataParams.MessageShows.Add(clsMessageShowDataParams);
						}
					}

					// A message is included if it is itself unsent or has at least one unsent
					// show. Example: a sent message with two acknowledged shows is skipped, while
					// a sent message with one new show goes with just that show.
					if(!clsMessageData.IsSendToServer || (clsMessageDataParams.MessageShows.Count > 0)) {
						clsParams.Messages.Add(clsMessageDataParams);
					}
				}

				// The request is built even when no message qualified, so an empty Messages list
				// can still be sent.
				clsRequest = new CALTARIOClientLibraryDecl1.SUniqueRequest();
				clsRequest.Params = clsParams;
				clsRequest.RequestName = null;
				clsRequest.ServerUniqueLogicAssemblyName = "PGMessageManager1";
				clsRequest.ServerUniqueLogicClassName = "PGMessageManager1.CMessagesSync1UniqueRequest";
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

		public static void ResponseResultApply(object iRequest, object iResponseResult, GarviViaCommonLogicDecl1.SUserData iUserData) {
			//----------------------------------------------------
			//  Ошибки передать на сервер и продолжить выполнение
			//----------------------------------------------------
			GalroRio.IExceptionHandle clsExceptionHandle = null;
			object[,] arrMethodKeys = new object[,]{{"iRequest", iRequest}, {"iResponseResult", iResponseResult}, {"iUserData", iUserData}};
			System.Exception exceptionFromProcess = null;
			GalroRio.CException exceptionFromHandle = null;
			try {
				GalroRio.CExceptionService.BeforeBodyProcess(
						GalroRio.MethodErrorHandleTypesEnum.SendToServerAndContinueExecution, clsExceptionHandle, typeof(CMessagesSyncRequestLogic), "ResponseResultApply(System.Object, System.Object, GarviViaCommonLogicDecl1.SUserData)", ref exceptionFromHandle
						);
				//----- begin of body

				PGMessageDecl1.SMessagesSync1Params clsRequestParams = (PGMessageDecl1.SMessagesSync1Params)iRequest;
				// Both casts throw if the objects are of other types; the exception is caught
				// below and nothing is updated.
				PGMessageDecl1.SMessagesSync1Result clsResponseResult = (PGMessageDecl1.SMessagesSync1Result)iResponseResult;

				// The Messages dictionary is locked while received messages are added or updated.
				lock(iUserData.Messages) {
					foreach(PGMessageDecl1.SMessagesSync1ResultMessageData clsReceiveMessage in clsResponseResult.Messages) {
						GarviViaCommonLogicDecl1.SUserMessageData clsUserMessageData;

						// Keys are SGuid values wrapping the message ID; an ID not yet held gets a
						// new entry with only its ID set before the fields below.
						if(!iUserData.Messages.TryGetValue(new AIPortableService2.SGuid(clsReceiveMessage.ID), out clsUserMessageData)) {
							clsUserMessageData = new GarviViaCommonLogicDecl1.SUserMessageData();
							clsUserMessageData.ID = clsReceiveMessage.ID;
							iUserData.Messages.Add(new AIPortableService2.SGuid(clsReceiveMessage.ID), clsUserMessageData);
						}

						clsUserMessageData.BeginDate = clsReceiveMessage.BeginDate;
						clsUserMessageData.Caption = clsReceiveMessage.Caption;
						clsUserMessageData.EndDate = clsReceiveMessage.EndDate;
						// A received message is reset to unsent, so the next RequestGet reports it
						// back with its new ReceiveServerDate.
						clsUserMessageData.IsSendToServer = false;
						// Every message in one response gets the same date, the server date of the
						// whole response.
						clsUserMessageData.ReceiveServerDate = clsResponseResult.ServerDate;
						clsUserMessageData.RepeatFrequency = clsReceiveMessage.RepeatFrequency;
						// The repeat type is mapped from the response enum to the local one
						// through CEnumConvert.
						clsUserMessageData.RepeatType = CEnumConvert.MessageRepeatTypeConvert(clsReceiveMessage.RepeatType);
						clsUserMessageData.Text = clsReceiveMessage.Text;
						clsUserMessageData.EnforcedShow = clsReceiveMessage.EnforcedShow;
					}
				}

				// Marking is driven by what the request sent, not by the response, so only items
				// actually sent become IsSendToServer.
				foreach(PGMessageDecl1.SMessagesSync1ParamsMessageData clsSendMessage in clsRequestParams.Messages) {
					GarviViaCommonLogicDecl1.SUserMessageData clsUserMessageData;

					// Message IDs not found in the dictionary are skipped.
					if(iUserData.Messages.TryGetValue(new AIPortableService2.SGuid(clsSendMessage.MessageID), out clsUserMessageData)) {
						// This loop runs after the merge above, so a message that was both sent
						// and returned ends up marked as sent, not reset.
						clsUserMessageData.IsSendToServer = true;

						foreach(PGMessageDecl1.SMessagesSync1ParamsMessageShowData clsSendMessageShow in clsSendMessage.MessageShows) {
							GarviViaCommonLogicDecl1.SUserMessageShowData clsStorageMessageShowData =
									System.Linq.Enumerable.FirstOrDefault<GarviViaCommonLogicDecl1.SUserMessageShowData>(clsUserMessageData.Shows, (GarviViaCommonLogicDecl1.SUserMessageShowData clsShow
									) => {
										// Shows are matched by date only, so if two stored shows
										// have the same date, only the first is marked.
										return clsShow.Date == clsSendMessageShow.Date;
									});
							// A sent show with no stored match is ignored.
							if(clsStorageMessageShowData != null) {
								clsStorageMessageShowData.IsSendToServer = true;
							}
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
	}//CMessagesSyncRequestLogic
}//PGSettingsLogic1
