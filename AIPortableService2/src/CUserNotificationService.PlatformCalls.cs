/*
 * Keeps one platform notification implementation in a static field and forwards show, clear,
 * delayed and service-start requests to it. Init must run first: until a non-null instance is set,
 * every forwarding method does nothing and IsInitialized returns false. Error events raised by the
 * implementation reach Handler_OnErrorOccurred, which passes the exception to
 * CExceptionService.HandleStatusSet and republishes it through the static OnErrorOccurred event.
 * Members pass a null handle to BeforeBodyProcess and AfterBodyProcess because a static class has
 * no instance to receive failures.
 */
using System;
using GalroRio;

namespace AIPortableService2 {
	public static class CUserNotificationService {
		/// <summary>
		/// Shared by all callers; null before Init and after Destroy, and each forwarding method
		/// checks it for null before calling it.
		/// </summary>
		private static IPlatformSpecificUserNotification mclsUserNotification;

		/// <summary>
		/// Raised from OnErrorOccurredInvoke with the current implementation as sender; handlers
		/// run inside CodeInCompositeErrorExecute.
		/// </summary>
		public static event OnErrorOccurredDelegate OnErrorOccurred;

		/// <summary>
		/// Replaces the current implementation: the old one is unsubscribed and disposed before the
		/// new one is stored and subscribed, so only one implementation feeds
		/// Handler_OnErrorOccurred at a time. A null iUserNotification makes the subscribe call
		/// throw after the field has already been set to null, leaving the service uninitialized.
		/// </summary>
		public static void Init(IPlatformSpecificUserNotification iUserNotification) {
			IExceptionHandle lclsExceptionHandle = null;
			Object[,] lmddimParameters = new Object[1, 2] { { "iUserNotification", iUserNotification } };
			Exception lclsThrownException = null;
			CException lclsHandledException = null;
			CException lclsCompositeException = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsExceptionHandle, typeof(CUserNotificationService), "Init(AIPortableService2.IPlatformSpecificUserNotification)", ref lclsCompositeException);

				if (mclsUserNotification != null) {
					mclsUserNotification.OnErrorOccurredUnSubscribe(Handler_OnErrorOccurred);

					// ObjectDispose runs on the old instance after its handler is removed, so
					// errors it raises while being disposed do not reach Handler_OnErrorOccurred
					// through this subscription.
					CExceptionService.ObjectDispose(mclsUserNotification, false);
					mclsUserNotification = null;
				}

				mclsUserNotification = iUserNotification;

				mclsUserNotification.OnErrorOccurredSubscribe(Handler_OnErrorOccurred);
			}
			catch (Exception lclsThrown) {
				lclsThrownException = lclsThrown;
			}

