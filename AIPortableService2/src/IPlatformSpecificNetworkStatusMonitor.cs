/*
 * Returns the current network status on request, and raises an event when that status changes.
 */
using System;

namespace AIPortableService2
{
using GalroRio;


public interface IPlatformSpecificNetworkStatusMonitor:
	IExceptionHandle, IDisposable
{
event OnConnectionStatusChangedDelegate OnConnectionStatusChanged;

NetworkStatusEnum NetworkStatusGet();
}
}
