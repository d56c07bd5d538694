/*
 * Notification handler with a single Execute entry point that is also exception-handling and
 * disposable.
 */
using System;


namespace AIPortableService2
{
using GalroRio;


public interface INotificationHandler
	: IExceptionHandle, IDisposable
{
void Execute();
}
}
