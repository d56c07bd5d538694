/*
 * Platform user notifications: each is shown now or after an interval, can repeat, and is cleared
 * or stopped by its ID. A notification service is started with an interval and a handler type.
 */
using System;

namespace AIPortableService2
{
using GalroRio;


public interface IPlatformSpecificUserNotification
	: IExceptionHandle, IDisposable
{
bool IsUserNotificationInitialized();

void Show(
	SNotificationSettings iSettings);

void Clear(
	int iNotificationId);

void ClearAll();

void ShowDelayed(
	SNotificationSettings iSettings,
	TimeSpan iInterval,
	bool iIsRepeatable);

void StopDelayed(
	int iNotificationId);

void NotificationServiceStart(
	TimeSpan iInterval,
	bool iIsRepeatable,
	Type iNotificationHandlerType);
}
}
