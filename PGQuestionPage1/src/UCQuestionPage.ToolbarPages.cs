using System;
using System.Collections.Generic;
using AIThreadingManager1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using GalroRio;
using AIPortableApplicationService1;
using PGUserDataDecl1;
using PGContentDataDecl1;
using AIPortableService2;
using PGPurchasePageDecl1;
using PGSettingsLogic1;
using PGMainPageDecl1;
using PGSettingsPage1;
using PGHelpPage1;
using PGSynopsisPage1;
using PGAdManagerCommonLogic1;
using AIPortableTextToSpeech1;
using AIPortableTimer1;

namespace PGQuestionPage1
{
    public partial class UCQuestionPage: APageContent, IChildObjectsDisposeMethod, IExceptionParametersProvider
    {
        #region Обработчики событий

        //событие по окончании анимации появления ответов
        private void AnswerResult_OnShowAnimationFinish(AAnswerResultSkin iSender)
        {

            // The result panel accepts input only once its show animation has finished.
            try
            {
                //делаем доступной панель результата ответа
                mclsAnswerResult.Enabled = true;
            }
            catch (Exception exp)
            {
                CExceptionService.ExceptionHandle(exp, this, System.Reflection.MethodBase.GetCurrentMethod(),
                    MethodErrorHandleTypesEnum.ServiceGeneric,
                    new object[,] { { nameof(iSender), iSender } });

            }
        }

        //событие – правильный ответ появился
        private void EvveVo_OnShowAnimationFinish(AEvveVoSkin iSender)
        {
            try
            {

            }
            catch (Exception exp)
            {
                CExceptionService.ExceptionHandle(exp, this, System.Reflection.MethodBase.GetCurrentMethod(),
                    MethodErrorHandleTypesEnum.ServiceGeneric,
                    new object[,] { { nameof(iSender), iSender } });


            }
        }

        private void Phonetics_OnShowAnimationFinish(APhoneticsSkin iSender)
        {
            try
            {

            }
            catch (Exception exp)
            {
                CExceptionService.ExceptionHandle(exp, this, System.Reflection.MethodBase.GetCurrentMethod(),
                    MethodErrorHandleTypesEnum.ServiceGeneric,
                    new object[,] { { nameof(iSender), iSender } });


            }
        }

        private void AnswerButtons_OnHideAnimationFinish(AAnswerButtonsSkin iSender)
        {
            try
            {
                // The buttons are hidden first and then made fully opaque again. The next show
                // animation then starts from opacity 1 and not from the faded-out value.
                mclsAnswerButtons.Visible = false;
                mclsAnswerButtons.Opacity = 1;
            }
            catch (Exception exp)
            {
                CExceptionService.ExceptionHandle(exp, this, System.Reflection.MethodBase.GetCurrentMethod(),
                    MethodErrorHandleTypesEnum.ServiceGeneric,
                    new object[,] { { nameof(iSender), iSender } });
            }
        }

        #endregion

        /// <summary>
        /// Reaching this handler means speech did not finish in time. The user's answer mode
        /// switches to text, so later answers are shown rather than spoken. The "voice unavailable"
        /// flag stops this message from repeating.
        /// </summary>
        private void TextToSpeech_OnTimeoutElapsed(IPlatformSpecificTextToSpeech iSender, string iText, TimeSpan iTimeSpent)
        {
            try
            {
                //переключаем режим ответа на вывод текста.
                mclsSettings.ApplicationData.CurrentUser.SayAnswerMode = SayAnswerModesEnum.Text;
                //оператор if проверяет, что сообщение о недоступности голоса в этом сеансе еще не выводилось
                if (!mblnTextToSpeechUnavailableMessabeShow)
                {
                    CMessageBoxProvider.TextToSpeechNotWorkMessageShow(new STextToSpeechFinish());
                }
                
            }
            catch (Exception exp)
            {
                CExceptionService.ExceptionHandle(exp, this, System.Reflection.MethodBase.GetCurrentMethod(),
                    MethodErrorHandleTypesEnum.ServiceGeneric,
                    new object[,] { { nameof(iSender), iSender }, { nameof(iText), iText }, { nameof(iTimeSpent), iTimeSpent } });
            }
        }

