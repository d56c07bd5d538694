/*
 * Thin async helpers over HttpClient: sending completes once the response headers arrive, content
 * is read as a stream, and neither continuation resumes on the captured synchronization context.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace SolneDex
{
    internal static class CHttpClientAsyncWrapper
    {
        public static async Task<HttpResponseMessage> SendAsync(HttpClient iHttpClient, HttpRequestMessage iMessage, CancellationToken iCancellationToken)
        {
            return await iHttpClient.SendAsync(iMessage, HttpCompletionOption.ResponseHeadersRead, iCancellationToken).ConfigureAwait(false);
        }

        public static async Task<Stream> ReadAsInputStreamAsync(HttpContent iHttpContent)
        {
            return await iHttpContent.ReadAsStreamAsync().ConfigureAwait(false);
        }
    }
}
