// Stands in for the app's own server: the command line. `Server <port> <data folder>` serves on
// http://127.0.0.1:<port>/ from the data folder (created when missing) until Ctrl+C. As the process's
// host it gives GalroRio the leaf-method callback that a platform part (011 on Android) gives it in the app.
using System;
using System.Threading;
using GalroRio;

namespace Server
{
	public static class Program
	{
		public static int Main(string[] iArgs)
		{
			if (iArgs.Length != 2 || !int.TryParse(iArgs[0], out int intPort) || intPort <= 0 || intPort > 65535)
			{
				Console.Error.WriteLine("Usage: Server <port> <data folder>");
				return 2;
			}
			CExceptionService.ExceptionLeafMethodInfoGetCallbackSet(iException =>
				iException.TargetSite == null ? null : new SMethodInfo { Method = iException.TargetSite, ReflectedType = iException.TargetSite.ReflectedType });
			using (ManualResetEventSlim clsStop = new ManualResetEventSlim())
			using (CServer clsServer = new CServer(intPort, iArgs[1]))
			{
				Console.CancelKeyPress += (iSender, iEventArgs) =>
				{
					iEventArgs.Cancel = true;
					clsStop.Set();
				};
				clsServer.Start();
				Console.WriteLine("Serving " + clsServer.BaseURL + " from " + clsServer.Store.DataFolder);
				clsStop.Wait();
			}
			return 0;
		}
	}
}
