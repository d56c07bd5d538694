/*
 * Runs a dictionary study page in either learn or exam mode. SettingsApply clears the per-session
 * state and indexes synonym sets by word-meaning ID. It then picks the newest open learn round or
 * exam, or creates one, and takes its answer and statistics dictionaries as the ones the page
 * records into. It creates the skin manager, two timers and the skin controls only on the first
 * call, adds them as children, and routes every child's error event through one handler into the
 * page's error reporting. Ad callbacks zero the counters after a rewarded video, and after any ad
 * closes they advance with GoToNextStep(true), reading the settings that SettingsApply stored.
 */
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using AIPortableTextToSpeech1;
using AIPortableTimer1;
using PGAdManagerCommonLogic1;
using PGContentDataDecl1;
using PGLocalizationConstManager1;
using PGMainPageDecl1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGPurchasePageDecl1;
using PGQuestionPage1;
using PGSettingsLogic1;
using PGSettingsPage1;
using PGSynopsisPage1;
using PGUserDataDecl1;
using System;
using System.Collections.Generic;
namespace PGDictionaryPage3
{
    public partial class UCDictionaryPage : APageContent, IChildObjectsDisposeMethod, IExceptionParametersProvider
    {
        //Layers
        private const Int32 BACKGROUND_ZINDEX = 0;
        /// <summary>
        /// Layer order: the background sits at 0, the caption, progress bar, word cards and tests
        /// share 1, and all three toolbars share 2, so toolbars draw above the content. Items on
        /// the same layer get no order from ZIndex.
        /// </summary>
        private const Int32 PAGECAPTION_ZINDEX = 1;
        private const Int32 LEFTTOOLBAR_ZINDEX = 2;
        private const Int32 RIGHTTOOLBAR_ZINDEX = 2;
        private const Int32 CENTERTOOLBAR_ZINDEX = 2;
        private const Int32 PROGRESS_ZINDEX = 1;
        private const Int32 TEST_ZINDEX = 1;
        private const Int32 WORDCARD_ZINDEX = 1;
        private const Boolean ADD_ADDITIONAL_LETTER = true;
        private const Boolean FIXED_TEST_MODE = false;
        private const Double FIXED_TEST_PROGRESS_VALUE = 0.06;
        private const DictionaryTestTypesEnum FIXED_TEST_TYPE = DictionaryTestTypesEnum.LetterFromMeaning;

        //Контролы
        private SDictionaryPageSettings mclsSettings;
        /// <summary>
        /// Created once by CSkinService for the dictionary page skin, then reused on later
        /// SettingsApply calls. The progress bar, word cards and tests are all obtained from it.
        /// </summary>
        private ASkinManager mclsSkinManager;
        private ABackgroundSkin mclsBackground;
        private APageCaptionSkin mclsPageCaption;
        private AToolbarSkin mclsLeftToolbar;
        private AToolbarSkin mclsCenterToolbar;
        private AToolbarSkin mclsRightToolbar;

        /// <summary>
        /// Word cards and tests come in previous/current pairs. Both members of a pair are built
        /// the same way and subscribe the same handlers.
        /// </summary>
        private AWordCardSkin mclsPreviousWordCard;
        private AWordCardSkin mclsCurrentWordCard;
        private ATestSkin mclsPreviousTest;
        private ATestSkin mclsCurrentTest;
        /// <summary>
        /// Recreated empty on every SettingsApply, so no answer or letter variants survive a
        /// settings change.
        /// </summary>
        private Dictionary<SAnswerVariant, Guid> mdicCurrentAnswerVariants;
        private List<SLetterVariant> mlstCurrentLetterVariants;
        private AProgressSkin mclsProgress;

        //Данные
        private SUserDictionaryLearnRoundData mclsUserDictionaryLearnRoundData;
        private SUserDictionaryExamData mclsUserDictionaryExamData;
        /// <summary>
        /// Set by SettingsApply to the WordMeaningStatistics of the active learn round or exam. In
        /// learn mode with no rounds and an already learned dictionary, it is set to the
        /// dictionary-level statistics instead. It stays null if WorkMode matches neither switch
        /// case.
        /// </summary>
        public Dictionary<Guid, SDictionaryWordMeaningStatistics> mdicUserWordMeaningStatistics;
        public Dictionary<Guid, SUserDictionaryAnswerData> mdicUserAnswers;

