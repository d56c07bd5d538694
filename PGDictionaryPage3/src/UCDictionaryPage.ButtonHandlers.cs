using System;
using System.Resources;
using AIPortableApplicationService1;
using AIPortableService2;
using GalroRio;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGContentDataDecl1;
using PGUserDataDecl1;
using PGMainPageDecl1;
using PGAdManagerCommonLogic1;
using PGLocalizationConstManager1;
using PGSettingsLogic1;
using AIPortableTextToSpeech1;
using AIPortableTimer1;

namespace PGDictionaryPage3
{
    /// <summary>
    /// Предоставляет класс контрола - страницы выполнения задания.
    /// </summary>
    public partial class UCDictionaryPage : APageContent, IChildObjectsDisposeMethod, IExceptionParametersProvider
    {
        #region Методы
        #region Внутренние
        #region Обработчики событий
        /// <summary>
        /// Обрабатывает нажатие кнопки напомнить позже.
        /// </summary>
        private void WordCard_OnNotRememberButtonClick()
        {
            // These four locals feed the exception wrapper: larrParameters carries parameter names
            // and values for the report (null here because the handler has none), exceptionToThrow
            // receives whatever the body throws, and the two CException slots are passed by
            // reference to BeforeBodyProcess and then to AfterBodyProcess.
            object[,] larrParameters = null;
            Exception exceptionToThrow = null;
            CException lclsHandledException = null;
            CException lclsBodyException = null;
            try
            {
                // The method signature string is passed so that any report names this handler;
                // lclsBodyException is filled by reference and handed back to AfterBodyProcess at
                // the end.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCDictionaryPage), "WordCard_OnNotRememberButtonClick()", ref lclsBodyException);
                if (CTextToSpeech.IsReady && CTextToSpeech.IsSpeaking)
                {
                    // сразу могли кликнуть слово, а потом на ответ
                    CTextToSpeech.Stop();
                }
                // The answer is recorded only the first time, keyed by the answer ID, so a
                // repeated press neither counts twice nor adds the same key again.
                if (!mdicUserAnswers.ContainsKey(mclsCurrentWord.Answer.ID))
                {
                    // The statistics are marked Started with work mode NotRemember and the answer
                    // is marked not remembered and stamped with the current UTC time, before the
                    // answer is stored.
                    mclsCurrentWord.WordMeaningStatistics.RememberNotRememberCount++;
                    mclsCurrentWord.WordMeaningStatistics.WorkMode = DictionaryWordMeaningWorkModesEnum.NotRemember;
                    mclsCurrentWord.WordMeaningStatistics.State = LessonStatesEnum.Started;
                    mclsCurrentWord.Answer.IsRemember = false;
                    mclsCurrentWord.Answer.EndDate = DateTime.UtcNow;
                    mdicUserAnswers.Add(mclsCurrentWord.Answer.ID, mclsCurrentWord.Answer);
                }
                // иначе уже имеется ответ, и эта кнопка - запасная...
                if (BeforeNextQuestionCheck())
                {
                    // This runs whether or not the answer was just recorded, so a second press of
                    // the button only moves on to the next step, provided BeforeNextQuestionCheck
                    // allows it.
                    GoToNextStep(true);
                }
            }
            catch (Exception exp)
            {
                exceptionToThrow = exp;
            }
            // This call sits outside the try block, so it runs on both paths: with
            // exceptionToThrow null after a normal run, or holding the caught exception.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, exceptionToThrow, lclsBodyException, larrParameters, lclsHandledException);
        }

