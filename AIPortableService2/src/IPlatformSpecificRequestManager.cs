/*
 * Platform HTTP and zip support. A request sends a byte body to a URL with optional progress and
 * headers, either synchronously with a timeout or as a task.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace AIPortableService2
{
public interface IPlatformSpecificRequestManager
{
SHTTPRequestResult HTTPRequestExecute(
	string iURL,
	byte[] iData,
	TimeSpan iTimeout,
	CProgress iProgress = null,
	SHTTPHeaders iHeaders = null);

Task<SHTTPRequestResult> AsyncHTTPRequestExecute(
	string iURL,
	byte[] iData, 
	CProgress iProgress = null,
	SHTTPHeaders iHeaders = null);

byte[] ZipCompress(
	byte[] iSource); 

void ZipDecompress(
	Stream iSource,
	Stream iTarget);
}
}
