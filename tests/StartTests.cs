using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using HeadlessDevice;
using Server;
using Xunit;

namespace Tests
{
    /// <summary>Tests that start the app: the host stand-in is one per process, so they run alone.</summary>
    [CollectionDefinition("App", DisableParallelization = true)]
    public sealed class AppCollection
    {
    }

    /// <summary>
    /// The app started as the device program starts it (stubs/Device: the head's manifest and Assets,
    /// the activity marked MainLauncher), against the server stand-in on a free loopback port.
    /// </summary>
    [Collection("App")]
    public sealed class StartTests : IDisposable
    {
        private readonly string mstrFolder = Path.Combine(Path.GetTempPath(), "start-tests-" + Guid.NewGuid().ToString("N"));
        private readonly CServer mclsServer;

        public StartTests()
        {
            TcpListener clsListener = new TcpListener(IPAddress.Loopback, 0);
            clsListener.Start();
            int intPort = ((IPEndPoint)clsListener.LocalEndpoint).Port;
            clsListener.Stop();
            mclsServer = new CServer(intPort, Path.Combine(mstrFolder, "server"));
            mclsServer.Start();
        }

        public void Dispose()
        {
            mclsServer.Dispose();
            try
            {
                Directory.Delete(mstrFolder, true);
            }
            catch (IOException)
            {
            }
        }

        private static List<CScreenItem> ScreenWait(CDevice iDevice, Func<List<CScreenItem>, bool> iUntil)
        {
            List<CScreenItem> lstScreen = iDevice.ScreenGet();
            for (DateTime dtmEnd = DateTime.UtcNow.AddSeconds(60); !iUntil(lstScreen) && DateTime.UtcNow < dtmEnd && iDevice.Crash == null; lstScreen = iDevice.ScreenGet())
            {
                Thread.Sleep(100);
            }
            return lstScreen;
        }

        [Fact]
        public void TheAppOpensOnTheStartupPage()
        {
            Environment.SetEnvironmentVariable(PGAndroidApplication1.CMainApp.SERVER_LOGIC_URL_VARIABLE, mclsServer.BaseURL + "Polyglot/");
            CDevice clsDevice = CDevice.Start(Path.Combine(mstrFolder, "device"), null);
            try
            {
                List<CScreenItem> lstScreen = ScreenWait(clsDevice, s => s.Any(x => x.Kind == "page"));
                Assert.Null(clsDevice.Crash);
                Assert.Equal("PGStartupPage1.UCStartupPage", lstScreen.First(x => x.Kind == "page").Text);
            }
            finally
            {
                clsDevice.Quit();
            }
        }
    }
}
