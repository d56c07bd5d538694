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
    /// One run of the app as a user has it: the server stand-in on a free loopback port with the content it
    /// serves, and the app started the way the device program starts it (stubs/Device).
    /// </summary>
    public sealed class CAppRun : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "app-run-" + Guid.NewGuid().ToString("N"));
        public readonly CServer Server;
        public CDevice Device { get; private set; }

        /// <param name="iPrivacyAccepted">The privacy prompt was answered on an earlier start.</param>
        /// <param name="iBeforeStart">Prepares the device's data folder (given) before the app starts.</param>
        public CAppRun(bool iPrivacyAccepted = true, Action<string> iBeforeStart = null)
        {
            string strContent = Path.Combine(Folder, "server", "content");
            Directory.CreateDirectory(strContent);
            string strRoot = AppContext.BaseDirectory;
            foreach (string strFile in Directory.GetFiles(Path.Combine(strRoot, "Assets"), "*.xml").Concat(Directory.GetFiles(Path.Combine(strRoot, "ServerContent"), "*.xml")))
            {
                File.Copy(strFile, Path.Combine(strContent, Path.GetFileName(strFile)));
            }
            TcpListener clsListener = new TcpListener(IPAddress.Loopback, 0);
            clsListener.Start();
            int intPort = ((IPEndPoint)clsListener.LocalEndpoint).Port;
            clsListener.Stop();
            Server = new CServer(intPort, Path.Combine(Folder, "server"));
            Server.Start();
            if (iPrivacyAccepted)
            {
                string strLocal = Path.Combine(Folder, "device", "app_UserDataLocal");
                Directory.CreateDirectory(strLocal);
                File.WriteAllText(Path.Combine(strLocal, "pp_accepted"), DateTime.UtcNow.ToString());
            }
            iBeforeStart?.Invoke(Path.Combine(Folder, "device"));
            Environment.SetEnvironmentVariable(PGAndroidApplication1.CMainApp.SERVER_LOGIC_URL_VARIABLE, Server.BaseURL + "Polyglot/");
            Device = CDevice.Start(Path.Combine(Folder, "device"), null);
        }

        /// <summary>The screen once it shows what the test waits for (60 s at most).</summary>
        public List<CScreenItem> WaitFor(Func<List<CScreenItem>, bool> iUntil)
        {
            List<CScreenItem> lstScreen = Device.ScreenGet();
            for (DateTime dtmEnd = DateTime.UtcNow.AddSeconds(60); !iUntil(lstScreen) && DateTime.UtcNow < dtmEnd && Device.Crash == null; lstScreen = Device.ScreenGet())
            {
                Thread.Sleep(100);
            }
            Assert.Null(Device.Crash);
            Assert.True(iUntil(lstScreen), "screen:\n" + string.Join("\n", lstScreen));
            return lstScreen;
        }

        /// <summary>The screen once the page is the given class.</summary>
        public List<CScreenItem> WaitForPage(string iPageClass) => WaitFor(s => s.Any(x => x.Kind == "page" && x.Text == iPageClass));

        /// <summary>The screen once an item shows the given text.</summary>
        public List<CScreenItem> WaitForText(string iText) => WaitFor(s => s.Any(x => x.Text != null && x.Text.Contains(iText)));

        public string Tap(string iText) => Device.Tap(iText);

        /// <summary>True once a message box shows its buttons (a box with a page shows its parts when the page is in).</summary>
        public static bool MessageBoxShown(List<CScreenItem> iScreen) =>
            iScreen.SkipWhile(x => x.Kind != "message box").Skip(1).TakeWhile(x => x.Nested).Any(x => x.Kind == "button");

        public void Dispose()
        {
            Device?.Quit();
            Server.Dispose();
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
