using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using HeadlessAndroid;
using HeadlessDevice;
using Xunit;

namespace Tests
{
    /// <summary>Owner Q's jobs: 7 (the exercises of a lesson in the question page) and 9 (the hint page of a task).</summary>
    [Collection("App")]
    public sealed class QuestionJobTests
    {
        private const string QUESTION_PAGE = "PGQuestionPage1.UCQuestionPage";
        private const string NEXT = "[UCButton Angle_arrow_forward_2]";
        private const string SAY = "[UCButton Big_speaker_2]";

        /// <summary>The question texts of lesson 1 (its Translations file) and the word buttons of their answers.</summary>
        private static readonly Dictionary<string, string[]> ANSWERS = new Dictionary<string, string[]>
        {
            { "Я говорю по-английски.", new[] { "I", "speak", "English" } },
            { "Ты говоришь по-русски.", new[] { "you", "speak", "Russian" } },
            { "Вы говорите по-русски.", new[] { "you", "speak", "Russian" } },
            { "Мы любим чай.", new[] { "we", "like", "tea" } },
            { "Они читают книги.", new[] { "they", "read", "books" } },
        };

        /// <summary>Opens the exercises of lesson 1 from the course tree.</summary>
        private static void ExercisesOpen(CAppRun iRun)
        {
            iRun.WaitForText("Английский: первые шаги");
            Assert.Null(iRun.Tap("Английский: первые шаги"));
            iRun.WaitForText("01. Я говорю по-английски");
            Assert.Null(iRun.Tap("01. Я говорю по-английски"));
            iRun.WaitForText("Практика");
            Assert.Null(iRun.Tap("Практика"));
            iRun.WaitFor(s => s.Any(x => x.Kind == "page" && x.Text == QUESTION_PAGE) && QuestionGet(s) != null);
        }

        /// <summary>The question text on the screen (null while none of lesson 1 is shown).</summary>
        private static string QuestionGet(List<CScreenItem> iScreen) =>
            ANSWERS.Keys.FirstOrDefault(k => iScreen.Any(x => x.Kind == "label" && x.Text == "\"" + k + "\""));

        private static bool IsButton(List<CScreenItem> iScreen, string iText) =>
            iScreen.Any(x => x.Kind == "button" && (x.Text == "\"" + iText + "\"" || x.Text == iText));

        /// <summary>Taps until the screen shows that the tap was taken (the buttons take no tap while they move).</summary>
        private static void TapUntil(CAppRun iRun, string iText, Func<List<CScreenItem>, bool> iTaken)
        {
            for (DateTime dtmEnd = DateTime.UtcNow.AddSeconds(30); !iTaken(iRun.Device.ScreenGet()); Thread.Sleep(100))
            {
                Assert.True(DateTime.UtcNow < dtmEnd, iText + ":\n" + string.Join("\n", iRun.Device.ScreenGet()));
                iRun.Tap(iText);
            }
        }

        /// <summary>Taps the word buttons of the answer one by one; the answer grows by each.</summary>
        private static void AnswerBuild(CAppRun iRun, string[] iWords)
        {
            for (int intWord = 1; intWord <= iWords.Length; intWord++)
            {
                string strBuilt = "\"" + char.ToUpper(iWords[0][0]) + string.Join(" ", iWords.Take(intWord)).Substring(1);
                TapUntil(iRun, iWords[intWord - 1], s => s.Any(x => x.Kind == "label" && x.Text.StartsWith(strBuilt)));
            }
        }

        /// <summary>Answers the question on the screen right and returns the result; the first three
        /// right answers in a row are each cheered by a box, which is closed.</summary>
        private static List<CScreenItem> AnswerRight(CAppRun iRun, string[] iAnswer, int iRightBefore)
        {
            AnswerBuild(iRun, iAnswer);
            List<CScreenItem> lstScreen = iRun.WaitFor(s => IsButton(s, NEXT));
            if (iRightBefore < 3)
            {
                // The box on a right answer in a row says so (its page).
                Assert.Contains(iRun.WaitForText("Правильный ответ!"), x => x.Kind == "text" && x.Text.EndsWith("что дают правильные ответы.\""));
                Assert.Null(iRun.Tap("отмена"));
                lstScreen = iRun.WaitFor(s => !s.Any(x => x.Kind == "message box"));
            }
            return lstScreen;
        }

