/*
 * Builds the authentication request for the server and reads the server's answer back into a user
 * ID and a result type. RequestParamsGet copies the stored authentication fields and prepares
 * default user data. That default user gets either the application's default user ID, with device
 * IDs when that user is current, or a new random ID. ResponseResultApply reports a null or
 * mistyped response as UnknownError and sets the user ID only when the server reports
 * Authenticated.
 */
using System;
using GalroRio;
using CALTARIOClientLibraryDecl1;
using AIPortableService2;
using GarviViaCommonLogicDecl1;
using PGUserDataDecl1;
using PGUserDecl1;
using GarviViaCommonLogic1;

namespace PGSettingsLogic1
{
	internal static class CAuthenticateRequestLogic
	{
		/// <summary>
		/// iAuthenticateDate becomes the default user's creation date, and iCopyDefaultUserSettings
		/// decides whether that user reuses the application's default user ID. iAuthentication must
		/// be non-null.
		/// </summary>
		public static SUniqueRequest RequestParamsGet(SApplicationData iApplicationData, bool iCopyDefaultUserSettings, SAuthentication iAuthentication, DateTime iAuthenticateDate)
		{
			object[,] _localizedCallStack = new object[,] { { nameof(iApplicationData), iApplicationData }, { nameof(iCopyDefaultUserSettings), iCopyDefaultUserSettings }, { nameof(iAuthentication), iAuthentication }, { nameof(iAuthenticateDate), iAuthenticateDate } }; System.Type _callerType = typeof(CAuthenticateRequestLogic); string _callerMember = "RequestParamsGet(GarviViaCommonLogicDecl1.SApplicationData, System.Boolean, PGUserDataDecl1.SAuthentication, System.DateTime)"; SUniqueRequest result = null; System.Exception innerException = null; CException localizedException = null; CException exception = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionSaved, null, _callerType, _callerMember, out exception); 
			SAuthenticate3Params requestParams = new SAuthenticate3Params();
			requestParams.ApplicationID = CPolyglotConst.APPLICATION_ID;

			//Данные о проверке авторизации
			requestParams.AuthenticationData = new SAuthenticate3UserAuthenticationInfo();
			requestParams.AuthenticationData.CreateDate = iAuthentication.CreateDate;
			requestParams.AuthenticationData.LastAuthenticationDate = iAuthentication.LastAuthenticationDate;
			requestParams.AuthenticationData.Email = iAuthentication.Email;
			requestParams.AuthenticationData.FirstName = iAuthentication.FirstName;
			requestParams.AuthenticationData.LastName = iAuthentication.LastName;
			requestParams.AuthenticationData.OtherSystemUserID = iAuthentication.OtherSystemUserID;
			// The local authentication type is mapped to the server enum through CEnumConvert.
			requestParams.AuthenticationData.Type = CEnumConvert.AuthenticationTypeConvert(iAuthentication.Type);
			requestParams.AuthenticationData.PolyglotLogin = iAuthentication.PolyglotLogin;
			requestParams.AuthenticationData.PolyglotPassword = iAuthentication.PolyglotPassword;

			//Данные пользователя по умолчанию
			requestParams.DefaultUserData = new SAuthenticate3UserInfo();
			requestParams.DefaultUserData.CreateDate = iAuthenticateDate;
			//Если нужно копируем данные идентификатора пользователя по умолчанию у приложения (если он есть)
			if ((iCopyDefaultUserSettings) && (iApplicationData.DefaultUserID.HasValue))
			{
				requestParams.DefaultUserData.ID = iApplicationData.DefaultUserID.Value;
				//Только стартовый пользователь приложения имеет идентификаторы устройств (если нужно)
				if (iApplicationData.CurrentUser.ID == iApplicationData.DefaultUserID)
				{
					foreach (Guid polyglot1DeviceID in iApplicationData.CurrentUser.Polyglot1DeviceIDs)
					{
						// Each device Guid is wrapped in SGuid, the type the request carries.
						requestParams.DefaultUserData.Polyglot1DeviceIDs.Add(new SGuid(polyglot1DeviceID));
					}
				}
			}
			//Иначе выдаём случайный идентификатор
			else
			{
				requestParams.DefaultUserData.ID = Guid.NewGuid();
			}
			// The default user is always sent as active, whichever ID branch was taken.
			requestParams.DefaultUserData.IsActive = true;

			//Параметры запроса
			result = new SUniqueRequest();
			result.RequestID = Guid.NewGuid();
			result.ServerUniqueLogicAssemblyName = "PGUserManager1";
			result.ServerUniqueLogicClassName = "PGUserManager1.CAuthenticate3UniqueRequest";
			result.RequestName = null;
			result.Params = requestParams;
		} catch (System.Exception _exc) {innerException = _exc;} CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionSaved, null, innerException, exception, _localizedCallStack, localizedException); return result;
		}

		/// <summary>
		/// Extracts the outcome from a response. A null iResponse, or a Result that is not
		/// SAuthenticate3Result, gives UnknownError and a null user ID. Any other result passes its
		/// ResultType through unchanged. The out values are copied from locals after
		/// AfterBodyProcess, so they keep their defaults if the body throws.
		/// </summary>
		public static void ResponseResultApply(SUniqueResponse iResponse, out Nullable<Guid> oUserID, out Authenticate3AuthenticateResultsEnum oAuthenticateResultType)
		{
			object[,] _localizedCallStack = new object[,] { { nameof(iResponse), iResponse } }; System.Type _callerType = typeof(CAuthenticateRequestLogic); string _callerMember = "ResponseResultApply(CALTARIOClientLibraryDecl1.SUniqueResponse, System.Nullable<System.Guid>, PGUserDecl1.Authenticate3AuthenticateResultsEnum)"; Nullable<Guid> userID = default(Nullable<Guid>); Authenticate3AuthenticateResultsEnum authenticateResultType = default(Authenticate3AuthenticateResultsEnum); System.Exception innerException = null; CException localizedException = null; CException exception = null; try { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ExceptionSaved, null, _callerType, _callerMember, out exception); 
			SAuthenticate3Result result = null;
			if (iResponse != null)
			{
				// The as cast yields null for any other Result type, so the result is treated like
				// a missing response.
				result = iResponse.Result as SAuthenticate3Result;
			}
			if ((result != null) && (result.ResultType == Authenticate3AuthenticateResultsEnum.Authenticated))
			{
				// UserData must be non-null whenever the server reports Authenticated.
				userID = result.UserData.ID;
			}
			//Неизвестная ошибка
			if (result == null)
			{
				authenticateResultType = Authenticate3AuthenticateResultsEnum.UnknownError;
			}
			else
			{
				authenticateResultType = result.ResultType;
			}
		} catch (System.Exception _exc) {innerException = _exc;} CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ExceptionSaved, null, innerException, exception, _localizedCallStack, localizedException); oUserID = userID; oAuthenticateResultType = authenticateResultType;
		}
	}
}
