using System;
using System.Collections.Generic;
using System.Linq;
using GalroRio;
using AIPortableService2;
using PGContentDataDecl1;
using GarviViaCommonLogicDecl1;
using GarviViaCommonLogic1;
using PGSettingsLogic1;
using PGUserDataDecl1;
using System.Globalization;

namespace PGQuestionPage1
{
    /// <summary>
    /// Класс реализует логику для страницы вопросов в обычном уроке.
    /// </summary>
    internal class CLessonQuestionsLogic : AQuestionsLogic
    {

        //// СТАТИЧЕСКИЕ ПОЛЯ, СВОЙСТВА И КОНСТАНТЫ
        /// <summary>
        /// Минимальное количество единиц вознаграждений за задания, при котором появляется
        /// сообщение с предложением написать отзыв.
        /// </summary>
        private const long WRITEREVIEW_MESSAGESHOW_MININTERNALCURRENCYCOUNT = 100;

        /// <summary>
        /// Промежуток времени, через который сообщение, предлагающее написать отзыв об 
        /// Application Store, которое ранее показывалось и было отменено, показывается снова.
        /// </summary>
        private static TimeSpan WRITEREVIEW_MESSAGESHOW_INTERVAL = TimeSpan.FromDays(3);


        //// НЕСТАТИЧЕСКИЕ ПОЛЯ, СВОЙСТВА И КОНСТАНТЫ
        private SLessonQuestionsLogicSettings mclsSettings;

        /// <summary>
        /// Кэш для результата операций генерации ключей для выборки заданий по неподтвержденным/ослабленным
        /// тегам.
        /// Первый ключ - задание, второй ключ - семантическая группа. Значение - строка, в которой содержатся
        /// разделенные ";", ключи тегов с несоблюденными правилами генерации вопросов для неподтвержденных/
        /// ослабленных тегов.
        /// </summary>
        private Dictionary<STask, Dictionary<SSemanticGroup, String>> mdicTagsKeyCache;


        //// КОНСТРУКТОРЫ
        /// <summary>
        /// Конструктор.
        /// </summary>
        public CLessonQuestionsLogic()
        {
            // The cache is keyed by task and then by semantic group. The value is the ";"-joined
            // tag keys.
            mdicTagsKeyCache = new Dictionary<STask, Dictionary<SSemanticGroup, string>>();
        }


        //// ОБЩЕДОСТУПНЫЕ ПЕРЕГРУЖАЕМЫЕ МЕТОДЫ
        /// <summary>
        /// Инициализируем класс.
        /// </summary>
        /// <param name="iSettings">Настройки для инициализации (объект типа SLessonQuestionsLogicSettings).
        /// </param>
        public override void Init(object iSettings)
        {
            // The settings object must be an SLessonQuestionsLogicSettings; any other type throws
            // InvalidCastException. Init must be called before any other method, because they all
            // read mclsSettings.
            mclsSettings = (SLessonQuestionsLogicSettings)iSettings;
        }