        /// <summary>Lesson 1's exercises: the answer is built from word buttons and checked as it
        /// grows; a right answer shows the sentence, its transcription and the coin it earns, can be
        /// heard, and Next brings the next task; fifty right answers finish the round, whose grade box
        /// leads back to the lesson page with the grade.</summary>
        [AppFact]
        public void ExercisesBuildCheckHearNextUntilTheFinishGrade()
        {
            using (CAppRun clsRun = new CAppRun())
            {
                ExercisesOpen(clsRun);
                for (int intRight = 0; ; intRight++)
                {
                    Assert.True(intRight < 60, "the round did not finish");
                    List<CScreenItem> lstScreen = clsRun.WaitFor(s => CAppRun.MessageBoxShown(s) || (!s.Any(x => x.Kind == "message box") && QuestionGet(s) != null && !IsButton(s, NEXT)));
                    if (lstScreen.Any(x => x.Kind == "message box"))
                    {
                        // The lesson's grade box: its caption is the lesson's name, its page says the grade.
                        if (lstScreen.Any(x => x.Text == "\"Урок 01\""))
                        {
                            Assert.Contains(lstScreen, x => x.Kind == "text" && x.Text == "\"Упражнения урока пройдены отлично! Ваша оценка: 5.0.\"");
                            // One button: the box, reused, keeps none of an earlier box's.
                            Assert.DoesNotContain(lstScreen, x => x.Text == "\"отмена\"");
                            break;
                        }
                        Assert.Null(clsRun.Tap("отмена"));
                        intRight--;
                        continue;
                    }
                    string[] arrAnswer = ANSWERS[QuestionGet(lstScreen)];
                    lstScreen = AnswerRight(clsRun, arrAnswer, intRight);
                    if (intRight == 0)
                    {
                        // The result: the sentence, its coin; the answer is heard.
                        string strSentence = char.ToUpper(arrAnswer[0][0]) + string.Join(" ", arrAnswer).Substring(1) + ".";
                        Assert.Contains(lstScreen, x => x.Text == "\"" + strSentence + "\"");
                        Assert.Contains(lstScreen, x => x.Text == "\"+1\"");
                        int intSpoken = Speech.Spoken.Count;
                        Assert.Null(clsRun.Tap(SAY));
                        clsRun.WaitFor(s => Speech.Spoken.Count > intSpoken);
                        Assert.Equal(strSentence, Speech.Spoken.Last());
                    }
                    TapUntil(clsRun, NEXT, s => !IsButton(s, NEXT) || s.Any(x => x.Kind == "message box"));
                }
                Assert.Null(clsRun.Tap("ок"));
                clsRun.WaitForText("Практика 5.0");
            }
        }

        /// <summary>The task "I speak English" names the who/what hint: its help button opens the
        /// hint page, whose page the hint logic fills in with the forms of the task's verb; back returns
        /// to the task.</summary>
        [AppFact]
        public void HintPageOfTheTaskShowsTheFormsOfItsVerb()
        {
            using (CAppRun clsRun = new CAppRun())
            {
                ExercisesOpen(clsRun);
                const string QUESTION = "Я говорю по-английски.";
                for (int intRight = 0; ; intRight++)
                {
                    List<CScreenItem> lstTask = clsRun.WaitFor(s => CAppRun.MessageBoxShown(s) || (!s.Any(x => x.Kind == "message box") && QuestionGet(s) != null && !IsButton(s, NEXT)));
                    if (lstTask.Any(x => x.Kind == "message box"))
                    {
                        // An offer between tasks (a reward video): not now.
                        Assert.Null(clsRun.Tap("отмена"));
                        intRight--;
                        continue;
                    }
                    if (QuestionGet(lstTask) == QUESTION)
                    {
                        break;
                    }
                    AnswerRight(clsRun, ANSWERS[QuestionGet(lstTask)], intRight);
                    TapUntil(clsRun, NEXT, s => !IsButton(s, NEXT) || s.Any(x => x.Kind == "message box"));
                }
                // The help button of the right toolbar (its icon has no picture).
                Assert.Null(clsRun.Tap("[UCButton]"));
                List<CScreenItem> lstScreen = clsRun.WaitFor(s => s.Any(x => x.Kind == "page" && x.Text == "PGHelpPage1.UCHelpPage") && s.Any(x => x.Kind == "web"));
                CScreenItem clsWeb = lstScreen.First(x => x.Kind == "web");
                Assert.EndsWith("/hint-present-simple.html", clsWeb.Text);
                object objRenderer = Host.Renderers.GetRenderer(clsWeb.Element);
                string strHtml = ((Android.Webkit.WebView)objRenderer.GetType().GetProperty("Control").GetValue(objRenderer)).Html;
                Assert.Contains("<td class=\"en\">I speak.</td>", strHtml);
                Assert.Contains("he speaks", strHtml);
                Assert.Contains("spoke", strHtml);

                clsRun.Device.Back();
                clsRun.WaitFor(s => s.Any(x => x.Kind == "page" && x.Text == QUESTION_PAGE) && QuestionGet(s) == QUESTION);
            }
        }