        /// <summary>
        /// When a evvevo message is pending, this only starts the message timer.
        /// Auto-advance is then left to that timer's handler. With no message pending, auto-advance
        /// is decided right away.
        /// </summary>
        private void TextToSpeech_OnSpeechEnded(IPlatformSpecificTextToSpeech iSender, string iText, TimeSpan iTimeSpent)
        {
            try
            {
                //добавляем текст в отладочный журнал
                DebugEventAdd("Before CTextToSpeech_OnSpeechEnded");

                //если необходимо вывести сообщение о правильном ответе, то выводим его не сразу после произнесения ответа,
                //а с паузой, дополняющей затраченное время до одной секунды.
                if (menmEvveVoMessageBoxType != null)
                {
                    //продолжительность этой паузы.
                    TimeSpan lclsPauseBeforeMessageBoxTimeSpan = TimeSpan.FromMilliseconds(1000).Subtract(iTimeSpent);
                    //если пауза получилась не положительной, то запускаем таймер
                    //для показа сообщения через минимальное время в 1 миллисекунду.
                    if (lclsPauseBeforeMessageBoxTimeSpan <= TimeSpan.Zero)
                    {
                        // Clamped to one millisecond rather than zero or negative so the timer
                        // always gets a positive interval. If speech took 1300 ms, 1000 − 1300
                        // gives −300 ms, which becomes 1 ms and the message shows almost at once.
                        lclsPauseBeforeMessageBoxTimeSpan = TimeSpan.FromMilliseconds(1);
                    }
                    //указываем таймеру время срабатывания.
                    mclsEvveVoMessageBoxTimer.IntervalSet(lclsPauseBeforeMessageBoxTimeSpan);
                    //запускаем таймер.
                    mclsEvveVoMessageBoxTimer.Start();
                }
                else
                {
                    //вызываем метод, который выполняет все действия, которые нужно выполнить по окончании
                    //произнесения текста.
                    TextToSpeechFinishProcess(iTimeSpent);
                }

                //добавляем текст в отладочный журнал
                DebugEventAdd("After CTextToSpeech_OnSpeechEnded");
            }
            catch (Exception exp)
            {
                CExceptionService.ExceptionHandle(exp, this, System.Reflection.MethodBase.GetCurrentMethod(),
                    MethodErrorHandleTypesEnum.ServiceGeneric,
                    new object[,] { { nameof(iSender), iSender }, { nameof(iText), iText }, { nameof(iTimeSpent), iTimeSpent } });
            }

        }

        //метод, который выполняется по окончании произнесения текста и при необходимости запускает
        //автоматический переход к следующему заданию.
        private void TextToSpeechFinishProcess(TimeSpan iTimeSpent)
        {
            // The pause adds up with the speech time to one second. If speech took 400 ms, the
            // timer fires after 600 ms. From 1000 ms on, it fires after 1 ms.
            try
            {
                //если ответ на задание завершен, в настройках отмечено - автоматически переходить к следующему заданию,
                //и нет ошибок на незнание слова и грамматического правила, то переходим к следующему заданию через оставшееся время.
                if (mclsAnswerData.EndDate != null && mclsSettings.ApplicationData.CurrentUser.AutoGoToNextTask && 
                    !mclsAnswerData.GrammaticError && !mclsAnswerData.WordError)
                {

                    //проверяем, что мы можем перейти на новое задание с учетом показа рекламы
                    if (mclsQuestionsLogic.CheckBeforeGoToNextQuestion(mclsAnswerData, mblnCheckRewardVideoNMinus1Case, ref mlngFullScreenAdShowCount, ref mlngFromLastAdTasksCount, ref mdtmLastAdShowDate))
                    {

                        //продолжительность ожидания.
                        TimeSpan lclsPauseBeforeMessageBoxTimeSpan;

                        //если время, затраченное на произнесение, меньше тысячи миллисекунд, то переходим через оставшееся время,
                        //чтобы общий интервал получился равным тысяче миллисекунд.
                        if (iTimeSpent.TotalMilliseconds < 1000)
                        {
                            //продолжительность паузы.
                            lclsPauseBeforeMessageBoxTimeSpan = TimeSpan.FromMilliseconds(1000).Subtract(iTimeSpent);
                        }

                        //иначе, если пауза уже превышена, переходим почти сразу.
                        else
                        {
                            //продолжительность паузы.
                            lclsPauseBeforeMessageBoxTimeSpan = TimeSpan.FromMilliseconds(1);

                        }
                        //указываем таймеру время срабатывания.
                        mclsAutoGoToNextTaskTimer.IntervalSet(lclsPauseBeforeMessageBoxTimeSpan);
                        //запускаем таймер на срабатывание. 
                        mclsAutoGoToNextTaskTimer.Start();
                          
                    }
                }
            }
            catch (Exception exp)
            {
                // ServiceExceptionFree is used for helper methods. Event handlers use
                // ServiceGeneric.
                CExceptionService.ExceptionHandle(exp, this, System.Reflection.MethodBase.GetCurrentMethod(),
                    MethodErrorHandleTypesEnum.ServiceExceptionFree,
                     new object[,] { { nameof(iTimeSpent), iTimeSpent } });
            }
        }