        /// <summary>
        /// Обрабатывает нажатие кнопки запомнил.
        /// </summary>
        private void WordCard_OnRememberButtonClick()
        {
            object[,] larrParameters = null;
            Exception exceptionToThrow = null;
            CException lclsHandledException = null;
            CException lclsBodyException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCDictionaryPage), "WordCard_OnRememberButtonClick()", ref lclsBodyException);
                if (CTextToSpeech.IsReady && CTextToSpeech.IsSpeaking)
                {
                    // сразу могли кликнуть слово, а потом на ответ
                    CTextToSpeech.Stop();
                }
                // Same flow as the not-remember handler; the only differences are work mode
                // Remember and IsRemember set to true.
                if (!mdicUserAnswers.ContainsKey(mclsCurrentWord.Answer.ID))
                {
                    mclsCurrentWord.WordMeaningStatistics.RememberNotRememberCount++;
                    mclsCurrentWord.WordMeaningStatistics.WorkMode = DictionaryWordMeaningWorkModesEnum.Remember;
                    mclsCurrentWord.WordMeaningStatistics.State = LessonStatesEnum.Started;
                    mclsCurrentWord.Answer.IsRemember = true;
                    mclsCurrentWord.Answer.EndDate = DateTime.UtcNow;
                    mdicUserAnswers.Add(mclsCurrentWord.Answer.ID, mclsCurrentWord.Answer);
                }
                // иначе уже имеется ответ, и эта кнопка - запасная...
                if (BeforeNextQuestionCheck())
                {
                    // Moving on is gated by BeforeNextQuestionCheck in the same way as for the
                    // not-remember button.
                    GoToNextStep(true);
                }
            }
            catch (Exception exp)
            {
                exceptionToThrow = exp;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, exceptionToThrow, lclsBodyException, larrParameters, lclsHandledException);
        }

        /// <summary>
        /// Обрабатывает нажатие кнопки буквы.
        /// </summary>
        /// <param name="iSender"> Предоставляет тест-контрол, вызвавший событие. </param>
        /// <param name="iVariant"> Предоставляет вариант буквы, кнопку которой нажал юзер. </param>
        private void Test_OnLetterButtonClick(ATestSkin iSender, SLetterVariant iVariant)
        {
            // Both arguments are captured by name so that a report from AfterBodyProcess shows
            // which letter and which test control were involved.
            object[,] larrParameters = new object[,] { { nameof(iSender), iSender }, { nameof(iVariant), iVariant } };
            Exception exceptionToThrow = null;
            CException lclsHandledException = null;
            CException lclsBodyException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCDictionaryPage), "Test_OnLetterButtonClick(PGDictionaryPage3.ATestSkin, PGDictionaryPage3.SLetterVariant)", ref lclsBodyException);
                // Visit records whether this letter press is accepted: it resets or raises the
                // wrong-in-a-row counter below and chooses the argument of ControlsDataRefresh.
                Boolean Visit = false;
                // In NotRemember mode every letter is appended without checking, and the press
                // always counts as accepted.
                if (this.mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.NotRemember)
                {
                    if (this.mclsCurrentWord.CurrentAnswerText == null)
                    {
                        this.mclsCurrentWord.CurrentAnswerText = iVariant.LetterValue;
                    }
                    else
                    {
                        this.mclsCurrentWord.CurrentAnswerText += iVariant.LetterValue;
                    }
                    Visit = true;
                }
                else
                {
                    // In any other mode the letter is first tried on a candidate string, and
                    // CurrentAnswerText grows only while it stays a prefix of the word.
                    String userAns;
                    if (this.mclsCurrentWord.CurrentAnswerText == null)
                    {
                        userAns = iVariant.LetterValue;
                    }
                    else
                    {
                        userAns = this.mclsCurrentWord.CurrentAnswerText + iVariant.LetterValue;
                    }

                    // Example: OriginalValue "cat", CurrentAnswerText "ca". Pressing "t" gives
                    // "cat", which is a prefix, so it is accepted; pressing "x" gives "cax", which
                    // is rejected, and CurrentAnswerText stays "ca".
                    if (this.mclsCurrentWord.WordForm.OriginalValue.StartsWith(userAns))
                    {
                        Visit = true;
                        this.mclsCurrentWord.CurrentAnswerText = userAns;
                    }
                    else
                    {
                        Visit = false;

                        // Only the first wrong attempt is kept as the answer text. A later correct
                        // completion leaves it in place, so the answer is then judged incorrect.
                        if (this.mclsCurrentWord.Answer.AnswerText == null)
                        {
                            this.mclsCurrentWord.Answer.AnswerText = userAns;
                        }
                    }
                }

                // This is the completion test. In the checked modes CurrentAnswerText grows only
                // by valid prefixes, so it reaches the word's length only when it equals the word.
                // In NotRemember mode it completes after as many letters as the word has, right or
                // wrong.
                if (this.mclsCurrentWord.CurrentAnswerText != null && this.mclsCurrentWord.CurrentAnswerText.Length >= this.mclsCurrentWord.WordForm.OriginalValue.Length)
                {
                    // AnswerText is still null only when no wrong attempt was recorded, and then
                    // the completed typed text becomes the answer.
                    if (this.mclsCurrentWord.Answer.AnswerText == null)
                    {
                        this.mclsCurrentWord.Answer.AnswerText = this.mclsCurrentWord.CurrentAnswerText;
                    }

                    // Setting EndDate marks the answer as complete; the speech and auto-next block
                    // below runs only when it has a value.
                    this.mclsCurrentWord.Answer.EndDate = DateTime.UtcNow;
                    // проверяем целиком
                    if (this.mclsCurrentWord.WordForm.OriginalValue == this.mclsCurrentWord.Answer.AnswerText)
                    {
                        // Example: word "cat" with the first mistake "cax" recorded: "cat" !=
                        // "cax", so IsAnswerCorrect stays as it was. Typing "cat" cleanly makes
                        // AnswerText "cat", and it is set true.
                        this.mclsCurrentWord.Answer.IsAnswerCorrect = true;
                    }
                    // A word whose statistics are in Remember work mode is moved back to
                    // NotRemember when the page is in Remember mode and the answer is wrong.
                    if (this.mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Remember &&
                        this.mclsCurrentWord.WordMeaningStatistics.WorkMode.HasValue &&
                        this.mclsCurrentWord.WordMeaningStatistics.WorkMode.Value == DictionaryWordMeaningWorkModesEnum.Remember &&
                        !this.mclsCurrentWord.Answer.IsAnswerCorrect)
                    {
                        this.mclsCurrentWord.WordMeaningStatistics.WorkMode = DictionaryWordMeaningWorkModesEnum.NotRemember;
                    }

                    // The completed answer is added under its ID, which the button handlers check
                    // with ContainsKey.
                    this.mdicUserAnswers.Add(this.mclsCurrentWord.Answer.ID, this.mclsCurrentWord.Answer);
                    // Each completed spelling raises the attempt count; a correct one raises the
                    // EvveVos in-a-row counter, and a wrong one raises the error count and resets
                    // that counter to zero.
                    this.mclsCurrentWord.WordFormStatistics.TranslationToOriginalByLettersCount++;
                    if (this.mclsCurrentWord.Answer.IsAnswerCorrect)
                    {
                        this.mclsCurrentWord.WordFormStatistics.TranslationToOriginalByLettersEvveVosInARowCount++;
                    }
                    else
                    {
                        this.mclsCurrentWord.WordFormStatistics.TranslationToOriginalByLettersErrorsCount++;
                        this.mclsCurrentWord.WordFormStatistics.TranslationToOriginalByLettersEvveVosInARowCount = 0;
                    }
                    // обновляем инфу о статусе слова
                    CPolyglotCommonLogic.WordMeaningStateRefresh(this.mclsCurrentWord.WordMeaning, this.mclsCurrentWord.DictionaryWordMeaningIns, this.mclsCurrentWord.WordMeaningStatistics);
                }

                // An accepted letter clears the wrong-in-a-row streak and counts as a question,
                // while a rejected one raises both the streak and the error total.
                if (Visit)
                {
                    this.mlngInARowWrongAnswersCount = 0;
                    this.mlngQuestionsCount++;
                    // Random.Next excludes its upper bound, hence the +1. With Min 5 and Max 10
                    // the threshold is drawn from 5 to 10 inclusive on every call, so the flag is
                    // set once the question count reaches a freshly drawn value.
                    if (!this.mclsSettings.ApplicationData.CurrentUser.IsRewardedVideoAllowed && this.mlngQuestionsCount >= this.mclsRandom.Next(this.mclsSettings.ApplicationData.ApplicationVersionData.RewardVideoRules.MinQuestionsForRewardedVideo, this.mclsSettings.ApplicationData.ApplicationVersionData.RewardVideoRules.MaxQuestionsForRewardedVideo + 1))
                    {
                        this.mclsSettings.ApplicationData.CurrentUser.IsRewardedVideoAllowed = true;
                    }
                }
                else
                {
                    this.mlngInARowWrongAnswersCount++;
                    this.mlngErrorsCount++;
                    // Errors use a strict comparison, unlike questions. With Min 2 and Max 4 and a
                    // draw of 3, the fourth error is the first that sets the flag.
                    if (!this.mclsSettings.ApplicationData.CurrentUser.IsRewardedVideoAllowed && this.mlngErrorsCount > this.mclsRandom.Next(this.mclsSettings.ApplicationData.ApplicationVersionData.RewardVideoRules.MinErrorsForRewardedVideo, this.mclsSettings.ApplicationData.ApplicationVersionData.RewardVideoRules.MaxErrorsForRewardedVideo + 1))
                    {
                        this.mclsSettings.ApplicationData.CurrentUser.IsRewardedVideoAllowed = true;
                    }
                }

                if (this.mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Remember)
                {
                    // After three or more rejected letters in a row in Remember mode, the first
                    // letter variant of type Correct is highlighted as a hint. If the list has
                    // none, null is passed to VariantHighlight.
                    if (this.mlngInARowWrongAnswersCount >= 3)
                    {
                        SLetterVariant lclsCorrect = null;
                        foreach (SLetterVariant itmItem in this.mlstCurrentLetterVariants)
                        {
                            if (itmItem.Type == LetterVariantTypesEnum.Correct)
                            {
                                lclsCorrect = itmItem;
                                break;
                            }
                        }
                        this.mclsCurrentTest.VariantHighlight(lclsCorrect);
                        // The page background is also highlighted in the pressed state to go with
                        // the hinted variant.
                        this.mclsBackground.Highlight(BackgroundHighlightStatesEnum.Pressed);
                    }
                }

                // In this handler EndDate is set only in the completion block above, so speech or
                // auto-advance happens once the whole word is entered.
                if (this.mclsCurrentWord.Answer.EndDate.HasValue)
                {
                    // The say mode is 1 for speaking before the answer and 2 for speaking after
                    // it; any other SayAnswerMode leaves it null, and the auto-next path is taken
                    // instead.
                    long? lngWordSayModeW = null;
                    if (this.mclsSettings.ApplicationData.CurrentUser.SayAnswerMode == SayAnswerModesEnum.WordAndPartialTranslationsBeforeAnswer)
                    {
                        lngWordSayModeW = 1;
                    }
                    else
                    {
                        if (this.mclsSettings.ApplicationData.CurrentUser.SayAnswerMode == SayAnswerModesEnum.WordAndPartialTranslationsAfterAnswer)
                        {
                            lngWordSayModeW = 2;
                        }
                    }

                    // The answer is spoken only in Remember mode, when speech is ready, a voice is
                    // available and nothing is being spoken. Otherwise the page falls back to the
                    // timer below.
                    if (lngWordSayModeW.HasValue && CTextToSpeech.IsReady && CTextToSpeech.IsVoiceAvailable && !CTextToSpeech.IsSpeaking && this.mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Remember)
                    {
                        AnswerSay(lngWordSayModeW.Value);
                    }
                    else
                    {
                        // можно к следующему переходить, ответ есть...
                        if (this.mclsSettings.ApplicationData.CurrentUser.AutoGoToNextTask && BeforeNextQuestionCheck())
                        {
                            // The auto-next timer is started with a one-second interval only when
                            // the user enabled AutoGoToNextTask and BeforeNextQuestionCheck allows
                            // moving on.
                            mclsAutoGoToNextTaskTimer.IntervalSet(TimeSpan.FromMilliseconds(1000));
                            mclsAutoGoToNextTaskTimer.Start();
                        }
                    }
                }

                // перерисовываем все...
                if (Visit)
                {
                    // ControlsDataRefresh receives the accepted flag, so a rejected letter redraws
                    // the controls differently from an accepted one.
                    ControlsDataRefresh(true);
                }
                else
                {
                    ControlsDataRefresh(false);
                }
                // mclsSize must hold a value here; otherwise the Value access throws, and the
                // exception goes through the catch to AfterBodyProcess.
                InternalResize(mclsSize.Value, true);
            }
            catch (Exception exp)
            {
                exceptionToThrow = exp;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, exceptionToThrow, lclsBodyException, larrParameters, lclsHandledException);
        }

        /// <summary>
        /// Обрабатывает нажатие кнопки буквы.
        /// </summary>
        /// <param name="iSender"> Предоставляет тест-контрол, вызвавший событие. </param>
        /// <param name="iVariant"> Предоставляет вариант буквы, кнопку которой нажал юзер. </param>
        private void Test_OnLetterButtonPress(ATestSkin iSender, SLetterVariant iVariant)
        {
            object[,] larrParameters = new object[,] { { nameof(iSender), iSender }, { nameof(iVariant), iVariant } };
            Exception exceptionToThrow = null;
            CException lclsHandledException = null;
            CException lclsBodyException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCDictionaryPage), "Test_OnLetterButtonPress(PGDictionaryPage3.ATestSkin, PGDictionaryPage3.SLetterVariant)", ref lclsBodyException);
                // Only border feedback is given on press: a Correct letter shows the pressed
                // state, while an Incorrect letter or a Plug shows the error state. Answer data
                // changes only in the click handler.
                switch (iVariant.Type)
                {
                    case LetterVariantTypesEnum.Correct:
                        this.mclsBackground.BorderSet(BackgroundHighlightStatesEnum.Pressed);
                        break;

                    case LetterVariantTypesEnum.Incorrect:
                    case LetterVariantTypesEnum.Plug:
                        this.mclsBackground.BorderSet(BackgroundHighlightStatesEnum.Error);
                        break;

                    default:
                        // Any other letter type is reported through SystemExceptionThrow with the
                        // offending value, and whatever it throws is caught below.
                        CExceptionService.SystemExceptionThrow("Неподдерживаемое значение нумератора", "Параметр", iVariant.Type);
                        break;
                }
            }
            catch (Exception exp)
            {
                exceptionToThrow = exp;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, exceptionToThrow, lclsBodyException, larrParameters, lclsHandledException);
        }

        /// <summary>
        /// Обрабатывает отжатие кнопки буквы.
        /// </summary>
        /// <param name="iSender"> Предоставляет тест-контрол, вызвавший событие. </param>
        /// <param name="iVariant"> Предоставляет вариант буквы, кнопку которой нажал юзер. </param>
        private void Test_OnLetterButtonRelease(ATestSkin iSender, SLetterVariant iVariant)
        {
            object[,] larrParameters = new object[,] { { nameof(iSender), iSender }, { nameof(iVariant), iVariant } };
            Exception exceptionToThrow = null;
            CException lclsHandledException = null;
            CException lclsBodyException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCDictionaryPage), "Test_OnLetterButtonRelease(PGDictionaryPage3.ATestSkin, PGDictionaryPage3.SLetterVariant)", ref lclsBodyException);
                // Release restores the normal border and stops the background highlight, including
                // the one the click handlers start as a hint.
                this.mclsBackground.BorderSet(BackgroundHighlightStatesEnum.Normal);
                this.mclsBackground.HighlightStop();
            }
            catch (Exception exp)
            {
                exceptionToThrow = exp;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, exceptionToThrow, lclsBodyException, larrParameters, lclsHandledException);
        }

        /// <summary>
        /// Обрабатывает запрос на повторное произнесение слова и перевода.
        /// </summary>
        /// <param name="iSender"> Предоставляет тест-контрол, вызвавший событие. </param>
        private void Test_OnSayClick(ATestSkin iSender)
        {
            object[,] larrParameters = new object[,] { { nameof(iSender), iSender } };
            Exception exceptionToThrow = null;
            CException lclsHandledException = null;
            CException lclsBodyException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCDictionaryPage), "Test_OnSayClick(PGDictionaryPage3.ATestSkin)", ref lclsBodyException);
                // Replays the current word through the shared speech routine, with no effect on
                // answers or counters.
                CurrentWordSpeechExecute();
            }
            catch (Exception exp)
            {
                exceptionToThrow = exp;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, exceptionToThrow, lclsBodyException, larrParameters, lclsHandledException);
        }

        /// <summary>
        /// Обрабатывает запрос на переход к следующему вопросу.
        /// </summary>
        /// <param name="iSender"> Предоставляет контрол вызвавший событие. </param>
        private void Test_OnNextButtonClick(ATestSkin iSender)
        {
            object[,] larrParameters = new object[,] { { nameof(iSender), iSender } };
            Exception exceptionToThrow = null;
            CException lclsHandledException = null;
            CException lclsBodyException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCDictionaryPage), "Test_OnNextButtonClick(PGDictionaryPage3.ATestSkin)", ref lclsBodyException);
                // обязательно!!! - иначе не нажать кнопку для закрытия
                if (CTextToSpeech.IsReady && CTextToSpeech.IsSpeaking)
                {
                    CTextToSpeech.Stop();
                }
                // Speech is stopped first (see the note above), then moving on is gated by
                // BeforeNextQuestionCheck, as for the word-card buttons.
                if (BeforeNextQuestionCheck())
                {
                    GoToNextStep(true);
                }
            }
            catch (Exception exp)
            {
                exceptionToThrow = exp;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, exceptionToThrow, lclsBodyException, larrParameters, lclsHandledException);
        }

        /// <summary>
        /// Обрабатывает нажатие кнопки варианта.
        /// </summary>
        /// <param name="iSender"> Предоставляет тест-контрол, вызвавший событие. </param>
        /// <param name="iVariant"> Предоставляет вариант, кнопку которого нажал юзер. </param>
        private void Test_OnAnswerButtonClick(ATestSkin iSender, SAnswerVariant iVariant)
        {
            object[,] larrParameters = new object[,] { { nameof(iSender), iSender }, { nameof(iVariant), iVariant } };
            Exception exceptionToThrow = null;
            CException lclsHandledException = null;
            CException lclsBodyException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCDictionaryPage), "Test_OnAnswerButtonClick(PGDictionaryPage3.ATestSkin, PGDictionaryPage3.SAnswerVariant)", ref lclsBodyException);
                // The pressed variant is mapped to its word-form ID through
                // mdicCurrentAnswerVariants, so the variant must be one of the current question's
                // keys.
                this.mclsCurrentWord.CurrentAnswerWordFormID = this.mdicCurrentAnswerVariants[iVariant];
                // In NotRemember mode the first click is final: the chosen form is compared with
                // the tested form, and the answer is completed and stored at once.
                if (this.mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.NotRemember)
                {
                    this.mclsCurrentWord.Answer.AnswerWordFormID = this.mclsCurrentWord.CurrentAnswerWordFormID;
                    if (this.mclsCurrentWord.Answer.TestWordFormID == this.mclsCurrentWord.Answer.AnswerWordFormID)
                    {
                        this.mclsCurrentWord.Answer.IsAnswerCorrect = true;
                    }
                    this.mclsCurrentWord.Answer.EndDate = DateTime.UtcNow;
                    this.mdicUserAnswers.Add(this.mclsCurrentWord.Answer.ID, this.mclsCurrentWord.Answer);
                }
                else
                {
                    if (this.mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Remember)
                    {
                        // In Remember mode only the first click is saved as the answer and judged
                        // for correctness. Later clicks change CurrentAnswerWordFormID but not the
                        // saved answer.
                        if (!this.mclsCurrentWord.Answer.AnswerWordFormID.HasValue)
                        {
                            this.mclsCurrentWord.Answer.AnswerWordFormID = this.mclsCurrentWord.CurrentAnswerWordFormID;
                            if (this.mclsCurrentWord.Answer.TestWordFormID == this.mclsCurrentWord.Answer.AnswerWordFormID)
                            {
                                this.mclsCurrentWord.Answer.IsAnswerCorrect = true;
                            }
                        }

                        // The question completes only when the tested form is clicked. Example:
                        // clicking wrong form A and then the right form B saves A as an incorrect
                        // answer, and B completes it, so the answer is stored as incorrect.
                        if (this.mclsCurrentWord.Answer.TestWordFormID == this.mclsCurrentWord.CurrentAnswerWordFormID)
                        {
                            this.mclsCurrentWord.Answer.EndDate = DateTime.UtcNow;

                            // As in spelling, a word in Remember work mode whose answer is wrong
                            // is moved back to NotRemember work mode.
                            if (this.mclsCurrentWord.WordMeaningStatistics.WorkMode.HasValue &&
                                this.mclsCurrentWord.WordMeaningStatistics.WorkMode.Value == DictionaryWordMeaningWorkModesEnum.Remember &&
                                !this.mclsCurrentWord.Answer.IsAnswerCorrect)
                            {
                                this.mclsCurrentWord.WordMeaningStatistics.WorkMode = DictionaryWordMeaningWorkModesEnum.NotRemember;
                            }

                            this.mdicUserAnswers.Add(this.mclsCurrentWord.Answer.ID, this.mclsCurrentWord.Answer);
                        }
                    }
                }

                // Statistics are counted once per completed answer and split by direction: a
                // correct answer raises the EvveVos streak, and a wrong one raises errors and
                // resets the streak to zero.
                if (this.mclsCurrentWord.Answer.EndDate.HasValue)
                {
                    if (this.mclsCurrentWord.TestType == DictionaryTestTypesEnum.OriginalToTranslation)
                    {
                        this.mclsCurrentWord.WordFormStatistics.OriginalToTranslationCount++;
                        if (this.mclsCurrentWord.Answer.IsAnswerCorrect)
                        {
                            this.mclsCurrentWord.WordFormStatistics.OriginalToTranslationEvveVosInARowCount++;
                        }
                        else
                        {
                            this.mclsCurrentWord.WordFormStatistics.OriginalToTranslationErrorsCount++;
                            this.mclsCurrentWord.WordFormStatistics.OriginalToTranslationEvveVosInARowCount = 0;
                        }
                    }
                    else
                    {
                        // Other test types raise no word-form counters, but the word-meaning state
                        // below is still refreshed.
                        if (this.mclsCurrentWord.TestType == DictionaryTestTypesEnum.TranslationToOriginal)
                        {
                            this.mclsCurrentWord.WordFormStatistics.TranslationToOriginalCount++;
                            if (this.mclsCurrentWord.Answer.IsAnswerCorrect)
                            {
                                this.mclsCurrentWord.WordFormStatistics.TranslationToOriginalEvveVosInARowCount++;
                            }
                            else
                            {
                                this.mclsCurrentWord.WordFormStatistics.TranslationToOriginalErrorsCount++;
                                this.mclsCurrentWord.WordFormStatistics.TranslationToOriginalEvveVosInARowCount = 0;
                            }
                        }
                    }
                    // обновляем инфу о статусе слова
                    CPolyglotCommonLogic.WordMeaningStateRefresh(this.mclsCurrentWord.WordMeaning, this.mclsCurrentWord.DictionaryWordMeaningIns, this.mclsCurrentWord.WordMeaningStatistics);
                }
                // Unlike the statistics, these counters work per click: every click on a
                // non-tested form adds an error and extends the wrong-in-a-row streak, even before
                // the answer completes.
                if (this.mclsCurrentWord.CurrentAnswerWordFormID == this.mclsCurrentWord.Answer.TestWordFormID)
                {
                    this.mlngInARowWrongAnswersCount = 0;
                    this.mlngQuestionsCount++;
                    // The reward-video thresholds are drawn the same way as in the letter handler:
                    // inclusive for questions through Max + 1, and compared strictly for errors.
                    if (!this.mclsSettings.ApplicationData.CurrentUser.IsRewardedVideoAllowed && this.mlngQuestionsCount >= this.mclsRandom.Next(this.mclsSettings.ApplicationData.ApplicationVersionData.RewardVideoRules.MinQuestionsForRewardedVideo, this.mclsSettings.ApplicationData.ApplicationVersionData.RewardVideoRules.MaxQuestionsForRewardedVideo + 1))
                    {
                        this.mclsSettings.ApplicationData.CurrentUser.IsRewardedVideoAllowed = true;
                    }
                }
                else
                {
                    this.mlngInARowWrongAnswersCount++;
                    this.mlngErrorsCount++;
                    if (!this.mclsSettings.ApplicationData.CurrentUser.IsRewardedVideoAllowed && this.mlngErrorsCount > this.mclsRandom.Next(this.mclsSettings.ApplicationData.ApplicationVersionData.RewardVideoRules.MinErrorsForRewardedVideo, this.mclsSettings.ApplicationData.ApplicationVersionData.RewardVideoRules.MaxErrorsForRewardedVideo + 1))
                    {
                        this.mclsSettings.ApplicationData.CurrentUser.IsRewardedVideoAllowed = true;
                    }
                }

                // подсвечиваем правильный вариант, если требуется обучение
                if ((this.mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Remember) && (this.mlngInARowWrongAnswersCount >= 3))
                {
                    // The hint picks the first key marked IsRequired; null is passed to
                    // VariantHighlight if no key is marked.
                    SAnswerVariant lclsCorrect = null;
                    foreach (SAnswerVariant itmItem in this.mdicCurrentAnswerVariants.Keys)
                    {
                        if (itmItem.IsRequired)
                        {
                            lclsCorrect = itmItem;
                            break;
                        }
                    }
                    this.mclsCurrentTest.VariantHighlight(lclsCorrect);
                    this.mclsBackground.Highlight(BackgroundHighlightStatesEnum.Pressed);
                }
                // In Remember mode this block runs only once the tested form has been clicked,
                // while in NotRemember mode it runs on the first click.
                if (this.mclsCurrentWord.Answer.EndDate.HasValue)
                {
                    // Same mapping as in the letter handler: 1 for before-answer speech, 2 for
                    // after-answer speech, and null otherwise.
                    long? lngWordSayModeWT = null;
                    if (this.mclsSettings.ApplicationData.CurrentUser.SayAnswerMode == SayAnswerModesEnum.WordAndPartialTranslationsBeforeAnswer)
                    {
                        lngWordSayModeWT = 1;
                    }
                    else
                    {
                        if (this.mclsSettings.ApplicationData.CurrentUser.SayAnswerMode == SayAnswerModesEnum.WordAndPartialTranslationsAfterAnswer)
                        {
                            lngWordSayModeWT = 2;
                        }
                    }

                    if (lngWordSayModeWT.HasValue && CTextToSpeech.IsReady && CTextToSpeech.IsVoiceAvailable && !CTextToSpeech.IsSpeaking && this.mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Remember)
                    {
                        // Even when speech is possible, only the two translation directions are
                        // spoken; other test types go to the auto-next timer.
                        if ((this.mclsCurrentWord.TestType == DictionaryTestTypesEnum.TranslationToOriginal) || (this.mclsCurrentWord.TestType == DictionaryTestTypesEnum.OriginalToTranslation))
                        {
                            AnswerSay(lngWordSayModeWT.Value);
                        }
                        else
                        {
                            // можно к следующему переходить, ответ есть...
                            if (this.mclsSettings.ApplicationData.CurrentUser.AutoGoToNextTask && BeforeNextQuestionCheck())
                            {
                                // The timer is armed with the same one-second interval and the
                                // same gating as in the other auto-next paths.
                                mclsAutoGoToNextTaskTimer.IntervalSet(TimeSpan.FromMilliseconds(1000));
                                mclsAutoGoToNextTaskTimer.Start();
                            }
                        }
                    }
                    else
                    {
                        // можно к следующему переходить, ответ есть...
                        if (this.mclsSettings.ApplicationData.CurrentUser.AutoGoToNextTask && BeforeNextQuestionCheck())
                        {
                            mclsAutoGoToNextTaskTimer.IntervalSet(TimeSpan.FromMilliseconds(1000));
                            mclsAutoGoToNextTaskTimer.Start();
                        }
                    }
                }
                // Variant clicks always redraw with false, unlike the letter handler, which passes
                // whether the letter was accepted.
                this.ControlsDataRefresh(false);
                InternalResize(mclsSize.Value, true);
            }
            catch (Exception exp)
            {
                exceptionToThrow = exp;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, exceptionToThrow, lclsBodyException, larrParameters, lclsHandledException);
        }

        /// <summary>
        /// Обрабатывает нажатие кнопки варианта.
        /// </summary>
        /// <param name="iSender"> Предоставляет тест-контрол, вызвавший событие. </param>
        /// <param name="iVariant"> Предоставляет вариант, кнопку которого нажал юзер. </param>
        /// <remarks> Этот метод реагирует на установку любых кнопок, поэтому оформлять по разным случаям. </remarks>
        private void Test_OnAnswerButtonPress(ATestSkin iSender, SAnswerVariant iVariant)
        {
            object[,] larrParameters = new object[,] { { nameof(iSender), iSender }, { nameof(iVariant), iVariant } };
            Exception exceptionToThrow = null;
            CException lclsHandledException = null;
            CException lclsBodyException = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Public, this, typeof(UCDictionaryPage), "Test_OnAnswerButtonPress(PGDictionaryPage3.ATestSkin, PGDictionaryPage3.SAnswerVariant)", ref lclsBodyException);
                // The border colour follows the variant's button type, and no answer data changes
                // here.
                switch (iVariant.VariantType)
                {
                    case AnswerButtonTypesEnum.Correct:
                        this.mclsBackground.BorderSet(BackgroundHighlightStatesEnum.Pressed);
                        break;

                    case AnswerButtonTypesEnum.Incorrect:
                    case AnswerButtonTypesEnum.ToCorrect:
                        this.mclsBackground.BorderSet(BackgroundHighlightStatesEnum.Error);
                        break;

                    // An OnGoing variant shows the normal border instead of the pressed or error
                    // state.
                    case AnswerButtonTypesEnum.OnGoing:
                        this.mclsBackground.BorderSet(BackgroundHighlightStatesEnum.Normal);
                        break;

                    default:
                        // Button types outside the four handled ones are reported through
                        // SystemExceptionThrow, and the result is caught and passed to
                        // AfterBodyProcess.
                        CExceptionService.SystemExceptionThrow("Неподдерживаемое значение нумератора", "Параметр", iVariant.VariantType);
                        break;
                }
            }
            catch (Exception exp)
            {
                exceptionToThrow = exp;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Public, this, exceptionToThrow, lclsBodyException, larrParameters, lclsHandledException);
        }
        #endregion
        #endregion
        #endregion
    }
}