        /// <summary>
        /// Метод проверяет, можно ли переходить к следующему заданию (в случае если нет необходимости 
        /// смотреть что-то дополнительное) или необходимо показать модальную страницу (например, 
        /// видеоролик) или переходить сразу к следующему заданию без возможности вернуться к текущему.
        /// </summary>
        /// <param name="iLastUserAnswer">Данные о последнем ответе пользователя.</param>
        /// <param name="iCheckRewardVideoNMinus1Case">
        /// Указывает надо ли проверять необходимость показа баннеров за видео и полноэкранных баннеров 
        /// в случае попадания на N-1 строки текста.</param>
        /// <param name="ioFullScreenAdShowCount">Количество показов полноэкранного баннера за все 
        /// прошедшее время.</param>
        /// <param name="ioFromLastAdTasksCount">Количество заданий после предыдущего показа рекламы 
        /// и/или видеоролика.</param>
        /// <param name="ioLastAdShowDate">Время последнего показа рекламы и/или видеоролика.</param>
        /// <returns>true - необходимо перейти к следующему заданию;
        /// false - переходить дальше нельзя, показано сообщение, не переходить на следующее задание.</returns>
        public override Boolean CheckBeforeGoToNextQuestion(SUserAnswerData iLastUserAnswer, 
            Boolean iCheckRewardVideoNMinus1Case, ref Int64 ioFullScreenAdShowCount, ref Int64 ioFromLastAdTasksCount,
            ref DateTime? ioLastAdShowDate)
        {

            // The purchase check result is computed once and is used both by the reward-video
            // offer and by the ad check.
            SFunctionalityTypeCheckResult sBuy =
                CPurchaseLogic.Current.FunctionalityTypeCheck(
                    PurchaseFunctionalityTypesEnum.LessonContentAccess, mclsSettings.ContentShortID, 
                    mclsSettings.LessonData.MainData.ID.Value, false);

            // The reward-video offer takes priority. If it is shown, nothing else happens on this
            // call, including the finish check and the ad counter, and the page moves on when it
            // is closed.
            if (CPageCommonLogic.RewardVideoEnableMessageBoxShow(mclsSettings.ApplicationData,
                mclsSettings.ContentShortID, sBuy, iCheckRewardVideoNMinus1Case))
                return false;

            // Reaching the finish rate ends the round: the round is closed, the lesson is marked
            // finished, and a result message is shown instead of an ad check.
            if (mclsSettings.UserLessonRound.CurrentRate >= CPolyglotConst.LESSONROUND_FINISH_RATE)
            {
                mclsSettings.UserLessonRound.EndDate = DateTime.UtcNow;
                mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].
                    Lessons[mclsSettings.LessonData.MainData.ID].LessonState = LessonStatesEnum.Finished;

                // The current round's EndDate is set just above, so it is included here. A count
                // of 1 means this is the first time the lesson has been finished.
                List<SUserLessonRoundData> lstFinishedRounds =
                    (from clsRound in mclsSettings.ApplicationData.CurrentUser.ContentLessons
                    [mclsSettings.ContentShortID].Lessons[mclsSettings.LessonData.MainData.ID].DetailsData.
                    LessonRounds.Values
                     where clsRound.EndDate != null
                     orderby clsRound.EndDate
                     select clsRound).
                    ToList();


                // The grade is taken from the recorded answers (5 × correct / total), not from
                // CurrentRate.
                Double dblGrade = RoundGradeCalculate(mclsSettings.UserLessonRound);
                String strRoundGrade = dblGrade.ToString("F1", CultureInfo.InvariantCulture);
                
                // Делаем первую букву названия урока заглавной, т.к. она используется при формировании сообщения.
                String strLessonName = CPolyglotCommonLogic.LessonPageCaptionGet(
                    mclsSettings.LessonData.MainData.Number.Value);
                // This assumes the caption is not empty, because Substring(0, 1) throws on an
                // empty string.
                strLessonName = strLessonName.Substring(0, 1).ToUpper() + strLessonName.Substring(1);

                if (lstFinishedRounds.Count == 1)
                {
                    if (CPolyglotCommonLogic.IsAllLessonFinish(mclsSettings.ApplicationData,
                        mclsSettings.ContentShortID))
                    {
                        CMessageBoxProvider.LastLessonFinishMessageShow(new SLessonFinishMessageBox());
                    }
                    else
                    {
                        // The review offer takes the place of the grade message, so at most one
                        // message is shown. On the very last lesson of the content, only the final
                        // message is shown and no review is offered.
                        if (!ReviewMessageShow())
                        {
                            // Grade bands are above 4.5, above 3.5, and everything else. A grade
                            // of exactly 4.5 (for example 9 correct of 10) falls into the middle
                            // band.
                            if (dblGrade > 4.5)
                                CMessageBoxProvider.LessonFinishFirstGoodMessageShow(strLessonName, strRoundGrade,
                                    new SLessonFinishMessageBox());
                            else
                            {
                                if (dblGrade > 3.5)
                                    CMessageBoxProvider.LessonFinishFirstMiddleMessageShow(strLessonName,
                                        strRoundGrade, new SLessonFinishMessageBox());
                                else
                                    CMessageBoxProvider.LessonFinishFirstBadMessageShow(
                                        strLessonName, strRoundGrade, new SLessonFinishMessageBox());
                            }
                        }
                    }
                }
                else
                {
                    if (!ReviewMessageShow())
                    {
                        // The current round already has an EndDate, so it is the last item of the
                        // list sorted by EndDate, and Count - 2 is the round finished just before
                        // it. This branch is reached only when the count is not 1; it assumes the
                        // current round was counted, so there are at least two rounds.
                        Double dblLastRoundGrade = RoundGradeCalculate(lstFinishedRounds[lstFinishedRounds.
                            Count - 2]);
                        String strLastRoundGrade = dblLastRoundGrade.ToString("F1", 
                            CultureInfo.InvariantCulture);

                        // An equal grade counts as not better and gets the "worse" message.
                        if (dblGrade > dblLastRoundGrade)
                        {
                            if (dblGrade > 4.5)
                                CMessageBoxProvider.LessonFinishSecondBetterGoodMessageShow(
                                    strLessonName, strRoundGrade, strLastRoundGrade,
                                    new SLessonFinishMessageBox());
                            else
                            {
                                if (dblGrade > 3.5)
                                    CMessageBoxProvider.LessonFinishSecondBetterMiddleMessageShow(
                                        strLessonName, strRoundGrade, strLastRoundGrade,
                                        new SLessonFinishMessageBox());
                                else
                                    CMessageBoxProvider.LessonFinishSecondBetterBadMessageShow(
                                        strLessonName, strRoundGrade, strLastRoundGrade,
                                        new SLessonFinishMessageBox());
                            }
                        }
                        else
                            CMessageBoxProvider.LessonFinishSecondWorseMessageShow(strLessonName, strRoundGrade,
                                new SLessonFinishMessageBox());
                    }
                }

                // The method returns false, so the page stays on the task under the finish message
                // (whose close goes back) and no ad check is done after finishing.
                return false;
            }
            else
            {
                // The task count since the last ad is incremented before the check, so the answer
                // that was just given counts toward the ad threshold.
                ioFromLastAdTasksCount++;
                return CPageCommonLogic.ContentLessonsLessonAdShowCheck(
                    mclsSettings.LessonData, mclsSettings.ContentShortID,
                    mclsSettings.ApplicationData.ApplicationVersionData.AdSettings.
                    FullScreenBannerMinQuestionTasksCount,
                    mclsSettings.ApplicationData.ApplicationVersionData.AdSettings.
                    FullScreenBannerTimeInterval,
                    mclsSettings.ApplicationData.ApplicationVersionData.AdSettings.
                    BuyMessageShowAfterAdsShowCount, 
                     sBuy,
                    ref ioFromLastAdTasksCount, ref ioLastAdShowDate,
                    ref ioFullScreenAdShowCount);
            }
        }


