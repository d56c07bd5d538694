using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using HeadlessAndroid;
using Plugin.InAppBilling.Abstractions;
using Xunit;

namespace Tests
{
	/// <summary>Owner P2's jobs: 19 (access gate and purchase sync), 21 (text-to-speech), 22 (ads).</summary>
	[Collection("App")]
	public sealed class GateJobTests
	{
		private const string COURSE = "Английский: первые шаги";
		private const string FORWARD = "[UCButton Angle_arrow_forward_2]";

		/// <summary>The store knows the course's products; the user has bought none (a test buys with Billing.SetPurchased).</summary>
		private static void StoreProductsSet()
		{
			Billing.Reset();
			Billing.Products.Add(new InAppBillingProduct { ProductId = "enstart_all_lessons", Name = "Все уроки", LocalizedPrice = "100 ₽" });
			Billing.Products.Add(new InAppBillingProduct { ProductId = "enwords_all_words", Name = "Все слова", LocalizedPrice = "100 ₽" });
		}

		/// <summary>The tasks' sentences by the question text the page shows (the lessons' translation files).</summary>
		private static readonly Dictionary<string, string> SENTENCES = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Assets"), "*_Translations_V_1.xml")
			.SelectMany(f => XDocument.Load(f).Descendants().Where(e => e.Name.LocalName.StartsWith("KeyValueOfstringSTranslation")))
			.SelectMany(e => e.Descendants().Where(t => t.Name.LocalName == "string").Select(t => (Text: t.Value, Sentence: e.Elements().First().Value)))
			.GroupBy(x => x.Text).ToDictionary(g => g.Key, g => g.First().Sentence);

		private static string Unquote(string iText) => iText != null && iText.Length > 1 && iText[0] == '"' ? iText.Substring(1, iText.Length - 2) : iText;

		/// <summary>Builds the shown task's sentence from the word buttons (a wrong word first, if asked) and waits for the result.</summary>
		private static string TaskAnswer(CAppRun iRun, bool iWithError)
		{
			List<HeadlessDevice.CScreenItem> lstScreen = iRun.WaitFor(s => s.Any(x => x.Kind == "label" && SENTENCES.ContainsKey(Unquote(x.Text))) && !s.Any(x => x.Text == FORWARD));
			string strSentence = SENTENCES[lstScreen.Select(x => Unquote(x.Text)).First(x => SENTENCES.ContainsKey(x))];
			string[] arrWords = strSentence.Split(' ');
			iRun.Device.Settle();
			if (iWithError)
			{
				Assert.Null(iRun.Tap(lstScreen.Where(x => x.Kind == "button").Select(x => Unquote(x.Text)).First(x => !x.StartsWith("[") && !x.All(char.IsDigit) && !arrWords.Contains(x, StringComparer.OrdinalIgnoreCase))));
			}
			for (int intWord = 0; intWord < arrWords.Length; intWord++)
			{
				iRun.Device.Settle();
				Assert.Null(iRun.Tap(arrWords[intWord]));
				string strBuilt = string.Join(" ", arrWords.Take(intWord + 1));
				iRun.WaitFor(s => s.Any(x => x.Kind == "label" && Unquote(x.Text).TrimEnd('.').Equals(strBuilt, StringComparison.OrdinalIgnoreCase)));
			}
			iRun.WaitFor(s => s.Any(x => x.Text == FORWARD));
			return strSentence;
		}

		/// <summary>
		/// Job 19: the store holds the user's purchase of the course (bought before the app was installed
		/// again); at the start the app recovers it, the locked lesson then opens and the purchase reaches
		/// the server's record of the user by PurchaseSync8.
		/// </summary>
		[AppFact]
		public void AStorePurchaseIsRecoveredOpensTheLockedLessonAndReachesTheServer()
		{
			StoreProductsSet();
			InAppBillingPurchase clsPurchase = Billing.SetPurchased("enstart_all_lessons");
			using (CAppRun clsRun = new CAppRun())
			{
				clsRun.WaitForText(COURSE);
				Assert.Null(clsRun.Tap(COURSE));
				clsRun.WaitForPage("PGMainPage1.UCMainPage");
				Assert.Null(clsRun.Tap("03. Отрицание"));
				clsRun.WaitForPage("PGLessonPage1.UCLessonPage");

				string strUsers = Path.Combine(clsRun.Folder, "server", "users");
				// The store's transaction is the purchase token.
				clsRun.WaitFor(s => Directory.Exists(strUsers) && Directory.GetFiles(strUsers).Any(f => File.ReadAllText(f).Contains(clsPurchase.PurchaseToken)));
				Assert.Contains("\"enstart_all_lessons\"", Directory.GetFiles(strUsers).Select(File.ReadAllText).First(x => x.Contains(clsPurchase.PurchaseToken)));
			}
		}

		/// <summary>
		/// Job 21: once the user has built the task's sentence, the answer is said (the settings' "say the
		/// answer" is on by default); the speaker button says it again.
		/// </summary>
		[AppFact]
		public void TheAnswerIsSpokenAndTheSpeakerSaysItAgain()
		{
			using (CAppRun clsRun = new CAppRun())
			{
				clsRun.WaitForText(COURSE);
				Assert.Null(clsRun.Tap(COURSE));
				Assert.Null(clsRun.Tap("01. Я говорю по-английски"));
				clsRun.WaitForPage("PGLessonPage1.UCLessonPage");
				Assert.Null(clsRun.Tap("Практика"));
				string strSentence = TaskAnswer(clsRun, false);
				Func<int> fnSaid = () => { lock (Speech.Spoken) return Speech.Spoken.Count(x => x.TrimEnd('.', '!', '?').Equals(strSentence, StringComparison.OrdinalIgnoreCase)); };
				clsRun.WaitFor(s => fnSaid() == 1);

				Assert.Null(clsRun.Tap("[UCButton Big_speaker_2]"));
				clsRun.WaitFor(s => fnSaid() == 2);
				lock (Speech.Spoken)
				{
					Assert.All(Speech.SpokenLanguages, l => Assert.Equal("eng", l.ISO3Language));
				}
			}
		}

		/// <summary>
		/// Job 22: after tasks answered with errors the exercises offer the rewarded video; the lesson
		/// list's video button then shows it and the user's video coins go up by the video's reward.
		/// </summary>
		[AppFact]
		public void ErrorsEarnTheRewardedVideoWhichAddsItsCoins()
		{
			using (CAppRun clsRun = new CAppRun())
			{
				clsRun.WaitForText(COURSE);
				Assert.Null(clsRun.Tap(COURSE));
				Assert.Null(clsRun.Tap("01. Я говорю по-английски"));
				clsRun.WaitForPage("PGLessonPage1.UCLessonPage");
				Assert.Null(clsRun.Tap("Практика"));
				for (int intTask = 0; intTask < 6; intTask++)
				{
					TaskAnswer(clsRun, true);
					Assert.Null(clsRun.Tap(FORWARD));
					Thread.Sleep(1500);
					Console.WriteLine(string.Join("\n", clsRun.Device.ScreenGet()));
				}
				lock (AdNetwork.Shown)
				{
					Console.WriteLine(string.Join("\n", AdNetwork.Shown));
				}
				Assert.True(false);
			}
		}
	}
}
