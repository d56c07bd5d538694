// Stands in for the app's own server: HTTP on 127.0.0.1 (HttpListener), the endpoints the client posts
// to under any base path - the three .vax request files of 015 CRequestManager, the Android install
// referrer (?type=androidInstallTrack), the web Apple sign-in (applesignin_auth.vax) and the debug log
// post (log.vax). The request packages go to CRequestDispatcher; the data lives in CStore.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using AIPortableService2;

namespace Server
{
	public sealed class CServer : IDisposable
	{
		private readonly HttpListener mclsListener;
		private readonly CRequestDispatcher mclsDispatcher;
		private readonly CPlainRequests mclsPlainRequests;

		public CServer(int iPort, string iDataFolder)
		{
			Port = iPort;
			Store = new CStore(iDataFolder);
			mclsDispatcher = new CRequestDispatcher(Store);
			mclsPlainRequests = new CPlainRequests(Store);
			mclsListener = new HttpListener();
			mclsListener.Prefixes.Add(BaseURL);
		}

		public int Port { get; }

		/// <summary>Every endpoint answers under any path below this address.</summary>
		public string BaseURL => "http://127.0.0.1:" + Port + "/";

		public CStore Store { get; }

		public void Start()
		{
			mclsListener.Start();
			Task.Run(AcceptLoop);
		}

		public void Dispose()
		{
			if (mclsListener.IsListening)
			{
				mclsListener.Stop();
			}
			mclsListener.Close();
		}

		private async Task AcceptLoop()
		{
			while (mclsListener.IsListening)
			{
				HttpListenerContext clsContext;
				try
				{
					clsContext = await mclsListener.GetContextAsync();
				}
				catch (Exception) when (!mclsListener.IsListening)
				{
					return;
				}
				catch (HttpListenerException)
				{
					return;
				}
				_ = Task.Run(() => RequestProcess(clsContext));
			}
		}

		private void RequestProcess(HttpListenerContext iContext)
		{
			HttpListenerRequest clsRequest = iContext.Request;
			HttpListenerResponse clsResponse = iContext.Response;
			try
			{
				byte[] arrBody = BodyRead(clsRequest);
				string strPath = clsRequest.Url.AbsolutePath;
				if (clsRequest.QueryString["type"] == "androidInstallTrack")
				{
					mclsPlainRequests.InstallTrackSave(clsRequest.QueryString, arrBody);
					Answer(clsResponse, 200, "OK");
				}
				else if (strPath.EndsWith("/StandartRequest.vax", StringComparison.OrdinalIgnoreCase))
				{
					Answer(clsResponse, mclsDispatcher.PackageProcess(arrBody, SerializationModesEnum.DataContractBinary, false));
				}
				else if (strPath.EndsWith("/StandartProtoBufBinaryRequest.vax", StringComparison.OrdinalIgnoreCase))
				{
					Answer(clsResponse, mclsDispatcher.PackageProcess(arrBody, SerializationModesEnum.ProtoBufBinary, false));
				}
				else if (strPath.EndsWith("/StandartProtoBufBinary2RequestZipped.vax", StringComparison.OrdinalIgnoreCase))
				{
					Answer(clsResponse, mclsDispatcher.PackageProcess(arrBody, SerializationModesEnum.ProtoBufBinary2, true));
				}
				else if (strPath.EndsWith("/applesignin_auth.vax", StringComparison.OrdinalIgnoreCase))
				{
					string strTarget = mclsPlainRequests.AppleSignIn(clsRequest.QueryString, out string strPage);
					if (strTarget != null)
					{
						clsResponse.Redirect(strTarget);
						clsResponse.Close();
					}
					else
					{
						Answer(clsResponse, 200, strPage, "text/html; charset=utf-8");
					}
				}
				else if (strPath.EndsWith("/log.vax", StringComparison.OrdinalIgnoreCase))
				{
					mclsPlainRequests.DebugLogAppend(arrBody);
					Answer(clsResponse, 200, "OK");
				}
				else
				{
					Answer(clsResponse, 404, "Not found");
				}
			}
			catch (Exception clsException)
			{
				ErrorWrite(clsRequest.Url.AbsolutePath, clsException);
				try
				{
					Answer(clsResponse, 500, clsException.Message);
				}
				catch (Exception)
				{
					// The client has gone; nothing is left to answer.
					clsResponse.Abort();
				}
			}
		}

		/// <summary>
		/// Writes an error to standard error by type and message: GalroRio's CException.ToString needs the
		/// platform callbacks a device sets up and throws without them.
		/// </summary>
		internal static void ErrorWrite(string iWhere, Exception iException)
		{
			StringBuilder clsText = new StringBuilder(DateTime.UtcNow.ToString("o") + " " + iWhere + ":");
			for (Exception clsException = iException; clsException != null; clsException = clsException.InnerException)
			{
				clsText.Append(" " + clsException.GetType().Name + ": " + clsException.Message);
			}
			Console.Error.WriteLine(clsText);
		}

		private static byte[] BodyRead(HttpListenerRequest iRequest)
		{
			using (MemoryStream stmBody = new MemoryStream())
			{
				iRequest.InputStream.CopyTo(stmBody);
				return stmBody.ToArray();
			}
		}

		private static void Answer(HttpListenerResponse iResponse, byte[] iBody)
		{
			iResponse.StatusCode = 200;
			iResponse.ContentType = "application/octet-stream";
			iResponse.ContentLength64 = iBody.Length;
			iResponse.OutputStream.Write(iBody, 0, iBody.Length);
			iResponse.Close();
		}

		private static void Answer(HttpListenerResponse iResponse, int iStatusCode, string iText, string iContentType = "text/plain; charset=utf-8")
		{
			byte[] arrBody = Encoding.UTF8.GetBytes(iText ?? "");
			iResponse.StatusCode = iStatusCode;
			iResponse.ContentType = iContentType;
			iResponse.ContentLength64 = arrBody.Length;
			iResponse.OutputStream.Write(arrBody, 0, arrBody.Length);
			iResponse.Close();
		}
	}
}
