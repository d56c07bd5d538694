// Stand-in for the Android device (the system's part, no app code): it installs the app (package
// name and version from the head's AndroidManifest.xml, its Assets as the installed files, a data
// folder as /data/data/<package>), starts the activity marked MainLauncher on the single UI thread
// (HeadlessAndroid.Host.Loop) as the launcher does, and drives it as a user does: a tap is a finger's
// touch down and up on the element's renderer, typing goes into the focused field, the back key,
// leaving the app and coming back. It reads the screen as text: the page, the visible labels,
// buttons and entries, web pages (their address and buttons; in a message box, their text), open message
// boxes and dialogs, a provider's sign-in (HeadlessAndroid.SignIn).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using HeadlessAndroid;
using Xamarin.Forms;

namespace HeadlessDevice
{
	/// <summary>One line of the screen: a page or message box, or a label, button, entry or dialog in it.</summary>
	public sealed class CScreenItem
	{
		public string Kind;
		public string Text;
		public bool Nested;
		public Element Element;

		public override string ToString() => (Nested ? "  " : "") + Kind + (Text == null ? "" : " " + Text);
	}

	public sealed class CDevice
	{
		private const int SETTLE_STABLE_MILLISECONDS = 600;
		private const int SETTLE_MAX_MILLISECONDS = 20000;
		private const string SIGN_IN = "sign in";
		private const string SIGN_IN_CANCEL = "cancel";

		private Thread mclsUIThread;

		/// <summary>What ended the UI thread when the app crashed (nothing handled an exception).</summary>
		public Exception Crash { get; private set; }

		private bool IsRunning => Crash == null && mclsUIThread.IsAlive && !Host.IsFinished;

		/// <summary>Installs the app from the folder this program runs in and starts it: OnCreate, OnStart, OnResume.</summary>
		public static CDevice Start(string iDataFolder, TextWriter iLogcat)
		{
			string strPackageFolder = AppContext.BaseDirectory;
			XElement clsManifest = XDocument.Load(Path.Combine(strPackageFolder, "AndroidManifest.xml")).Root;
			XNamespace nsAndroid = "http://schemas.android.com/apk/res/android";
			Host.Setup((string)clsManifest.Attribute("package"), (string)clsManifest.Attribute(nsAndroid + "versionName"),
				(int)clsManifest.Attribute(nsAndroid + "versionCode"), iDataFolder, Path.Combine(strPackageFolder, "Assets"));
			Host.Log = iLogcat;

			// The package's code is the assemblies installed with it; the launcher looks there for the activity.
			foreach (string strAssembly in Directory.GetFiles(strPackageFolder, "*.dll"))
			{
				try
				{
					Assembly.Load(AssemblyName.GetAssemblyName(strAssembly));
				}
				catch (Exception)
				{
				}
			}

			CDevice clsDevice = new CDevice();
			using (ManualResetEventSlim clsLaunched = new ManualResetEventSlim())
			{
				clsDevice.mclsUIThread = new Thread(() =>
				{
					try
					{
						Host.Loop.Run(() =>
						{
							try
							{
								Host.Launch();
							}
							finally
							{
								clsLaunched.Set();
							}
						});
					}
					catch (Exception clsException)
					{
						clsDevice.Crash = clsException;
					}
					finally
					{
						clsLaunched.Set();
					}
				});
				clsDevice.mclsUIThread.Name = "main";
				clsDevice.mclsUIThread.IsBackground = true;
				clsDevice.mclsUIThread.Start();
				clsLaunched.Wait();
			}
			return clsDevice;
		}

		/// <summary>Runs on the UI thread and waits for it (false when the app is no longer running).</summary>
		private bool Invoke(Action iAction)
		{
			if (Crash != null || !mclsUIThread.IsAlive)
			{
				return false;
			}
			Exception clsError = null;
			using (ManualResetEventSlim clsDone = new ManualResetEventSlim())
			{
				Host.Loop.Post(() =>
				{
					try
					{
						iAction();
					}
					catch (Exception clsException)
					{
						clsError = clsException;
					}
					finally
					{
						clsDone.Set();
					}
				});
				while (!clsDone.Wait(100))
				{
					if (Crash != null || !mclsUIThread.IsAlive)
					{
						return false;
					}
				}
			}
			if (clsError != null)
			{
				throw new InvalidOperationException(clsError.Message, clsError);
			}
			return true;
		}