        /// <summary>
        /// Both are cleared to null on each SettingsApply. WordCard_OnWordFormChange dereferences
        /// mclsCurrentWord.
        /// </summary>
        private SDictionaryWordInfo mclsPreviousWord;
        private SDictionaryWordInfo mclsCurrentWord;
        /// <summary>
        /// Reset to null on each SettingsApply, so a stored size does not carry over between
        /// settings.
        /// </summary>
        private SSize? mclsSize;
        private Random mclsRandom;
        /// <summary>
        /// Maps a word-meaning ID to every synonym set that lists it. SettingsApply rebuilds it
        /// from the dictionary data each time.
        /// </summary>
        private Dictionary<Guid, List<SSynonymSet>> mdicSynonymSets;

        /// <summary>
        /// SettingsApply does not reset these ad counters, so they carry across settings changes.
        /// Only the rewarded-video handler zeroes mlngFromLastAdTasksCount.
        /// </summary>
        private Int64 mlngFromLastAdTasksCount;
        private DateTime? mdtmLastAdShowDate;
        private Int64 mlngFullScreenAdShowCount;

        /// <summary>
        /// Both timers are created and subscribed only when null, so repeated SettingsApply calls
        /// do not add duplicate handlers to them.
        /// </summary>
        private CPortableTimer mclsAutoGoToNextTaskTimer;
        private CAnimationTimer mclsTestChangeAnimationTimer;

        /// <summary>
        /// Zeroed on each SettingsApply.
        /// </summary>
        private Int64 mlngInARowWrongAnswersCount;
        /// <summary>
        /// Captured after the work-mode switch, so it already reflects a change to Learning made
        /// when a new learn round is created.
        /// </summary>
        private LessonStatesEnum menmLearnStateOnSettingsApply;
        private Boolean mblnTextToSpeechUnavailableMessabeShow;
        private Int64 mlngQuestionsCount;
        private Int64 mlngErrorsCount;
        /// <summary>
        /// Set to true whenever SettingsApply has to create a new learn round or exam rather than
        /// resume an open one.
        /// </summary>
        private Boolean mblnNeedAdShow;
        /// <summary>
        /// Set to true on every SettingsApply and again whenever a rewarded video closes.
        /// </summary>
        private Boolean mblnCheckRewardVideoNMinus1Case;

        #region Обработчики событий
        /// <summary>
        /// Shared target for the OnErrorOccurred event of every timer, skin manager and child
        /// control. It reports their errors as coming from this page.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            this.OnErrorOccurredNotIsolationHandle(this, iException);
        }

