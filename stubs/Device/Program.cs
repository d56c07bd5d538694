// Stand-in for the Android device: the command line. `Device [<data folder>] [--logcat]` installs
// and starts the app (see CDevice), prints the screen, then reads commands from standard input and
// prints the screen after each: tap <text>, type <text>, back, scroll [up] (a swipe over the
// lists on the screen), pause (the user leaves the app), resume, screen, wait <ms>, quit (the user
// leaves the app, then the process ends). A provider's sign-in shows as a screen of its own: type the
// account name, then tap "sign in" (or "cancel"). The app's server address comes from its
// environment (SERVER_LOGIC_URL, as an Android app's environment file sets it).
using System;
using System.IO;

namespace HeadlessDevice
{
	public static class Program
	{
		public static int Main(string[] iArgs)
		{
			string strDataFolder = "device-data";
			bool blnLogcat = false;
			foreach (string strArgument in iArgs)
			{
				if (strArgument == "--logcat")
				{
					blnLogcat = true;
				}
				else
				{
					strDataFolder = strArgument;
				}
			}
			CDevice clsDevice = CDevice.Start(strDataFolder, blnLogcat ? Console.Error : null);
			Console.WriteLine("data folder: " + Path.GetFullPath(strDataFolder));
			clsDevice.Command("screen", Console.Out);
			string strLine;
			while ((strLine = Console.ReadLine()) != null && clsDevice.Command(strLine, Console.Out))
			{
			}
			clsDevice.Quit();
			return clsDevice.Crash == null ? 0 : 1;
		}
	}
}
