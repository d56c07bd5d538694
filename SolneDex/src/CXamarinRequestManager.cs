/*
 * Carries out HTTP requests over HttpClient for a request manager and returns each outcome as an
 * SHTTPRequestResult, not as a thrown exception. Both public entry points start the same
 * task-based pipeline: a body means POST and no body means GET, the selected headers are applied,
 * and a continuation turns the response into a status code and data, or into an error,
 * cancellation or timeout flag. The synchronous entry point blocks on that task up to the given
 * timeout. The asynchronous one hands the task back with a one-hour read timeout. The HttpClient,
 * request and response objects are created per call and disposed inside the continuation.
 */
using AIPortableService2;
using GalroRio;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http;
using AIPortableTimer1;
using AIThreadingManager1;
using System.Net.Http.Headers;

namespace SolneDex
{
    public class CXamarinRequestManager : IPlatformSpecificRequestManager, IExceptionHandleMethod
    {
        /// <summary>
        /// Read timeout in seconds (one hour) for the asynchronous entry point, which takes no
        /// timeout from its caller.
        /// </summary>
        private const Int32 TIMEOUT_MAX_SECONDS = 3600;

        /// <summary>
        /// Registers a new instance with CRequestManager, which then routes its platform-specific
        /// HTTP and zip work here.
        /// </summary>
        public static void Init()
        {
            CRequestManager.Init(new CXamarinRequestManager());
        }

        /// <summary>
        /// Errors reported through this handler are rethrown to the caller.
        /// </summary>
        void IExceptionHandleMethod.ExceptionHandle(CException iException)
        {
            throw iException;
        }

        /// <summary>
        /// Blocks for at most iTimeout on the shared pipeline. A local result is stamped first so
        /// that timeout, fault and cancel outcomes still carry a timestamp and duration. On success
        /// it is replaced by the task's own result, whose Timestamp is the moment the request
        /// started, so the final Duration covers the whole request.
        /// </summary>
        SHTTPRequestResult IPlatformSpecificRequestManager.HTTPRequestExecute(String iServerURL, Byte[] iRequest, TimeSpan iTimeout, CProgress iProgress, SHTTPHeaders iHeaders)
        {
            SHTTPRequestResult clsResult = null;
            Task<SHTTPRequestResult> clsResultTask = InternalAsyncHTTPRequestExecute(iServerURL, iRequest, iTimeout, iProgress, iHeaders);
            clsResult = new SHTTPRequestResult();
            clsResult.Timestamp = DateTime.UtcNow;
            // TaskWait also returns true for a faulted or cancelled task, so those states reach
            // the branches below instead of throwing.
            if (TaskWait(clsResultTask, iTimeout))
            {
                if (clsResultTask.IsFaulted)
                {
                    clsResult.Exception = clsResultTask.Exception;
                }
                else if (clsResultTask.IsCanceled)
                {
                    clsResult.Cancelled = true;
                }
                else
                {
                    clsResult = clsResultTask.Result;
                }
            }
            else
            {
                // The request task is not stopped here and may still finish in the background.
                // Only this result reports the timeout.
                clsResult.Timeout = true;
            }
            clsResult.Duration = DateTime.UtcNow.Subtract(clsResult.Timestamp.Value);
            return clsResult;
        }

        /// <summary>
        /// Returns the pipeline task without waiting. The one-hour limit bounds only the wait for
        /// the response stream inside the continuation.
        /// </summary>
        Task<SHTTPRequestResult> IPlatformSpecificRequestManager.AsyncHTTPRequestExecute(String iServerURL, Byte[] iRequest, CProgress iProgress, SHTTPHeaders iHeaders)
        {
            Task<SHTTPRequestResult> clsResultTask = InternalAsyncHTTPRequestExecute(iServerURL, iRequest, TimeSpan.FromSeconds(TIMEOUT_MAX_SECONDS), iProgress, iHeaders);
            return clsResultTask;
        }