        /// <summary>"ок" on the box of the first right answer opens the manual at its section on
        /// right answers and the grade (the installed page, at the box's tag); back returns to the task.</summary>
        [AppFact]
        public void RightAnswerBoxOkOpensTheManualAndBackReturnsToTheTask()
        {
            using (CAppRun clsRun = new CAppRun())
            {
                ExercisesOpen(clsRun);
                string strQuestion = QuestionGet(clsRun.Device.Settle());
                AnswerBuild(clsRun, ANSWERS[strQuestion]);
                clsRun.WaitFor(s => CAppRun.MessageBoxShown(s) && s.Any(x => x.Text == "\"Правильный ответ!\""));
                Assert.Null(clsRun.Tap("ок"));
                List<CScreenItem> lstScreen = clsRun.WaitFor(s => s.Any(x => x.Kind == "web" && x.Text.EndsWith("/russian/common/manual/manual.html#rating")));
                Assert.Contains(lstScreen, x => x.Kind == "page" && x.Text == "PGSynopsisPage1.UCSynopsisPage");
                Assert.Contains(lstScreen, x => x.Text == "\"ИНСТРУКЦИЯ\"");

                clsRun.Device.Back();
                // The same task (its question may read in another of its translations).
                lstScreen = clsRun.WaitFor(s => s.Any(x => x.Kind == "page" && x.Text == QUESTION_PAGE) && QuestionGet(s) != null && ANSWERS[QuestionGet(s)].SequenceEqual(ANSWERS[strQuestion]));
                Assert.True(IsButton(lstScreen, NEXT));
            }
        }

        /// <summary>The wrong answer path: a wrong word is not taken into the answer, the task then earns
        /// no coin, and Next brings the same task again (the lesson repeats a task after an error).</summary>
        [AppFact]
        public void WrongWordEarnsNoCoinAndTheTaskComesAgain()
        {
            using (CAppRun clsRun = new CAppRun())
            {
                ExercisesOpen(clsRun);
                List<CScreenItem> lstScreen = clsRun.Device.Settle();
                string[] arrAnswer = ANSWERS[QuestionGet(lstScreen)];
                string strWrong = lstScreen.Where(x => x.Kind == "button" && x.Text.StartsWith("\"")).Select(x => x.Text.Trim('"'))
                    .First(t => !char.IsDigit(t[0]) && !arrAnswer.Contains(t, StringComparer.OrdinalIgnoreCase));
                Assert.Null(clsRun.Tap(strWrong));
                lstScreen = clsRun.Device.Settle();
                Assert.DoesNotContain(lstScreen, x => x.Kind == "label" && x.Text.IndexOf(strWrong, StringComparison.OrdinalIgnoreCase) >= 0);

                lstScreen = AnswerRight(clsRun, arrAnswer, 3);
                Assert.DoesNotContain(lstScreen, x => x.Text == "\"+1\"");
                TapUntil(clsRun, NEXT, s => !IsButton(s, NEXT));
                // The same task (its question may read in another of its translations).
                clsRun.WaitFor(s => QuestionGet(s) != null && ANSWERS[QuestionGet(s)].SequenceEqual(arrAnswer) && !IsButton(s, NEXT));
            }
        }
    }
}
