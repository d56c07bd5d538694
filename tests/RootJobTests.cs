using System.IO;
using System.Linq;
using System.Threading;
using HeadlessAndroid;
using Server;
using Xunit;

namespace Tests
{
    /// <summary>Owner R's jobs: 1 (start and the privacy prompt), 2 (navigation and back), 17 (the courses of the root page).</summary>
    [Collection("App")]
    public sealed class RootJobTests
    {
        private const string ROOT_PAGE = "PGRootPage1.UCRootPage";
        /// <summary>The last file the dictionary course's download fetches (its words).</summary>
        private const string WORDS_FILE = "CDsid_EnWords_Did_00000002-0000-0000-0000-000000000010_V_1.xml";

        /// <summary>On the first start the startup page shows the privacy policy; declining asks to
        /// leave the app (cancel that), accepting opens the course tree and is remembered on the device.</summary>
        [AppFact]
        public void FirstStartPrivacyPromptDeclineAsksToLeaveAcceptOpensTheCourses()
        {
            using (CAppRun clsRun = new CAppRun(false))
            {
                clsRun.WaitForText("Отказаться");
                Assert.Null(clsRun.Tap("Отказаться"));
                clsRun.WaitFor(s => s.Any(x => x.Kind == "message box"));
                Assert.Null(clsRun.Tap("отмена"));
                clsRun.WaitFor(s => !s.Any(x => x.Kind == "message box") && s.Any(x => x.Text == "\"Принять\""));
                Assert.False(File.Exists(Path.Combine(clsRun.Folder, "device", "app_UserDataLocal", "pp_accepted")));

                Assert.Null(clsRun.Tap("Принять"));
                clsRun.WaitForPage(ROOT_PAGE);
                Assert.True(File.Exists(Path.Combine(clsRun.Folder, "device", "app_UserDataLocal", "pp_accepted")));
            }
        }

        /// <summary>A course opens its lesson list, back returns to the course tree, back there asks
        /// to leave, and back once more leaves the app.</summary>
        [AppFact]
        public void BackReturnsFromTheLessonListAndAsksToLeaveOnTheFirstPage()
        {
            using (CAppRun clsRun = new CAppRun())
            {
                clsRun.WaitForText("Английский: первые шаги");
                Assert.Null(clsRun.Tap("Английский: первые шаги"));
                clsRun.WaitForPage("PGMainPage1.UCMainPage");

                clsRun.Device.Back();
                clsRun.WaitFor(s => s.Any(x => x.Kind == "page" && x.Text == ROOT_PAGE) && !s.Any(x => x.Text == "PGMainPage1.UCMainPage"));
                clsRun.Device.Back();
                clsRun.WaitForText("Уже уходите?");
                clsRun.Device.Back();
                clsRun.WaitFor(s => s.Any(x => x.Kind == "finished"));
            }
        }

        /// <summary>The two buttons of the course tree's caption open their own pages (the account's
        /// sign-in, the settings); back returns to the courses.</summary>
        [AppFact]
        public void CaptionButtonsOpenSignInAndSettings()
        {
            using (CAppRun clsRun = new CAppRun())
            {
                clsRun.WaitForText("Personal_area");
                Assert.Null(clsRun.Tap("Personal_area"));
                clsRun.WaitForPage("PGAuthenticationPage1.UCAuthenticationPage");
                clsRun.Device.Back();
                clsRun.WaitFor(s => s.Any(x => x.Kind == "page" && x.Text == ROOT_PAGE) && !s.Any(x => x.Text == "PGAuthenticationPage1.UCAuthenticationPage"));
                Assert.Null(clsRun.Tap("Settings_2"));
                clsRun.WaitForPage("PGSettingsPage1.UCSettingsPage");
            }
        }

