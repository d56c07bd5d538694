namespace PGSettingsLogic1 {
	/// <summary>
	/// Builds a request for ratings; this class has no apply step for the reply.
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

				clsParams.RequestInfo = CCommon.ClientRequestInfo2Get(iApplicationData.DeviceID, iUserData.ID);
				// Only active ratings are requested.
				clsParams.OnlyActive = true;

				clsRequest = new CALTARIOClientLibraryDecl1.SUniqueRequest();
				clsRequest.Params = clsParams;
				clsRequest.RequestName = null;
				clsRequest.ServerUniqueLogicAssemblyName = "PGRatingManager1";
				clsRequest.ServerUniqueLogicClassName = "PGRatingManager1.CRatingsGet1UniqueRequest";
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
	}//CRatingsGetRequestLogic
}//PGSettingsLogic1