        //срабатывает по истечении паузы после произнесения правильного ответа - показывает сообщение
        //о правильном ответе, либо переходит к следующему заданию.
        private void EvveVoMessageBoxTimer_OnTimeoutElapsed(CPortableTimer iSender)
        {
            try
            {
                //добавляем текст в отладочный журнал
                DebugEventAdd("Before EvveVoMessageBoxTimer_OnTimeoutElapsed");

                // The message type is cleared right after the message is shown. A second expiry of
                // this timer therefore takes the other branch and moves on to the next task
                // instead of showing the same message again.
                if (menmEvveVoMessageBoxType != null)
                {
                    //показываем сообщение о правильном ответе.
                    EvveVoMessageBoxShow(mclsSettings.ApplicationData, menmEvveVoMessageBoxType.Value);
                    //сбрасываем признак вывода сообщения о правильном ответе.
                    menmEvveVoMessageBoxType = null;
                }
                else
                {
                    //переходим к следующему заданию
                    GoToNextQuestion(true);
                }

                //добавляем текст в отладочный журнал
                DebugEventAdd("After EvveVoMessageBoxTimer_OnTimeoutElapsed");

            }
            catch (Exception exp)
            {
                CExceptionService.ExceptionHandle(exp, this, System.Reflection.MethodBase.GetCurrentMethod(),
                    MethodErrorHandleTypesEnum.ServiceGeneric,
                    new object[,] { { nameof(iSender), iSender } });
            }
        }

        /// <summary>
        /// Fires once the auto-advance pause after the spoken answer has run out.
        /// </summary>
        private void AutoGoToNextTaskTimer_OnTimeoutElapsed(CPortableTimer iSender)
        {
            try
            {

                //добавляем текст в отладочный журнал
                DebugEventAdd("Before AutoGoToNextTaskTimer_OnTimeoutElapsed");

                //вызываем переход к следующему вопросу
                GoToNextQuestion(true);

                //добавляем текст в отладочный журнал
                DebugEventAdd("After AutoGoToNextTaskTimer_OnTimeoutElapsed");


            }
            catch (Exception exp)
            {
                CExceptionService.ExceptionHandle(exp, this, System.Reflection.MethodBase.GetCurrentMethod(),
                    MethodErrorHandleTypesEnum.ServiceGeneric,
                    new object[,] { { nameof(iSender), iSender } });
            }

        }

