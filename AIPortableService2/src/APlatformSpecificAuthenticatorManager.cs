/*
 * Keeps one authenticator per authentication service, created lazily by the subclass factory
 * InternalAuthenticatorGet and cached in a dictionary. Errors raised by cached authenticators are
 * forwarded into this manager's own error handling. Disposing child objects disposes the whole
 * cache. Subclasses also supply the predefined accounts and the list of available services.
 */
using System;
using System.Collections.Generic;
using AIThreadingManager1;
using GalroRio;
using Newtonsoft.Json.Linq;

namespace AIPortableService2
{
	public abstract class APlatformSpecificAuthenticatorManager : IExceptionHandle, IDisposable, IChildObjectsDisposeMethod
	{
		#region Свойства

		public Boolean IsInitialized
		{
			get { return mblnIsInitialized; }
			set { mblnIsInitialized = value; }
		}

		#endregion
		#region События

		public event OnErrorOccurredDelegate OnErrorOccurred;
		void  IExceptionHandle.OnErrorOccuredInvoke(CException iException)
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
		private Dictionary<AuthenticationServicesEnum, AAuthenticator> mdicAuthenticators;

		#endregion

		#region Методы

		#region IDisposable

		public void Dispose()
		{
			if (mblnIsInitialized) {
				CExceptionService.DisposeProcess(this);
			}
		}
		~APlatformSpecificAuthenticatorManager()
		{
			CExceptionService.DestructorProcess(this);
		}

		#endregion
		#region IChildObjectsDisposeMethod

		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			this.LogMethodCall();
			
			#region Доступны все локальные переменные, переменные класса и параметры метода. Произвести уничтожение этих объектов.
			
			// After this, mdicAuthenticators is null. Any later AuthenticatorGet throws on the
			// lock; the exception is caught there and the method returns null.
			if (mdicAuthenticators != null) {CExceptionService.ObjectDispose(mdicAuthenticators); mdicAuthenticators = null;}
			
			#endregion
			
		}
		
		protected abstract AAuthenticator InternalAuthenticatorGet(AuthenticationServicesEnum iAuthenticationService);
		
		/// <summary>
		/// Called with every authenticator AuthenticatorGet is about to return, including null when
		/// the factory gives none. It runs outside the lock.
		/// </summary>
		protected virtual void CurrentAuthenticatorSet(AAuthenticator iAuthenticator)
		{
			this.LogMethodCall(new object[,] { { "iAuthenticator", iAuthenticator } });
		}

		/// <summary>
		/// The dictionary doubles as the lock, so the factory runs under the lock and each service
		/// gets at most one cached instance. A null from the factory is not cached, so the next
		/// call asks the factory again. The error handler is subscribed once, only when an
		/// authenticator is first cached.
		/// </summary>
		public AAuthenticator AuthenticatorGet(AuthenticationServicesEnum iAuthenticationService)
		{
			this.LogMethodCall(new object[,] { { "iAuthenticationService", iAuthenticationService } });
			AAuthenticator clsAuthenticator = null;
			CException clsException = null;
			try {
				lock (mdicAuthenticators) {
					if (!mdicAuthenticators.TryGetValue(iAuthenticationService, out clsAuthenticator)) {
						clsAuthenticator = InternalAuthenticatorGet(iAuthenticationService);
						if (clsAuthenticator != null) {
							mdicAuthenticators.Add(iAuthenticationService, clsAuthenticator);
							clsAuthenticator.OnErrorOccurred += Handler_OnErrorOccurred;
						}
					}
				}
				// An exception here or in the factory makes the method return null, and an
				// authenticator already obtained is disposed in finally.
				CurrentAuthenticatorSet(clsAuthenticator);
			} catch(Exception ex) {
				clsException = CExceptionService.MethodExceptionCreate(this, ex);
			} finally {
				if (clsException != null && clsAuthenticator != null) {
					CExceptionService.ObjectDispose(clsAuthenticator, true);
					clsAuthenticator = null;
				}
			}
			return clsAuthenticator;
		}
		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		{
			this.LogMethodCall(new object[,] { { "iSender", iSender }, { "iException", iException } });
			// Passes the child authenticator's error on as this manager's own, without isolation.
			CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
		}

		#endregion

		public abstract SPredefinedAccounts PredefinedAccountsGet();
		public abstract List<AuthenticationServicesEnum> AuthenticationServicesGet();
	
		public APlatformSpecificAuthenticatorManager()
		{
			this.LogMethodCall();
			// Created here because AuthenticatorGet both locks on this dictionary and reads from
			// it.
			mdicAuthenticators = new Dictionary<AuthenticationServicesEnum, AAuthenticator>();
		}
	
		#endregion
	}
}