		/// <summary>The screen now: each page and message box shown, with its labels, buttons and entries
		/// from top to bottom; Forms dialogs; another app's activity on top.</summary>
		public List<CScreenItem> ScreenGet()
		{
			List<CScreenItem> lstResult = new List<CScreenItem>();
			if (Crash != null)
			{
				lstResult.Add(new CScreenItem { Kind = "crashed", Text = Crash.GetType().Name + ": " + Crash.Message });
				return lstResult;
			}
			Invoke(() =>
			{
				if (Host.IsFinished)
				{
					return;
				}
				List<(CScreenItem Header, List<(CScreenItem Item, Rectangle Bounds)> Items)> lstGroups = new List<(CScreenItem, List<(CScreenItem, Rectangle)>)>();
				lstGroups.Add((null, new List<(CScreenItem, Rectangle)>()));
				List<(int Depth, int Group)> lstOpen = new List<(int, int)>();
				// Scroll views show their content only inside their own bounds.
				List<(int Depth, Rectangle Bounds)> lstClips = new List<(int, Rectangle)>();
				List<VisibleElement> lstTree = Host.Renderers.VisibleTree();
				Rectangle clsScreen = new Rectangle(0, 0, Host.ScreenWidthPixels / Host.Density, Host.ScreenHeightPixels / Host.Density);
				for (int i = 0; i < lstTree.Count; i++)
				{
					VisibleElement clsItem = lstTree[i];
					int intEnd = i + 1;
					while (intEnd < lstTree.Count && lstTree[intEnd].Depth > clsItem.Depth)
					{
						intEnd++;
					}
					if (!clsItem.Shown || (clsItem.Element is VisualElement clsVisual && clsVisual.Opacity <= 0))
					{
						i = intEnd - 1;
						continue;
					}
					lstOpen.RemoveAll(o => o.Depth >= clsItem.Depth);
					List<(CScreenItem, Rectangle)> lstItems = lstGroups[lstOpen.Count == 0 ? 0 : lstOpen[lstOpen.Count - 1].Group].Items;
					object objOwner = (clsItem.Element as SolneDex.IXamarinControl)?.Owner;
					if (objOwner is AIPortableApplicationService1.APageContent || objOwner is XAMessageBox1.UCMessageBox || objOwner is XAMessageBox2.UCMessageBox)
					{
						string strKind = objOwner is AIPortableApplicationService1.APageContent ? "page" : "message box";
						lstGroups.Add((new CScreenItem { Kind = strKind, Text = strKind == "page" ? objOwner.GetType().FullName : null, Element = clsItem.Element }, new List<(CScreenItem, Rectangle)>()));
						lstOpen.Add((clsItem.Depth, lstGroups.Count - 1));
					}
					lstClips.RemoveAll(c => c.Depth >= clsItem.Depth);
					bool blnOnScreen = clsItem.Bounds.Width > 0 && clsItem.Bounds.Height > 0 && clsItem.Bounds.IntersectsWith(lstClips.Aggregate(clsScreen, (r, c) => Rectangle.Intersect(r, c.Bounds)));
					if (clsItem.Element is ScrollView)
					{
						lstClips.Add((clsItem.Depth, clsItem.Bounds));
					}
					if (clsItem.Element is SolneDex.CPointerEventsConsumerContentView || clsItem.Element is Button)
					{
						// A control that takes touches: its text is the labels in it, else its kind.
						string strText = clsItem.Element is Button clsButton ? clsButton.Text : string.Join(" ", lstTree.Skip(i + 1).Take(intEnd - i - 1)
							.Where(c => c.Shown && c.Bounds.Width > 0 && c.Bounds.Height > 0).Select(c => LabelTextGet(c.Element)).Where(t => !string.IsNullOrWhiteSpace(t)));
						if (blnOnScreen)
						{
							// A button with no text: its kind and the picture it shows (an icon's name).
							string strIcon = lstTree.Skip(i + 1).Take(intEnd - i - 1).Where(c => c.Shown).Select(c => (c.Element as XASvgView1.UCSvgView)?.SettingsGet()?.Name).FirstOrDefault(n => !string.IsNullOrEmpty(n))?.Replace(".svg", "").Split('.').Last();
							lstItems.Add((new CScreenItem { Kind = "button", Text = string.IsNullOrWhiteSpace(strText) ? "[" + objOwner?.GetType().Name + (strIcon == null ? "" : " " + strIcon) + "]" : Quote(strText), Element = clsItem.Element }, clsItem.Bounds));
						}
						i = intEnd - 1;
					}
					else if (clsItem.Element is WebView)
					{
						// A page in a web view: its address and its buttons (nothing renders the page itself); in a
						// message box, the message: the page's text.
						Android.Webkit.WebView clsWebView = WebViewGet(clsItem.Element);
						if (blnOnScreen)
						{
							lstItems.Add((new CScreenItem { Kind = "web", Text = clsWebView?.Url ?? "(blank)", Element = clsItem.Element }, clsItem.Bounds));
							if (lstOpen.Count > 0 && lstGroups[lstOpen[lstOpen.Count - 1].Group].Header.Kind == "message box" && clsWebView?.Html != null)
							{
								lstItems.Add((new CScreenItem { Kind = "text", Text = Quote(PageTextGet(clsWebView.Html)), Element = clsItem.Element }, clsItem.Bounds));
							}
							foreach (string strButton in clsWebView?.ButtonsGet() ?? new List<string>())
							{
								lstItems.Add((new CScreenItem { Kind = "button", Text = Quote(strButton), Element = clsItem.Element }, clsItem.Bounds));
							}
						}
						i = intEnd - 1;
					}
					else if (clsItem.Element is InputView clsInput)
					{
						if (blnOnScreen)
						{
							string strPlaceholder = (clsInput as Entry)?.Placeholder ?? (clsInput as Editor)?.Placeholder;
							lstItems.Add((new CScreenItem { Kind = "entry", Text = Quote((clsInput as Entry)?.Text ?? (clsInput as Editor)?.Text ?? "") + (string.IsNullOrEmpty(strPlaceholder) ? "" : " (" + strPlaceholder + ")") + (clsInput.IsFocused ? " *" : ""), Element = clsItem.Element }, clsItem.Bounds));
						}
						i = intEnd - 1;
					}
					else if (clsItem.Element is Label)
					{
						string strText = LabelTextGet(clsItem.Element);
						if (blnOnScreen && !string.IsNullOrWhiteSpace(strText))
						{
							lstItems.Add((new CScreenItem { Kind = "label", Text = Quote(strText), Element = clsItem.Element }, clsItem.Bounds));
						}
					}
				}
				foreach (var clsGroup in lstGroups)
				{
					if (clsGroup.Header != null)
					{
						lstResult.Add(clsGroup.Header);
					}
					foreach (var clsItem in clsGroup.Items.OrderBy(x => Math.Round(x.Bounds.Y)).ThenBy(x => x.Bounds.X))
					{
						clsItem.Item.Nested = clsGroup.Header != null;
						lstResult.Add(clsItem.Item);
					}
				}
				foreach (FormsDialog clsDialog in Host.Dialogs)
				{
					lstResult.Add(new CScreenItem { Kind = "dialog", Text = Quote(clsDialog.Title ?? "") + (clsDialog.Message == null ? "" : " " + Quote(clsDialog.Message)) });
					foreach (string strButton in clsDialog.Buttons)
					{
						lstResult.Add(new CScreenItem { Kind = "button", Text = Quote(strButton), Nested = true });
					}
				}
				if (SignIn.Provider != null)
				{
					// A provider's sign-in: its page asks for the account.
					lstResult.Add(new CScreenItem { Kind = "sign-in", Text = SignIn.Provider });
					lstResult.Add(new CScreenItem { Kind = "entry", Text = Quote(SignIn.Name) + " (account name)", Nested = true });
					lstResult.Add(new CScreenItem { Kind = "button", Text = Quote(SIGN_IN), Nested = true });
					lstResult.Add(new CScreenItem { Kind = "button", Text = Quote(SIGN_IN_CANCEL), Nested = true });
				}
				else if (Host.ExternalActivity != null)
				{
					lstResult.Add(new CScreenItem { Kind = "other app", Text = Host.ExternalActivity.Action + " " + Host.ExternalActivity.DataString });
				}
			});
			if (Host.IsFinished)
			{
				lstResult.Add(new CScreenItem { Kind = "finished", Text = "(the app's activity has finished)" });
			}
			else if (Crash != null)
			{
				lstResult.Add(new CScreenItem { Kind = "crashed", Text = Crash.GetType().Name + ": " + Crash.Message });
			}
			return lstResult;
		}