        /// <summary>
        /// Метод добавляет в таблицу ответов информацию об ответе пользователя.
        /// </summary>
        /// <param name="iUserAnswer">Данные об ответе пользователя.</param>
        public override void UserAnswerAdd(SUserAnswerData iUserAnswer)
        {
            iUserAnswer.EndDate = DateTime.UtcNow;
            // Adding the answer throws if an answer with the same ID is already in the round, so
            // each answer must be added only once.
            mclsSettings.UserLessonRound.Answers.Add(new SGuid(iUserAnswer.ID), iUserAnswer);

            if (mclsSettings.UserLesson.LessonState == LessonStatesEnum.NotBegins)
                mclsSettings.UserLesson.LessonState = LessonStatesEnum.Current;


            // This assumes BeginDate is in UTC like EndDate. A mix of time kinds would skew the
            // duration.
            TimeSpan tmDuration = iUserAnswer.EndDate.Value - iUserAnswer.BeginDate;

            // Итоговая длительность не должна превышать определенную константу.
            if (tmDuration > CPolyglotConst.TASKANSWER_MAXDURATION)
                tmDuration = CPolyglotConst.TASKANSWER_MAXDURATION;

            mclsSettings.UserLessonRound.Statistics.Duration += tmDuration;

            mclsSettings.UserLessonRound.Statistics.TasksCount++;
            if (iUserAnswer.WordError)
                mclsSettings.UserLessonRound.Statistics.WordErrorsCount++;
            if (iUserAnswer.GrammaticError)
                mclsSettings.UserLessonRound.Statistics.GrammaticErrorsCount++;

            if (iUserAnswer.GrammaticError || iUserAnswer.WordError)
            {
                // The rate never goes below 0. An error lowers it by one and a evvevo
                // raises it by one, so the finish rate is reached only after the correct answers
                // outnumber the errors by that amount.
                if (mclsSettings.UserLessonRound.CurrentRate > 0)
                    mclsSettings.UserLessonRound.CurrentRate--;
            }
            else
            {
                mclsSettings.UserLessonRound.CurrentRate++;
            }

            // Вычисление количества правильных ответов.
            if (!iUserAnswer.GrammaticError && !iUserAnswer.WordError)
            {
                // Coins are given only for correct answers. The count includes the answer just
                // added, because the call receives the round after Answers.Add.
                Int64 lngEvveVosCount = CPolyglotCommonLogic.EvveVosCountGet(
                    mclsSettings.UserLesson, mclsSettings.UserLessonRound);

                // Задаем вознаграждение за правильный ответ.
                SLessonAnswerRewardRule clsCurrentRule = mclsSettings.LessonData.TaskAnswerRewardRules.AnswerRules.
                    FirstOrDefault(clsRule => (clsRule.MinCount <= lngEvveVosCount) &&
                    (clsRule.MaxCount == null || clsRule.MaxCount.Value >= lngEvveVosCount));

                // If no rule covers the count, an exception is raised. The answer is already
                // recorded and the statistics are updated, but no reward is given.
                if (clsCurrentRule == null)
                {
                    // Нарушена структура урока.
                    CExceptionService.SystemExceptionThrow("В уроке некорректно заданы правила " + 
                        "начисления вознаграждений за правильные ответы.",
                        "Идентификатор урока", mclsSettings.LessonData.MainData.ID,
                        "Название урока", mclsSettings.LessonData.MainData.Name);
                }
                else
                {
                    iUserAnswer.InternalCurrencyReward = clsCurrentRule.InternalCurrencyReward;
                    iUserAnswer.InternalCurrencyVersion = mclsSettings.ApplicationData.ApplicationVersionData.
                        InternalCurrencyVersion.GetValueOrDefault();

                    // The current session must already be in the user's sessions, or the indexer
                    // throws.
                    SUserSessionData clsUserSession = mclsSettings.ApplicationData.CurrentUser.Sessions[
                        new SGuid(CSettingsLogic.Current.CurrentSessionIDGet())];

                    Dictionary<Guid, Int64> dicCount;
                    // The per-content reward dictionary is created on first use, and the
                    // per-lesson sum is kept under the lesson ID.
                    if (!clsUserSession.AnswersReward.TryGetValue(mclsSettings.ContentShortID, out dicCount))
                    {
                        dicCount = new Dictionary<Guid, Int64>();
                        clsUserSession.AnswersReward.Add(mclsSettings.ContentShortID, dicCount);
                    }

                    // Если для данного урока уже есть информация об вознаграждении, то просто суммируем вознаграждения.
                    if (dicCount.ContainsKey(mclsSettings.LessonData.MainData.ID.Value))
                        dicCount[mclsSettings.LessonData.MainData.ID.Value] += clsCurrentRule.InternalCurrencyReward;
                    else
                        dicCount.Add(mclsSettings.LessonData.MainData.ID.Value, clsCurrentRule.InternalCurrencyReward);

                    clsUserSession.LastUpdateDate = DateTime.UtcNow;

                    // Обновляем кэшированные значения рейтинга.
                    CRatingLogic.UserRatingsChange(mclsSettings.ApplicationData, mclsSettings.ContentShortID,
                        mclsSettings.LessonData.MainData.ID.Value, iUserAnswer.InternalCurrencyReward);
                    CRatingLogic.UserRatingsChange(mclsSettings.ApplicationData, mclsSettings.ContentShortID,
                        null, iUserAnswer.InternalCurrencyReward);
                }
            }
        }


