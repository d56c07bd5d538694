/*
 * Disposable contract for raising, fetching and managing OnErrorOccurredDelegate handlers; each
 * handler receives the raising IExceptionHandle as sender plus the CException.
 */
using System;

namespace GalroRio {
	public interface IExceptionHandle : IDisposable {
		bool IsInitialized { get; set; }
		void OnErrorOccuredInvoke(CException iException);
		OnErrorOccurredDelegate OnErrorOccurredDelegateGet();
		void OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler);
		void OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler);
	}

	public delegate void OnErrorOccurredDelegate(IExceptionHandle iSender, CException iException);
}