        #region Методы
        private void DebugEventAdd(string iDebugEvent)
        {
            try
            {
                // The "hh" format gives a 12-hour clock with no AM/PM marker, so 01:00 and 13:00
                // UTC log the same way. Only the order of entries tells them apart.
                mlstDebugEvents.Add($"{iDebugEvent} Date={DateTime.UtcNow.ToString("hh_mm_ss_ffffff").ToString()}");
                // Keeps the journal as a rolling window of the latest 100 entries. The 101st add
                // drops the oldest entry, so the list never holds more than 100 items after this
                // call.
                if (mlstDebugEvents.Count > 100)
                {
                    mlstDebugEvents.RemoveAt(0);
                }
            }
            catch (Exception exp)
            {
                CExceptionService.ExceptionHandle(exp, this, System.Reflection.MethodBase.GetCurrentMethod(),
                    MethodErrorHandleTypesEnum.ServiceExceptionFree,
                    new object[,] { { nameof(iDebugEvent), iDebugEvent } });
            }
        }
        #endregion


        private void Toolbar_OnButtonClick(PageCaptionToolbarButtonTypesEnum iButton)
        {
            try
            {

                //добавляем текст в отладочный журнал
                DebugEventAdd("Before Toolbar_OnButtonClick " + iButton.ToString());

                //обновляем данные в словаре настроек из настроек
                CSettingsLogic.Current.SettingsUpdate(mclsSettings.ApplicationData);


                //если нажали на кнопку возврата
                if (iButton == PageCaptionToolbarButtonTypesEnum.Back)
                {
                    //перейти к предыдущей странице.
                    Callbacks.Back(null);
                }

                // Undo works only while the answer is still open (no EndDate) and has at least one
                // element. The refresh, the resize and showing the answer buttons again must
                // follow the removal, so the controls match the shorter answer.
                if (iButton == PageCaptionToolbarButtonTypesEnum.RollbackOperation)
                {
                        //удаляем последний элемент ответа, если ответ еще не завершен.
                        if (mclsAnswerData.AnswerElements.Count > 0 && mclsAnswerData.EndDate == null)
                        {
                            //удаляем последний элемент
                            mclsAnswerData.AnswerElements.RemoveAt(mclsAnswerData.AnswerElements.Count - 1);

                            //обновляем данные элементов управления.
                            ControlsDataRefresh(true, true);
                            //устанавливаем новый размер.
                            InternalResize(mclsSize.Value, true);
                            //показываем кнопки ABC 
                            AnswerButtonsShow(true);

                        }
                     }


                //если нажали на кнопку настроек задания.
                if (iButton == PageCaptionToolbarButtonTypesEnum.TaskSettings)
                {
                    // A task with its own hint opens the help page. Without one, the lesson
                    // synopsis opens, but only when it has a root document. Otherwise the learner
                    // sees a "help is empty" message.
                    if (mclsTaskData.HintID != null)
                    {
                        HelpPageShow();

                    }
                    else
                    {
                        if (mclsSettings.ContentData.SynopsisMetadata != null && mclsSettings.ContentData.SynopsisMetadata.RootDocumentName != null)
                        {
                            SynopsisPageShow();
                        }
                        else
                        {
                            // Shown when the task has no hint and the lesson has no synopsis.
                            CMessageBoxProvider.HelpEmptyMessageShow(null);
                        }

                    }
                }

                //если нажали на кнопку "вы этого достойны".
                if (iButton == PageCaptionToolbarButtonTypesEnum.YouAreDeserve)
                {
                    // This if is not joined by else to the TaskSettings or Rollback checks above.
                    // Each button value is still tested on its own, because a single click carries
                    // only one enum value.
                    CPolyglotCommonLogic.RewardedVideoShow(mclsSettings.ApplicationData, CPolyglotConst.REWARD_VIDEO_ADUNITID);
                }

                //если нажали на кнопку настроек.
                else if (iButton == PageCaptionToolbarButtonTypesEnum.Settings)
                {
                    //переходим на страницу настроек.
                    SettingsPageShow();
                }
                else if (iButton == PageCaptionToolbarButtonTypesEnum.Manual)
                {
                    // Opens the manual with no start argument.
                    ManualPageShow(null);
                }
                else if (iButton == PageCaptionToolbarButtonTypesEnum.AvailableLessons)
                {
                    LessonListPageShow(false);
                }
                else if (iButton == PageCaptionToolbarButtonTypesEnum.AvailableLessonsOnly)
                {
                    LessonListPageShow(true);
                }

                //добавляем текст в отладочный журнал
                DebugEventAdd("After Toolbar_OnButtonClick " + iButton.ToString());

            }
            catch (Exception exp)
            {
                CExceptionService.ExceptionHandle(exp, this, System.Reflection.MethodBase.GetCurrentMethod(),
                    MethodErrorHandleTypesEnum.ServiceGeneric,
                    new object[,] { { nameof(iButton), iButton } });
            }
        }


