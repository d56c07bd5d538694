/*
 * Builds the request that asks the server to link another account to the current user, then
 * applies the server's answer to the user held in memory. RequestParamsGet puts the device and
 * user identity, the linked application ID, and the converted authentication type and external
 * user ID into a params object. It wraps that object in a request with a new ID.
 * ResponseResultApply reads that same params object back from iRequest, so it must receive the
 * request RequestParamsGet built. Both methods catch any exception, pass it to AfterBodyProcess
 * and then return whatever they had reached.
 */
namespace PGSettingsLogic1 {
	internal static class CLinkUserToRequestLogic {
		/// <summary>
		/// The returned request is not sent here; the caller sends it and later passes it, with the
		/// response, to ResponseResultApply.
		/// </summary>
		public static CALTARIOClientLibraryDecl1.SUniqueRequest RequestParamsGet(
				GarviViaCommonLogicDecl1.SApplicationData iApplicationData, PGUserDataDecl1.SAuthentication iAuthentication, System.Guid iLinkedUserApplicationID) {
			// Stays null if anything throws before the request object is created, so the caller
			// gets null instead of an exception.
			CALTARIOClientLibraryDecl1.SUniqueRequest clsRequest = null;

			//----------------------------------------------------
			//  Ошибки передать на сервер и продолжить выполнение
			//----------------------------------------------------
			GalroRio.IExceptionHandle clsExceptionHandle = null;
			// Argument names paired with their values, handed to AfterBodyProcess together with
			// any caught exception.
			object[,] arrMethodKeys = new object[,]{{"iApplicationData", iApplicationData}, {"iAuthentication", iAuthentication}, {"iLinkedUserApplicationID", iLinkedUserApplicationID}};
			System.Exception exceptionFromProcess = null;
			GalroRio.CException exceptionFromHandle = null;
			try {
				GalroRio.CExceptionService.BeforeBodyProcess(
						GalroRio.MethodErrorHandleTypesEnum.SendToServerAndContinueExecution, clsExceptionHandle, typeof(CLinkUserToRequestLogic), "RequestParamsGet(GarviViaCommonLogicDecl1.SApplicationData, PGUserDataDecl1.SAuthentication, System.Guid)", ref exceptionFromHandle
						);
				//----- begin of body

				PGUserDecl1.SLinkUserTo1Params clsParams = new PGUserDecl1.SLinkUserTo1Params();

				// The device ID comes from the application data and the user ID from its
				// CurrentUser, so a null CurrentUser throws here and the method returns null.
				clsParams.RequestInfo = CCommon.ClientRequestInfo2Get(iApplicationData.DeviceID, iApplicationData.CurrentUser.ID);
				clsParams.LinkedUserApplicationID = iLinkedUserApplicationID;
				// The authentication type from the user data is mapped to the request's own enum
				// through CEnumConvert.
				clsParams.AuthenticationType = CEnumConvert.LinkUserToAuthenticationTypeConvert(iAuthentication.Type);
				clsParams.OtherSystemUserID = iAuthentication.OtherSystemUserID;

				clsRequest = new CALTARIOClientLibraryDecl1.SUniqueRequest();
				// A new GUID on every call, so two calls with the same arguments still give two
				// distinct requests.
				clsRequest.RequestID = System.Guid.NewGuid();
				// The assembly and class names are plain strings, so renaming them on either side
				// is not caught when compiling.
				clsRequest.ServerUniqueLogicAssemblyName = "PGUserManager1";
				clsRequest.ServerUniqueLogicClassName = "PGUserManager1.CLinkUserTo1UniqueRequest";
				clsRequest.RequestName = null;
				clsRequest.Params = clsParams;
			//----- end of body
			} catch(System.Exception exception) {
				// The exception is stored, not rethrown, so control always reaches
				// AfterBodyProcess and the return below.
				exceptionFromProcess = exception;
			}
			GalroRio.CExceptionService.AfterBodyProcess(GalroRio.MethodErrorHandleTypesEnum.SendToServerAndContinueExecution, clsExceptionHandle, exceptionFromProcess, exceptionFromHandle, arrMethodKeys, null);

			return clsRequest;
		}//RequestParamsGet

