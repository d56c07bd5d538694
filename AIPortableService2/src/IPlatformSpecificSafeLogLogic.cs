/*
 * Platform side of logging: it appends records to a path, shows exceptions, picks the log file
 * path and name suffix, and decides whether verbose logging is required.
 */
using System;


namespace AIPortableService2
{

public interface IPlatformSpecificSafeLogLogic
{
void RecordAppend(
	string iPath,
	string iData);

void ExceptionShow(
	Exception iException);

string LogFilePathGet();

string LogFileNameSuffixGet();

string LogFilePathPick(
	string iClientPath,
	string iDefaultPath);

void RecordAppendExceptionMessageLog(
	string iMessage);

bool VerboseLogRequiredGet(
	string iContext,
	string iLogFilePath);
}
}