        //перейти к списку уроков
        private void LessonListPageShow(bool iOnlyAvailableLessons)
        {
            try
            {
                //выставляем признак показа дочерней страницы.
                mblnChildPageShow = true;
                //создаем настройки страницы курсов
                SMainPageSettings lclsSettings = LessonListPageSettingsGet(iOnlyAvailableLessons);
                //создаем ссылку на страницу курсов
                SDynamicReference lclsMainNavigation = 
                    new SDynamicReference("PGMainPage1", 
                        "PGMainPage1.UCMainPage",  lclsSettings);

                //если нужно перейти только к доступным урокам, то открываем страницу
                //с новым идентификатором
                if (iOnlyAvailableLessons)
                {
                    // A fresh Guid makes the navigation open a new lesson-list page with only the
                    // available lessons. The full list passes false instead.
                    Callbacks.Navigate(lclsMainNavigation, Guid.NewGuid());
                }
                else
                {
                    Callbacks.Navigate(lclsMainNavigation, false);
                }
            }
            catch (Exception exp)
            {
                CExceptionService.ExceptionHandle(exp, this, System.Reflection.MethodBase.GetCurrentMethod(),
                    MethodErrorHandleTypesEnum.ServiceExceptionFree,
                    new object[,] { { nameof(iOnlyAvailableLessons), iOnlyAvailableLessons } });
            }

        }

        /// <summary>
        /// Copies the application data, content, store products and the "available only" flag into
        /// the settings for the lesson-list page.
        /// </summary>
        private SMainPageSettings LessonListPageSettingsGet(bool iOnlyAvailableLessons)
        {
            // Starts as the default value, so on any failure the caller still gets a value it can
            // pass to navigation.
            var result = default(SMainPageSettings);

            try
            {
                result = new SMainPageSettings();
                result.ApplicationData = mclsSettings.ApplicationData;
                result.ContentShortID = mclsSettings.ContentShortID;
                result.MainStoreProductList = mclsSettings.MainStoreProductList;
                result.OnlyAvailableLessons = iOnlyAvailableLessons;
                // The lesson list takes its skin manager from its settings; this page's skin set (CSkinService) is the v3/4 one.
                result.SkinManager = new SDynamicReference("PGXamarinLessonListPageSkin3", "PGXamarinLessonListPageSkin3.CSkinManager", null);
            }
            catch (Exception exp)
            {
                CExceptionService.ExceptionHandle(exp, this, System.Reflection.MethodBase.GetCurrentMethod(),
                    MethodErrorHandleTypesEnum.ServiceExceptionFree,
                    new object[,] { { nameof(iOnlyAvailableLessons), iOnlyAvailableLessons } });
            }

            return result;
        }

        private SSynopsisPageSettings SynopsisPageSettingsGet()
        {
            var result = default(SSynopsisPageSettings);

            try
            {



                result = new SSynopsisPageSettings();
                // Needs SynopsisMetadata to be non-null. The toolbar handler checks this before
                // calling SynopsisPageShow.
                result.Content.StartPage = mclsSettings.ContentData.SynopsisMetadata.RootDocumentName;
                // Number.Value throws if the lesson number is null. The caught exception leaves
                // result as the default struct.
                result.PageCaption = CPolyglotCommonLogic.LessonPageCaptionGet(mclsSettings.ContentData.MainData.Number.Value);
                result.Content.StaticRelatedFiles = 
                    mclsSettings.ApplicationData.ContentBinaries;
                // The synopsis page takes its skin manager from its settings.
                result.SkinManager = new SDynamicReference("PGXamarinSynopsisPageSkin3", "PGXamarinSynopsisPageSkin3.CSkinManager", null);

            }
            catch (Exception exp)
            {
                CExceptionService.ExceptionHandle(exp, this, System.Reflection.MethodBase.GetCurrentMethod(),
                    MethodErrorHandleTypesEnum.ServiceExceptionFree);
            }

            return result;


        }