        /// <summary>
        /// Resets the session and binds it to the learn round or exam named by the settings, then
        /// makes sure every control exists. All fields are cleared before the settings are
        /// validated. Any exception raised inside the try, including from the null-settings check,
        /// is passed to OnErrorOccurredNotIsolationHandle instead of propagating.
        /// </summary>
        public override void SettingsApply(Object iSettings)
        {
            try
            {
                this.mclsSize = null;

                this.mclsPreviousWord = null;
                this.mclsCurrentWord = null;

                this.mclsUserDictionaryLearnRoundData = null;
                this.mclsUserDictionaryExamData = null;
                this.mdicUserAnswers = null;
                this.mdicUserWordMeaningStatistics = null;

                this.mdicSynonymSets = null;

                this.mlngInARowWrongAnswersCount = 0;

                // Fresh empty collections rather than null, so later code can add to them without
                // null checks.
                this.mdicCurrentAnswerVariants = new Dictionary<SAnswerVariant, Guid>();
                this.mlstCurrentLetterVariants = new List<SLetterVariant>();

                this.mlngQuestionsCount = 0;
                this.mlngErrorsCount = 0;

                // Defaults for this session. The work-mode switch below may raise mblnNeedAdShow
                // to true.
                this.mblnNeedAdShow = false;
                this.mblnCheckRewardVideoNMinus1Case = true;

                //Проверка настроек
                if (iSettings == null)
                    CExceptionService.SystemExceptionThrow("Настройки не заданы.");

                // A cast rather than an as-check, so settings of another type throw
                // InvalidCastException, which the catch below reports.
                this.mclsSettings = (SDictionaryPageSettings)iSettings;

                // The Random instance is kept across calls and created only the first time.
                if (this.mclsRandom == null)
                    this.mclsRandom = new Random();

                // Each synonym set is added to the list of every meaning ID it contains. Example:
                // set A lists IDs x and y, and set B lists y, giving x→[A] and y→[A, B]. An ID
                // listed twice in one set adds that set twice.
                this.mdicSynonymSets = new Dictionary<Guid, List<SSynonymSet>>();
                foreach (SSynonymSet liSynonymSet in this.mclsSettings.DictionaryData.SynonymSets)
                {
                    foreach (SGuid liID in liSynonymSet.WordMeaningIDs)
                    {
                        List<SSynonymSet> lliSynonymSets;
                        if (!this.mdicSynonymSets.TryGetValue(liID.Value, out lliSynonymSets))
                        {
                            lliSynonymSets = new List<SSynonymSet>();
                            this.mdicSynonymSets.Add(liID.Value, lliSynonymSets);
                        }

                        lliSynonymSets.Add(liSynonymSet);
                    }
                }

                //Конфигурация типа обучения
                switch (this.mclsSettings.WorkMode)
                {
                    // Learn mode resumes an unfinished round if one exists. With no rounds at all,
                    // it either falls back to the dictionary-level data or starts a round.
                    case DictionaryPage3WorkModesEnum.Learn:
                        //Раунды обучения
                        if (this.mclsSettings.UserDictionaryData.DetailsData.LearnRounds.Count > 0)
                        {
                            List<SUserDictionaryLearnRoundData> llstOrdered = new List<SUserDictionaryLearnRoundData>(this.mclsSettings.UserDictionaryData.DetailsData.LearnRounds.Values);
                            // The arguments are compared in reverse (the second item's BeginDate
                            // against the first's), so the list is sorted newest first. The loop
                            // below therefore picks the most recently begun round whose EndDate is
                            // null.
                            llstOrdered.Sort(delegate (SUserDictionaryLearnRoundData iLearnRoundData0, SUserDictionaryLearnRoundData iLearnRoundData1) { return iLearnRoundData1.BeginDate.CompareTo(iLearnRoundData0.BeginDate); });

                            SUserDictionaryLearnRoundData llclsLearnRoundData = null;
                            foreach (SUserDictionaryLearnRoundData liLearnRoundData in llstOrdered)
                            {
                                if (liLearnRoundData.EndDate == null)
                                {
                                    llclsLearnRoundData = liLearnRoundData;
                                    break;
                                }
                            }

                            // Every existing round has an EndDate, so a new round is started now,
                            // stored in LearnRounds under a new Guid, and the dictionary is marked
                            // as Learning.
                            if (llclsLearnRoundData == null)
                            {
                                this.mblnNeedAdShow = true;

                                llclsLearnRoundData = new SUserDictionaryLearnRoundData();
                                llclsLearnRoundData.BeginDate = DateTime.UtcNow;
                                llclsLearnRoundData.LearnRoundID = Guid.NewGuid();
                                this.mclsSettings.UserDictionaryData.DetailsData.LearnRounds.Add(llclsLearnRoundData.LearnRoundID, llclsLearnRoundData);

                                this.mclsSettings.UserDictionaryData.LearnState = LessonStatesEnum.Learning;
                            }

                            // From here on, answers and statistics are recorded into the chosen
                            // round's own dictionaries.
                            this.mclsUserDictionaryLearnRoundData = llclsLearnRoundData;
                            this.mdicUserAnswers = llclsLearnRoundData.Answers;
                            this.mdicUserWordMeaningStatistics = llclsLearnRoundData.WordMeaningStatistics;
                        }
                        else
                        {
                            //Статистика по словам
                            if (CPolyglotCommonLogic.DictionaryLearnStateCalculate(this.mclsSettings.DictionaryData, this.mclsSettings.UserDictionaryData.DetailsData.WordMeaningStatistics) == LessonStatesEnum.Learned)
                            {//Раунд обучения начался до обновления сервиса на версию 2.7.0
                                // In this branch mclsUserDictionaryLearnRoundData stays null, and
                                // the page uses the answers and statistics kept directly on
                                // DetailsData.
                                this.mdicUserAnswers = this.mclsSettings.UserDictionaryData.DetailsData.Answers;
                                this.mdicUserWordMeaningStatistics = this.mclsSettings.UserDictionaryData.DetailsData.WordMeaningStatistics;
                            }
                            else
                            {//Раунда обучения нет - создадим пустой
                                // With no rounds and a dictionary not yet learned, a first round
                                // is created exactly as when every round has ended.
                                this.mblnNeedAdShow = true;

                                SUserDictionaryLearnRoundData llclsLearnRoundData = new SUserDictionaryLearnRoundData();
                                llclsLearnRoundData.BeginDate = DateTime.UtcNow;
                                llclsLearnRoundData.LearnRoundID = Guid.NewGuid();
                                this.mclsSettings.UserDictionaryData.DetailsData.LearnRounds.Add(llclsLearnRoundData.LearnRoundID, llclsLearnRoundData);
                                this.mclsSettings.UserDictionaryData.LearnState = LessonStatesEnum.Learning;

                                this.mclsUserDictionaryLearnRoundData = llclsLearnRoundData;
                                this.mdicUserAnswers = llclsLearnRoundData.Answers;
                                this.mdicUserWordMeaningStatistics = llclsLearnRoundData.WordMeaningStatistics;
                            }
                        }
                        break;
                    // Exam mode uses the same newest-open-first search over Exams. Unlike learn
                    // mode, creating a new exam does not change LearnState.
                    case DictionaryPage3WorkModesEnum.Exam:
                        List<SUserDictionaryExamData> llstOrdered1 = new List<SUserDictionaryExamData>(this.mclsSettings.UserDictionaryData.DetailsData.Exams.Values);
                        llstOrdered1.Sort(delegate (SUserDictionaryExamData iExamData0, SUserDictionaryExamData iExamData1) { return iExamData1.BeginDate.CompareTo(iExamData0.BeginDate); });

                        SUserDictionaryExamData llclsExamData = null;
                        foreach (SUserDictionaryExamData liExamData in llstOrdered1)
                        {
                            if (liExamData.EndDate == null)
                            {
                                llclsExamData = liExamData;
                                break;
                            }
                        }

                        if (llclsExamData == null)
                        {
                            this.mblnNeedAdShow = true;

                            llclsExamData = new SUserDictionaryExamData();
                            llclsExamData.BeginDate = DateTime.UtcNow;
                            llclsExamData.ExamID = Guid.NewGuid();
                            // The new exam is stored in the user data under its own ID, so a later
                            // SettingsApply finds it again while its EndDate is still null.
                            this.mclsSettings.UserDictionaryData.DetailsData.Exams.Add(llclsExamData.ExamID, llclsExamData);
                        }

                        this.mclsUserDictionaryExamData = llclsExamData;
                        this.mdicUserAnswers = llclsExamData.Answers;
                        this.mdicUserWordMeaningStatistics = llclsExamData.WordMeaningStatistics;
                        break;
                }
                // Read after the switch, so it includes any change to Learning made above.
                this.menmLearnStateOnSettingsApply = this.mclsSettings.UserDictionaryData.LearnState;

                //Инициализация таймера автоперехода на следюущее задание

                if (this.mclsAutoGoToNextTaskTimer == null)
                {
                    // Fires after one second and calls AutoGoToNextTaskTimer_OnTimeoutElapsed. Its
                    // errors go to the shared error handler.
                    this.mclsAutoGoToNextTaskTimer = new CPortableTimer(TimeSpan.FromMilliseconds(1000), false, PortableTimerEventThreadingTypesEnum.Thread, true, false);
                    this.mclsAutoGoToNextTaskTimer.OnErrorOccurred += new OnErrorOccurredDelegate(this.Handler_OnErrorOccurred);
                    this.mclsAutoGoToNextTaskTimer.OnTimeoutElapsed += new CPortableTimer.TimeoutElapsed(this.AutoGoToNextTaskTimer_OnTimeoutElapsed);
                }

                if (this.mclsTestChangeAnimationTimer == null)
                {
                    this.mclsTestChangeAnimationTimer = new CAnimationTimer();
                    this.mclsTestChangeAnimationTimer.OnErrorOccurred += new OnErrorOccurredDelegate(this.Handler_OnErrorOccurred);
                    this.mclsTestChangeAnimationTimer.OnAnimationProcess += new CAnimationTimer.AnimationProcessDelegate(this.TestChangeAnimationTimer_OnAnimationProcess);
                    this.mclsTestChangeAnimationTimer.OnAnimationFinish += new CAnimationTimer.AnimationFinishDelegate(this.TestChangeAnimationTimer_OnAnimationFinish);
                }

                // The skin manager must exist before the progress bar, word cards and tests below,
                // since they are all obtained from it.
                if (this.mclsSkinManager == null)
                {
                    this.mclsSkinManager = CSkinService.SkinManagerGet<ASkinManager>(ComponentSkinEnum.DictionaryPage3, mclsSettings.SkinManagerSettings);
                }
                this.mclsSkinManager.OnErrorOccurred += new OnErrorOccurredDelegate(this.Handler_OnErrorOccurred);

                //Контролы
                if (this.mclsBackground == null)
                {
                    // Each control below follows the same pattern: create it only when null, add
                    // it as a child, set its layer and subscribe its events. Later calls therefore
                    // reuse the same instances.
                    this.mclsBackground = CSkinService.ComponentGet<ABackgroundSkin>(ComponentSkinEnum.BackgroundComponent);
                    this.ChildAppend(this.mclsBackground);
                    this.mclsBackground.ZIndex = BACKGROUND_ZINDEX;
                    this.mclsBackground.OnErrorOccurred += new OnErrorOccurredDelegate(this.Handler_OnErrorOccurred);
                }

                if (this.mclsPageCaption == null)
                {
                    this.mclsPageCaption = CSkinService.ComponentGet<APageCaptionSkin>(ComponentSkinEnum.PageCaptionComponent);
                    this.ChildAppend(this.mclsPageCaption);
                    this.mclsPageCaption.ZIndex = PAGECAPTION_ZINDEX;
                    this.mclsPageCaption.OnErrorOccurred += new OnErrorOccurredDelegate(this.Handler_OnErrorOccurred);
                }

                // The left, center and right toolbars are separate instances of the same toolbar
                // skin, and all three send clicks to Toolbar_OnButtonClick.
                if (this.mclsLeftToolbar == null)
                {
                    this.mclsLeftToolbar = CSkinService.ComponentGet<AToolbarSkin>(ComponentSkinEnum.ToolbarComponent);
                    this.ChildAppend(this.mclsLeftToolbar);
                    this.mclsLeftToolbar.ZIndex = LEFTTOOLBAR_ZINDEX;
                    this.mclsLeftToolbar.OnErrorOccurred += new OnErrorOccurredDelegate(this.Handler_OnErrorOccurred);
                    this.mclsLeftToolbar.OnButtonClick += new AToolbarSkin.ButtonClickDelegate(this.Toolbar_OnButtonClick);
                }

                if (this.mclsCenterToolbar == null)
                {
                    this.mclsCenterToolbar = CSkinService.ComponentGet<AToolbarSkin>(ComponentSkinEnum.ToolbarComponent);
                    this.ChildAppend(this.mclsCenterToolbar);
                    this.mclsCenterToolbar.ZIndex = CENTERTOOLBAR_ZINDEX;
                    this.mclsCenterToolbar.OnErrorOccurred += new OnErrorOccurredDelegate(this.Handler_OnErrorOccurred);
                    this.mclsCenterToolbar.OnButtonClick += new AToolbarSkin.ButtonClickDelegate(this.Toolbar_OnButtonClick);
                }

                if (this.mclsRightToolbar == null)
                {
                    this.mclsRightToolbar = CSkinService.ComponentGet<AToolbarSkin>(ComponentSkinEnum.ToolbarComponent);
                    this.ChildAppend(this.mclsRightToolbar);
                    this.mclsRightToolbar.ZIndex = RIGHTTOOLBAR_ZINDEX;
                    this.mclsRightToolbar.OnErrorOccurred += new OnErrorOccurredDelegate(this.Handler_OnErrorOccurred);
                    this.mclsRightToolbar.OnButtonClick += new AToolbarSkin.ButtonClickDelegate(this.Toolbar_OnButtonClick);
                }

                if (this.mclsProgress == null)
                {
                    this.mclsProgress = this.mclsSkinManager.ProgressSkinGet();
                    this.ChildAppend(this.mclsProgress);
                    this.mclsProgress.ZIndex = PROGRESS_ZINDEX;
                    this.mclsProgress.OnErrorOccurred += new OnErrorOccurredDelegate(this.Handler_OnErrorOccurred);
                }

                // Both word cards share the same five handlers.
                if (this.mclsPreviousWordCard == null)
                {
                    this.mclsPreviousWordCard = this.mclsSkinManager.WordCardSkinGet();
                    this.ChildAppend(this.mclsPreviousWordCard);
                    this.mclsPreviousWordCard.ZIndex = WORDCARD_ZINDEX;
                    this.mclsPreviousWordCard.OnErrorOccurred += new OnErrorOccurredDelegate(this.Handler_OnErrorOccurred);
                    this.mclsPreviousWordCard.OnNextButtonClick += new AWordCardSkin.NextButtonClickDelegate(this.WordCard_OnNextButtonClick);
                    this.mclsPreviousWordCard.OnSayClick += new AWordCardSkin.SayClickDelegate(this.WordCard_OnSayClick);
                    this.mclsPreviousWordCard.OnRememberButtonClick += new AWordCardSkin.RememberClickDelegate(this.WordCard_OnRememberButtonClick);
                    this.mclsPreviousWordCard.OnNotRememberButtonClick += new AWordCardSkin.NotRememberClickDelegate(this.WordCard_OnNotRememberButtonClick);
                    this.mclsPreviousWordCard.OnWordFormChange += new AWordCardSkin.WordFormChangeDelegate(this.WordCard_OnWordFormChange);
                }
                // Unlike the tests, the word cards are hidden and disabled on every SettingsApply,
                // not only when first created.
                this.mclsPreviousWordCard.Visible = false;
                this.mclsPreviousWordCard.Enabled = false;

                if (this.mclsCurrentWordCard == null)
                {
                    this.mclsCurrentWordCard = this.mclsSkinManager.WordCardSkinGet();
                    this.ChildAppend(this.mclsCurrentWordCard);
                    this.mclsCurrentWordCard.ZIndex = WORDCARD_ZINDEX;
                    this.mclsCurrentWordCard.OnErrorOccurred += new OnErrorOccurredDelegate(this.Handler_OnErrorOccurred);
                    this.mclsCurrentWordCard.OnNextButtonClick += new AWordCardSkin.NextButtonClickDelegate(this.WordCard_OnNextButtonClick);
                    this.mclsCurrentWordCard.OnSayClick += new AWordCardSkin.SayClickDelegate(this.WordCard_OnSayClick);
                    this.mclsCurrentWordCard.OnRememberButtonClick += new AWordCardSkin.RememberClickDelegate(this.WordCard_OnRememberButtonClick);
                    this.mclsCurrentWordCard.OnNotRememberButtonClick += new AWordCardSkin.NotRememberClickDelegate(this.WordCard_OnNotRememberButtonClick);
                    this.mclsCurrentWordCard.OnWordFormChange += new AWordCardSkin.WordFormChangeDelegate(this.WordCard_OnWordFormChange);
                }
                this.mclsCurrentWordCard.Visible = false;
                this.mclsCurrentWordCard.Enabled = false;

                // Both test skins share the same eight handlers for answer and letter buttons, the
                // next button and speech.
                if (this.mclsPreviousTest == null)
                {
                    this.mclsPreviousTest = this.mclsSkinManager.TestSkinGet();
                    this.ChildAppend(this.mclsPreviousTest);
                    this.mclsPreviousTest.ZIndex = TEST_ZINDEX;
                    this.mclsPreviousTest.OnErrorOccurred += new OnErrorOccurredDelegate(this.Handler_OnErrorOccurred);
                    this.mclsPreviousTest.OnAnswerButtonClick += new ATestSkin.AnswerButtonClickDelegate(this.Test_OnAnswerButtonClick);
                    this.mclsPreviousTest.OnAnswerButtonPress += new ATestSkin.AnswerButtonPressDelegate(this.Test_OnAnswerButtonPress);
                    this.mclsPreviousTest.OnAnswerButtonRelease += new ATestSkin.AnswerButtonReleaseDelegate(this.Test_OnAnswerButtonRelease);
                    this.mclsPreviousTest.OnLetterButtonClick += new ATestSkin.LetterButtonClickDelegate(this.Test_OnLetterButtonClick);
                    this.mclsPreviousTest.OnLetterButtonPress += new ATestSkin.LetterButtonPressDelegate(this.Test_OnLetterButtonPress);
                    this.mclsPreviousTest.OnLetterButtonRelease += new ATestSkin.LetterButtonReleaseDelegate(this.Test_OnLetterButtonRelease);
                    this.mclsPreviousTest.OnNextButtonClick += new ATestSkin.NextButtonClickDelegate(this.Test_OnNextButtonClick);
                    this.mclsPreviousTest.OnSayClick += new ATestSkin.SayClickDelegate(this.Test_OnSayClick);
                }

                if (this.mclsCurrentTest == null)
                {
                    this.mclsCurrentTest = this.mclsSkinManager.TestSkinGet();
                    this.ChildAppend(this.mclsCurrentTest);
                    this.mclsCurrentTest.ZIndex = TEST_ZINDEX;
                    this.mclsCurrentTest.OnErrorOccurred += new OnErrorOccurredDelegate(this.Handler_OnErrorOccurred);
                    this.mclsCurrentTest.OnAnswerButtonClick += new ATestSkin.AnswerButtonClickDelegate(this.Test_OnAnswerButtonClick);
                    this.mclsCurrentTest.OnAnswerButtonPress += new ATestSkin.AnswerButtonPressDelegate(this.Test_OnAnswerButtonPress);
                    this.mclsCurrentTest.OnAnswerButtonRelease += new ATestSkin.AnswerButtonReleaseDelegate(this.Test_OnAnswerButtonRelease);
                    this.mclsCurrentTest.OnLetterButtonClick += new ATestSkin.LetterButtonClickDelegate(this.Test_OnLetterButtonClick);
                    this.mclsCurrentTest.OnLetterButtonPress += new ATestSkin.LetterButtonPressDelegate(this.Test_OnLetterButtonPress);
                    this.mclsCurrentTest.OnLetterButtonRelease += new ATestSkin.LetterButtonReleaseDelegate(this.Test_OnLetterButtonRelease);
                    this.mclsCurrentTest.OnNextButtonClick += new ATestSkin.NextButtonClickDelegate(this.Test_OnNextButtonClick);
                    this.mclsCurrentTest.OnSayClick += new ATestSkin.SayClickDelegate(this.Test_OnSayClick);
                }
            }
            catch (Exception liException)
            {
                // A failure anywhere above can leave the page part-way through setup, with fields
                // already cleared.
                this.OnErrorOccurredNotIsolationHandle(this, liException);
            }
        }

