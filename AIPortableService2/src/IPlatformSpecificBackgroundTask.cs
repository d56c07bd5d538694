/*
 * Runs an action under a string ID, which is later used to check or stop it; completion and
 * exceptions arrive through callbacks.
 */
using System;

namespace AIPortableService2
{
using GalroRio;


public interface IPlatformSpecificBackgroundTask
{
void TaskExecute(
	string iID,
	object iData,
	DateTime? iStart,
	TimeSpan? iTimeout,
	Action<string, object> iAction,
	Action<string, BackgroudTaskCompletedReasonsEnum, TimeSpan> iCompletedCallback,
	Action<string, CException> iExceptionCallback);

bool IsRunningGet(
	string iID);

void TaskStop(
	string iID);
}
}