			// Both success and failure end here; lclsExceptionHandle stays null, unlike in
			// CProgress, which passes this.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsExceptionHandle, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);
		}

		/// <summary>
		/// Returns the current implementation, or null when Init has not run or Destroy has cleared
		/// it.
		/// </summary>
		public static IPlatformSpecificUserNotification UserNotification {
			get {
				IExceptionHandle lclsExceptionHandle = null;
				Object[,] lmddimParameters = null;

				IPlatformSpecificUserNotification lobjResult = null;
				Exception lclsThrownException = null;
				CException lclsHandledException = null;
				CException lclsCompositeException = null;

				try {
					CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsExceptionHandle, typeof(CUserNotificationService), "get_UserNotification()", ref lclsCompositeException);

					lobjResult = mclsUserNotification;
				}
				catch (Exception lclsThrown) {
					lclsThrownException = lclsThrown;
				}

				CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsExceptionHandle, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);

				return lobjResult;
			}
		}

		/// <summary>
		/// Disposes the implementation and clears the field, after which every forwarding method
		/// becomes a no-op until Init runs again.
		/// </summary>
		public static void Destroy() {
			IExceptionHandle lclsExceptionHandle = null;
			Object[,] lmddimParameters = null;
			Exception lclsThrownException = null;
			CException lclsHandledException = null;
			CException lclsCompositeException = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsExceptionHandle, typeof(CUserNotificationService), "Destroy()", ref lclsCompositeException);

				CExceptionService.ObjectDispose(mclsUserNotification, false);
				mclsUserNotification = null;
			}
			catch (Exception lclsThrown) {
				lclsThrownException = lclsThrown;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsExceptionHandle, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);
		}

		/// <summary>
		/// True only when an implementation is set and it reports itself ready; a stored
		/// implementation that is not yet ready still yields false.
		/// </summary>
		public static bool IsInitialized() {
			IExceptionHandle lclsExceptionHandle = null;
			Object[,] lmddimParameters = null;

			bool lblnResult = false;
			Exception lclsThrownException = null;
			CException lclsHandledException = null;
			CException lclsCompositeException = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsExceptionHandle, typeof(CUserNotificationService), "IsInitialized()", ref lclsCompositeException);

				// The null check keeps IsInitialized from throwing before Init; without it the
				// call would fail and the exception would go to AfterBodyProcess instead of a
				// plain false.
				if (mclsUserNotification != null) {
					lblnResult = mclsUserNotification.IsUserNotificationInitialized();
				}
			}
			catch (Exception lclsThrown) {
				lclsThrownException = lclsThrown;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsExceptionHandle, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);

			return lblnResult;
		}

		/// <summary>
		/// Passes iSettings through unchanged; with no implementation set the call is dropped
		/// without an error, so callers cannot tell from here whether anything was shown.
		/// </summary>
		public static void Show(SNotificationSettings iSettings) {
			IExceptionHandle lclsExceptionHandle = null;
			Object[,] lmddimParameters = new Object[1, 2] { { "iSettings", iSettings } };
			Exception lclsThrownException = null;
			CException lclsHandledException = null;
			CException lclsCompositeException = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsExceptionHandle, typeof(CUserNotificationService), "Show(AIPortableService2.SNotificationSettings)", ref lclsCompositeException);

				if (mclsUserNotification != null) {
					mclsUserNotification.Show(iSettings);
				}
			}
			catch (Exception lclsThrown) {
				lclsThrownException = lclsThrown;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsExceptionHandle, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);
		}

		/// <summary>
		/// Forwards the id as given; nothing here checks that it was ever shown.
		/// </summary>
		public static void Clear(int iNotificationId) {
			IExceptionHandle lclsExceptionHandle = null;
			Object[,] lmddimParameters = new Object[1, 2] { { "iNotificationId", iNotificationId } };
			Exception lclsThrownException = null;
			CException lclsHandledException = null;
			CException lclsCompositeException = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsExceptionHandle, typeof(CUserNotificationService), "Clear(System.Int32)", ref lclsCompositeException);

				if (mclsUserNotification != null) {
					mclsUserNotification.Clear(iNotificationId);
				}
			}
			catch (Exception lclsThrown) {
				lclsThrownException = lclsThrown;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsExceptionHandle, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);
		}

		/// <summary>
		/// Forwards with no arguments; a no-op when no implementation is set.
		/// </summary>
		public static void ClearAll() {
			IExceptionHandle lclsExceptionHandle = null;
			Object[,] lmddimParameters = null;
			Exception lclsThrownException = null;
			CException lclsHandledException = null;
			CException lclsCompositeException = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsExceptionHandle, typeof(CUserNotificationService), "ClearAll()", ref lclsCompositeException);

				if (mclsUserNotification != null) {
					mclsUserNotification.ClearAll();
				}
			}
			catch (Exception lclsThrown) {
				lclsThrownException = lclsThrown;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsExceptionHandle, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);
		}

		/// <summary>
		/// The interval and repeat flag are handed over unchanged; how they are applied is up to
		/// the implementation.
		/// </summary>
		public static void ShowDelayed(SNotificationSettings iSettings, TimeSpan iInterval, bool iIsRepeatable) {
			IExceptionHandle lclsExceptionHandle = null;
			Object[,] lmddimParameters = new Object[3, 2] { { "iSettings", iSettings }, { "iInterval", iInterval }, { "iIsRepeatable", iIsRepeatable } };
			Exception lclsThrownException = null;
			CException lclsHandledException = null;
			CException lclsCompositeException = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsExceptionHandle, typeof(CUserNotificationService), "ShowDelayed(AIPortableService2.SNotificationSettings, System.TimeSpan, System.Boolean)", ref lclsCompositeException);

				if (mclsUserNotification != null) {
					mclsUserNotification.ShowDelayed(iSettings, iInterval, iIsRepeatable);
				}
			}
			catch (Exception lclsThrown) {
				lclsThrownException = lclsThrown;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsExceptionHandle, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);
		}

		/// <summary>
		/// Forwards the id as given without checking it against earlier ShowDelayed calls.
		/// </summary>
		public static void StopDelayed(int iNotificationId) {
			IExceptionHandle lclsExceptionHandle = null;
			Object[,] lmddimParameters = new Object[1, 2] { { "iNotificationId", iNotificationId } };
			Exception lclsThrownException = null;
			CException lclsHandledException = null;
			CException lclsCompositeException = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsExceptionHandle, typeof(CUserNotificationService), "StopDelayed(System.Int32)", ref lclsCompositeException);

				if (mclsUserNotification != null) {
					mclsUserNotification.StopDelayed(iNotificationId);
				}
			}
			catch (Exception lclsThrown) {
				lclsThrownException = lclsThrown;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsExceptionHandle, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);
		}

		/// <summary>
		/// Passes the handler Type itself, not an instance, to the implementation; nothing here
		/// checks the type.
		/// </summary>
		public static void NotificationServiceStart(TimeSpan iInterval, bool iIsRepeatable, Type iNotificationHandlerType) {
			IExceptionHandle lclsExceptionHandle = null;
			Object[,] lmddimParameters = new Object[3, 2] { { "iInterval", iInterval }, { "iIsRepeatable", iIsRepeatable }, { "iNotificationHandlerType", iNotificationHandlerType } };
			Exception lclsThrownException = null;
			CException lclsHandledException = null;
			CException lclsCompositeException = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsExceptionHandle, typeof(CUserNotificationService), "NotificationServiceStart(System.TimeSpan, System.Boolean, System.Type)", ref lclsCompositeException);

				if (mclsUserNotification != null) {
					mclsUserNotification.NotificationServiceStart(iInterval, iIsRepeatable, iNotificationHandlerType);
				}
			}
			catch (Exception lclsThrown) {
				lclsThrownException = lclsThrown;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassInstanceMethod, lclsExceptionHandle, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);
		}

		/// <summary>
		/// Subscribed to the implementation in Init. The sender handed on to OnErrorOccurred is the
		/// stored implementation rather than iSender.
		/// </summary>
		private static void Handler_OnErrorOccurred(Object iSender, CException iException) {
			IExceptionHandle lclsExceptionHandle = null;
			Object[,] lmddimParameters = new Object[2, 2] { { "iSender", iSender }, { "iException", iException } };
			Exception lclsThrownException = null;
			CException lclsHandledException = null;
			CException lclsCompositeException = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassEventHandlerMethod, lclsExceptionHandle, typeof(CUserNotificationService), "Handler_OnErrorOccurred(System.Object, GalroRio.CException)", ref lclsCompositeException);

				// Called before the event is raised, so handlers of OnErrorOccurred see the
				// exception after its status has been set.
				CExceptionService.HandleStatusSet(iException);

				OnErrorOccurredInvoke(mclsUserNotification, iException);
			}
			catch (Exception lclsThrown) {
				lclsThrownException = lclsThrown;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassEventHandlerMethod, lclsExceptionHandle, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);
		}

		/// <summary>
		/// Does nothing when OnErrorOccurred has no handlers; otherwise the handlers run inside
		/// CodeInCompositeErrorExecute, with mclsUserNotification, read at that moment, as the
		/// sender.
		/// </summary>
		private static void OnErrorOccurredInvoke(IPlatformSpecificUserNotification iSender, CException iException) {
			IExceptionHandle lclsExceptionHandle = null;
			Object[,] lmddimParameters = new Object[2, 2] { { "iSender", iSender }, { "iException", iException } };
			Exception lclsThrownException = null;
			CException lclsHandledException = null;
			CException lclsCompositeException = null;

			try {
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ClassEventInvokeMethod, lclsExceptionHandle, typeof(CUserNotificationService), "OnErrorOccurredInvoke(AIPortableService2.IPlatformSpecificUserNotification, GalroRio.CException)", ref lclsCompositeException);

				if (OnErrorOccurred != null) {
					CExceptionService.CodeInCompositeErrorExecute(delegate {
						OnErrorOccurred(mclsUserNotification, iException);
					});
				}
			}
			catch (Exception lclsThrown) {
				lclsThrownException = lclsThrown;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ClassEventInvokeMethod, lclsExceptionHandle, lclsThrownException, lclsCompositeException, lmddimParameters, lclsHandledException);
		}
	}
}
