/*
 * Runs an OAuth2 sign-in on Android through Xamarin.Auth and reports the outcome through the
 * inherited completion callbacks. Authenticate asks the derived class for an OAuth2Authenticator,
 * configures it, hooks its Completed and Error events and shows its UI from the main activity. The
 * handlers end the flow with an error or a cancellation, or pass the authenticated Account to the
 * derived AuthenticationResultsProcess. That method can use OAuth2RequestExecute to send a
 * follow-up request, parse the JSON reply and finish on the UI scheduler. Every method runs its
 * body between CExceptionService.BeforeBodyProcess and AfterBodyProcess, which receives any
 * exception caught from the body.
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.Content;

using Newtonsoft.Json.Linq;

using Xamarin.Auth;

using AIAndroidGeneralService1;
using GalroRio;
using AIPortableService2;

namespace AIAndroidApplicationService1
{
	/// <summary>
	/// Базовый класс провайдера аутентификации под платформу Android
	/// </summary>
	public abstract class AAndroidAuthenticator : AAuthenticator
	{
		/// <summary>
		/// Not assigned in this class, so a derived class must fill it before Authenticate, which
		/// reads its ThemeResourceID for the sign-in screen.
		/// </summary>
		protected SAuthenticatorSettings mclsSettings;
		/// <summary>
		/// OAuth2RequestExecute runs its continuation on this scheduler, so a derived class must
		/// assign it before that call; ContinueWith rejects a null scheduler.
		/// </summary>
		protected TaskScheduler mclsUIScheduler;
		/// <summary>
		/// Holds the authenticator of the attempt in progress; each Authenticate call replaces it
		/// and either event handler clears it once that attempt ends.
		/// </summary>
		private OAuth2Authenticator mclsAuthenticator;

		/// <summary>
		/// Create a new OAuth2Authenticator.
		/// </summary>
		public abstract OAuth2Authenticator AuthenticatorCreate();

		/// <summary>
		/// Start step 2 of the authentication process.
		/// </summary>
		public abstract void AuthenticationResultsProcess(Account iAccount);

		/// <summary>
		/// Authenticates the specified user.
		/// </summary>
		/// <param name="iCaption">Caption.</param>
		public override void Authenticate(string iCaption)
		{
			// The locals below feed the exception-handling wrapper: the parameter table and method
			// signature go to AfterBodyProcess together with any exception caught from the body.
			IExceptionHandle clsThis = this;
			Object[,] arrParameters = { { "iCaption", iCaption } };
			Type clsThisType = typeof(AAndroidAuthenticator);
			string strMethodName = "Authenticate(System.String)";
			Exception objException = null;
			CException clsProcessingException = null;
			CException clsBeforeBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.MethodBody, clsThis, clsThisType, strMethodName, ref clsBeforeBodyException);
				{
					// Each call builds a fresh authenticator, so the handlers attached below
					// belong only to this attempt.
					mclsAuthenticator = AuthenticatorCreate();
					mclsAuthenticator.AllowCancel = true;
					// Errors are not shown inside the sign-in screen; the Error handler below
					// reports them through the completion callback instead.
					mclsAuthenticator.ShowUIErrors = false;
					mclsAuthenticator.Title = iCaption;
					mclsAuthenticator.UIThemeResourceID = mclsSettings.ThemeResourceID;
					// if the user cancels, the Authenticator fires the Error event
					// if the user is authenticated, the Authenticator fires the Completed event
					mclsAuthenticator.Completed += ClsAuthenticator_Completed;
					mclsAuthenticator.Error += ClsAuthenticator_Error;
					// Получаем интент диалога
					Intent intent = mclsAuthenticator.GetUI(CAndroidApplication.MainActivity);
					// У главного activity-контрола вызываем отображение этого интента
					CAndroidApplication.MainActivity.StartActivity(intent);
				}
			}
			catch (Exception objProcessException)
			{
				objException = objProcessException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.MethodBody, clsThis, objException, clsBeforeBodyException, arrParameters, clsProcessingException);
		}

		/// <summary>
		/// Handles the authenticator error.
		/// </summary>
		/// <param name="iSender">Sender.</param>
		/// <param name="iArgs">Arguments.</param>
		private void ClsAuthenticator_Error(object iSender, AuthenticatorErrorEventArgs iArgs)
		{
			IExceptionHandle clsThis = this;
			Object[,] arrParameters = { { "iSender", iSender }, { "iArgs", iArgs } };
			Type clsThisType = typeof(AAndroidAuthenticator);
			string strMethodName = "ClsAuthenticator_Error(System.Object, Xamarin.Auth.AuthenticatorErrorEventArgs)";
			Exception objException = null;
			CException clsProcessingException = null;
			CException clsBeforeBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Event, clsThis, clsThisType, strMethodName, ref clsBeforeBodyException);
				{
					// Drops the finished authenticator so that a later Authenticate starts from a
					// new one.
					mclsAuthenticator = null;

					// Passes on the library's exception and message; by the note in Authenticate,
					// a user cancel also arrives here, so it is reported as an error and not as
					// Cancelled.
					OnAuthenticationCompleteInvoke(iArgs.Exception, iArgs.Message);
				}
			}
			catch (Exception objProcessException)
			{
				objException = objProcessException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Event, clsThis, objException, clsBeforeBodyException, arrParameters, clsProcessingException);
		}

		/// <summary>
		/// Handles the authenticator completion.
		/// </summary>
		/// <param name="iSender">Sender.</param>
		/// <param name="iArgs">Arguments.</param>
		private void ClsAuthenticator_Completed(object iSender, AuthenticatorCompletedEventArgs iArgs)
		{
			IExceptionHandle clsThis = this;
			Object[,] arrParameters = { { "iSender", iSender }, { "iArgs", iArgs } };
			Type clsThisType = typeof(AAndroidAuthenticator);
			string strMethodName = "ClsAuthenticator_Completed(System.Object, Xamarin.Auth.AuthenticatorCompletedEventArgs)";
			Exception objException = null;
			CException clsProcessingException = null;
			CException clsBeforeBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Event, clsThis, clsThisType, strMethodName, ref clsBeforeBodyException);
				{
					mclsAuthenticator = null;

					// A completion without authentication becomes a new result with only Cancelled
					// set.
					if (!(iArgs.IsAuthenticated))
					{
						SAuthenticationResult clsResult = new SAuthenticationResult();
						clsResult.Cancelled = true;

						OnAuthenticationCompleteInvoke(clsResult);
					}
					else
					{
						// Nothing in this handler reports completion on success, so the derived
						// AuthenticationResultsProcess has to end the flow, for example through
						// OAuth2RequestExecute.
						AuthenticationResultsProcess(iArgs.Account);
					}
				}
			}
			catch (Exception objProcessException)
			{
				objException = objProcessException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Event, clsThis, objException, clsBeforeBodyException, arrParameters, clsProcessingException);
		}

		/// <summary>
		/// Обработка ответа сервера
		/// </summary>
		/// <returns>The request execute.</returns>
		/// <param name="iResult">Результат аутетификации</param>
		/// <param name="iRequest">Сформированный запрос</param>
		/// <param name="iSucessHandler">Обработчик успешного ответа</param>
		/// <typeparam name="T">Тип полученного сообщения</typeparam>
		protected void OAuth2RequestExecute<T>(SAuthenticationResult iResult, OAuth2Request iRequest, Action<T, SAuthenticationResult> iSucessHandler) where T : JContainer
		{
			IExceptionHandle clsThis = this;
			Object[,] arrParameters = { { "iResult", iResult }, { "iRequest", iRequest }, { "iSucessHandler", iSucessHandler } };
			Type clsThisType = typeof(AAndroidAuthenticator);
			string strMethodName = "OAuth2RequestExecute(AIPortableService2.SAuthenticationResult, Xamarin.Auth.OAuth2Request, System.Action<T, AIPortableService2.SAuthenticationResult>)";
			Exception objException = null;
			CException clsProcessingException = null;
			CException clsBeforeBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Synchronous, clsThis, clsThisType, strMethodName, ref clsBeforeBodyException);
				{
					// Only the request is started here; the reply is handled in the continuation,
					// which runs on mclsUIScheduler, so the success handler and the completion
					// callback both run on that scheduler.
					iRequest.GetResponseAsync().ContinueWith(iResponseTask =>
					{
						CExceptionService.CodeWithExceptionHandlingExecute(delegate
						{
							// A fault stores the task's AggregateException in the result and a
							// cancel sets Cancelled; in both cases the success handler is skipped.
							if (iResponseTask.IsFaulted)
							{
								// отправить на сервер не удалось. Вызовем callback с передачей ошибки
								iResult.Exception = iResponseTask.Exception;
							}
							else if (iResponseTask.IsCanceled)
							{
								// отправку отменили. Вызовем callback, ошибку передавать не будем.
								iResult.Cancelled = true;
							}
							else
							{
								string strResponse = iResponseTask.Result.GetResponseText();
								Uri clsURL = iResponseTask.Result.ResponseUri;
								T clsResultDisctionary;
								// The reply text must parse into the requested container type T;
								// otherwise the result carries an exception holding the raw text
								// and the response URI.
								if (!CJSON.TryParse(strResponse, out clsResultDisctionary))
								{
									CException clsException = CExceptionService.SystemExceptionCreate("Не удалось разобрать результат запроса данных пользователя.");
									clsException.ParameterAdd("strResponseText", strResponse);
									clsException.ParameterAdd("clsResponseUri", clsURL);
									clsException = CExceptionService.MethodExceptionCreate(this, clsException);
									iResult.Exception = clsException;
								}
								else
								{
									try
									{
										// The handler fills iResult in place; anything it throws
										// is wrapped together with the result, the response text
										// and the URI instead of escaping the continuation.
										iSucessHandler(clsResultDisctionary, iResult);
									}
									catch (Exception objProcessException)
									{
										CException clsException = CExceptionService.SystemExceptionCreate("Ошибка при обработке результатов запроса.");
										clsException.ChildExceptionAdd(objProcessException);
										clsException.ParameterAdd("iResult", iResult);
										clsException.ParameterAdd("strResponseText", strResponse);
										clsException.ParameterAdd("clsResponseUri", clsURL);
										clsException = CExceptionService.MethodExceptionCreate(this, clsException);
										iResult.Exception = clsException;
									}
									finally
									{
										// The response is disposed after the handler, whether the
										// handler succeeded or threw.
										CExceptionService.ObjectDispose(iResponseTask.Result, false);
									}
								}
							}

							// Every branch above falls through to this one call, so each handled
							// outcome (data, exception or Cancelled) is reported through a single
							// completion.
							OnAuthenticationCompleteInvoke(iResult);
						});
					}, mclsUIScheduler);
				}
			}
			catch (Exception objProcessException)
			{
				objException = objProcessException;
			}
			// Only errors raised while starting the request reach this point; errors in the reply
			// are reported through iResult.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Synchronous, clsThis, objException, clsBeforeBodyException, arrParameters, clsProcessingException);
		}
	}
}
