/*
 * Runs the question flow of an exam page: Init stores the settings that every other method reads,
 * NewTaskGet picks the next task, UserAnswerAdd records the answer and updates the exam
 * statistics, and CheckBeforeGoToNextQuestion decides whether another question follows. Once the
 * statistics reach 80 tasks, the check closes the exam, grades it against the previous finished
 * exam and shows a result message. Below 80 tasks, the check defers to the full-screen ad check.
 * Each method routes exceptions to CExceptionService and returns a fallback value instead of
 * rethrowing from its own body.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using GalroRio;
using static GalroRio.CExceptionService;
using AIPortableService2;
using PGContentDataDecl1;
using PGMainPageDecl1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGUserDataDecl1;


namespace PGQuestionPage1
{
    /// <summary>
    /// Логика для страницы вопросов.
    /// </summary>
    internal class CExamQuestionsLogic : AQuestionsLogic
    {
        /// <summary>
        /// Assigned only in Init, so Init has to run before any other method reads the exam, the
        /// application data or the random generator.
        /// </summary>
        private SExamQuestionsLogicSettings mclsSettings;

        /// <summary>
        /// Created once per logic instance and handed to NewQuestionByTagsGet on every call, so
        /// whatever that call stores persists across questions of the same exam.
        /// </summary>
        private Dictionary<STask, Dictionary<SSemanticGroup, String>> mdicTagsKeyCache;


        /// <summary>
        /// Конструктор.
        /// </summary>
        public CExamQuestionsLogic()
        {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, this);

            try
            {
                mdicTagsKeyCache = new Dictionary<STask, Dictionary<SSemanticGroup, string>>();
            }
            catch (Exception clsException)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, this, clsException);
            }
        }


        /// <summary>
        /// Проверить перед запросом следующего вопроса.
        /// </summary>
        /// <param name="iLastUserAnswer">Предыдущий ответ пользователя.</param>
        /// <param name="iCheckRewardVideoNMinus1Case">Надо ли выполнить проверку для N-1 случая для вопроса с вознаграждением за видео.</param>
        /// <param name="ioFullScreenAdShowCount">Счетчик показов полноэкранной рекламы за текущую сессию (до закрытия стартового окна).</param>
        /// <param name="ioFromLastAdTasksCount">Счетчик заданий, выполненных после последнего показа полноэкранной рекламы.</param>
        /// <param name="ioLastAdShowDate">Время последнего показа полноэкранной рекламы</param>
        /// <returns>Возвращает признак - надо ли показывать следующий вопрос.</returns>
        public override Boolean CheckBeforeGoToNextQuestion(SUserAnswerData iLastUserAnswer,
            Boolean                iCheckRewardVideoNMinus1Case,
            ref Int64             ioFullScreenAdShowCount,
            ref Int64             ioFromLastAdTasksCount,
            ref DateTime?          ioLastAdShowDate)
        {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StandardMethod, this,
                MethodBodyParameter(iLastUserAnswer),
                MethodBodyParameter(iCheckRewardVideoNMinus1Case),
                MethodBodyParameter(ioFullScreenAdShowCount),
                MethodBodyParameter(ioFromLastAdTasksCount),
                MethodBodyParameter(ioLastAdShowDate));

            try
            {
                // Stays true unless the exam finishes here or the ad check says to wait.
                Boolean lblnOK = true;

                //Проверить - не выполнено ли уже экзамен:
                if (mclsSettings.UserExam.Statistics.TasksCount >= 80L)
                {
                    // The exam is stamped finished before the query below, because that query
                    // keeps only exams whose EndDate is set.
                    mclsSettings.UserExam.EndDate    = (DateTime?)DateTime.UtcNow;
                    mclsSettings.UserExam.ExamState = LessonStatesEnum.Completed;

                    //Округлим оценку:
                    List<SUserExamData> lstRecords = (from clsRound in mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].Exams.Values
                                                      where clsRound.EndDate != null
                                                      orderby clsRound.EndDate
                                                      select clsRound).ToList();
                    // The grade is on a 5-point scale; for example, 80 answers with 6 erroneous
                    // give 5 × 74 / 80 = 4.625.
                    Double ldblCurrentRoundGrade = RoundGradeCalculate(mclsSettings.UserExam);

                    // F1 with the invariant culture gives one decimal with a dot on any device, so
                    // 4.625 becomes "4.6".
                    String lstrCurrentRoundGrade = ldblCurrentRoundGrade.ToString("F1", CultureInfo.InvariantCulture);


                    // A single finished exam selects the first-exam messages: above 4.5 is good,
                    // above 3.5 is middle, and anything else, including exactly 3.5, is bad.
                    if (lstRecords.Count == 1)
                    {
                        if (ldblCurrentRoundGrade > (double)4.5)
                        {
                            CMessageBoxProvider.ExamFinishFirstGoodMessageShow(lstrCurrentRoundGrade,
                                new SLessonFinishMessageBox());

                        }
                        else if (ldblCurrentRoundGrade > (double)3.5)
                        {
                            CMessageBoxProvider.ExamFinishFirstMiddleMessageShow(lstrCurrentRoundGrade,
                                new SLessonFinishMessageBox());
                        }
                        else
                        {
                            CMessageBoxProvider.ExamFinishFirstBadMessageShow(lstrCurrentRoundGrade,
                                new SLessonFinishMessageBox());
                        }
                    }
                    else
                    {
                        // The finished exams are ordered by ascending EndDate, so index Count - 2
                        // is the one finished just before the latest.
                        Double ldblLastRoundGrade = RoundGradeCalculate(lstRecords[lstRecords.Count - 2]);
                        String lstrLastRoundGrade = ldblLastRoundGrade.ToString("F1", CultureInfo.InvariantCulture);

                        // Only a strictly higher grade counts as an improvement; an equal grade
                        // gets the worse message.
                        if (ldblCurrentRoundGrade > ldblLastRoundGrade)
                        {
                            // Улучшенный результат.
                            if (ldblCurrentRoundGrade > (double)4.5)
                            {
                                CMessageBoxProvider.ExamFinishSecondBetterGoodMessageShow(lstrCurrentRoundGrade,
                                    lstrLastRoundGrade,
                                    new SLessonFinishMessageBox());

                            }
                            else if (ldblCurrentRoundGrade > (double)3.5)
                            {
                                CMessageBoxProvider.ExamFinishSecondBetterMiddleMessageShow(lstrCurrentRoundGrade,
                                    lstrLastRoundGrade,
                                    new SLessonFinishMessageBox());
                            }
                            else
                            {
                                CMessageBoxProvider.ExamFinishSecondBetterBadMessageShow(lstrCurrentRoundGrade,
                                    lstrLastRoundGrade,
                                    new SLessonFinishMessageBox());
                            }
                        }
                        else
                        {
                            // Результат хуже.
                            CMessageBoxProvider.ExamFinishSecondWorseMessageShow(lstrCurrentRoundGrade,
                                new SLessonFinishMessageBox());
                        }
                    }




                    // Returning false after completion keeps the page from requesting another
                    // question.
                    lblnOK = false;
                }
                else
                {
                    //Здесь проверяем показ полноэкранной рекламы, и если подходит время, возвращаем lblnOK = false, пока идет показ рекламы.
                    ++ioFromLastAdTasksCount;
                    // The counter is incremented first, so the task just answered counts toward
                    // the minimum number of tasks between ads. The call updates all three ref
                    // counters for the caller.
                    lblnOK = CPageCommonLogic.ContentLessonsExamAdShowCheck(this.mclsSettings.ContentShortID,
                                                   this.mclsSettings.ApplicationData.ApplicationVersionData.AdSettings.FullScreenBannerMinQuestionTasksCount,
                                                   this.mclsSettings.ApplicationData.ApplicationVersionData.AdSettings.FullScreenBannerTimeInterval,
                                                   this.mclsSettings.ApplicationData.ApplicationVersionData.AdSettings.BuyMessageShowAfterAdsShowCount,
                                                   ref ioFromLastAdTasksCount,
                                                   ref ioLastAdShowDate, ref ioFullScreenAdShowCount);
                }

                return lblnOK;
            }
            catch (Exception clsException)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StandardMethod, this,
                    clsException);

                // Any failure during the check means no next question is shown.
                return false;
            }
        }


        /// <summary>
        /// Grades one exam from its recorded answers as 5 times the share of error-free answers. An
        /// answer with both a word and a grammar error counts as one error, and an exam with no
        /// answers grades 0.
        /// </summary>
        private static double RoundGradeCalculate(SUserExamData iRound)
        {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.FunctionWithoutThis,
                MethodBodyParameter(iRound));

            try
            {
                Double ldblResult    = (Double)0;
                Int64  lnlErrorCount = (Int64)0;
                Int64  lnlTasksCount = (Int64)0;
                foreach (SUserAnswerData lclsRoundItem in iRound.Answers.Values)
                {
                    lnlTasksCount++;
                    if (lclsRoundItem.WordError || lclsRoundItem.GrammaticError)
                    {
                        lnlErrorCount++;
                    }
                }
                if (lnlTasksCount == (Int64)0)
                {
                    ldblResult = (Double)0;
                }
                else
                {
                    // Converting to double before dividing keeps the fraction; integer division
                    // would turn 74/80 into 0.
                    ldblResult = (Double)5 * Convert.ToDouble(lnlTasksCount - lnlErrorCount) / lnlTasksCount;
                }




                return ldblResult;
            }
            catch (Exception clsException)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.FunctionWithoutThis,
                    clsException);

                // A failure while grading yields 0, the same value as an empty exam.
                return 0;
            }
        }


        /// <summary>
        /// Установка настроек логики страницы.
        /// </summary>
        /// <param name="iSettings">Настройки страницы.</param>
        public override void Init(Object iSettings)
        {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StandardMethod, this,
                MethodBodyParameter(iSettings));

            try
            {
                // If iSettings is not SExamQuestionsLogicSettings, the cast throws and is handled
                // below, leaving the previous settings in place.
                mclsSettings = (SExamQuestionsLogicSettings)iSettings;
            }
            catch (Exception clsException)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StandardMethod, this,
                    clsException);
            }
        }

        /// <summary>
        /// Добавить ответ пользователя.
        /// </summary>
        /// <param name="iUserAnswer">Ответ пользователя.</param>
        public override void UserAnswerAdd(
            SUserAnswerData iUserAnswer)
        {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StandardMethod, this,
                MethodBodyParameter(iUserAnswer));

            try
            {
                // The end time is set on the answer before it is stored, so the stored answer and
                // the duration below use the same timestamp.
                iUserAnswer.EndDate = (DateTime?)DateTime.UtcNow;
                mclsSettings.UserExam.Answers.Add(new SGuid(iUserAnswer.ID), iUserAnswer);

                // Capping each answer's duration at TASKANSWER_MAXDURATION stops one long pause
                // from inflating the exam's total time.
                TimeSpan lclsCalculatedDuration = (TimeSpan)(iUserAnswer.EndDate.Value - iUserAnswer.BeginDate);
                if (lclsCalculatedDuration > CPolyglotConst.TASKANSWER_MAXDURATION)
                {
                    lclsCalculatedDuration = CPolyglotConst.TASKANSWER_MAXDURATION;
                }

                mclsSettings.UserExam.Statistics.Duration += lclsCalculatedDuration;
                // This count is what CheckBeforeGoToNextQuestion compares with 80 to end the exam.
                mclsSettings.UserExam.Statistics.TasksCount++;
                // Word and grammar errors are counted separately, so one answer can raise both
                // counters, unlike the grade calculation, which counts it once.
                if (iUserAnswer.WordError)
                {
                    mclsSettings.UserExam.Statistics.WordErrorsCount++;
                }
                if (iUserAnswer.GrammaticError)
                {
                    mclsSettings.UserExam.Statistics.GrammaticErrorsCount++;
                }
            }
            catch (Exception clsException)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StandardMethod, this,
                    clsException);
            }
        }

        /// <summary>
        /// Сформировать новый вопрос или задание.
        /// </summary>
        public override void NewTaskGet(
            out STask oTaskData,
            out SUserAnswerData oAnswerData)
        {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.StandardMethod, this);

            // The outputs are assigned before the try because C# requires out parameters to be set
            // on every path, including when the call below throws.
            oTaskData   = null;
            oAnswerData = null;

            try
            {
                // Picks the next task and a new answer record from the exam data, taking into
                // account the answers already stored for this exam and using the shared tag cache.
                CCommon.NewQuestionByTagsGet(
                    mclsSettings.ApplicationData.DeviceID,
                    mclsSettings.RandomGenerator,
                    mclsSettings.ExamData,
                    mclsSettings.UserExam.Answers,
                    true,
                    mdicTagsKeyCache,
                    out oTaskData,
                    out oAnswerData);
                
                // Links the answer to its source lesson by parsing the task's ExamCode tag value
                // as a Guid.
                oAnswerData.ExamTaskLessonID = CConverter.StringValueConvert<Guid>(oTaskData.Tags[TagTypesEnum.ExamCode].Value);
            }
            catch (Exception clsException)
            {
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.StandardMethod, this,
                    clsException);
            }
        }
    }
}