        private void SynopsisPageShow()
        {
            try
            {
                mblnChildPageShow = true;
                SSynopsisPageSettings lclsSettings = SynopsisPageSettingsGet();
                SDynamicReference lclsSynopsisPage =
                    new SDynamicReference("PGSynopsisPage1", 
                        "PGSynopsisPage1.UCSynopsisPage", lclsSettings);
                // Help, synopsis and settings navigate with true, while the full lesson list uses
                // false.
                Callbacks.Navigate(lclsSynopsisPage, true);

                //устанавливаем признак прочтения конспекта урока
                mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].Lessons[mclsSettings.ContentData.MainData.ID].ConspectRead = true;


            }
            catch (Exception exp)
            {
                CExceptionService.ExceptionHandle(exp, this, System.Reflection.MethodBase.GetCurrentMethod(),
                    MethodErrorHandleTypesEnum.ServiceExceptionFree);
            }

        }


        private void HelpPageShow()
        {
            try
            {
                mblnChildPageShow = true;
                SHelpPageSettings lclsSettings = HelpPageSettingsGet();
                SDynamicReference lclsHelpPage = 
                    new SDynamicReference("PGHelpPage1", 
                        "PGHelpPage1.UCHelpPage", lclsSettings);
                Callbacks.Navigate(lclsHelpPage, true);


            }
            catch (Exception exp)
            {
                CExceptionService.ExceptionHandle(exp, this, System.Reflection.MethodBase.GetCurrentMethod(),
                    MethodErrorHandleTypesEnum.ServiceExceptionFree);
            }
        }

        /// <summary>
        /// The help page gets the task, the learner's current answer and the lesson, so it can show
        /// help for this exact answer.
        /// </summary>
        private SHelpPageSettings HelpPageSettingsGet()
        {
            var result = default(SHelpPageSettings);

            try
            {
                result = new SHelpPageSettings();
                result.ApplicationData = mclsSettings.ApplicationData;
                result.ContentShortID = mclsSettings.ContentShortID;
                result.TaskSettings = mclsTaskData;
                result.UserAnswer = mclsAnswerData;
                result.Lesson = mclsSettings.ContentData;
                // Uses the same lesson caption as the synopsis page, so both child pages show the
                // same title.
                result.PageCaption = CPolyglotCommonLogic.LessonPageCaptionGet(
                    result.Lesson.MainData.Number.Value);
                // The help page takes its skin manager from its settings.
                result.SkinManager = new SDynamicReference("PGXamarinHelpPageSkin2", "PGXamarinHelpPageSkin2.CSkinManager", null);
            }
            catch (Exception exp)
            {
                CExceptionService.ExceptionHandle(exp, this, System.Reflection.MethodBase.GetCurrentMethod(),
                    MethodErrorHandleTypesEnum.ServiceExceptionFree);
            }

            return result;


        }

        //перейти к странице настроек.
        private void SettingsPageShow()
        {
            try
            {
                // The child-page flag is set before navigation, just as in the help, synopsis and
                // lesson-list methods, so it is already true when the page is left.
                mblnChildPageShow = true;
                //обновляем данные в словаре настроек из настроек
                CSettingsLogic.Current.SettingsUpdate(mclsSettings.ApplicationData);

                SSettingsPageSettings lclsSettings = new SSettingsPageSettings();
                lclsSettings.UserData = mclsSettings.ApplicationData.CurrentUser;
                lclsSettings.ApplicationData = mclsSettings.ApplicationData;
                lclsSettings.StoreProductList = mclsSettings.MainStoreProductList;
                lclsSettings.ContentShortID = mclsSettings.ContentShortID;
                SDynamicReference lclsSettingsPage = 
                    new SDynamicReference("PGSettingsPage1",
                        "PGSettingsPage1.UCSettingsPage", lclsSettings);
                Callbacks.Navigate(lclsSettingsPage, true);
            }
            catch (Exception exp)
            {
                CExceptionService.ExceptionHandle(exp, this, System.Reflection.MethodBase.GetCurrentMethod(),
                    MethodErrorHandleTypesEnum.ServiceExceptionFree);
            }
        }