		/// <summary>The Android view under a Forms web view (its renderer's control).</summary>
		private static Android.Webkit.WebView WebViewGet(Element iElement)
		{
			object objRenderer = Host.Renderers.GetRenderer(iElement);
			return objRenderer?.GetType().GetProperty("Control")?.GetValue(objRenderer) as Android.Webkit.WebView;
		}

		private static string LabelTextGet(Element iElement)
		{
			string strText = iElement is Label clsLabel ? (clsLabel.FormattedText != null ? clsLabel.FormattedText.ToString() : clsLabel.Text) : null;
			return strText?.Replace("\r", "").Replace("\n", " ").Trim();
		}

		/// <summary>The text a page shows: its body without the buttons (listed apart), tags dropped, entities
		/// decoded, white space as single spaces.</summary>
		private static string PageTextGet(string iHtml)
		{
			string strBody = System.Text.RegularExpressions.Regex.Replace(iHtml, @"<head\b.*?</head\s*>|<script\b.*?</script\s*>|<style\b.*?</style\s*>|<button\b.*?</button\s*>|<!--.*?-->", " ",
				System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
			strBody = System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(strBody, "<[^>]*>", " "));
			return System.Text.RegularExpressions.Regex.Replace(strBody, @"\s+", " ").Trim();
		}

