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

        /// <summary>Job 13, learn mode: the words item of the trial lesson opens the trainer, which shows a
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

                List<HeadlessDevice.CScreenItem> lstScreen = clsRun.WaitForText("ПРОДОЛЖИТЬ");
                HashSet<string> setSeen = new HashSet<string>();
                for (int intStep = 0; intStep < 40 && !MessageBoxOpen(lstScreen); intStep++)
                {
                    setSeen.UnionWith(lstScreen.Where(x => x.Kind == "label").Select(x => x.Text));
                    Assert.Null(clsRun.Tap("ПРОДОЛЖИТЬ"));
                    lstScreen = clsRun.Device.Settle();
                }
                Assert.Subset(setSeen, new HashSet<string> { "\"speak\"", "\"like\"", "\"read\"", "\"tea\"", "\"book\"", "\"English\"" });
                Assert.Contains(lstScreen, x => x.Text == "\"Урок 01\"");

                Assert.Null(clsRun.Tap("ок"));
                lstScreen = clsRun.WaitForPage("PGLessonPage1.UCLessonPage");
                Assert.Contains(lstScreen, x => x.Text == "\"Словарь\"");
                Assert.NotEmpty(Directory.GetFiles(Path.Combine(clsRun.Folder, "device", "app_UserDataLocal"), "*_Dsid_L1words_DLRid_*"));
            }
        }
            /// <summary>Job 12: the second lesson has no dictionary, so its words item opens the word quiz; each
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
                for (int intStep = 0; intStep < 60 && !MessageBoxOpen(lstScreen); intStep++)
                {
                    string strWord = lstScreen.Where(x => x.Kind == "label" && dicWords.ContainsKey(x.Text)).Select(x => dicWords[x.Text]).FirstOrDefault();
                    Assert.Null(clsRun.Tap(lstScreen.Any(x => x.Text == "\"ПРОДОЛЖИТЬ\"") ? "ПРОДОЛЖИТЬ" : strWord));
                    lstScreen = clsRun.Device.Settle();
                }
                Assert.Contains(lstScreen, x => x.Text == "\"Вы прошли словарь.\"");
                Assert.Contains(lstScreen, x => x.Text == "\"100%\"");
                Assert.Null(clsRun.Tap("ок"));
                lstScreen = clsRun.WaitForPage("PGLessonPage1.UCLessonPage");
                Assert.Contains(lstScreen, x => x.Text == "\"Словарь 5.0\"");
            }
        }
    }
}
