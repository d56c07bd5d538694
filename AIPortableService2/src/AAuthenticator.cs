/*
 * Base class for authenticators that report every outcome through OnAuthenticationComplete, and
 * report errors through the OnErrorOccurred channel required by IExceptionHandle. Subclasses
 * implement Authenticate and usually chain HTTP tasks through InternalContinue, which turns a
 * finished request into an SAuthenticationResult. Every report goes through
 * OnAuthenticationCompleteInvoke. That method stamps the time and menmService on the result and
 * posts the event to the main thread. Failures carry an Exception and, when built from a message,
 * are also marked Cancelled.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using AIThreadingManager1;
using GalroRio;

namespace AIPortableService2
{
	public abstract class AAuthenticator : IExceptionHandle, IDisposable
	{
		#region Свойства

		public bool IsInitialized
		{
			get { return mblnIsInitialized; }
			set { mblnIsInitialized = value; }
		}

		#endregion
		#region Делегаты

		public delegate void AuthenticationComplete(SAuthenticationResult iResult);

		#endregion
		#region События

		public event AuthenticationComplete OnAuthenticationComplete;

		public event OnErrorOccurredDelegate OnErrorOccurred;
		void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
		{
			OnErrorOccurred(this, iException);
		}
		OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
		{
			return OnErrorOccurred;
		}
		void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler) { OnErrorOccurred += iOnErrorOccurredHandler; }
		void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler) { OnErrorOccurred -= iOnErrorOccurredHandler; }


		#endregion
		#region Поля

		private Boolean mblnIsInitialized;

		/// <summary>
		/// Stamped onto each result in OnAuthenticationCompleteInvoke and added as a parameter to
		/// exceptions built from a failure message.
		/// </summary>
		protected AuthenticationServicesEnum menmService;
		protected SOAuthMetadata mclsMetadata;

		#endregion

		#region Методы

		#region IDisposable

		/// <summary>
		/// Does nothing unless IsInitialized is true; otherwise hands this object to
		/// CExceptionService for disposal.
		/// </summary>
		public void Dispose()
		{
			if (mblnIsInitialized) {
				CExceptionService.DisposeProcess(this, null);
			}
		}
		~AAuthenticator()
		{
			CExceptionService.DestructorProcess(this);
		}

		#endregion

		public AAuthenticator()
		{
			this.LogMethodCall();
		}

		public abstract void Authenticate(string iCaption);

		public virtual void Deauthenticate(String iToken)
		{
			this.LogMethodCall(new object[,] { { "iToken", iToken } });
		}

		/// <summary>
		/// Wraps a failure in a new result and sends it on. For example, iMessage "timeout" appends
		/// ": timeout" to the fixed prefix, while null or whitespace appends "." instead.
		/// iException, when given, becomes a child of the new exception.
		/// </summary>
		protected void OnAuthenticationCompleteInvoke(Exception iException, string iMessage)
		{
			this.LogMethodCall(new object[,] { { "iException", iException }, { "iMessage", iMessage } });
			SAuthenticationResult clsResult = new SAuthenticationResult();
			// Failures reported through this overload carry both Cancelled and Exception, so
			// handlers cannot tell them apart by Cancelled alone.
			clsResult.Cancelled = true;
			string strMessage = "Ошибка при аутентификации";
			if (!string.IsNullOrWhiteSpace(iMessage)) {
				strMessage += ": " + iMessage;
			} else {
				strMessage += ".";
			}
			CException clsException = CExceptionService.SystemExceptionCreate(strMessage);
            clsException.ParameterAdd("menmService", menmService);
            if (iException != null) {
	            clsException.ChildExceptionAdd(iException);
            }
			clsResult.Exception = clsException;
			OnAuthenticationCompleteInvoke(clsResult);
		}

		/// <summary>
		/// Timestamp is UTC. The subscriber check runs later on the main thread, so handlers added
		/// before the posted code runs still receive the result. Exceptions thrown by handlers are
		/// run inside CodeInCompositeErrorExecute.
		/// </summary>
		protected void OnAuthenticationCompleteInvoke(SAuthenticationResult iResult)
		{
			this.LogMethodCall(new object[,] { { "iResult", iResult } });
			iResult.Timestamp = DateTime.UtcNow;
			iResult.AuthenticationService = menmService;
			CThreadingManager.AsyncMainThreadCodeExecute(this, true, delegate {
				if (OnAuthenticationComplete != null) {
					CExceptionService.CodeInCompositeErrorExecute(() => { OnAuthenticationComplete(iResult); });
				}
			});
		}

		/// <summary>
		/// Outcome precedence is: transport exception, then cancel or timeout, then the JSON parse.
		/// All failure paths report through the event. On success, iSuccessAction fills iResult,
		/// and the event fires only if iInvokeResultOnSuccess is true. This lets the action start a
		/// further request and report later itself.
		/// </summary>
		protected void InternalContinue<T>(Task<SHTTPRequestResult> iTask, SAuthenticationResult iResult, Boolean iInvokeResultOnSuccess, Action<T, SAuthenticationResult> iSuccessAction)
			where T : JContainer
		{
			this.LogMethodCall(new object[,] { { "iTask", iTask }, { "iResult", iResult }, { "iInvokeResultOnSuccess", iInvokeResultOnSuccess }, { "iSuccessAction", iSuccessAction } });
			InternalContinue(iTask, delegate (SHTTPRequestResult iHTTPResult) {
				Boolean blnInvokeResult = true;
				if (iHTTPResult.Exception != null) {
					iResult.Exception = iHTTPResult.Exception;
				} else if (iHTTPResult.Cancelled || iHTTPResult.Timeout) {
					iResult.Cancelled = true;
				} else {									
					// The whole response body is decoded as UTF-8 before parsing.
					String strResponseContent = Encoding.UTF8.GetString(iHTTPResult.ResponseData, 0, iHTTPResult.ResponseData.Length);
					T clsJContainer;
					// T decides whether an object or an array is expected. Empty text or JSON of
					// the other shape fails here.
					if (!CJSON.TryParse(strResponseContent, out clsJContainer)) {
						CException clsException = CExceptionService.SystemExceptionCreate("Не удалось разобрать результат запроса данных пользователя.");
						clsException.ParameterAdd("strResponseContent", strResponseContent);
						clsException.ParameterAdd("iHTTPResult", iHTTPResult);
						clsException = CExceptionService.MethodExceptionCreate(this, clsException);
						iResult.Exception = clsException;
					} else {
						try {
							iSuccessAction(clsJContainer, iResult);
							// Only reached when the action did not throw. An exception from the
							// action is stored and always reported, whatever
							// iInvokeResultOnSuccess says.
							blnInvokeResult = iInvokeResultOnSuccess;
						} catch (Exception ex) {
							iResult.Exception = ex;
						}
					}
				}
				if (blnInvokeResult) {
					OnAuthenticationCompleteInvoke(iResult);
				}
			});
		}

		/// <summary>
		/// Runs continuations on the main thread. Success passes the task result to iSuccessAction.
		/// Failure builds a fresh result, not the caller's, with the exception and the task's
		/// cancelled flag, and reports it.
		/// </summary>
		protected void InternalContinue<T>(Task<T> iTask, Action<T> iSuccessAction)
		{
			this.LogMethodCall(new object[,] { { "iTask", iTask }, { "iSuccessAction", iSuccessAction } });
			CTask.TaskContinue(this, TaskThreadingTypesEnum.MainThread, iTask, 
			delegate (object clsOwner, T clsTaskResult) {
				iSuccessAction(iTask.Result);
			}, 
			delegate(object clsOwner, Task<T> clsTask, CException clsException) {
				SAuthenticationResult clsResult = new SAuthenticationResult();
				clsResult.Exception = clsException;
				clsResult.Cancelled = clsTask.IsCanceled;
				OnAuthenticationCompleteInvoke(clsResult);
			});
		}
	
		#endregion
	}
}
