/*
 * Abstract base for skin managers: subclasses take an untyped settings object and supply the
 * background color. Error reporting goes through the OnErrorOccurred event, which the explicit
 * IExceptionHandle members raise, return, subscribe to and unsubscribe from. The constructor,
 * Dispose and the finalizer route their work through CExceptionService hooks.
 */
using GalroRio;
using Xamarin.Forms;
using System;

namespace XAScrollViewer1
{
	public abstract class AScrollViewerSkinManager : IExceptionHandle, IDisposable
	{
		/// <summary>
		/// Stays false unless a caller sets IsInitialized, and while it is false Dispose does
		/// nothing.
		/// </summary>
		private bool mblnIsInitialized = false;

		public bool IsInitialized
		{
			get { return mblnIsInitialized; }
			set { mblnIsInitialized = value; }
		}

		public abstract void SettingsApply(object iSettings);
		public abstract Xamarin.Forms.Color BackgroundGet();

		public event OnErrorOccurredDelegate OnErrorOccurred;

		void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
		{
			// exception mechanism
			this.OnErrorOccurred((IExceptionHandle)this,
					iException);
		}

		/// <summary>
		/// Returns the event's current delegate, which is null when no handler is subscribed.
		/// </summary>
		OnErrorOccurredDelegate IExceptionHandle.
				OnErrorOccurredDelegateGet()
		{
			// exception mechanism
			return (this.OnErrorOccurred);
		}

		void IExceptionHandle.OnErrorOccurredSubscribe(
				OnErrorOccurredDelegate iOnErrorOccurredHandler)
		{
			// exception mechanism
			this.OnErrorOccurred += iOnErrorOccurredHandler;
		}

		void IExceptionHandle.OnErrorOccurredUnSubscribe(
				OnErrorOccurredDelegate iOnErrorOccurredHandler)
		{
			// exception mechanism
			this.OnErrorOccurred -= iOnErrorOccurredHandler;
		}

		public void Dispose()
		{
			// exception mechanism
			if (this.IsInitialized == true)
			{
				CExceptionService.DisposeProcess(this, null);
			}
		}

		/// <summary>
		/// Runs whether or not IsInitialized was set.
		/// </summary>
		~AScrollViewerSkinManager()
		{
			// exception mechanism
			CExceptionService.DestructorProcess(this);
		}

		public AScrollViewerSkinManager()
		{
			// exception mechanism
			CException exceptionSynthesized = null;
			CException exceptionMainTmp = null;
			Exception exceptionMain = null;

			try
			{
				// Any exception thrown here is caught and passed to AfterBodyProcess, whose
				// constructor handle type decides its outcome.
				CExceptionService.BeforeBodyProcess(
						MethodErrorHandleTypesEnum.
						BeginEndPlusCatchRetrowConstructor, this,
						typeof(AScrollViewerSkinManager),
						"AScrollViewerSkinManager()",
						out exceptionSynthesized);
			}
			catch (Exception exception)
			{
				// exception mechanism
				exceptionMain = exception;
			}

			// exception mechanism
			CExceptionService.AfterBodyProcess(
					MethodErrorHandleTypesEnum.
					BeginEndPlusCatchRetrowConstructor, this,
					exceptionMain, exceptionSynthesized,
					null, exceptionMainTmp);
		}
	}
}
