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
	/// <summary>The access gate and purchase sync, text-to-speech and ads.</summary>
	[Collection("App")]
	public sealed class GateJobTests
	{
		private const string COURSE = "Английский: первые шаги";
		private const string FORWARD = "[UCButton Angle_arrow_forward_2]";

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
				iRun.WaitFor(s => intWord == arrWords.Length - 1 || s.Any(x => x.Kind == "label" && Unquote(x.Text).TrimEnd('.').Equals(strBuilt, StringComparison.OrdinalIgnoreCase)));
			}
			// The result, with the button to the next task (an answer with an error may go on by itself).
			iRun.WaitFor(s => s.Any(x => x.Text == FORWARD) || !s.Any(x => x.Kind == "label" && Unquote(x.Text).TrimEnd('.').Equals(strSentence, StringComparison.OrdinalIgnoreCase)));
			iRun.Device.Settle();
			return strSentence;
		}

		/// <summary>
		/// The store holds the user's purchase of the course (bought before the app was installed
		/// again); at the start the app recovers it, the locked lesson then opens and the purchase reaches
		/// the server's record of the user by PurchaseSync8.
		/// </summary>
		[AppFact]
		public void AStorePurchaseIsRecoveredOpensTheLockedLessonAndReachesTheServer()
		{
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
		/// The store's licence: a payment still pending is no purchase (as a deferred one); the locked
		/// lesson stays locked and the user is offered coins or the purchase.
		/// </summary>
		[AppFact]
		public void APendingPaymentDoesNotOpenTheLockedLesson()
		{
			Billing.SetPurchased("enstart_all_lessons", PurchaseState.PaymentPending);
			using (CAppRun clsRun = new CAppRun())
			{
				clsRun.WaitForText(COURSE);
				Assert.Null(clsRun.Tap(COURSE));
				clsRun.WaitForPage("PGMainPage1.UCMainPage");
				// The store has answered (its licence is what the gate reads) before the lesson is tapped.
				Thread.Sleep(3000);
				Assert.Null(clsRun.Tap("03. Отрицание"));
				clsRun.WaitForText("не хватает 30 баллов");
				Assert.DoesNotContain(clsRun.Device.ScreenGet(), x => x.Text == "PGLessonPage1.UCLessonPage");
			}
		}

		/// <summary>
		/// The word trainer's speak button says the card's word; once the user has built a task's
		/// sentence, the answer is said (the settings' "say the answer" is on by default), and the speaker
		/// button says it again; all in English.
		/// </summary>
		[AppFact]
		public void AWordAndTheAnswerAreSpokenInEnglish()
		{
			using (CAppRun clsRun = new CAppRun())
			{
				clsRun.WaitForText(COURSE);
				Assert.Null(clsRun.Tap(COURSE));
				Assert.Null(clsRun.Tap("01. Я говорю по-английски"));
				clsRun.WaitForText("Словарь START");
				Assert.Null(clsRun.Tap("Словарь"));
				clsRun.WaitForText("ОЗВУЧИТЬ");
				List<HeadlessDevice.CScreenItem> lstCard = clsRun.Device.Settle();
				// The card: the translation, the word, its transcription ("[ ... ]").
				string strWord = Unquote(lstCard[lstCard.FindIndex(x => x.Kind == "label" && Unquote(x.Text).StartsWith("[")) - 1].Text);
				Assert.Null(clsRun.Tap("ОЗВУЧИТЬ"));
				clsRun.WaitFor(s => { lock (Speech.Spoken) return Speech.Spoken.Contains(strWord); });

				clsRun.Device.Back();
				clsRun.WaitForPage("PGLessonPage1.UCLessonPage");
				Assert.Null(clsRun.Tap("Практика"));
				// What earlier runs in this process said stays in the list; only what is said from here counts.
				int intSpokenBefore;
				lock (Speech.Spoken) intSpokenBefore = Speech.Spoken.Count;
				string strSentence = TaskAnswer(clsRun, false);
				Func<int> fnSaid = () => { lock (Speech.Spoken) return Speech.Spoken.Skip(intSpokenBefore).Count(x => x.TrimEnd('.', '!', '?').Equals(strSentence, StringComparison.OrdinalIgnoreCase)); };
				clsRun.WaitFor(s => fnSaid() == 1);
				NoteClose(clsRun);
				Assert.Null(clsRun.Tap("[UCButton Big_speaker_2]"));
				clsRun.WaitFor(s => fnSaid() == 2);
				lock (Speech.Spoken)
				{
					Assert.All(Speech.SpokenLanguages, l => Assert.Equal("eng", l.ISO3Language));
				}
			}
		}

		/// <summary>Waits for the note on a right answer and closes it (the task stays, as auto-advance is off).</summary>
		private static void NoteClose(CAppRun iRun)
		{
			iRun.WaitFor(CAppRun.MessageBoxShown);
			Assert.Null(iRun.Tap("отмена"));
			iRun.WaitFor(s => !s.Any(x => x.Kind == "message box"));
		}

		/// <summary>Opens the first lesson's exercises (a new round).</summary>
		private static void ExercisesOpen(CAppRun iRun)
		{
			iRun.WaitForText(COURSE);
			Assert.Null(iRun.Tap(COURSE));
			Assert.Null(iRun.Tap("01. Я говорю по-английски"));
			iRun.WaitForPage("PGLessonPage1.UCLessonPage");
			Assert.Null(iRun.Tap("Практика"));
		}

		/// <summary>Answers tasks, each with an error if asked, until the exercises offer the rewarded video (at most the given count).</summary>
		private static bool TasksAnswerUntilVideoOffer(CAppRun iRun, bool iWithError, int iMaxTasks)
		{
			for (int intTask = 0; intTask < iMaxTasks; intTask++)
			{
				string strSentence = TaskAnswer(iRun, iWithError);
				// The notes on the first three right answers in a row ("Правильный ответ!") come once the
				// answer is said; each is closed before the task is left, as the box holds the page's taps.
				if (!iWithError && intTask < 3)
				{
					NoteClose(iRun);
				}
				if (iRun.Device.ScreenGet().Any(x => x.Text == FORWARD))
				{
					Assert.Null(iRun.Tap(FORWARD));
					iRun.Device.Settle();
				}
				if (iRun.Device.ScreenGet().Any(x => x.Text == "\"Бесплатно!\""))
				{
					// The answered task stays under the offer until it is closed.
					Assert.Contains(iRun.Device.ScreenGet(), x => x.Kind == "label" && Unquote(x.Text).TrimEnd('.').Equals(strSentence, StringComparison.OrdinalIgnoreCase));
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The new round of exercises opens with an interstitial; tasks answered with errors earn
		/// the rewarded video (RewardVideoRules: 3 to 5 errors), whose toolbar button then shows it, and
		/// the user's video coins go up by the rule's reward.
		/// </summary>
		[AppFact]
		public void ARoundOpensWithAnInterstitialAndErrorsEarnTheRewardedVideosCoins()
		{
			using (CAppRun clsRun = new CAppRun())
			{
				ExercisesOpen(clsRun);
				clsRun.WaitFor(s => { lock (AdNetwork.Shown) return AdNetwork.Shown.Count(x => x.Kind == "interstitial") == 1; });

				Assert.True(TasksAnswerUntilVideoOffer(clsRun, true, 5));
				// The offer's page says what the video gives.
				Assert.Contains(clsRun.Device.ScreenGet(), x => x.Kind == "text" && x.Text.StartsWith("\"Посмотрите короткое видео и получите за него монеты"));
				Assert.Null(clsRun.Tap("отмена"));
				clsRun.Device.Settle();
				// The toolbar's video coins button (then the answer coins).
				Assert.Null(clsRun.Tap("0"));
				clsRun.WaitFor(s => s.Any(x => x.Text == "\"10\""));
				lock (AdNetwork.Shown)
				{
					Assert.Single(AdNetwork.Shown, x => x.Kind == "rewarded");
				}
			}
		}

		/// <summary>
		/// The video offer's page has the video's own button: its press (an element of the box's page) reaches
		/// the question page, which shows the rewarded video; the coins come and the offer closes.
		/// </summary>
		[AppFact]
		public void TheVideoOffersPageButtonShowsTheVideo()
		{
			using (CAppRun clsRun = new CAppRun())
			{
				ExercisesOpen(clsRun);
				Assert.True(TasksAnswerUntilVideoOffer(clsRun, true, 5));
				Assert.Null(clsRun.Tap("Смотреть видео"));
				clsRun.WaitFor(s => !s.Any(x => x.Kind == "message box") && s.Any(x => x.Text == "\"10\""));
				lock (AdNetwork.Shown)
				{
					Assert.Single(AdNetwork.Shown, x => x.Kind == "rewarded");
				}
			}
		}

		/// <summary>
		/// The rewarded-video rule counts right answers as questions, not as errors: five tasks answered
		/// without a mistake (fewer than MinQuestionsForRewardedVideo, 10) do not offer the video.
		/// </summary>
		[AppFact]
		public void RightAnswersDoNotCountAsErrorsForTheRewardedVideo()
		{
			using (CAppRun clsRun = new CAppRun())
			{
				ExercisesOpen(clsRun);
				Assert.False(TasksAnswerUntilVideoOffer(clsRun, false, 5));
			}
		}
	}
}