        /// <summary>The root page shows the course tree; the dictionary course only the server holds
        /// is downloaded after the user agrees, and then, as the user has not bought it and the store offers
        /// it, the licence gate sends the user to the purchase page.</summary>
        [AppFact]
        public void DictionaryCourseDownloadsFromTheServerThenTheGateOffersIt()
        {
            Billing.Reset();
            try
            {
                using (CAppRun clsRun = new CAppRun())
                {
                    var lstScreen = clsRun.WaitForText("Слова на каждый день");
                    Assert.Contains(lstScreen, x => x.Text == "\"Английский: первые шаги\"");
                    Assert.Contains(lstScreen, x => x.Text == "\"Настройки\"");

                    Assert.Null(clsRun.Tap("Слова на каждый день"));
                    clsRun.WaitForText("не загружен");
                    Assert.Null(clsRun.Tap("ок"));

                    string strWordsFile = Path.Combine(clsRun.Folder, "device", "app_UserDataLocal", WORDS_FILE);
                    clsRun.WaitFor(s => File.Exists(strWordsFile) && !s.Any(x => x.Kind == "message box"));
                    // The tree finishes its refresh of the download once the course is on the device.
                    Thread.Sleep(1500);
                    Assert.Null(clsRun.Tap("Слова на каждый день"));
                    clsRun.WaitForPage("PGPurchasePage1.UCPurchasePage");
                }
            }
            finally
            {
                Billing.Reset();
            }
        }

        /// <summary>A download cut off after the course's main file (the app stopped while the
        /// files came) leaves the course not downloaded: it is offered again, and the download fetches
        /// the files still missing.</summary>
        [AppFact]
        public void CourseWhoseDownloadWasCutOffIsOfferedAgainAndCompleted()
        {
            using (CAppRun clsRun = new CAppRun(true, d => File.Copy(Path.Combine(System.AppContext.BaseDirectory, "ServerContent", "CDsid_EnWords_Main_V_1.xml"), Path.Combine(d, "app_UserDataLocal", "CDsid_EnWords_Main_V_1.xml"))))
            {
                clsRun.WaitForText("Слова на каждый день");
                Assert.Null(clsRun.Tap("Слова на каждый день"));
                clsRun.WaitForText("не загружен");
                Assert.Null(clsRun.Tap("ок"));
                clsRun.WaitFor(s => File.Exists(Path.Combine(clsRun.Folder, "device", "app_UserDataLocal", WORDS_FILE)));
            }
        }

        /// <summary>With the server out of reach the download fails without leaving a download
        /// under way: the course stays offered, and once the server is back the download goes through.</summary>
        [AppFact]
        public void CourseStaysOfferedWhenTheServerIsOutOfReach()
        {
            using (CAppRun clsRun = new CAppRun())
            {
                clsRun.WaitForText("Слова на каждый день");
                clsRun.Server.Dispose();
                Assert.Null(clsRun.Tap("Слова на каждый день"));
                clsRun.WaitForText("не загружен");
                Assert.Null(clsRun.Tap("ок"));
                clsRun.WaitFor(s => !s.Any(x => x.Kind == "message box"));
                Thread.Sleep(1500);
                Assert.Null(clsRun.Tap("Слова на каждый день"));
                clsRun.WaitForText("не загружен");
                using (CServer clsServer = new CServer(new System.Uri(clsRun.Server.BaseURL).Port, Path.Combine(clsRun.Folder, "server")))
                {
                    clsServer.Start();
                    Assert.Null(clsRun.Tap("ок"));
                    clsRun.WaitFor(s => File.Exists(Path.Combine(clsRun.Folder, "device", "app_UserDataLocal", WORDS_FILE)));
                }
            }
        }

        /// <summary>Once every store product is bought (ad mode WithoutAd, the v2 skin family):
        /// the course opens its lesson list and a lesson, whose caption's button returns to the list; the
        /// exam there keeps its rule (the lessons it needs are not done yet).</summary>
        [AppFact]
        public void WithEveryProductBoughtTheLessonListLessonAndExamOpen()
        {
            Billing.Reset();
            Billing.SetPurchased("enstart_all_lessons");
            Billing.SetPurchased("enwords_all_words");
            try
            {
                using (CAppRun clsRun = new CAppRun())
                {
                    clsRun.WaitForText("Английский: первые шаги");
                    Assert.Null(clsRun.Tap("Английский: первые шаги"));
                    clsRun.WaitForPage("PGMainPage1.UCMainPage");
                    Assert.Null(clsRun.Tap("01. Я говорю по-английски"));
                    clsRun.WaitForPage("PGLessonPage1.UCLessonPage");
                    // The lesson page of this family forbids the back step: its caption's button opens the list.
                    Assert.Null(clsRun.Tap("LessonList_2"));
                    clsRun.WaitFor(s => !s.Any(x => x.Text == "PGLessonPage1.UCLessonPage") && s.Any(x => x.Text == "\"Экзамен\""));
                    Assert.Null(clsRun.Tap("Экзамен"));
                    clsRun.WaitForText("Для допуска к экзамену");
                }
            }
            finally
            {
                Billing.Reset();
            }
        }
    }
}