        #region Правильный ответ
        //событие - нажатие на кнопку правильного ответа
        private void AnswerResult_OnSayAnswerClick()
        {
            try
            {
                //если синтезатор голоса готов и голос доступен
                if (CTextToSpeech.IsReady && CTextToSpeech.IsVoiceAvailable)
                {
                    //если голос сейчас что-то произносит - нужно остановить
                    if (CTextToSpeech.IsSpeaking)
                    {
                        //прерываем произнесение.
                        CTextToSpeech.Stop();
                    }

                    //произносим правильный ответ с частотой повтора 1
                    AnswerSay(1);
                }

                //если произнесение голоса не доступно - выводим сообщение о недоступности голоса.
                else
                {
                    //выводим сообщение о недоступности голоса.
                    CMessageBoxProvider.TextToSpeechUnavailableMessageShow(null);
                    //выставляем признак того, что сообщение о недоступности голоса в этом сеансе уже было выведено.
                    mblnTextToSpeechUnavailableMessabeShow = true;
                }
            }
            catch (Exception exp)
            {
                CExceptionService.ExceptionHandle(exp, this, System.Reflection.MethodBase.GetCurrentMethod(),
                    MethodErrorHandleTypesEnum.ServiceGeneric);
            }
        }

        //произнести текст корректного ответа с некоторой частотой повтора
        private void AnswerSay(long iRepeatCount)
        {
            try
            {
                //Получаем текст корректного ответа.
                string lstrText = EvveVoTextGet(mclsTaskData, mclsAnswerData);

                //конвертируем перечисление из типа перечисления GarviViaCommonLogicDecl1.TextToSpeechGenderTypesEnum
                //в AIPortableTextToSpeech1.GenderTypesEnum
                GenderTypesEnum lenmGender = CPolyglotCommonLogic.GenderTypeConvert(TextToSpeechGenderTypesEnum.Man);

                //конвертируем значение GarviViaCommonLogic1.CPolyglotConst.TEXTTOSPEECH_LANGUAGE
                //в AIPortableTextToSpeech1.LanguageTypesEnum
                LanguageTypesEnum lenmLanguage = CPolyglotCommonLogic.LanguageTypeConvert(CPolyglotConst.TEXTTOSPEECH_LANGUAGE);

                List<SSampleToSay> lstsamplesToSay = new List<SSampleToSay>();

                //заполняем список сэмплов в количество повторов.
                for (int i = 0; i <= iRepeatCount - 1; i++)
                {
                    SSampleToSay lclssampleToSay = new SSampleToSay();
                    lclssampleToSay.Gender = lenmGender;
                    lclssampleToSay.Language = lenmLanguage;

                    //если это не последний повтор - то ставим паузу перед следующим повтором
                    if (i < iRepeatCount - 1)
                    {
                        lclssampleToSay.PauseAfter = CPolyglotConst.TEXTTOSPEECH_REPEATINTERVAL;
                    }

                    //ставим позицию повтора
                    lclssampleToSay.Position = i;
                    //некоторые голоса (в том числе английский не по умолчанию), говорят слишком быстро.
                    lclssampleToSay.Rate = 0.8;
                    //ставим текст
                    lclssampleToSay.Text = lstrText;

                    //добавляем в список
                    lstsamplesToSay.Add(lclssampleToSay);
                    

                }

                //запускаем сэмпл на произнесение
                CTextToSpeech.Speak(lstsamplesToSay, CPolyglotConst.TASKS_SAYANSWER_TIMEOUT);



            }
            catch (Exception exp)
            {
                CExceptionService.ExceptionHandle(exp, this, System.Reflection.MethodBase.GetCurrentMethod(),
                    MethodErrorHandleTypesEnum.ServiceExceptionFree,
                    new object[,] { { nameof(iRepeatCount), iRepeatCount } });
            }
        }

        #endregion
    }
}
