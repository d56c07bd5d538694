using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>Owner Q's word jobs: 12 (word quiz, page 034) and 13 (word trainer, page 035).</summary>
    [Collection("App")]
    public sealed class WordJobTests
    {
        private static bool MessageBoxOpen(List<HeadlessDevice.CScreenItem> iScreen) => iScreen.Any(x => x.Kind == "message box");

        /// <summary>The screen once a tap has changed it and it has settled (a tap before the page has
        /// moved on would be a second tap on the same step).</summary>
        private static List<HeadlessDevice.CScreenItem> NextScreen(CAppRun iRun, List<HeadlessDevice.CScreenItem> iBefore)
        {
            string strBefore = string.Join("\n", iBefore);
            iRun.WaitFor(s => string.Join("\n", s) != strBefore);
            return iRun.Device.Settle();
        }

        /// <summary>Learn mode: the words item of the trial lesson opens the trainer, which shows a
        /// card for every word of the lesson's dictionary; after the last card the round finishes with a
        /// box, OK goes back to the lesson, whose words item is no longer at its start, and the round is
        /// kept on the device.</summary>
        [AppFact]
        public void LessonWordsShowEveryCardThenTheRoundFinishes()
        {
            using (CAppRun clsRun = new CAppRun())
            {
                clsRun.WaitForText("Английский: первые шаги");
                Assert.Null(clsRun.Tap("Английский: первые шаги"));
                clsRun.WaitForText("01. Я говорю");
                Assert.Null(clsRun.Tap("01. Я говорю"));
                clsRun.WaitForText("Словарь START");
                Assert.Null(clsRun.Tap("Словарь"));

                clsRun.WaitForText("ПРОДОЛЖИТЬ");
                List<HeadlessDevice.CScreenItem> lstScreen = clsRun.Device.Settle();
                HashSet<string> setSeen = new HashSet<string>();
                for (int intStep = 0; intStep < 40 && !MessageBoxOpen(lstScreen); intStep++)
                {
                    setSeen.UnionWith(lstScreen.Where(x => x.Kind == "label").Select(x => x.Text));
                    Assert.Null(clsRun.Tap("ПРОДОЛЖИТЬ"));
                    lstScreen = NextScreen(clsRun, lstScreen);
                }
                // A card shows one of its word's forms: each word of the dictionary in one of them.
                Assert.All(new[] { "speak spoke spoken", "like liked", "read", "tea", "book books", "English" },
                    strForms => Assert.Contains(strForms.Split(' '), strForm => setSeen.Contains("\"" + strForm + "\"")));
                Assert.Contains(lstScreen, x => x.Text == "\"Урок 01\"");

                Assert.Null(clsRun.Tap("ок"));
                lstScreen = clsRun.WaitForPage("PGLessonPage1.UCLessonPage");
                Assert.Contains(lstScreen, x => x.Text == "\"Словарь\"");
                Assert.NotEmpty(Directory.GetFiles(Path.Combine(clsRun.Folder, "device", "app_UserDataLocal"), "*_Dsid_L1words_DLRid_*"));
            }
        }

        /// <summary>Dictionary mode: a user who owns the words course downloads the dictionary
        /// course from the server and opens it: its word trainer shows a card.</summary>
        [AppFact]
        public void OwnedDictionaryCourseOpensItsWordTrainer()
        {
            HeadlessAndroid.Billing.Reset();
            HeadlessAndroid.Billing.SetPurchased("enwords_all_words");
            try
            {
                using (CAppRun clsRun = new CAppRun())
                {
                    clsRun.WaitForText("Слова на каждый день");
                    Assert.Null(clsRun.Tap("Слова на каждый день"));
                    clsRun.WaitForText("не загружен");
                    Assert.Null(clsRun.Tap("ок"));
                    string strWordsFile = Path.Combine(clsRun.Folder, "device", "app_UserDataLocal", "CDsid_EnWords_Did_00000002-0000-0000-0000-000000000010_V_1.xml");
                    clsRun.WaitFor(s => File.Exists(strWordsFile) && !MessageBoxOpen(s));
                    // The tree finishes its refresh of the download once the course is on the device.
                    System.Threading.Thread.Sleep(1500);
                    Assert.Null(clsRun.Tap("Слова на каждый день"));
                    clsRun.WaitForPage("PGDictionaryPage3.UCDictionaryPage");
                    clsRun.WaitForText("ПРОДОЛЖИТЬ");
                }
            }
            finally
            {
                HeadlessAndroid.Billing.Reset();
            }
        }

        /// <summary>The second lesson has no dictionary, so its words item opens the word quiz; each
        /// question is a word's translation, the user picks the word among the buttons and continues, and
        /// once every word is answered right often enough the quiz says the dictionary is passed, and the
        /// lesson's words item shows the grade.</summary>
        [AppFact]
        public void LessonWithoutDictionaryQuizzesItsWordsUntilPassed()
        {
            Dictionary<string, string> dicWords = new Dictionary<string, string> { { "\"говорить\"", "speak" }, { "\"любить\"", "like" }, { "\"читать\"", "read" } };
            using (CAppRun clsRun = new CAppRun())
            {
                clsRun.WaitForText("Английский: первые шаги");
                Assert.Null(clsRun.Tap("Английский: первые шаги"));
                clsRun.WaitForText("02. Вопросы");
                Assert.Null(clsRun.Tap("02. Вопросы"));
                clsRun.WaitForText("Словарь");
                Assert.Null(clsRun.Tap("Словарь"));
                clsRun.WaitForPage("PGDictionaryPage1.UCDictionaryPage");

                List<HeadlessDevice.CScreenItem> lstScreen = clsRun.Device.Settle();
                int intHints = 0;
                for (int intStep = 0; intStep < 60 && !MessageBoxOpen(lstScreen); intStep++)
                {
                    // A word answered right before is asked without its caption, beside the hint button with its icon.
                    Assert.DoesNotContain(lstScreen, x => x.Text == "[UCButton]");
                    intHints += lstScreen.Count(x => x.Kind == "button" && x.Text.StartsWith("[UCButton ") && x.Text != "[UCButton Angle_arrow_back]");
                    string strWord = lstScreen.Where(x => x.Kind == "label" && dicWords.ContainsKey(x.Text)).Select(x => dicWords[x.Text]).FirstOrDefault();
                    Assert.Null(clsRun.Tap(lstScreen.Any(x => x.Text == "\"ПРОДОЛЖИТЬ\"") ? "ПРОДОЛЖИТЬ" : strWord));
                    lstScreen = NextScreen(clsRun, lstScreen);
                }
                Assert.NotEqual(0, intHints);
                Assert.Contains(lstScreen, x => x.Text == "\"Вы прошли словарь.\"");
                Assert.Contains(lstScreen, x => x.Text == "\"100%\"");
                Assert.Null(clsRun.Tap("ок"));
                lstScreen = clsRun.WaitForPage("PGLessonPage1.UCLessonPage");
                Assert.Contains(lstScreen, x => x.Text == "\"Словарь 5.0\"");
            }
        }
    }
}
