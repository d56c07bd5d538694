/*
 * Builds the caption toolbars, the letter choices, the answer buttons and the progress data for a
 * dictionary training page. It also routes toolbar clicks, a timer expiry and a text-to-speech
 * timeout to navigation or to the next step. LetterVariantsGet and AnswerVariantsGet both read the
 * SDictionaryWordInfo of the current task, and the letter method stores its random distractor
 * letters back into that object so later calls for the same word reuse them. Answer buttons come
 * from the tested word form, a sibling form of the same meaning and forms of other dictionary
 * meanings, and a caller-supplied dictionary records which word form each button stands for. Every
 * method wraps its body in the same BeforeBodyProcess/AfterBodyProcess pair, so an exception is
 * caught and handed to CExceptionService instead of leaving the body directly.
 */
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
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
using System.Linq;
using AIPortableTextToSpeech1;
using AIPortableTimer1;

namespace PGDictionaryPage3
{
    public partial class UCDictionaryPage : APageContent, IChildObjectsDisposeMethod, IExceptionParametersProvider
    {
        /// <summary>
        /// Инициализирует содержимое левого тулбара.
        /// </summary>
        private void LeftToolbarRefresh()
        {
            IExceptionHandle clsExceptionHandle = this;
            // This method has no arguments to log, so the table stays null; methods with arguments
            // fill one name/value row per argument for AfterBodyProcess.
            object[,] arrParameters = null;
            Type clsType = typeof(UCDictionaryPage);
            string strMethodName = "LeftToolbarRefresh()";
            Exception clsException = null;
            CException clsParentException = null;
            CException clsCurrentException = null;

            try
            {
                // BeforeBodyProcess runs inside the try, so a failure there is caught and reported
                // through AfterBodyProcess too, with the SystemLogWriteOnly handling type used by
                // the helper methods in this file.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemLogWriteOnly, clsExceptionHandle, clsType, strMethodName, ref clsCurrentException);

                // A fresh settings object is built on each call and applied whole, so the toolbar
                // ends up with exactly the buttons added below, in place of whatever it showed
                // before.
                SPageCaptionToolbarSkinSettings clsNewToolbarSettings = new SPageCaptionToolbarSkinSettings();

                SPageCaptionToolbarButtonSkinSettings clsButtonSettings;

                clsButtonSettings = new SPageCaptionToolbarButtonSkinSettings();
                // Position takes the count before the Add, which gives 0-based positions in
                // insertion order; the single GoMainPage button gets 0.
                clsButtonSettings.Position = clsNewToolbarSettings.Buttons.Count;
                clsButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.GoMainPage;
                clsNewToolbarSettings.Buttons.Add(clsButtonSettings);

                mclsLeftToolbar.SettingsApply(clsNewToolbarSettings);

            }
            catch(Exception e)
            {
                // The catch only stores the exception; AfterBodyProcess below runs whether or not
                // the body failed and decides how the stored exception is handled.
                clsException = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemLogWriteOnly, clsExceptionHandle, clsException, clsCurrentException, arrParameters, clsParentException);
        }

        /// <summary>
        /// Инициализирует содержимое правого тулбара.
        /// </summary>
        private void RightToolbarRefresh()
        {
            IExceptionHandle clsExceptionHandle = this;
            object[,] arrParameters = null;
            Type clsType = typeof(UCDictionaryPage);
            string strMethodName = "RightToolbarRefresh()";
            Exception clsException = null;
            CException clsParentException = null;
            CException clsCurrentException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemLogWriteOnly, clsExceptionHandle, clsType, strMethodName, ref clsCurrentException);

                SPageCaptionToolbarButtonSkinSettings clsButtonSettings;
                // Same scheme as the left toolbar: a new settings object holding one button, here
                // the settings-page button at Position 0.
                SPageCaptionToolbarSkinSettings clsNewToolbarSettings = new SPageCaptionToolbarSkinSettings();



                #region Кнопка "Настройки"

                clsButtonSettings = new SPageCaptionToolbarButtonSkinSettings();
                clsButtonSettings.Position = clsNewToolbarSettings.Buttons.Count;
                clsButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.SettingsPage;
                clsNewToolbarSettings.Buttons.Add(clsButtonSettings);

                #endregion