		private static string Quote(string iText) => "\"" + iText + "\"";

		private static string Unquote(string iText) => iText.Length >= 2 && iText[0] == '"' ? iText.Substring(1, iText.IndexOf('"', 1) - 1) : iText;

		/// <summary>Waits until the screen has not changed for a while (or a limit passes) and returns it.</summary>
		public List<CScreenItem> Settle()
		{
			List<CScreenItem> lstScreen = ScreenGet();
			string strLast = string.Join("\n", lstScreen);
			DateTime dtmStable = DateTime.UtcNow, dtmEnd = DateTime.UtcNow.AddMilliseconds(SETTLE_MAX_MILLISECONDS);
			while (IsRunning && DateTime.UtcNow < dtmEnd && (DateTime.UtcNow - dtmStable).TotalMilliseconds < SETTLE_STABLE_MILLISECONDS)
			{
				Thread.Sleep(100);
				lstScreen = ScreenGet();
				string strNow = string.Join("\n", lstScreen);
				if (strNow != strLast)
				{
					strLast = strNow;
					dtmStable = DateTime.UtcNow;
				}
			}
			return lstScreen;
		}

		/// <summary>A finger on the element with this text (a button before an entry before a label; the
		/// top-most message box or dialog first): touch down and up on its renderer. An open dialog's
		/// button answers it, a sign-in screen's button the provider.</summary>
		public string Tap(string iText)
		{
			List<CScreenItem> lstScreen = ScreenGet();
			string strText = iText.Trim();
			string strButton = null;
			Invoke(() => strButton = Host.Dialogs.FirstOrDefault()?.Buttons.FirstOrDefault(b => string.Equals(b, strText, StringComparison.OrdinalIgnoreCase)));
			if (strButton != null)
			{
				Host.AnswerDialog(strButton);
				return null;
			}
			bool blnSignIn = string.Equals(strText, SIGN_IN, StringComparison.OrdinalIgnoreCase);
			if (lstScreen.Any(x => x.Kind == "sign-in") && (blnSignIn || string.Equals(strText, SIGN_IN_CANCEL, StringComparison.OrdinalIgnoreCase)))
			{
				bool blnAnswered = false;
				Invoke(() => blnAnswered = SignIn.Answer(blnSignIn));
				return blnAnswered ? null : "type the account name first";
			}
			List<List<CScreenItem>> lstGroups = new List<List<CScreenItem>>();
			foreach (CScreenItem clsItem in lstScreen.Where(x => x.Element != null))
			{
				if (!clsItem.Nested || lstGroups.Count == 0)
				{
					lstGroups.Add(new List<CScreenItem>());
				}
				lstGroups[lstGroups.Count - 1].Add(clsItem);
			}
			string[] arrKinds = { "button", "entry", "label" };
			CScreenItem clsTarget = null;
			for (int intPass = 0; intPass < 2 && clsTarget == null; intPass++)
			{
				clsTarget = Enumerable.Reverse(lstGroups).SelectMany(g => g.Where(x => arrKinds.Contains(x.Kind)).OrderBy(x => Array.IndexOf(arrKinds, x.Kind)))
					.FirstOrDefault(x => intPass == 0
						? string.Equals(Unquote(x.Text), strText, StringComparison.OrdinalIgnoreCase) || string.Equals(x.Text, strText, StringComparison.OrdinalIgnoreCase)
						: x.Text.IndexOf(strText, StringComparison.OrdinalIgnoreCase) >= 0);
			}
			if (clsTarget == null)
			{
				return "nothing on the screen reads \"" + strText + "\"";
			}
			bool blnTaken = false;
			// A button of a web page: the page's own handler runs (the renderer stand-in plays it).
			if (!Invoke(() => blnTaken = clsTarget.Element is WebView ? WebViewGet(clsTarget.Element).Click(Unquote(clsTarget.Text)) : Host.Renderers.Tap((VisualElement)clsTarget.Element)))
			{
				return "the app is not running";
			}
			return blnTaken ? null : "nothing took the tap on " + clsTarget;
		}