        /// <summary>
        /// Runs when an ad is dismissed. It closes any open message box. For the reward-video ad
        /// unit it may announce an extra lesson that the earned currency makes available. For every
        /// ad unit it then advances with GoToNextStep(true). Errors are reported rather than
        /// thrown.
        /// </summary>
        private void AdManager_OnAdClosedEvent(String iAdUnitID)
        {
            try
            {
                CApplicationService.Current.MessageBoxClose();

                if (iAdUnitID == CPolyglotConst.REWARD_VIDEO_ADUNITID)
                {//Был просмотрен видеоролик с наградами - проверим кейс N-1 урока. если он есть, то нужно показать сообщение об открытии доп.уголков. LEARNWITHPG-827
                    // The flag is raised again after each reward video, as it is on every
                    // SettingsApply.
                    this.mblnCheckRewardVideoNMinus1Case = true;

                    PurchaseFunctionalityTypesEnum liType;
                    // The functionality checked depends on whether the settings carry lesson data:
                    // without it, only extra dictionary viewing is checked.
                    if (this.mclsSettings.DictionaryLessonData == null)
                        liType = PurchaseFunctionalityTypesEnum.ExtraDictionaryViewing;
                    else
                        liType = PurchaseFunctionalityTypesEnum.AllExercisesExtraDictionaryViewing;

                    // Checks the chosen functionality for this content's short ID.
                    SFunctionalityTypeCheckResult llclsCheckResult = CPurchaseLogic.Current.FunctionalityTypeCheck(liType, this.mclsSettings.ContentShortID, null, false);

                    // The currency message is considered only when the functionality is
                    // unavailable or available only through ads.
                    if (llclsCheckResult.Available == false ||
                        llclsCheckResult.OnlyViewAdAvailable == true)
                    {
                        // The total reward-video currency is computed from the application data,
                        // and a lesson is looked up for this content against that total. A null
                        // result means no such lesson, and nothing is shown.
                        Int64 llngTotalRewardVideoCurrency = CPolyglotCommonLogic.TotalRewardVideoCurrencyGet(this.mclsSettings.ApplicationData);
                        SLessonMainPageData llsMainPageData = CPolyglotCommonLogic.StrongAvailableLessonCheck(this.mclsSettings.ApplicationData, this.mclsSettings.ContentShortID, llngTotalRewardVideoCurrency);
                        if (llsMainPageData != null)
                        {
                            // The message shows the found lesson's internal currency price.
                            CMessageBoxProvider.RewardVideoNMessageShow(null, llsMainPageData.InternalCurrencyPrice.Value);
                        }
                    }
                }

                // Reached for every ad unit, whether or not the reward-video branch ran.
                this.GoToNextStep(true);
            }
            catch (Exception liException)
            {
                this.OnErrorOccurredNotIsolationHandle(this, liException);
            }
        }

        /// <summary>
        /// Runs when a rewarded video grants its reward. It restarts the question, error and
        /// tasks-since-last-ad counts from zero.
        /// </summary>
        private void AdManager_OnAdVideoRewardedEvent(String iAdUnitID)
        {
            try
            {
                this.mlngErrorsCount = 0;
                this.mlngQuestionsCount = 0;
                this.mlngFromLastAdTasksCount = 0;
            }
            catch (Exception liException)
            {
                this.OnErrorOccurredNotIsolationHandle(this, liException);
            }
        }

        /// <summary>
        /// Records which word form the current card now shows. The previous form argument is not
        /// used.
        /// </summary>
        private void WordCard_OnWordFormChange(SWordCardWordFormData iPreviousWordForm, SWordCardWordFormData iNextWordForm)
        {
            try
            {
                // Stored on the current word object itself. If no current word is set, the
                // resulting exception goes to the page error handler.
                this.mclsCurrentWord.WordCardCurrentWordFormID = iNextWordForm.WordFormID;
            }
            catch (Exception liException)
            {
                this.OnErrorOccurredNotIsolationHandle(this, liException);
            }
        }
        #endregion
    }
}