		public static void ResponseResultApply(
				CALTARIOClientLibraryDecl1.SUniqueRequest iRequest, CALTARIOClientLibraryDecl1.SUniqueResponse iResponse, GarviViaCommonLogicDecl1.SApplicationData iApplicationData, out System.Nullable<System.Guid> oUserID,
				out PGUserDecl1.LinkUserTo1ResultsEnum oResultType) {
			// These defaults, a null ID and Error, are what the out parameters carry if the body
			// throws before setting them.
			System.Nullable<System.Guid> guidUserID = null;
			PGUserDecl1.LinkUserTo1ResultsEnum enmResultType = PGUserDecl1.LinkUserTo1ResultsEnum.Error;

			//----------------------------------------------------
			//  Ошибки передать на сервер и продолжить выполнение
			//----------------------------------------------------
			GalroRio.IExceptionHandle clsExceptionHandle = null;
			object[,] arrMethodKeys = new object[,]{{"iRequest", iRequest}, {"iResponse", iResponse}, {"iApplicationData", iApplicationData}};
			System.Exception exceptionFromProcess = null;
			GalroRio.CException exceptionFromHandle = null;
			try {
				GalroRio.CExceptionService.BeforeBodyProcess(
						GalroRio.MethodErrorHandleTypesEnum.SendToServerAndContinueExecution, clsExceptionHandle, typeof(CLinkUserToRequestLogic), "ResponseResultApply(CALTARIOClientLibraryDecl1.SUniqueRequest, CALTARIOClientLibraryDecl1.SUniqueResponse, GarviViaCommonLogicDecl1.SApplicationData, System.Nullable<System.Guid>, PGUserDecl1.LinkUserTo1ResultsEnum)",
						ref exceptionFromHandle);
				//----- begin of body

				PGUserDecl1.SLinkUserTo1Params clsParams = (PGUserDecl1.SLinkUserTo1Params)iRequest.Params;
				// Left null when the response is null or its Result is not an SLinkUserTo1Result,
				// because the as cast gives null.
				PGUserDecl1.SLinkUserTo1Result clsResult = null;
				if(iResponse != null) {
					clsResult = iResponse.Result as PGUserDecl1.SLinkUserTo1Result;
				}
				// Only UserTraceSuccess records a linked user locally; any other result type is
				// only passed out through oResultType.
				if((clsResult != null) && (clsResult.ResultType == PGUserDecl1.LinkUserTo1ResultsEnum.UserTraceSuccess)) {
					guidUserID = clsResult.LinkedUserID;

					//Create linked user if not exists
					PGUserDataDecl1.SLinkedUser clsNewLinkedUser = new PGUserDataDecl1.SLinkedUser();
					clsNewLinkedUser.LinkedUserID = guidUserID.Value;
					// The application ID comes from the request params, not the response, so
					// iRequest must be the request that produced iResponse.
					clsNewLinkedUser.LinkedUserApplicationID = clsParams.LinkedUserApplicationID;

					// If the ID is already a key, the existing entry is kept unchanged and the new
					// object is discarded, so Add never gets a duplicate key.
					if(!iApplicationData.CurrentUser.LinkUserTo.ContainsKey(clsNewLinkedUser.LinkedUserID)) {
						iApplicationData.CurrentUser.LinkUserTo.Add(clsNewLinkedUser.LinkedUserID, clsNewLinkedUser);
					}
				}

				// A null response, or a result of another type, is reported as Error.
				if(clsResult == null) {
					enmResultType = PGUserDecl1.LinkUserTo1ResultsEnum.Error;
				} else {
					enmResultType = clsResult.ResultType;
				}
			//----- end of body
			} catch(System.Exception exception) {
				exceptionFromProcess = exception;
			}
			GalroRio.CExceptionService.AfterBodyProcess(
					GalroRio.MethodErrorHandleTypesEnum.SendToServerAndContinueExecution, clsExceptionHandle, exceptionFromProcess, exceptionFromHandle, arrMethodKeys, null
					);

			// The out parameters are assigned after AfterBodyProcess, so they are set on every
			// path, including after a caught exception.
			oUserID = guidUserID;
			oResultType = enmResultType;
		}//ResponseResultApply
	}//CLinkUserToRequestLogic
}//PGSettingsLogic1