		/// <summary>Typing: the text goes into the sign-in screen's entry, else the focused entry, else
		/// the first one on the screen.</summary>
		public string Type(string iText)
		{
			bool blnSignIn = false;
			Invoke(() =>
			{
				blnSignIn = SignIn.Provider != null;
				SignIn.Name = iText;
			});
			if (blnSignIn)
			{
				return null;
			}
			List<CScreenItem> lstEntries = ScreenGet().Where(x => x.Kind == "entry").ToList();
			CScreenItem clsTarget = lstEntries.FirstOrDefault(x => ((InputView)x.Element).IsFocused) ?? lstEntries.FirstOrDefault();
			if (clsTarget == null)
			{
				return "no entry on the screen";
			}
			Invoke(() => Host.Renderers.TypeText((InputView)clsTarget.Element, iText));
			return null;
		}

		/// <summary>A swipe over the lists on the screen: each scrolls by most of its height (down: on to
		/// the later items; up: back).</summary>
		public void Scroll(bool iDown)
		{
			Invoke(() =>
			{
				Rectangle clsScreen = new Rectangle(0, 0, Host.ScreenWidthPixels / Host.Density, Host.ScreenHeightPixels / Host.Density);
				foreach (VisibleElement clsItem in Host.Renderers.VisibleTree().Where(x => x.Shown && x.Element is ScrollView && x.Bounds.IntersectsWith(clsScreen)))
				{
					ScrollView clsScroll = (ScrollView)clsItem.Element;
					double dblMax = Math.Max(0, Math.Max(clsScroll.ContentSize.Height, clsScroll.Content?.Height ?? 0) - clsScroll.Height);
					((IScrollViewController)clsScroll).SetScrolledPosition(clsScroll.ScrollX, Math.Min(dblMax, Math.Max(0, clsScroll.ScrollY + (iDown ? 0.8 : -0.8) * clsScroll.Height)));
				}
			});
		}

		/// <summary>The back key.</summary>
		public void Back()
		{
			if (IsRunning)
			{
				Host.Back();
			}
		}

		/// <summary>The user leaves the app (home key): OnPause, OnStop.</summary>
		public void Pause()
		{
			if (IsRunning)
			{
				Host.Stop();
			}
		}

		/// <summary>The user comes back to the app: OnRestart, OnStart, OnResume.</summary>
		public void Resume()
		{
			if (IsRunning)
			{
				Host.Resume();
			}
		}

		/// <summary>The user leaves the app (OnPause, OnStop), then the process ends.</summary>
		public void Quit()
		{
			Pause();
			Host.Loop.Quit();
			mclsUIThread.Join(5000);
		}

		/// <summary>Runs one command line; writes the screen after it (false: quit).</summary>
		public bool Command(string iLine, TextWriter iOutput)
		{
			string[] arrParts = (iLine ?? "").Trim().Split(new[] { ' ' }, 2);
			string strArgument = arrParts.Length > 1 ? arrParts[1] : "";
			string strError = null;
			List<CScreenItem> lstScreen = null;
			switch (arrParts[0].ToLowerInvariant())
			{
				case "":
					return true;
				case "quit":
					return false;
				case "tap":
					strError = Tap(strArgument);
					break;
				case "type":
					strError = Type(strArgument);
					break;
				case "back":
					Back();
					break;
				case "scroll":
					Scroll(strArgument.Trim().ToLowerInvariant() != "up");
					break;
				case "pause":
					Pause();
					break;
				case "resume":
					Resume();
					break;
				case "screen":
					break;
				case "wait":
					Thread.Sleep(int.TryParse(strArgument, out int intMilliseconds) ? intMilliseconds : 1000);
					lstScreen = ScreenGet();
					break;
				default:
					strError = "commands: tap <text>, type <text>, back, scroll [up], pause, resume, screen, wait <ms>, quit";
					break;
			}
			if (strError != null)
			{
				iOutput.WriteLine("! " + strError);
			}
			foreach (CScreenItem clsItem in lstScreen ?? Settle())
			{
				iOutput.WriteLine(clsItem);
			}
			iOutput.WriteLine();
			iOutput.Flush();
			return true;
		}
	}
}