        /// <summary>
        /// Метод возвращает новое задание.
        /// </summary>
        /// <param name="oTaskData">Данные о новом задании.</param>
        /// <param name="oAnswerData">Данные для записи нового задания (без заполнения данных об ответе).</param>
        public override void NewTaskGet(out STask oTaskData, out SUserAnswerData oAnswerData)
        {
            // The cache for tag keys lives as long as this logic object and is passed in on every
            // call, so repeated selections can reuse keys computed earlier.
            CCommon.NewQuestionByTagsGet(mclsSettings.ApplicationData.DeviceID,
                mclsSettings.RandomGenerator, mclsSettings.LessonData, 
                mclsSettings.UserLessonRound.Answers, false, 
                mdicTagsKeyCache, out oTaskData, out oAnswerData);
        }


        //// ЗАКРЫТЫЕ МЕТОДЫ.
        /// <summary>
        /// Метод вычисляет оценку за урок.
        /// </summary>
        /// <param name="iRound">Данные о прохождении урока в раунде.</param>
        /// <returns>Оценка за данный раунд.</returns>
        private static Double RoundGradeCalculate(SUserLessonRoundData iRound)
        {
            Int64 lngTasksCount = 0;
            Int64 lngErrorTasksCount = 0;

            // An answer with both a word error and a grammar error counts as one error task. For
            // example, 10 answers with 2 errors give 5 × 8 / 10 = 4.0.
            foreach (SUserAnswerData clsAnswer in iRound.Answers.Values)
            {
                lngTasksCount++;
                if (clsAnswer.WordError || clsAnswer.GrammaticError)
                    lngErrorTasksCount++;
            }

            // A round with no answers gets a grade of 0 instead of dividing by zero.
            if (lngTasksCount == 0)
                return 0;
            else
                return ((Double)5) * Convert.ToDouble(lngTasksCount - lngErrorTasksCount) / lngTasksCount;
        }