                // Applying the new object replaces the right toolbar's previous button set.
                mclsRightToolbar.SettingsApply(clsNewToolbarSettings);
            }
            catch(Exception e)
            {
                clsException = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemLogWriteOnly, clsExceptionHandle, clsException, clsCurrentException, arrParameters, clsParentException);
        }



        /// <summary>
        /// Формирует список вариантов букв для текущего состояния ответа.
        /// </summary>
        /// <returns></returns>
        private List<SLetterVariant> LetterVariantsGet(SDictionaryWordInfo iWordInfo)
        {
            IExceptionHandle clsExceptionHandle = this;
            // One row per argument, with the name in column 0 and the value in column 1, so
            // AfterBodyProcess can log the word info if the body fails.
            object[,] arrParameters = new object[1, 2];
            arrParameters[0, 0] = "iWordInfo";
            arrParameters[0, 1] = iWordInfo;
            Type clsType = typeof(UCDictionaryPage);
            string strMethodName = "LetterVariantsGet(PGDictionaryPage3.SDictionaryWordInfo)";
            Exception clsException = null;
            CException clsParentException = null;
            CException clsCurrentException = null;

            // Stays null if the try fails before the list is created; if it fails later, the
            // caller gets the partly filled list.
            List<SLetterVariant> lstResult = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemLogWriteOnly, clsExceptionHandle, clsType, strMethodName, ref clsCurrentException);

                lstResult = new List<SLetterVariant>();


                // Letters keep their original case for display; lowercase copies are used only as
                // keys in the duplicate check below.
                char[] arrWordLetters = iWordInfo.WordForm.OriginalValue.ToCharArray();

                // The number of characters typed so far is also the index of the next letter the
                // user must pick; null answer text counts as nothing typed, index 0.
                int intCurrentLetterTyped = 0;
                if(iWordInfo.CurrentAnswerText != null)
                {
                    intCurrentLetterTyped = iWordInfo.CurrentAnswerText.Length;
                }

                // Keys are lowercase, so each letter appears once whatever its case; for example,
                // "A" in the word blocks a later "a".
                HashSet<string> hstAddedLetterVariants = new HashSet<string>();
                string strLetter;
                string strLowercaseLetter;
                SLetterVariant clsLetter;

                #region Формирование списка вариантов букв, идущих подряд

                // Forward pass from the next required letter to the end of the word. For "apple"
                // with "ap" typed: i=2 'p' becomes Correct, i=3 'l' becomes CorrectOnNextSteps
                // with priority 3-2-1=0, and i=4 'e' gets priority 1.
                for(int i = intCurrentLetterTyped; i <= arrWordLetters.Length - 1;i++)
                {
                    strLetter = arrWordLetters[i].ToString();
                    strLowercaseLetter = strLetter.ToLower();

                    // Only the first occurrence of a letter at or after the cursor is added, so a
                    // repeated letter keeps the type and priority of its nearest position.
                    if(!hstAddedLetterVariants.Contains(strLowercaseLetter))
                    {
                        clsLetter = new SLetterVariant();
                        clsLetter.LetterValue = strLetter;
                        // A space in a multi-word value is also offered as a variant and flagged
                        // by IsSpace.
                        if(strLetter == " ")
                        {
                            clsLetter.IsSpace = true;
                        }

                        //Буква в ответе будет для пользователя отмечена как исходный вариант. Если пользователь начинал вводить ответ, то будет заранее отмечен символ слова, которые равны.
                        if(i == intCurrentLetterTyped)
                        {
                            //Это символ для первого ввода, поэтому выбор этого варианта сразу делает его правильным.
                            clsLetter.Type = LetterVariantTypesEnum.Correct;
                        }
                        else
                        {
                            //Если выбор будет произведён для ввода это должен быть следующий символ, поэтому этот вариант может выводиться на экран с большим приоритетом.
                            clsLetter.Type = LetterVariantTypesEnum.CorrectOnNextSteps;
                            //Приоитетным вариантом будет вариант с номером символа, который пользователь должен набрать следующим.
                            clsLetter.Priority = i - intCurrentLetterTyped - 1;
                        }

                        hstAddedLetterVariants.Add(strLowercaseLetter);

                        lstResult.Add(clsLetter);
                    }
                }

                #endregion

                #region Формирование списка вариантов букв, которые идут в обратном порядке

                // Backward pass over the already typed part, nearest letter first; letters the
                // forward pass already added are skipped. For "apple" with "ap" typed, i=1 'p' is
                // skipped and i=0 'a' gets CorrectOnPreviousSteps with priority 2-1-0=1.
                for(int i = intCurrentLetterTyped - 1; i >= 0;i--)
                {
                    strLetter = arrWordLetters[i].ToString();
                    strLowercaseLetter = strLetter.ToLower();

                    if(!hstAddedLetterVariants.Contains(strLowercaseLetter))
                    {
                        clsLetter = new SLetterVariant();
                        clsLetter.LetterValue = strLetter;
                        if(strLetter == " ")
                        {
                            clsLetter.IsSpace = true;
                        }
                        clsLetter.Type = LetterVariantTypesEnum.CorrectOnPreviousSteps;
                        // Priority grows with the distance back from the cursor, so the letter
                        // typed last gets 0.
                        clsLetter.Priority = intCurrentLetterTyped - 1 - i;

                        hstAddedLetterVariants.Add(strLowercaseLetter);

                        lstResult.Add(clsLetter);
                    }
                }

                #endregion


                #region Добавление в конец списка букв, которые повторяются несколько раз и символов, которые не встречаются в ответе - отвлекающие буквы

                // Distractors are created only while the word's list is empty and are stored on
                // iWordInfo, so later calls for the same word reuse the same shuffled letters and
                // priorities instead of shuffling again.
                if(iWordInfo.AdditionalLetterVariants.Count == 0)
                {
                    // The 26 lowercase Latin letters, shuffled with the page's shared mclsRandom.
                    char[] arrLetters = "qwertyuiopasdfghjklzxcvbnm".ToCharArray();
                    foreach (char chLetter in CPolyglotCommonLogic.RandomArrangeElementsGet(mclsRandom,arrLetters))
                    {
                        strLetter = chLetter.ToString();
                        strLowercaseLetter = strLetter.ToLower();

                        clsLetter = new SLetterVariant();
                        clsLetter.LetterValue = strLetter;
                        clsLetter.Type = LetterVariantTypesEnum.Incorrect;
                        // The count is taken before the Add, so priorities run from 100 to 125 in
                        // shuffled order. For words shorter than 100 characters these are
                        // numerically greater than any priority given to a word letter.
                        clsLetter.Priority = 100 + iWordInfo.AdditionalLetterVariants.Count;
                        //Символы добавляем в строчном варианте, так как во время выполнения проверяем ответ пользователя так, чтобы игнорировать регистр.
                        iWordInfo.AdditionalLetterVariants.Add(clsLetter);
                    }
                }


                // Runs on every call, with a new or reused list alike. A distractor is dropped
                // when its letter is already in the result; for "apple", the distractors a, p, l
                // and e are skipped.
                foreach (SLetterVariant clsLetterVariant in iWordInfo.AdditionalLetterVariants)
                {
                    if(!hstAddedLetterVariants.Contains(clsLetterVariant.LetterValue))
                    {
                        hstAddedLetterVariants.Add(clsLetterVariant.LetterValue);
                        lstResult.Add(clsLetterVariant);
                    }
                }

                #endregion

            }
            catch(Exception e)
            {
                clsException = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemLogWriteOnly, clsExceptionHandle, clsException, clsCurrentException, arrParameters, clsParentException);

            // Returned after AfterBodyProcess, so on failure the caller receives null or a partial
            // list.
            return lstResult;
        }

        /// <summary>
        /// Формирует варианты ответов.
        /// </summary>
        /// <param name="oAnswerVariants"></param>
        private void AnswerVariantsGet(SDictionaryWordInfo iWordInfo, out List<SAnswerVariant> oAnswerVariants, ref Dictionary<SAnswerVariant,Guid> ioWordFormsByAnswerVariant)
        {
            IExceptionHandle clsExceptionHandle = this;
            // Rows for the two input arguments; the out parameter is not logged.
            object[,] arrParameters = new object[2, 2];
            arrParameters[0, 0] = "iWordInfo";
            arrParameters[0, 1] = iWordInfo;
            arrParameters[1, 0] = "ioWordFormsByAnswerVariant";
            arrParameters[1, 1] = ioWordFormsByAnswerVariant;
            Type clsType = typeof(UCDictionaryPage);
            string strMethodName = "AnswerVariantsGet(PGDictionaryPage3.SDictionaryWordInfo, System.Collections.Generic.List<PGDictionaryPage3.SAnswerVariant>, System.Collections.Generic.Dictionary<PGDictionaryPage3.SAnswerVariant, System.Guid>)";
            Exception clsException = null;
            CException clsParentException = null;
            CException clsCurrentException = null;

            // Assigned before the try so the out parameter is set even if the body throws early;
            // it stays null if the failure comes before the list is created.
            oAnswerVariants = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemLogWriteOnly, clsExceptionHandle, clsType, strMethodName, ref clsCurrentException);

                oAnswerVariants = new List<SAnswerVariant>();

                //Количество кнопок, которые будут отображены на экране.
                int intVisibleAnswerVariantsCount = 0;

                // Duplicates are blocked two ways: by word form ID, and by caption text, since
                // different forms can share the same caption.
                HashSet<Guid> hstDictionaryWordFormsIDs = new HashSet<Guid>();
                HashSet<string> hstAddedAnswersCaptions = new HashSet<string>();

                #region Кнопка с правильным ответом

                // The button for the tested word form, which is always the first one added.
                SAnswerVariant clsEvveVo = new SAnswerVariant();

                // Only Mode1 and Mode2 set a type here; any other work mode leaves VariantType at
                // its default.
                if(mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Mode1)
                {
                    //В первом режиме кнопка с правильным ответом обычного типа.
                    clsEvveVo.VariantType = AnswerButtonTypesEnum.Normal;
                }
                else if(mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Mode2)
                {
                    //Во втором режиме кнопка с правильным ответом типа Эхо.
                    clsEvveVo.VariantType = AnswerButtonTypesEnum.Echo;
                }


                // Only this button is marked required; every other button sets IsRequired to
                // false.
                clsEvveVo.IsRequired = true;

                // ExplainByWord shows a translation, preferring the short one and falling back to
                // the full one when the short one is null or whitespace. FillSkippedLetters shows
                // the original word. For any other test type Caption is left unset.
                if(iWordInfo.TestType == DictionaryTestTypesEnum.ExplainByWord)
                {
                    clsEvveVo.Caption = iWordInfo.WordForm.ShortTranslation;
                    if(string.IsNullOrWhiteSpace(clsEvveVo.Caption))
                    {
                        clsEvveVo.Caption = iWordInfo.WordForm.FullTranslation;
                    }
                }
                else if(iWordInfo.TestType == DictionaryTestTypesEnum.FillSkippedLetters)
                {
                    clsEvveVo.Caption = iWordInfo.WordForm.OriginalValue;
                }
                // The evvevo is placed first. Its position changes only when the list is
                // shuffled at the end.
                clsEvveVo.Position = 0;

                oAnswerVariants.Add(clsEvveVo);
                // The map is keyed by the variant object itself and filled with Add, so the caller
                // must pass an existing dictionary. Entries from earlier calls are not removed
                // here.
                ioWordFormsByAnswerVariant.Add(clsEvveVo, iWordInfo.WordForm.ID.Value);
                hstDictionaryWordFormsIDs.Add(iWordInfo.WordForm.ID.Value);
                hstAddedAnswersCaptions.Add(clsEvveVo.Caption);

                #endregion
                // The correct button counts toward ChoiceButtonsMaxCount like every other button.
                intVisibleAnswerVariantsCount++;

                #region Ответы из того же перевода, но менее тренироанные ответы

                // Sibling forms are offered only in FillSkippedLetters tests. The candidates are
                // the trained (IsTrain) forms of the same meaning other than the tested one, in
                // shuffled order.
                if(iWordInfo.TestType == DictionaryTestTypesEnum.FillSkippedLetters)
                {
                    List<SDictionaryWordFormIns> lstDictionaryWordForms = new List<SDictionaryWordFormIns>();
                    foreach (SDictionaryWordFormIns clsDictionaryWordForm in iWordInfo.DictionaryWordMeaningIns.WordForms)
                    {
                        if(clsDictionaryWordForm.IsTrain && !hstDictionaryWordFormsIDs.Contains(clsDictionaryWordForm.WordFormID.Value))
                        {
                            lstDictionaryWordForms.Add(clsDictionaryWordForm);
                        }
                    }
                    lstDictionaryWordForms = CPolyglotCommonLogic.RandomArrangeElementsGet(mclsRandom, lstDictionaryWordForms);

                    int intVariantsFromTheSameTranslation = 0;
                    // At most one sibling is added: the loop breaks as soon as one is added, or
                    // earlier if the button limit is reached. A sibling whose caption is already
                    // shown is skipped and the next candidate is tried.
                    foreach (SDictionaryWordFormIns clsDictionaryWordForm in lstDictionaryWordForms)
                    {
                        SDictionaryWordForm clsDictionaryWordForm2 = mclsSettings.DictionaryWordForms[clsDictionaryWordForm.WordFormID.Value];


                        string strVariantCaption = null;
                        if(iWordInfo.TestType == DictionaryTestTypesEnum.ExplainByWord)
                        {
                            strVariantCaption = clsDictionaryWordForm2.ShortTranslation;
                            if(string.IsNullOrWhiteSpace(strVariantCaption))
                            {
                                strVariantCaption = clsDictionaryWordForm2.FullTranslation;
                            }
                        }
                        else if(iWordInfo.TestType == DictionaryTestTypesEnum.FillSkippedLetters)
                        {
                            strVariantCaption = clsDictionaryWordForm2.OriginalValue;
                        }
                        if(!hstAddedAnswersCaptions.Contains(strVariantCaption))
                        {
                            SAnswerVariant clsAnswer = new SAnswerVariant();
                            clsAnswer.Caption = strVariantCaption;
                            // Position takes the count before the Add, so positions run 0, 1, 2 in
                            // insertion order until the final shuffle.
                            clsAnswer.Position = oAnswerVariants.Count;
                            // In Mode1 the other buttons get Undefined, unlike Normal for the
                            // correct one; in Mode2 every button is Echo.
                            if(mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Mode1)
                            {
                                clsAnswer.VariantType = AnswerButtonTypesEnum.Undefined;
                            }
                            else if(mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Mode2)
                            {
                                clsAnswer.VariantType = AnswerButtonTypesEnum.Echo;
                            }
                            clsAnswer.IsRequired = false;

                            oAnswerVariants.Add(clsAnswer);
                            ioWordFormsByAnswerVariant.Add(clsAnswer, clsDictionaryWordForm2.ID.Value);
                            hstDictionaryWordFormsIDs.Add(clsDictionaryWordForm2.ID.Value);
                            hstAddedAnswersCaptions.Add(clsAnswer.Caption);
                            intVisibleAnswerVariantsCount++;
                            intVariantsFromTheSameTranslation++;
                        }

                        // With ChoiceButtonsMaxCount of 2, for example, the correct button plus
                        // one sibling already fills the limit and stops the loop.
                        if((intVariantsFromTheSameTranslation >= 1) || (intVisibleAnswerVariantsCount >= mclsSettings.ApplicationData.ChoiceButtonsMaxCount))
                        {
                            break;
                        }
                    }
                }

                #endregion


                // Distractors from other meanings are added only if slots remain. With a limit of
                // 4, the correct button and one sibling leave two slots.
                if(intVisibleAnswerVariantsCount < mclsSettings.ApplicationData.ChoiceButtonsMaxCount)
                {
                    //Получаем слово из набора синонимов для данного значения слова.
                    List<SSynonymSet> lstSynonymSets = null;
                    // TryGetValue leaves the list null when no synonym sets are recorded for the
                    // tested meaning.
                    mdicSynonymSets.TryGetValue(iWordInfo.WordMeaning.ID.Value, out lstSynonymSets);

                    #region Формирование списка ID значений словаря, которые уже используется для словарных статей (в нём нет синонимов перевода для того значения слова, которое тренируется в данном тесте)

                    // Every meaning ID from the synonym sets of the tested meaning, so synonyms
                    // are never offered as wrong answers. With no sets the ID set is empty and
                    // this step excludes nothing; only the word form and caption checks remain.
                    HashSet<SGuid> hstDictionaryWordMeaningsIDs = new HashSet<SGuid>();
                    if(lstSynonymSets != null)
                    {
                        foreach (SSynonymSet clsSynonymSet in lstSynonymSets)
                        {
                            hstDictionaryWordMeaningsIDs.UnionWith(clsSynonymSet.WordMeaningIDs);
                        }
                    }

                    #endregion

                    //Формируем список варкантов а словарной статьи для формирования ответа. Формирует в цикле, так как могут быть варианты с повторением на основании разных логических условий.
                    List<Guid> lstWordFormsIDs = new List<Guid>();
                    // Scans every meaning in DictionaryData. For each meaning, FillSkippedLetters
                    // takes every form not yet used, while other test types take only the
                    // meaning's main form.
                    foreach (SDictionaryWordMeaningIns clsDictionaryWordMeaning in mclsSettings.DictionaryData.WordMeanings.Values)
                    {
                        if(!hstDictionaryWordMeaningsIDs.Contains(clsDictionaryWordMeaning.WordMeaningID))
                        {
                            SDictionaryWordMeaning clsDictionaryWordMeaning2 = mclsSettings.DictionaryWordMeanings[clsDictionaryWordMeaning.WordMeaningID];
                            foreach (SDictionaryWordFormIns clsDictionaryWordForm in clsDictionaryWordMeaning.WordForms)
                            {
                                if(!hstDictionaryWordFormsIDs.Contains(clsDictionaryWordForm.WordFormID.Value))
                                {
                                    if((iWordInfo.TestType == DictionaryTestTypesEnum.FillSkippedLetters) || (clsDictionaryWordForm.WordFormID == clsDictionaryWordMeaning2.MainForm.ID))
                                    {
                                        lstWordFormsIDs.Add(clsDictionaryWordForm.WordFormID.Value);
                                    }
                                }
                            }
                        }
                    }

                    // The whole candidate list is built and then shuffled, so which distractors
                    // appear varies from call to call even when only a few are needed.
                    lstWordFormsIDs = CPolyglotCommonLogic.RandomArrangeElementsGet(mclsRandom, lstWordFormsIDs);
                    foreach (Guid gidWordFormID in lstWordFormsIDs)
                    {
                        SDictionaryWordForm clsDictionaryWordForm = mclsSettings.DictionaryWordForms[gidWordFormID];

                        string strVariantCaption = null;
                        if(iWordInfo.TestType == DictionaryTestTypesEnum.ExplainByWord)
                        {
                            strVariantCaption = clsDictionaryWordForm.ShortTranslation;
                            if(string.IsNullOrWhiteSpace(strVariantCaption))
                            {
                                strVariantCaption = clsDictionaryWordForm.FullTranslation;
                            }
                        }
                        else if(iWordInfo.TestType == DictionaryTestTypesEnum.FillSkippedLetters)
                        {
                            strVariantCaption = clsDictionaryWordForm.OriginalValue;
                        }

                        // A null caption is skipped, which happens when neither test type matched
                        // or the chosen field is null. So is a caption that is already shown.
                        if((strVariantCaption != null) && !hstAddedAnswersCaptions.Contains(strVariantCaption))
                        {
                            SAnswerVariant clsAnswer = new SAnswerVariant();
                            clsAnswer.Caption = strVariantCaption;
                            clsAnswer.IsRequired = false;
                            clsAnswer.Position = oAnswerVariants.Count;
                            if(mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Mode1)
                            {
                                clsAnswer.VariantType = AnswerButtonTypesEnum.Undefined;
                            }
                            else if(mclsSettings.WorkMode == DictionaryPage3WorkModesEnum.Mode2)
                            {
                                clsAnswer.VariantType = AnswerButtonTypesEnum.Echo;
                            }

                            oAnswerVariants.Add(clsAnswer);
                            ioWordFormsByAnswerVariant.Add(clsAnswer, clsDictionaryWordForm.ID.Value);
                            hstDictionaryWordFormsIDs.Add(clsDictionaryWordForm.ID.Value);
                            hstAddedAnswersCaptions.Add(clsAnswer.Caption);
                            intVisibleAnswerVariantsCount++;
                        }

                        // Stops once the limit is reached; if the candidates run out first, fewer
                        // buttons than the maximum are returned.
                        if(intVisibleAnswerVariantsCount >= mclsSettings.ApplicationData.ChoiceButtonsMaxCount)
                        {
                            break;
                        }
                    }
                }


                #region Для приложения перемешиваем варианты ответов

                // The order is shuffled only in Application runtime mode; in other modes the
                // correct button stays at index 0 and the rest keep insertion order.
                if(CApplication.RuntimeMode == RuntimeModesEnum.Application)
                {
                    List<SAnswerVariant> lstRandomAnswerVariants = CPolyglotCommonLogic.RandomArrangeElementsGet(mclsRandom, oAnswerVariants);
                    oAnswerVariants = new List<SAnswerVariant>();
                    for(int i = 0;i <= lstRandomAnswerVariants.Count - 1;i++)
                    {
                        // Position is rewritten to the new index, so in both modes Position
                        // matches the variant's index in the returned list.
                        lstRandomAnswerVariants[i].Position = i;
                        oAnswerVariants.Add(lstRandomAnswerVariants[i]);
                    }
                }

                #endregion

            }
            catch(Exception e)
            {
                clsException = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemLogWriteOnly, clsExceptionHandle, clsException, clsCurrentException, arrParameters, clsParentException);
        }



        /// <summary>
        /// Расчитывает значения прогресс индикаторов для текущего урока для текущего режима решения.
        /// </summary>
        /// <returns></returns>
        private SProgressSkinData ProgressValueCalculate()
        {
            IExceptionHandle clsExceptionHandle = this;
            object[,] arrParameters = null;
            Type clsType = typeof(UCDictionaryPage);
            string strMethodName = "ProgressValueCalculate()";
            Exception clsException = null;
            CException clsParentException = null;
            CException clsCurrentException = null;

            // Stays null if the calculation throws.
            SProgressSkinData clsResult = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemLogWriteOnly, clsExceptionHandle, clsType, strMethodName, ref clsCurrentException);

                // The switch has only a default branch, so every work mode uses the same shared
                // calculation, fed with the meanings, the dictionary data, the mode, this
                // session's user answers and the per-meaning statistics.
                switch(mclsSettings.WorkMode)
                {
                    default:

                        clsResult = CPolyglotCommonLogic.DictionaryPage3ProgressCounterValueCalculate(mclsSettings.DictionaryWordMeanings,mclsSettings.DictionaryData,mclsSettings.WorkMode,mdicUserAnswers,mdicUserWordMeaningStatistics);

                        break;
                }

            }
            catch(Exception e)
            {
                clsException = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemLogWriteOnly, clsExceptionHandle, clsException, clsCurrentException, arrParameters, clsParentException);

            return clsResult;
        }

        /// <summary>
        /// Вызывается по истечении интервала автоматического перехода к следующему заданию.
        /// </summary>
        /// <param name="iSender"></param>
        private void AutoGoToNextTaskTimer_OnTimeoutElapsed(CPortableTimer iSender)
        {
            IExceptionHandle clsExceptionHandle = this;
            object[,] arrParameters = new object[1, 2];
            arrParameters[0, 0] = "iSender";
            arrParameters[0, 1] = iSender;
            Type clsType = typeof(UCDictionaryPage);
            string strMethodName = "AutoGoToNextTaskTimer_OnTimeoutElapsed(AIPortableTimer1.CPortableTimer)";
            Exception clsException = null;
            CException clsParentException = null;
            CException clsCurrentException = null;

            try
            {
                // Event handlers here use the GUIUserErrorMessage handling type, while the helper
                // methods use SystemLogWriteOnly.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.GUIUserErrorMessage, clsExceptionHandle, clsType, strMethodName, ref clsCurrentException);

                // Called with true when the automatic-advance interval expires.
                GoToNextStep(true);
            }
            catch(Exception e)
            {
                clsException = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.GUIUserErrorMessage, clsExceptionHandle, clsException, clsCurrentException, arrParameters, clsParentException);
        }



		/// <summary>
		/// Dispatches a toolbar click by button type; a type with no branch does nothing. The
		/// refresh methods above place only GoMainPage and SettingsPage buttons, but the ShowAd,
		/// LessonsPage and ManualPage types are handled as well.
		/// </summary>
		private void Toolbar_OnButtonClick(PageCaptionToolbarButtonTypesEnum iButton)
		{
            IExceptionHandle clsExceptionHandle = this;
            object[,] arrParameters = new object[1, 2];
            arrParameters[0, 0] = "iButton";
            arrParameters[0, 1] = iButton;
            Type clsType = typeof(UCDictionaryPage);
            string strMethodName = "Toolbar_OnButtonClick(GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum)";
            Exception clsException = null;
            CException clsParentException = null;
            CException clsCurrentException = null;


            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.GUIUserErrorMessage, clsExceptionHandle, clsType, strMethodName, ref clsCurrentException);

                #region Перехід на попередню сторінку

                if(iButton == PageCaptionToolbarButtonTypesEnum.GoMainPage)
                {
                    // Application data is written before going back, so changes made on this page,
                    // such as SayAnswerMode switched after a text-to-speech timeout, are stored
                    // before leaving.
                    CSettingsLogic.Current.SettingsUpdate(mclsSettings.ApplicationData);

                    Callbacks.Back(null);
                }

                #endregion


                #region Показ реклами

                else if(iButton == PageCaptionToolbarButtonTypesEnum.ShowAd)
                {
                    // Passes the application data together with the constant reward-video ad unit
                    // ID.
                    CPolyglotCommonLogic.RewardedVideoShow(mclsSettings.ApplicationData, CPolyglotConst.REWARD_VIDEO_ADUNITID);
                }

                #endregion


                else if(iButton == PageCaptionToolbarButtonTypesEnum.SettingsPage)
                {
                    // SettingsPageShow saves the settings itself before navigating.
                    SettingsPageShow();
                }

                else if (iButton == PageCaptionToolbarButtonTypesEnum.LessonsPage)
                {
                    LessonListPageShow();
                }

                else if(iButton == PageCaptionToolbarButtonTypesEnum.ManualPage)
                {

                    // Called with null as its argument.
                    ManualPageShow(null);
                }


            }
            catch(Exception e)
            {
                clsException = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.GUIUserErrorMessage, clsExceptionHandle, clsException, clsCurrentException, arrParameters, clsParentException);

		}


        #region Навигация

        /// <summary>
        /// Переходит на страницу "Настройки".
        /// </summary>
        private void SettingsPageShow()
        {
            IExceptionHandle clsExceptionHandle = this;
            object[,] arrParameters = null;
            Type clsType = typeof(UCDictionaryPage);
            string strMethodName = "SettingsPageShow()";
            Exception clsException = null;
            CException clsParentException = null;
            CException clsCurrentException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemLogWriteOnly, clsExceptionHandle, clsType, strMethodName, ref clsCurrentException);

                // Writes the current application data first, then passes those same objects to the
                // settings page below.
                CSettingsLogic.Current.SettingsUpdate(mclsSettings.ApplicationData);

                SSettingsPageSettings clsPageSettings = new SSettingsPageSettings();
                clsPageSettings.UserData = mclsSettings.ApplicationData.CurrentUser;
                clsPageSettings.ApplicationData = mclsSettings.ApplicationData;
                clsPageSettings.StoreProductList = mclsSettings.MainStoreProductList;
                clsPageSettings.ContentShortID = mclsSettings.ContentShortID;

                // The target page is found by assembly name and full type name, and
                // clsPageSettings is its argument.
                SDynamicReference clsPageReference = new SDynamicReference("PGSettingsPage1","PGSettingsPage1.UCSettingsPage",clsPageSettings);

                // Passes true as the second argument, whereas LessonListPageShow passes a new
                // Guid.
                Callbacks.Navigate(clsPageReference, true);

            }
            catch(Exception e)
            {
                clsException = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemLogWriteOnly, clsExceptionHandle, clsException, clsCurrentException, arrParameters, clsParentException);
        }

        /// <summary>
        /// Переходит на страницу "Список уроков".
        /// </summary>
        private void LessonListPageShow()
        {
            IExceptionHandle clsExceptionHandle = this;
            object[,] arrParameters = null;
            Type clsType = typeof(UCDictionaryPage);
            string strMethodName = "LessonListPageShow()";
            Exception clsException = null;
            CException clsParentException = null;
            CException clsCurrentException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemLogWriteOnly, clsExceptionHandle, clsType, strMethodName, ref clsCurrentException);

                // The settings come from LessonListPageSettingsGet, which returns null if building
                // them throws.
                SMainPageSettings clsPageSettings = LessonListPageSettingsGet();
                SDynamicReference clsPageReference = new SDynamicReference("PGMainPage1","PGMainPage1.UCMainPage", clsPageSettings);

                // A new Guid is generated on every call and passed with the page reference.
                Callbacks.Navigate(clsPageReference, Guid.NewGuid());

            }
            catch(Exception e)
            {
                clsException = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemLogWriteOnly, clsExceptionHandle, clsException, clsCurrentException, arrParameters, clsParentException);
        }

        /// <summary>
        /// Возвращает параметры страницы "Список уроков".
        /// </summary>
        /// <returns></returns>
        private SMainPageSettings LessonListPageSettingsGet()
        {
            IExceptionHandle clsExceptionHandle = this;
            object[,] arrParameters = null;
            Type clsType = typeof(UCDictionaryPage);
            string strMethodName = "LessonListPageSettingsGet()";
            Exception clsException = null;
            CException clsParentException = null;
            CException clsCurrentException = null;

            // Stays null if building the settings throws.
            SMainPageSettings clsResult = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SystemLogWriteOnly, clsExceptionHandle, clsType, strMethodName, ref clsCurrentException);

                clsResult = new SMainPageSettings();
                clsResult.ApplicationData = mclsSettings.ApplicationData;
                clsResult.ContentShortID = mclsSettings.ContentShortID;
                clsResult.MainStoreProductList = mclsSettings.MainStoreProductList;
                // Asks the lesson list to show only available lessons.
                clsResult.OnlyAvailableLessons = true;
                // The lesson list takes its skin manager from its settings; this page's skin set (CSkinService) is the v3/4 one.
                clsResult.SkinManager = new SDynamicReference("PGXamarinLessonListPageSkin3", "PGXamarinLessonListPageSkin3.CSkinManager", null);

            }
            catch(Exception e)
            {
                clsException = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SystemLogWriteOnly, clsExceptionHandle, clsException, clsCurrentException, arrParameters, clsParentException);

            return clsResult;
        }

        #endregion



        /// <summary>
        /// Handles a text-to-speech timeout: it switches the current user to typed answers and may
        /// show a message.
        /// </summary>
        private void CTextToSpeech_OnTimeoutElapsed(IPlatformSpecificTextToSpeech iSender, string iText, TimeSpan iTimeSpent)
        {
            IExceptionHandle clsExceptionHandle = this;
            object[,] arrParameters = new object[3, 2];
            arrParameters[0, 0] = "iSender";
            arrParameters[0, 1] = iSender;
            arrParameters[1, 0] = "iText";
            arrParameters[1, 1] = iText;
            arrParameters[2, 0] = "iTimeSpent";
            arrParameters[2, 1] = iTimeSpent;
            Type clsType = typeof(UCDictionaryPage);
            string strMethodName = "CTextToSpeech_OnTimeoutElapsed(AIPortableTextToSpeech1.IPlatformSpecificTextToSpeech, System.String, System.TimeSpan)";
            Exception clsException = null;
            CException clsParentException = null;
            CException clsCurrentException = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.GUIUserErrorMessage, clsExceptionHandle, clsType, strMethodName, ref clsCurrentException);

                // Changes the mode on the shared ApplicationData user, so the change is stored at
                // the next SettingsUpdate, which runs on the GoMainPage click or when the settings
                // page opens.
                mclsSettings.ApplicationData.CurrentUser.SayAnswerMode = SayAnswerModesEnum.TypeAnswer;

                // The message is shown only while mblnTextToSpeechUnavailableMessabeShow is false.
                if(!mblnTextToSpeechUnavailableMessabeShow)
                {
                    // Passes a new STextToSpeechFinish to the message box provider.
                    CMessageBoxProvider.TextToSpeechNotWorkMessageShow(new STextToSpeechFinish());
                }

            }
            catch(Exception e)
            {
                clsException = e;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.GUIUserErrorMessage, clsExceptionHandle, clsException, clsCurrentException, arrParameters, clsParentException);
        }
    }
}
