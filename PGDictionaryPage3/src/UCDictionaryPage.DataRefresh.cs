/*
 * Drives the dictionary page's per-word display: it handles answer, card, speech and
 * transition-animation events and pushes freshly built data into the word card, the test control,
 * the progress bar and the toolbars. Event handlers run their work inside ExecMethod and mostly
 * hand off to the refresh methods below. ControlsDataRefresh is the hub: it updates progress and
 * toolbars, then routes the current word to WordCardDataRefresh or TestDataRefresh by its test
 * type. Learning and WriteAndButtons words use a word card, while Buttons1, Buttons2 and Write
 * words use a test control. Transitions fade the previous control out and the current one in, then
 * hide the previous one when the animation ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AIPortableApplicationService1;
using GalroRio;
using PGMainPageDecl1;
using PGUserDataDecl1;
using PGContentDataDecl1;
using AIPortableService2;
using PGQuestionPage1;
using PGSynopsisPage1;
using PGSettingsPage1;
using GarviViaCommonLogicDecl1;
using AIPortableTimer1;
using GarviViaCommonLogic1;
using PGSettingsLogic1;
using PGLocalizationConstManager1;
using PGAdManagerCommonLogic1;
using PGPurchasePageDecl1;
using AIPortableTextToSpeech1;

namespace PGDictionaryPage3
{
	public partial class UCDictionaryPage : APageContent, IChildObjectsDisposeMethod, IExceptionParametersProvider
	{
        #region Event handlers

        #region Test
        /// <summary>
        /// When an answer button is released, the background border returns to the unhighlighted
        /// default and any running highlight stops. The sender and chosen variant are passed to
        /// ExecMethod as named parameters alongside the work.
        /// </summary>
        private void Test_OnAnswerButtonRelease(ATestSkin iSender, SAnswerVariant iVariant)
        {
            this.ExecMethod(new object[, ] { { "iSender", iSender }, { "iVariant", iVariant } }, delegate
            {
                this.mclsBackground.BorderSet(BackgroundHighlightStatesEnum.UnHighlightedDefault);

				this.mclsBackground.HighlightStop();
            }); 
        }
        #endregion
        #region WordCard
        /// <summary>
        /// The card's say button speaks the current word through the same path as every other
        /// speech request, so the readiness and voice checks in CurrentWordSpeechExecute apply here
        /// too.
        /// </summary>
        private void WordCard_OnSayClick()
        {
            this.ExecMethod(delegate
            {
                this.CurrentWordSpeechExecute();
            });
        }
        /// <summary>
        /// Moving on stops any speech still playing, records the finished learning card, and then
        /// advances only if BeforeNextQuestionCheck allows it.
        /// </summary>
        private void WordCard_OnNextButtonClick()
        {
            this.ExecMethod(delegate
            {
                // Stopping first keeps the previous word's pronunciation from carrying over into
                // the next step.
                if (CTextToSpeech.IsReady && CTextToSpeech.IsSpeaking)
                {
                    CTextToSpeech.Stop();
                }

                // Only Learning words with both an answer and a statistics record are counted
                // here; the test types record their results elsewhere.
                if (this.mclsCurrentWord.Answer != null &&
                    this.mclsCurrentWord.WordMeaningStatistics != null &&
                    this.mclsCurrentWord.TestType == DictionaryTestTypesEnum.Learning)
                {
                    // Answers are keyed by answer ID, so pressing Next again on the same card
                    // neither raises WordCardCount a second time nor adds a duplicate key, which
                    // Dictionary.Add would reject.
                    if (!this.mdicUserAnswers.ContainsKey(this.mclsCurrentWord.Answer.ID))
                    {
                        // updating word meaning statistics
                        this.mclsCurrentWord.WordMeaningStatistics.WordCardCount += 1;
                        this.mclsCurrentWord.WordMeaningStatistics.State = LessonStatesEnum.Finished;
                        // updating test statistics
                        this.mclsCurrentWord.Answer.EndDate = DateTime.UtcNow;
                        // saving answer
                        this.mdicUserAnswers.Add(this.mclsCurrentWord.Answer.ID, this.mclsCurrentWord.Answer);
                    }
                }

                // If the check returns false, the statistics recorded above are kept but the page
                // stays on the current step.
                if (this.BeforeNextQuestionCheck())
                {
                    this.GoToNextStep(true);
                }
            });
        }
        #endregion

        /// <summary>
        /// The animation timer's finish event forwards to TestChangeAnimationFinish, which settles
        /// the final opacity and enabled states.
        /// </summary>
        private void TestChangeAnimationTimer_OnAnimationFinish(CAnimationTimer iSender, TimeSpan iElapsedTime)
        {
            this.ExecMethod(new object[, ] { { "iSender", iSender }, { "iElapsedTime", iElapsedTime } }, delegate
            {
                this.TestChangeAnimationFinish();
            });
        }
        /// <summary>
        /// Completes a transition: the control that showed the previous word is made transparent,
        /// disabled and hidden, and the current word's control is set fully opaque and enabled so
        /// it accepts input. Which control is used depends on the test type: a word card for
        /// Learning and WriteAndButtons, a test control for Buttons1, Buttons2 and Write.
        /// </summary>
        private void TestChangeAnimationFinish()
        {
            this.ExecMethod(delegate
            {
                if (this.mclsPreviousWord != null)
                {
                    if (this.mclsPreviousWord.TestType == DictionaryTestTypesEnum.Learning ||
                        this.mclsPreviousWord.TestType == DictionaryTestTypesEnum.WriteAndButtons)
                    {
                        this.mclsPreviousWordCard.Opacity = 0;
                        this.mclsPreviousWordCard.Enabled = false;
                        this.mclsPreviousWordCard.Visible = false;
                    }
                    else if (this.mclsPreviousWord.TestType == DictionaryTestTypesEnum.Buttons1 ||
                        this.mclsPreviousWord.TestType == DictionaryTestTypesEnum.Buttons2 ||
                        this.mclsPreviousWord.TestType == DictionaryTestTypesEnum.Write)
                    {
                        this.mclsPreviousTest.Opacity = 0;
                        this.mclsPreviousTest.Enabled = false;
                        this.mclsPreviousTest.Visible = false;
                    }

                    // Clearing the previous word means later animation ticks and finishes touch
                    // only the current control.
                    this.mclsPreviousWord = null;
                }

                // Only opacity and enabled are set for the current control; its visibility is not
                // changed here.
                if (this.mclsCurrentWord.TestType == DictionaryTestTypesEnum.Learning ||
                    this.mclsCurrentWord.TestType == DictionaryTestTypesEnum.WriteAndButtons)
                {
                    this.mclsCurrentWordCard.Opacity = 1;
                    this.mclsCurrentWordCard.Enabled = true;
                }
                else if (this.mclsCurrentWord.TestType == DictionaryTestTypesEnum.Buttons1 ||
                        this.mclsCurrentWord.TestType == DictionaryTestTypesEnum.Buttons2 ||
                        this.mclsCurrentWord.TestType == DictionaryTestTypesEnum.Write)
                {
                    this.mclsCurrentTest.Opacity = 1;
                    this.mclsCurrentTest.Enabled = true;
                }
            });
        }

        /// <summary>
        /// Each animation tick cross-fades the two controls from the same value. For example,
        /// iValue 0.25 puts the previous control at opacity 0.75 and the current one at 0.25. Once
        /// the previous word has been cleared, only the current control changes.
        /// </summary>
        private void TestChangeAnimationTimer_OnAnimationProcess(CAnimationTimer iSender, double iValue, TimeSpan iElapsedTime)
        {
            this.ExecMethod(new object[, ] { { "iSender", iSender }, { "iValue", iValue }, { "iElapsedTime", iElapsedTime } }, delegate
            {
                if (this.mclsPreviousWord != null)
                {
                    if (this.mclsPreviousWord.TestType == DictionaryTestTypesEnum.Learning ||
                        this.mclsPreviousWord.TestType == DictionaryTestTypesEnum.WriteAndButtons)
                    {
                        this.mclsPreviousWordCard.Opacity = 1 - iValue;
                    }
                    else if (this.mclsPreviousWord.TestType == DictionaryTestTypesEnum.Buttons1 ||
                        this.mclsPreviousWord.TestType == DictionaryTestTypesEnum.Buttons2 ||
                        this.mclsPreviousWord.TestType == DictionaryTestTypesEnum.Write)
                    {
                        this.mclsPreviousTest.Opacity = 1 - iValue;
                    }
                }

                if (this.mclsCurrentWord.TestType == DictionaryTestTypesEnum.Learning ||
                    this.mclsCurrentWord.TestType == DictionaryTestTypesEnum.WriteAndButtons)
                {
                    this.mclsCurrentWordCard.Opacity = iValue;
                }
                else if (this.mclsCurrentWord.TestType == DictionaryTestTypesEnum.Buttons1 ||
                    this.mclsCurrentWord.TestType == DictionaryTestTypesEnum.Buttons2 ||
                    this.mclsCurrentWord.TestType == DictionaryTestTypesEnum.Write)
                {
                    this.mclsCurrentTest.Opacity = iValue;
                }
            });
        }
        #endregion

        #region UserInterface

        /// <summary>
        /// Speaks the current word only when the text-to-speech engine is ready and a voice is
        /// available. Otherwise it shows the unavailable message and sets the flag recording that
        /// the message was shown.
        /// </summary>
        private void CurrentWordSpeechExecute()
		{
			this.ExecMethod(delegate
			{
                if (CTextToSpeech.IsReady && CTextToSpeech.IsVoiceAvailable)
                {
                    // Any utterance already playing is stopped first so the new one starts
                    // immediately instead of overlapping.
                    if (CTextToSpeech.IsSpeaking)
                    {
                        CTextToSpeech.Stop();
                    }

					this.AnswerSay(1);
                }
                else
                {
                    CMessageBoxProvider.TextToSpeechUnavailableMessageShow(null);
                    this.mblnTextToSpeechUnavailableMessabeShow = true;
                }
			});
		}

        /// <summary>
        /// Builds SWordCardData for a Learning or WriteAndButtons word and hands it to the given
        /// card. The work mode follows the test type: WriteAndButtons gives a remember/not-remember
        /// card and Learning gives a plain word card. For any other test type WorkMode keeps the
        /// default of a new SWordCardData.
        /// </summary>
        private void WordCardDataRefresh(SDictionaryWordInfo iWordInfo, AWordCardSkin iWordCard)
        {
            this.ExecMethod(new object[, ] { { "iWordInfo", iWordInfo }, { "iWordCard", iWordCard } }, delegate
            {
                SWordCardData vclsData = new SWordCardData();

                if (iWordInfo.TestType == DictionaryTestTypesEnum.WriteAndButtons)
                {
                    vclsData.WorkMode = WordCardWorkModesEnum.RememberNotRemember;
                }
                else if (iWordInfo.TestType == DictionaryTestTypesEnum.Learning)
                {
                    vclsData.WorkMode = WordCardWorkModesEnum.WordCard;
                }

                vclsData.WordDifinitions = iWordInfo.WordMeaning.Definition;

                // The picture is looked up in the application's picture table by the meaning's
                // PictureID, wrapped in SGuid; a meaning without a picture leaves PictureData
                // unset.
                if (iWordInfo.WordMeaning.PictureID != null)
                {
                    vclsData.PictureData = this.mclsSettings.ApplicationData.DictionaryPictures[new SGuid(iWordInfo.WordMeaning.PictureID.Value)].PictureData;
                }

                // Forms are added in the order of the meaning instance's WordForms list. Each
                // entry's WordFormID selects the full form from the meaning, and the entry's
                // Position is copied into the card data.
                using (List<SDictionaryWordFormIns>.Enumerator vclsEnumerator = iWordInfo.DictionaryWordMeaningIns.WordForms.GetEnumerator())
                {
                    while (vclsEnumerator.MoveNext())
                    {
                        SDictionaryWordFormIns vclsWordFormIns = vclsEnumerator.Current;
                        SDictionaryWordForm vclsWordForm = iWordInfo.WordMeaning.WordForms[vclsWordFormIns.WordFormID];

                        SWordCardWordFormData vclsCurrentFormData = new SWordCardWordFormData();

                        vclsCurrentFormData.WordFormID = vclsWordForm.ID.Value;
                        vclsCurrentFormData.OriginalValue = vclsWordForm.OriginalValue;
                        vclsCurrentFormData.Position = vclsWordFormIns.Position;
                        vclsCurrentFormData.Transcription = vclsWordForm.Transcription;
                        vclsCurrentFormData.Translation = vclsWordForm.FullTranslation;
                        vclsCurrentFormData.Type = vclsWordForm.Type;

                        vclsData.WordForms.Add(vclsCurrentFormData);

                        // The form whose ID equals the meaning's main form ID also becomes
                        // MainForm. That same object sits in WordForms, so the card sees one
                        // shared instance.
                        if (vclsWordForm.ID == iWordInfo.WordMeaning.MainForm.ID)
                        {
                            vclsData.MainForm = vclsCurrentFormData;
                        }
                    }
                }

                iWordCard.DataRefresh(vclsData);
            });
        }

        /// <summary>
        /// Builds STestData for a Buttons1, Buttons2 or Write word and applies it to iTest. It also
        /// maintains the caller's cached answer variants and letter variants, so later refreshes
        /// with iVariantsRefresh false can redraw the same choices. Once the answer has an end
        /// date, the result view is shown and both caches are emptied.
        /// </summary>
        private void TestDataRefresh(SDictionaryWordInfo iWordInfo, bool iVariantsRefresh, ATestSkin iTest, ref Dictionary<SAnswerVariant, Guid> ioAnswerVariants, ref List<SLetterVariant> ioLetterVariants)
        { 
            // Anonymous methods cannot capture ref parameters, so the references are copied into
            // locals, used inside the delegate, and written back after ExecMethod returns.
            Dictionary<SAnswerVariant, Guid> vdicAnswerVariants = ioAnswerVariants;
            List<SLetterVariant> vlstLetterVariants = ioLetterVariants;

            this.ExecMethod(new object[, ] { { "iWordInfo", iWordInfo }, { "iVariantsRefresh", iVariantsRefresh }, { "iTest", iTest }, { "ioAnswerVariants", ioAnswerVariants }, { "ioLetterVariants", ioLetterVariants } }, delegate
            {
                STestData vclsData = new STestData();

                vclsData.TestType = iWordInfo.TestType;

                // Buttons1 asks with the original word, while Buttons2 and Write ask with its
                // translation, so the answer has to be given in the other language.
                if (iWordInfo.TestType == DictionaryTestTypesEnum.Buttons1)
                {
                    vclsData.QuestionText = iWordInfo.WordForm.OriginalValue;
                }
                else if (iWordInfo.TestType == DictionaryTestTypesEnum.Buttons2 || iWordInfo.TestType == DictionaryTestTypesEnum.Write)
                {
                    vclsData.QuestionText = iWordInfo.WordForm.FullTranslation;
                }

                // In Exam mode, Buttons answers map to Correct, Wrong when an answer word form was
                // chosen, or NotAnswered otherwise. In any other work mode every branch gives
                // Correct, so a mistake is never shown as Wrong there.
                if (iWordInfo.TestType == DictionaryTestTypesEnum.Buttons1 || iWordInfo.TestType == DictionaryTestTypesEnum.Buttons2)
                {
                    if (iWordInfo.Answer.IsAnswerCorrect)
                    {
                        vclsData.AnswerState = AnswerStatesEnum.Correct;
                    }
                    else if (iWordInfo.Answer.AnswerWordFormID != null)
                    {
                        if (this.mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Exam)
                        {
                            vclsData.AnswerState = AnswerStatesEnum.Wrong;
                        }
                        else
                        {
                            vclsData.AnswerState = AnswerStatesEnum.Correct;
                        }
                    }
                    else
                    {
                        if (this.mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Exam)
                        {
                            vclsData.AnswerState = AnswerStatesEnum.NotAnswered;
                        }
                        else
                        {
                            vclsData.AnswerState = AnswerStatesEnum.Correct;
                        }
                    }
                }
                else if (iWordInfo.TestType == DictionaryTestTypesEnum.Write)
                {
                    if (iWordInfo.Answer.IsAnswerCorrect)
                    {
                        vclsData.AnswerState = AnswerStatesEnum.Correct;
                    }
                    else if (iWordInfo.Answer.EndDate != null)
                    {
                        if (this.mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Exam)
                        {
                            vclsData.AnswerState = AnswerStatesEnum.Wrong;
                        }
                        else
                        {
                            vclsData.AnswerState = AnswerStatesEnum.Correct;
                        }
                    }
                    else
                    {
                        if (this.mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Exam)
                        {
                            vclsData.AnswerState = AnswerStatesEnum.NotAnswered;
                        }
                        else
                        {
                            vclsData.AnswerState = AnswerStatesEnum.Correct;
                        }
                    }
                }

                if (iWordInfo.TestType == DictionaryTestTypesEnum.Buttons1 || iWordInfo.TestType == DictionaryTestTypesEnum.Buttons2)
                {
                    // A finished Buttons question shows the tested form by its TestWordFormID,
                    // taken from the settings' word form table: its translation for Buttons1 and
                    // its original for Buttons2, the opposite side from the question text.
                    if (iWordInfo.Answer.EndDate != null)
                    {
                        SDictionaryWordForm vclsAnswerWordForm = this.mclsSettings.DictionaryWordForms[iWordInfo.Answer.TestWordFormID.Value];

                        if (iWordInfo.TestType == DictionaryTestTypesEnum.Buttons1)
                        {
                            vclsData.AnswerText = vclsAnswerWordForm.FullTranslation;
                        }
                        else if (iWordInfo.TestType == DictionaryTestTypesEnum.Buttons2)
                        {
                            vclsData.AnswerText = vclsAnswerWordForm.OriginalValue;
                        }
                    }
                    else
                    {
                        vclsData.AnswerText = null;
                    }
                }
                else if (iWordInfo.TestType == DictionaryTestTypesEnum.Write)
                {
                    // For Write, the typed text is shown unchanged in Exam mode, when nothing has
                    // been typed, or while it is still a prefix of the correct word. Note that
                    // StartsWith on an empty string is always true.
                    if (this.mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Exam || iWordInfo.CurrentAnswerText == null ||
                        iWordInfo.WordForm.OriginalValue.StartsWith(iWordInfo.CurrentAnswerText))
                    {
                        vclsData.AnswerText = iWordInfo.CurrentAnswerText;
                    }
                    else
                    {
                        // Outside Exam mode a mistyped last letter is dropped from the displayed
                        // text. For example, with correct word "went" and typed "wex", the text
                        // shown is "we".
                        vclsData.AnswerText = iWordInfo.CurrentAnswerText.Substring(0, iWordInfo.CurrentAnswerText.Length - 1);
                    }
                }

                if (iWordInfo.WordMeaning.PictureID != null)
                {
                    vclsData.PictureData = this.mclsSettings.ApplicationData.DictionaryPictures[new SGuid(iWordInfo.WordMeaning.PictureID.Value)].PictureData;
                }

                // This choice is made by whether the current word's answer has an end date. In
                // ControlsDataRefresh the current word is also the one passed in, so both refer to
                // the same answer.
                if (this.mclsCurrentWord.Answer.EndDate != null)
                {
                    vclsData.CheckResultShow = true;

                    // The result view lists the main form first, then every other form of the
                    // meaning in instance order with its Position; the main form is skipped in the
                    // loop so it does not appear twice.
                    vclsData.MainForm = new SWordCardWordFormData();
                    vclsData.MainForm.OriginalValue = iWordInfo.WordMeaning.MainForm.OriginalValue;
                    vclsData.MainForm.Transcription = iWordInfo.WordMeaning.MainForm.Transcription;
                    vclsData.MainForm.Translation = iWordInfo.WordMeaning.MainForm.FullTranslation;
                    vclsData.MainForm.Type = iWordInfo.WordMeaning.MainForm.Type;

                    using (List<SDictionaryWordFormIns>.Enumerator vclsEnumerator = iWordInfo.DictionaryWordMeaningIns.WordForms.GetEnumerator())
                    {
                        while (vclsEnumerator.MoveNext())
                        {
                            SDictionaryWordFormIns vclsWordFormIns = vclsEnumerator.Current;

                            if (vclsWordFormIns.WordFormID != iWordInfo.WordMeaning.MainForm.ID)
                            {
                                SDictionaryWordForm vclsSecondForm = iWordInfo.WordMeaning.WordForms[vclsWordFormIns.WordFormID];

                                SWordCardWordFormData vclsSecondFormData = new SWordCardWordFormData();
                                vclsSecondFormData.OriginalValue = vclsSecondForm.OriginalValue;
                                vclsSecondFormData.Position = vclsWordFormIns.Position;
                                vclsSecondFormData.Transcription = vclsSecondForm.Transcription;
                                vclsSecondFormData.Translation = vclsSecondForm.FullTranslation;
                                vclsSecondFormData.Type = vclsSecondForm.Type;

                                vclsData.WordForms.Add(vclsSecondFormData);
                            }
                        }
                    }

                    // Continue buttons are shown only when the user has not turned on automatic
                    // moving to the next task; otherwise ButtonsShow keeps its default.
                    if (!this.mclsSettings.ApplicationData.CurrentUser.AutoGoToNextTask)
                    {
                        vclsData.ButtonsShow = true;
                    }

                    vclsData.Transcription = iWordInfo.WordForm.Transcription;
                    // The variant caches are cleared because this question is finished, so the
                    // next unfinished question builds new choices instead of reusing these.
                    vclsData.VariantsNeedRefresh = true;

                    vdicAnswerVariants.Clear();
                    vlstLetterVariants.Clear();
                }
                else
                {
                    vclsData.CheckResultShow = false;

                    vclsData.ButtonsShow = false;

                    vclsData.Transcription = null;

                    // A full refresh builds new choices. For Buttons, the cache is emptied and
                    // refilled by AnswerVariantsGet, which also supplies the list shown. For
                    // Write, a new letter list replaces the cached one, and the write-back after
                    // ExecMethod stores it in the caller's field.
                    if (iVariantsRefresh)
                    {
                        vclsData.VariantsNeedRefresh = true;

                        if (iWordInfo.TestType == DictionaryTestTypesEnum.Buttons1 || iWordInfo.TestType == DictionaryTestTypesEnum.Buttons2)
                        {
                            vdicAnswerVariants.Clear();
                            this.AnswerVariantsGet(iWordInfo, out vclsData.AnswerVariants, ref vdicAnswerVariants);
                        }
                        else if (iWordInfo.TestType == DictionaryTestTypesEnum.Write)
                        {
                            // clear previous variants for better animation
                            if (iWordInfo.CurrentAnswerText == null || iWordInfo.CurrentAnswerText.Length == 0)
                            {
                                // Nothing typed yet means this is the start of the word, so the
                                // control is told to drop the old letters before showing the new
                                // set.
                                vclsData.ClearPreviousLetterVariants = true;
                            }

                            vclsData.LetterVariants = this.LetterVariantsGet(iWordInfo);
                            vlstLetterVariants = vclsData.LetterVariants;
                        }
                    }
                    else
                    {
                        // Without a refresh the cached choices are shown again. Buttons variants
                        // are rebuilt as a list of the cached dictionary's keys, and Write reuses
                        // the cached letter list itself.
                        vclsData.VariantsNeedRefresh = false;
                        
                        if (iWordInfo.TestType == DictionaryTestTypesEnum.Buttons1 || iWordInfo.TestType == DictionaryTestTypesEnum.Buttons2)
                        {
                            vclsData.AnswerVariants = new List<SAnswerVariant>(vdicAnswerVariants.Keys);
                        }
                        else if (iWordInfo.TestType == DictionaryTestTypesEnum.Write)
                        {
                            vclsData.LetterVariants = vlstLetterVariants;
                        }
                    }

                    if (iWordInfo.TestType == DictionaryTestTypesEnum.Write)
                    {
                        // Letter colour hints appear only in Learning mode and are turned off in
                        // Exam mode; any other work mode leaves the flag at its default.
                        if (this.mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Learning)
                        {
                            vclsData.LetterVariantsColorMark = true;
                        }
                        else if (this.mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Exam)
                        {
                            vclsData.LetterVariantsColorMark = false;
                        }
                    }
                }

                iTest.DataRefresh(vclsData);
            });

            ioAnswerVariants = vdicAnswerVariants;
            ioLetterVariants = vlstLetterVariants;
        }

        /// <summary>
        /// Maps a word form type to the fixed English caption for its slot, numbered within its
        /// group of verb, adjective or noun forms. PastParticiple and AlternativePastForm share the
        /// third verb slot, and any other type returns null.
        /// </summary>
        private string WordFormCaptionGet(WordFormTypesEnum iWordFormType)
        {
            return this.ExecFunction<string>(new object[, ] { { "iWordFormType", iWordFormType } }, delegate
            {
                if (iWordFormType == WordFormTypesEnum.Infinitive)
                {
                    return "1. INFINITIVE";
                }
                else if (iWordFormType == WordFormTypesEnum.PastSimple)
                {
                    return "2. PAST";
                }
                else if (iWordFormType == WordFormTypesEnum.PastParticiple || iWordFormType == WordFormTypesEnum.AlternativePastForm)
                {
                    return "3. PERFECT";
                }
                else if (iWordFormType == WordFormTypesEnum.Positive)
                {
                    return "1. POSITIVE";
                }
                else if (iWordFormType == WordFormTypesEnum.Comparative)
                {
                    return "2. COMPARATIVE";
                }
                else if (iWordFormType == WordFormTypesEnum.Superlative)
                {
                    return "3. SUPERLATIVE";
                }
                else if (iWordFormType == WordFormTypesEnum.Single)
                {
                    return "1. SINGLE";
                }
                else if (iWordFormType == WordFormTypesEnum.Plural)
                {
                    return "2. PLURAL";
                }
                else
                {
                    return null;
                }
            });
        }
        #endregion

        #region PageContent

        /// <summary>
        /// Refreshes the whole page for the current word: progress value, the left, centre and
        /// right toolbars, then the word card or test control chosen by test type. iButtonsRefresh
        /// is passed on as TestDataRefresh's iVariantsRefresh, so false redraws the cached answer
        /// choices instead of making new ones.
        /// </summary>
        private void ControlsDataRefresh(bool iButtonsRefresh)
		{
            this.ExecMethod(new object[, ] { { "iButtonsRefresh", iButtonsRefresh } }, delegate
            {
                SProgressSkinData vclsData = this.ProgressValueCalculate();

                this.mclsProgress.ProgressValueSet(vclsData);

                this.LeftToolbarRefresh();
                // The centre toolbar may be absent, so it is refreshed only when present; the left
                // and right toolbars are always refreshed.
                if (this.mclsCenterToolbar != null)
                {
                    this.CenterToolbarRefresh();
                }
                this.RightToolbarRefresh();

                if (this.mclsCurrentWord.TestType == DictionaryTestTypesEnum.Learning ||
                    this.mclsCurrentWord.TestType == DictionaryTestTypesEnum.WriteAndButtons)
                {
                    this.WordCardDataRefresh(this.mclsCurrentWord, this.mclsCurrentWordCard);
                }
                if (this.mclsCurrentWord.TestType == DictionaryTestTypesEnum.Buttons1 ||
                    this.mclsCurrentWord.TestType == DictionaryTestTypesEnum.Buttons2 ||
                    this.mclsCurrentWord.TestType == DictionaryTestTypesEnum.Write)
                {
                    // The current-variant fields are passed by ref because TestDataRefresh can
                    // replace the letter list and clears both caches once an answer is finished.
                    this.TestDataRefresh(this.mclsCurrentWord, iButtonsRefresh, this.mclsCurrentTest, ref this.mdicCurrentAnswerVariants, ref this.mlstCurrentLetterVariants);
                }
            });
        }

        /// <summary>
        /// Rebuilds the central toolbar from the purchase check result and shows it with the
        /// DictionaryPuzzle button type.
        /// </summary>
        private void CenterToolbarRefresh()
        {
            this.ExecMethod(delegate
            {
                CPurchaseLogic vclsPurchaseLogic = CPurchaseLogic.Current;
                // Whether the central toolbar's functionality is purchased for this content
                // decides the settings it is built with: without lesson data the content is a
                // dictionary course, checked as the root page's gate checks it.
                SFunctionalityTypeCheckResult vclsFunctionalityTypeCheckResult = vclsPurchaseLogic.FunctionalityTypeCheck(this.mclsSettings.DictionaryLessonData == null ? PurchaseFunctionalityTypesEnum.ContentDictionaryPage : PurchaseFunctionalityTypesEnum.CentralToolbar, this.mclsSettings.ContentShortID, null, false);

                // The settings combine application data, the content's short ID and the
                // functionality check result, so what the toolbar shows depends on the check
                // above.
                SPageCaptionToolbarSkinSettings vclsToolbarSettings = CPolyglotCommonLogic.CentralToolbarSettingsGet(this.mclsSettings.ApplicationData,
                    this.mclsSettings.ContentShortID, vclsFunctionalityTypeCheckResult, PageCaptionToolbarButtonTypesEnum.DictionaryPuzzle);

                // The toolbar is made visible before the settings are applied, so it is shown even
                // when it was hidden before this refresh.
                this.mclsCenterToolbar.Visible = true;
                this.mclsCenterToolbar.SettingsApply(vclsToolbarSettings);
            });
        }

        #endregion
    }
}