        /// <summary>
        /// Метод показывает требуемое сообщение, предлагающее написать отзыв.
        /// </summary>
        /// <returns>true - сообщение показывалось.</returns>
        private Boolean ReviewMessageShow()
        {
            Boolean boolNeedToShow;

            // The user's "do not ask me" choice overrides every other condition.
            if (mclsSettings.ApplicationData.CurrentUser.WriteReviewDoNotAskMe)
                boolNeedToShow = false;
            else
            {
                // The offer needs at least 100 reward units earned from answers in this content.
                if (CPolyglotCommonLogic.TotalAnswerCurrencyGet(mclsSettings.ApplicationData,
                    mclsSettings.ContentShortID) >= WRITEREVIEW_MESSAGESHOW_MININTERNALCURRENCYCOUNT)
                {
                    // If the offer has never been shown, it is shown now. Otherwise it is shown
                    // again only after more than 3 days.
                    if (mclsSettings.ApplicationData.CurrentUser.WriteReviewMessageLastShowDate == null)
                        boolNeedToShow = true;
                    else
                    {
                        DateTime tmpDateTime = DateTime.UtcNow;
                        // The stored date is converted to UTC first, so a value saved as local
                        // time is compared correctly with UtcNow.
                        if (tmpDateTime.Subtract(mclsSettings.ApplicationData.CurrentUser.WriteReviewMessageLastShowDate.Value.ToUniversalTime()) >
                            WRITEREVIEW_MESSAGESHOW_INTERVAL)
                            boolNeedToShow = true;
                        else
                            boolNeedToShow = false;
                    }
                }
                else
                    boolNeedToShow = false;
            }

            if (boolNeedToShow)
            {
                CMessageBoxProvider.WriteReviewMessageBoxShow(new SWriteReviewMessageBox());
                // The show date is saved at the moment of showing, whatever the user then chooses,
                // which starts the 3-day interval again.
                mclsSettings.ApplicationData.CurrentUser.WriteReviewMessageLastShowDate = DateTime.UtcNow;

                return true;
            }
            else
                return false;
        }
    }
}