        private Task<SHTTPRequestResult> InternalAsyncHTTPRequestExecute(String iServerURL, Byte[] iRequest, TimeSpan iTimeout, CProgress iProgress, SHTTPHeaders iHeaders)
        {
            // Captured before sending so the continuation can stamp the start time and measure
            // Duration from it.
            DateTime dtmRequestStart = DateTime.UtcNow;
            HttpClient clsClient = new HttpClient();
            HttpRequestMessage clsRequestMessage;
            // The HTTP method follows from the body alone: a non-null array gives a POST, even an
            // empty one, and null gives a GET.
            if (iRequest != null)
            {
                clsRequestMessage = new HttpRequestMessage(HttpMethod.Post, iServerURL);
                clsRequestMessage.Content = new ByteArrayContent(iRequest);
            }
            else
            {
                clsRequestMessage = new HttpRequestMessage(HttpMethod.Get, iServerURL);
            }
            if (iHeaders != null)
            {
                if (!String.IsNullOrWhiteSpace(iHeaders.Accept))
                {
                    clsRequestMessage.Headers.Add("Accept", iHeaders.Accept);
                }
                if (!String.IsNullOrWhiteSpace(iHeaders.Authorization))
                {
                    clsRequestMessage.Headers.Add("Authorization", iHeaders.Authorization);
                }
                // Content-Type is a content header, so it is set only when a body exists and is
                // ignored for GET requests. MediaTypeHeaderValue.Parse throws on a malformed
                // value.
                if (!String.IsNullOrWhiteSpace(iHeaders.ContentType) && clsRequestMessage.Content != null)
                {
                    clsRequestMessage.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(iHeaders.ContentType);
                }
            }
            // The same shared cancellation token is given to the send and to the continuation
            // below.
            Task<HttpResponseMessage> clsResponseTask = CHttpClientAsyncWrapper.SendAsync(clsClient, clsRequestMessage, CThreadingManager.CancellationTokenGet());
            // TaskContinuationOptions.None is given, so the continuation runs whether the send
            // faulted, was cancelled or succeeded, and it must check each state itself. If the
            // shared token is cancelled first, the continuation itself is cancelled and none of
            // its disposal runs.
            Task<SHTTPRequestResult> clsResultTask = clsResponseTask.ContinueWith(
                (x, y) =>
                {
                    var clsHTTPResult = new SHTTPRequestResult();
                    clsHTTPResult.Timestamp = dtmRequestStart;
                    CExceptionService.CodeWithExceptionHandlingExecute(delegate()
                    {
                        try
                        {
                            // A failed send is wrapped in an exception that carries the original
                            // aggregate as a child. No status code is set.
                            if (clsResponseTask.IsFaulted)
                            {
                                CException clsException = CExceptionService.SystemExceptionCreate("Ошибка на этапе отправки запроса.");
                                clsException.ChildExceptionAdd(clsResponseTask.Exception);
                                clsHTTPResult.Exception = clsException;
                                return;                                                             //INFO exit from the delegate
                            }
                            if (clsResponseTask.IsCanceled)
                            {
                                clsHTTPResult.Cancelled = true;
                                return;                                                             //INFO exit from the delegate
                            }
                            var clsResponseMessage = clsResponseTask.Result;
                            try
                            {
                                // The status code is recorded before the success check, so error
                                // results still carry it. For example, 404 is stored as 404 and
                                // then takes the error branch, because IsSuccessStatusCode is true
                                // only for 200 to 299.
                                clsHTTPResult.StatusCode = (Int32)clsResponseMessage.StatusCode;
                                if (clsResponseMessage.IsSuccessStatusCode)
                                {
                                    // On success the body is read into ResponseData with progress
                                    // reporting, and that call sets the result's fault, cancel or
                                    // timeout flag if the read fails.
                                    ResponseMessageContentGet(clsHTTPResult, clsResponseMessage, iTimeout, iProgress);
                                    return;                                                         //INFO exit from the delegate
                                }
                                else
                                {
                                    CException clsException = CExceptionService.SystemExceptionCreate("Не удалось получить штатный ответ от сервера.");
                                    clsException.ParameterAdd("clsResponseMessage.StatusCode", clsResponseMessage.StatusCode);
                                    clsException.ParameterAdd("clsResponseMessage.ReasonPhrase", clsResponseMessage.ReasonPhrase);
                                    if (clsResponseMessage.Content != null)
                                    {
                                        try
                                        {
                                            // The error body is read without progress and only to
                                            // enrich the exception. Any flag that this read sets
                                            // on the result is kept, and Exception is overwritten
                                            // just below.
                                            ResponseMessageContentGet(clsHTTPResult, clsResponseMessage, iTimeout, null);
                                            if (clsHTTPResult.ResponseData != null && clsHTTPResult.ResponseData.Length != 0)
                                            {
                                                // A non-empty error body is decoded as UTF-8 and
                                                // attached to the exception as a parameter.
                                                String strHttpResult = Encoding.UTF8.GetString(clsHTTPResult.ResponseData, 0, clsHTTPResult.ResponseData.Length);
                                                clsException.ParameterAdd("strHttpResult", strHttpResult);
                                            }
                                        }
                                        catch
                                        {
                                            //INFO ignore exceptions while reading the error response
                                        }
                                    }
                                    clsHTTPResult.Exception = clsException;
                                    return;                                                         //INFO exit from the delegate
                                }
                            }
                            finally
                            {
                                // The response is disposed on every path after the send succeeded,
                                // including the success path, whose data has already been copied
                                // into ResponseData.
                                CExceptionService.ObjectDispose(clsResponseMessage, false);
                            }
                        }
                        finally
                        {
                            // Client and request are disposed on every path through the delegate,
                            // including the early returns for a fault or cancellation.
                            CExceptionService.CodeInCompositeErrorExecute(() =>
                            {
                                CExceptionService.ObjectDispose(clsClient, true);
                                CExceptionService.ObjectDispose(clsRequestMessage, true);
                            });
                        }
                    });
                    clsHTTPResult.Duration = DateTime.UtcNow.Subtract(dtmRequestStart);
                    return clsHTTPResult;
                }
                , null, CThreadingManager.CancellationTokenGet(), TaskContinuationOptions.None, TaskScheduler.Default);
            return clsResultTask;
        }

        /// <summary>
        /// Fills iResultContainer from the response body instead of returning a value. The stream
        /// is requested, waited for up to iTimeout, and then its state decides which field is set.
        /// </summary>
        private static void ResponseMessageContentGet(SHTTPRequestResult iResultContainer, HttpResponseMessage iMessage, TimeSpan iTimeout, CProgress iProgress)
        {
            Task<Stream> clsResponseStreamTask = CHttpClientAsyncWrapper.ReadAsInputStreamAsync(iMessage.Content);
            TaskWait(clsResponseStreamTask, iTimeout);
            if (clsResponseStreamTask.IsFaulted)
            {
                CException clsException = CExceptionService.SystemExceptionCreate("Ошибка на этапе чтения ответа от сервера.");
                clsException.ChildExceptionAdd(clsResponseStreamTask.Exception);
                iResultContainer.Exception = clsException;
                return;                                                             //INFO exit from the method
            }
            if (clsResponseStreamTask.IsCanceled)
            {
                iResultContainer.Cancelled = true;
                return;                                                             //INFO exit from the method
            }
            // The task did not fault or cancel, so it has either finished or is still pending
            // after the wait. Only a finished task yields a stream.
            if (clsResponseStreamTask.IsCompleted)
            {
                var clsResponseStream = clsResponseStreamTask.Result;
                try
                {
                    // Reads the whole stream into a byte array and reports progress through
                    // iProgress when one is given.
                    iResultContainer.ResponseData = CStream.DataRead(clsResponseStream, null, false, iProgress);
                }
                finally
                {
                    CExceptionService.ObjectDispose(clsResponseStream, false);
                }
            }
            else
            {
                iResultContainer.Timeout = true;
            }
            return;                                                                 //INFO exit from the method
        }

        /// <summary>
        /// Returns true when the task has finished in any state within iTimeout. Task.Wait throws
        /// AggregateException for a faulted or cancelled task, and the catch turns that into
        /// IsCompleted, which is true for those states. For example, a send that fails after two
        /// seconds with a ten-second timeout returns true, and the caller then sees IsFaulted.
        /// </summary>
        private static Boolean TaskWait(Task iTask, TimeSpan iTimeout)
        {
            try
            {
                return iTask.Wait(iTimeout);
            }
            catch (AggregateException)
            {
                return iTask.IsCompleted;
            }
        }

        /// <summary>
        /// Compression and decompression are passed straight to CZip.
        /// </summary>
        Byte[] IPlatformSpecificRequestManager.ZipCompress(Byte[] iSource)
        {
            Byte[] outTarget = CZip.DataCompress(iSource, false);
            return outTarget;
        }

        void IPlatformSpecificRequestManager.ZipDecompress(Stream iSource, Stream iTarget)
        {
            CZip.DataDecompress(iSource, iTarget);
        }
    }
}
