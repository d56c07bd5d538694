/*
 * Works out the page's minimum width, builds the answer-choice buttons for a task element,
 * assembles the spoken sentence and its transcription, and grades the user's answer. Content
 * lookups go through mclsSettings, while mclsTaskData and mclsAnswerData hold the current task and
 * the user's answer. ButtonsForTaskElementAdd fills a button group and records each button's word
 * form in mdicAnswerElements. It filters every candidate distractor through
 * CorrectWordFormWithUncorrectWordFormCorrelateCheck, which uses mdicSynonymSets and the task's
 * exclusion sets. PhoneticsTextGet caches translation logic objects in mdicTranslationLogics, and
 * AnswerCheck writes error flags onto mclsAnswerData before handing it to mclsQuestionsLogic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using AIPortableTextToSpeech1;
using AIPortableTimer1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGContentDataDecl1;
using PGAdManagerCommonLogic1;
using PGUserDataDecl1;


namespace PGQuestionPage1
{
  /// <summary>
  /// Логическая часть страницы с отображением вопросов.
  /// </summary>
  public partial class UCQuestionPage
      : APageContent
      , IChildObjectsDisposeMethod
      , IExceptionParametersProvider
  {
    #region Методы

    /// <summary>
    /// Each panel's own minimum width is widened by its offsets. The result is the largest of
    /// these, except that the left, center and right toolbars sit side by side and so count as one
    /// summed width.
    /// </summary>
    private double InternalMinWidthGet(SOffsets iOffsets)
    {
      this.DebugMethodBegin(new MemberParamInfo(nameof(iOffsets), iOffsets));

      double retval = 0;

      double background = this.mclsBackground.MinWidthGet();
      double pageCaption = CControlSizeLogic.ControlMinWidthGet(this.mclsPageCaption.MinWidthGet(), iOffsets.PageCaptionOffsets);
      double leftToolbar = CControlSizeLogic.ControlMinWidthGet(this.mclsLeftToolbar.MinWidthGet(), iOffsets.LeftToolbarOffsets);
      double centerToolbar = 0;
      // The center toolbar and the phonetics and evvevo panels may be absent and then add
      // nothing; the progress bar counts only while visible.
      if (this.mclsCenterToolbar != null)
        centerToolbar = CControlSizeLogic.ControlMinWidthGet(this.mclsCenterToolbar.MinWidthGet(), iOffsets.CenterToolbarOffsets);
      double rightToolbar = CControlSizeLogic.ControlMinWidthGet(this.mclsRightToolbar.MinWidthGet(), iOffsets.RightToolbarOffsets);
      double taskType = CControlSizeLogic.ControlMinWidthGet(this.mclsTaskType.MinWidthGet(), iOffsets.TaskTypeOffsets);
      double task = CControlSizeLogic.ControlMinWidthGet(this.mclsTask.MinWidthGet(), iOffsets.QuestionOffsets);
      double answer = CControlSizeLogic.ControlMinWidthGet(this.mclsAnswer.MinWidthGet(), iOffsets.AnswerOffsets);
      double answerButtons = CControlSizeLogic.ControlMinWidthGet(this.mclsAnswerButtons.MinWidthGet(), iOffsets.AnswerButtonsOffsets);
      double answerResult = CControlSizeLogic.ControlMinWidthGet(this.mclsAnswerResult.MinWidthGet(), iOffsets.AnswerResultOffsets);
      double progress = 0;
      if (this.mclsProgress.Visible)
        progress = CControlSizeLogic.ControlMinWidthGet(this.mclsProgress.MinWidthGet(), iOffsets.ProgressOffsets);

      // Starting from 0, each Math.Max keeps the widest requirement seen so far. For example,
      // toolbars of 100, 0 and 80 give 180, which beats a task width of 150, so 180 is returned
      // unless a later panel is wider.
      retval = Math.Max(retval, background);
      retval = Math.Max(retval, pageCaption);
      //Добавляем учёт ширин панелей
      retval = Math.Max(retval, leftToolbar + centerToolbar + rightToolbar);
      retval = Math.Max(retval, task);
      retval = Math.Max(retval, answer);
      retval = Math.Max(retval, answerButtons);
      retval = Math.Max(retval, answerResult);
      retval = Math.Max(retval, progress);
      if (this.mclsPhonetics != null)
      {
        double phonetics = CControlSizeLogic.ControlMinWidthGet(this.mclsPhonetics.MinWidthGet(), iOffsets.PhoneticsOffsets);
        retval = Math.Max(retval, phonetics);
      }
      if (this.mclsEvveVo != null)
      {
        double evveVo = CControlSizeLogic.ControlMinWidthGet(this.mclsEvveVo.MinWidthGet(), iOffsets.EvveVoOffsets);
        retval = Math.Max(retval, evveVo);
      }

      this.DebugMethodEnd(retval);
      return retval;
    }


    /// <summary>
    /// Возвращает список кнопок для добавления на панель с кнопками ответа для заданного элемента
    /// задания.
    /// </summary>
    /// <param name="iTaskElement">
    /// Элемент задания, для которого необходимо получить список кнопок.
    /// </param>
    /// <param name="iCurrentTaskElement">
    /// Индикация элемента задания с текущим правильным ответом.
    /// </param>
    /// <param name="iButtonsGroup">
    /// Индикация группы кнопок, в которую добавляются элементы.
    /// </param>
    private void ButtonsForTaskElementAdd(PGContentDataDecl1.STaskElement iTaskElement,
        PGContentDataDecl1.STaskElement iCurrentTaskElement, int iButtonsCount,
        SAnswerButtonsGroupData iButtonsGroup, HashSet<string> iExcludedWords)
    {
      this.DebugMethodBegin(new MemberParamInfo(nameof(iTaskElement), iTaskElement),
        new MemberParamInfo(nameof(iCurrentTaskElement), iCurrentTaskElement),
        new MemberParamInfo(nameof(iButtonsCount), iButtonsCount),
        new MemberParamInfo(nameof(iButtonsGroup), iButtonsGroup),
        new MemberParamInfo(nameof(iExcludedWords), iExcludedWords));

      // The current element's word form comes from its fixed WordFormID when it has one; otherwise
      // it comes from the user's answer data, keyed by the element's ID.
      Guid currentWordFormID;
      PGContentDataDecl1.SWordForm currentWordForm;
      if (iCurrentTaskElement.WordFormID != null)
      {
        currentWordForm = this.mclsSettings.ApplicationData.ContentLessons[
          this.mclsSettings.ContentShortID].ContentMainData.WordForms[iCurrentTaskElement.WordFormID];
      }
      else
      {
        currentWordFormID = this.mclsAnswerData.TaskElements[iCurrentTaskElement.ID].WordFormID;
        currentWordForm = this.mclsSettings.ApplicationData.ContentLessons[this.mclsSettings.ContentShortID]
            .ContentMainData.WordForms[new SGuid(currentWordFormID)];
      }
      // dicWordFormIDs pools every candidate that no choice list took for its quota, so they can
      // fill the remaining slots at the end. hsetWordFormValues blocks two candidates with the
      // same text across lists. index counts the buttons this call has added.
      Dictionary<SGuid, SWordWithErrorMark> dicWordFormIDs = new Dictionary<SGuid, SWordWithErrorMark>();
      HashSet<string> hsetWordFormValues = new HashSet<string>();
      int index = 0;

      Guid optionID;
      // The option is this element's own word, resolved the same way as the current one: fixed ID
      // first, then the user's answer.
      if (iTaskElement.WordFormID != null)
      {
        optionID = iTaskElement.WordFormID.Value;
      }
      else
      {
        optionID = this.mclsAnswerData.TaskElements[iTaskElement.ID].WordFormID;
      }
      PGContentDataDecl1.SWordForm optionWordForm = this.mclsSettings.ApplicationData.ContentLessons[this.mclsSettings
        .ContentShortID].ContentMainData.WordForms[new SGuid(optionID)];
      SAnswerButtonData answerButtelData = new SAnswerButtonData();
      answerButtelData.Enabled = true;
      answerButtelData.Caption = optionWordForm.Value;
      // Outside an exam, a button for another element is typed as a grammar difference, and the
      // current element's own button is marked required and typed as correct. In an exam every
      // button is UnknownForExam, so its type does not reveal correctness.
      if (iTaskElement.ID != iCurrentTaskElement.ID)
      {
        if (this.mclsUserExam == null)
          answerButtelData.ButtonType = AnswerButtonTypesEnum.CurrentDifferentGrammar;
        else
          answerButtelData.ButtonType = AnswerButtonTypesEnum.UnknownForExam;
      }
      else
      {
        answerButtelData.IsRequired = true;
        if (this.mclsUserExam == null)
          answerButtelData.ButtonType = AnswerButtonTypesEnum.CurrentCorrect;
        else
          answerButtelData.ButtonType = AnswerButtonTypesEnum.UnknownForExam;
      }

      // The element's own word is added only if its text is not already on the panel and it either
      // is the current word form or passes the distractor check. Otherwise no button is made for
      // it and index stays 0.
      if (!iExcludedWords.Contains(answerButtelData.Caption))
      {
        if ((optionWordForm.ID == currentWordForm.ID) ||
          this.CorrectWordFormWithUncorrectWordFormCorrelateCheck(this.mclsTaskData, iCurrentTaskElement,
              this.mclsAnswerData, currentWordForm, optionWordForm))
        {
          iButtonsGroup.Buttons.Add(answerButtelData);
          // The button is mapped to its word form ID, and its caption is added to iExcludedWords
          // so later candidates with the same text are skipped.
          this.mdicAnswerElements.Add(answerButtelData, optionID);
          iExcludedWords.Add(answerButtelData.Caption);

          index += 1;
        }
      }

      // Sorts the element's own choice list in place, ascending by MinSelectedWordCount, so lists
      // with smaller minimums take their quota first.
      iTaskElement.ChoiceLists.Sort((x, y) => { return (int)x.MinSelectedWordCount - (int)y.MinSelectedWordCount; });
      foreach (PGContentDataDecl1.SWordSetForChoiceList choiceList in iTaskElement.ChoiceLists)
      {
        PGContentDataDecl1.SWordSet wordSet = this.mclsSettings.ContentData.WordSets[choiceList.WordSetID];
        Dictionary<SGuid, SWordWithErrorMark> dicLocalWordFormIDs = new Dictionary<SGuid, SWordWithErrorMark>();
        foreach (SGuid wordFormID in wordSet.Items.Keys)
        {
          PGContentDataDecl1.SWordForm wordForm = this.mclsSettings.ApplicationData.ContentLessons[
          this.mclsSettings.ContentShortID].ContentMainData.WordForms[wordFormID];
          // A candidate must not be the option itself, must not already be pooled, must have text
          // not seen in an earlier list and not already on the panel, and must pass the distractor
          // check.
          if (wordFormID != optionID && !dicWordFormIDs.ContainsKey(wordFormID) &&
            !hsetWordFormValues.Contains(wordForm.Value) && !iExcludedWords.Contains(wordForm.Value) &&
            this.CorrectWordFormWithUncorrectWordFormCorrelateCheck(this.mclsTaskData, iCurrentTaskElement,
              this.mclsAnswerData, currentWordForm, wordForm))
          {
            SWordWithErrorMark nmspgWordWithErrorMark = new SWordWithErrorMark();
            nmspgWordWithErrorMark.WordFormID = wordFormID;
            // For the current element, the list's IsGrammaticError decides between a grammatic and
            // a lexical mark. Candidates from any other element are always marked grammatic.
            // Either way each entry carries exactly one flag.
            if (iTaskElement.ID == iCurrentTaskElement.ID)
            {
              if (choiceList.IsGrammaticError)
              {
                nmspgWordWithErrorMark.GrammaticError = true;
              }
              else
              {
                nmspgWordWithErrorMark.WordError = true;
              }
            }
            else
            {
              nmspgWordWithErrorMark.GrammaticError = true;
            }
            dicLocalWordFormIDs.Add(nmspgWordWithErrorMark.WordFormID, nmspgWordWithErrorMark);
            hsetWordFormValues.Add(wordForm.Value);
          }
        }
        // A list with a positive minimum gets random picks at once, capped by its candidates and
        // by the slots left. For example, a minimum of 2, 5 candidates, iButtonsCount 4 and index
        // 1 give min(2,5)=2, then min(2,3)=2 buttons. If index already exceeds iButtonsCount,
        // localIndex is negative and the loop does not run.
        if (choiceList.MinSelectedWordCount > 0)
        {
          List<SGuid> listShuffleWordFormIDs =
            CPolyglotCommonLogic.RandomArrangeElementsGet<SGuid>(this.mclsRandomGenerator,
          dicLocalWordFormIDs.Keys);
          int localIndex = Math.Min(choiceList.MinSelectedWordCount, listShuffleWordFormIDs.Count);
          localIndex = Math.Min(localIndex, iButtonsCount - index);
          for (int i = 0; i <= localIndex - 1; i++)
          {
            SGuid optionValue = listShuffleWordFormIDs[i];
            PGContentDataDecl1.SWordForm optionOption = this.mclsSettings.ApplicationData.ContentLessons[
              this.mclsSettings.ContentShortID].ContentMainData.WordForms[optionValue];
            SAnswerButtonData otionData = new SAnswerButtonData();
            otionData.Enabled = true;
            otionData.Caption = optionOption.Value;
            if (this.mclsUserExam == null)
            {
              if (choiceList.IsGrammaticError)
              {
                otionData.ButtonType = AnswerButtonTypesEnum.CurrentDifferentGrammar;
              }
              else
              {
                otionData.ButtonType = AnswerButtonTypesEnum.CurrentDifferentLexical;
              }
            }
            else
              otionData.ButtonType = AnswerButtonTypesEnum.UnknownForExam;
            iButtonsGroup.Buttons.Add(otionData);
            this.mdicAnswerElements.Add(otionData, optionValue.Value);
            iExcludedWords.Add(otionData.Caption);

            // Picked entries are removed so that only unpicked candidates reach the shared pool
            // below.
            dicLocalWordFormIDs.Remove(optionValue);
            index += 1;
          }
        }
        // The leftovers of this list join the shared pool. The earlier ContainsKey filter keeps
        // this Add from meeting a key already pooled from another list.
        foreach (SWordWithErrorMark wordWithErrorMark in dicLocalWordFormIDs.Values)
        {
          PGContentDataDecl1.SWordForm wordForm = this.mclsSettings.ApplicationData.ContentLessons[
          this.mclsSettings.ContentShortID].ContentMainData.WordForms[wordWithErrorMark.WordFormID];
          dicWordFormIDs.Add(wordWithErrorMark.WordFormID, wordWithErrorMark);
        }
      }
      // Any slots still free are filled with random picks from the pool. For example,
      // iButtonsCount 6, index 3 and a pool of 10 add 3 buttons; a pool of 2 adds only 2.
      if (iButtonsCount > index)
      {
        List<SGuid> listOptionWordShuffle = CPolyglotCommonLogic.RandomArrangeElementsGet<SGuid>(
          this.mclsRandomGenerator, dicWordFormIDs.Keys);
        int localIndex = Math.Min(iButtonsCount - index, listOptionWordShuffle.Count);
        for (int i = 0; i <= localIndex - 1; i++)
        {
          PGContentDataDecl1.SWordForm optionWordFormtmp = this.mclsSettings.ApplicationData.ContentLessons[
          this.mclsSettings.ContentShortID].ContentMainData.WordForms[listOptionWordShuffle[i]];
          SAnswerButtonData answerButtonData = new SAnswerButtonData();
          answerButtonData.Enabled = true;
          answerButtonData.Caption = optionWordFormtmp.Value;
          SWordWithErrorMark wordWithErrorMark = dicWordFormIDs[optionWordFormtmp.ID];
          // The button type follows the single flag set when the candidate was pooled, with
          // lexical and grammar differences kept apart outside exams.
          if (this.mclsUserExam == null)
          {
            if (wordWithErrorMark.WordError)
            {
              answerButtonData.ButtonType = AnswerButtonTypesEnum.CurrentDifferentLexical;
            }
            if (wordWithErrorMark.GrammaticError)
            {
              answerButtonData.ButtonType = AnswerButtonTypesEnum.CurrentDifferentGrammar;
            }
          }
          else
            answerButtonData.ButtonType = AnswerButtonTypesEnum.UnknownForExam;
          iButtonsGroup.Buttons.Add(answerButtonData);
          this.mdicAnswerElements.Add(answerButtonData, listOptionWordShuffle[i].Value);
          iExcludedWords.Add(answerButtonData.Caption);
        }
      }
      this.DebugMethodEnd();
    }

    /// <summary>
    /// Returns true when iUncorrectWordForm may be offered as a wrong choice against
    /// iCorrectWordForm. Four tests run in order, and each runs only while the result is still
    /// true: membership in any of the task's exclusion word sets, membership in a synonym set of
    /// the correct form, and two prefix overlaps of the texts.
    /// </summary>
    private bool CorrectWordFormWithUncorrectWordFormCorrelateCheck(PGContentDataDecl1.STask iTaskData,
      PGContentDataDecl1.STaskElement iCurrectTaskElement, SUserAnswerData iUserAnswerData,
      PGContentDataDecl1.SWordForm iCorrectWordForm,
      PGContentDataDecl1.SWordForm iUncorrectWordForm)
    {
      this.DebugMethodBegin(new MemberParamInfo(nameof(iTaskData), iTaskData),
        new MemberParamInfo(nameof(iCurrectTaskElement), iCurrectTaskElement),
        new MemberParamInfo(nameof(iUserAnswerData), iUserAnswerData),
        new MemberParamInfo(nameof(iCorrectWordForm), iCorrectWordForm),
        new MemberParamInfo(nameof(iUncorrectWordForm), iUncorrectWordForm));
      bool retval = false;

      retval = true;
      //Проверка по исключению вариантов ответа
      foreach (SGuid exceptionWordSetID in iTaskData.ChoiceVariantExclusions)
      {
        if (this.mclsSettings.ContentData.WordSets[exceptionWordSetID].Items.ContainsKey(iUncorrectWordForm.ID))
        {
          retval = false;
          break;
        }
      }
      //Провека по синонимам
      List<PGContentDataDecl1.SWordSet> synonymSetList;
      // mdicSynonymSets is keyed by the correct word form's ID. A correct form with no entry skips
      // this test.
      if (retval && this.mdicSynonymSets.TryGetValue(iCorrectWordForm.ID, out synonymSetList))
      {
        foreach (PGContentDataDecl1.SWordSet synonymSet in synonymSetList)
        {
          if (synonymSet.Items.ContainsKey(iUncorrectWordForm.ID))
          {
            retval = false;
            break;
          }
        }
      }
      //Проверка по пересечению IgnoreWord
      if (retval && iCorrectWordForm.Value.StartsWith(iUncorrectWordForm.Value + " "))
      {
        retval = false;
      }
      //Проверка по пересечению дополнительных вариантов
      if (retval && iUncorrectWordForm.Value.StartsWith(iCorrectWordForm.Value + " "))
      {
        string targetSuffixRight = null;
        // A sorted copy is made so the order of the task's own element list is left untouched.
        List<PGContentDataDecl1.STaskElement> lstTaskElement = new List<PGContentDataDecl1.STaskElement>(
          iTaskData.TaskElements);
        lstTaskElement.Sort((x, y) => { return x.Position.CompareTo(y.Position); });
        foreach (PGContentDataDecl1.STaskElement taskElement in lstTaskElement)
        {
          if (taskElement.Position >= iCurrectTaskElement.Position)
          {
            if (targetSuffixRight != null)
              targetSuffixRight += " ";
            // Each element contributes its fixed word form, or else the word form the user chose
            // for it, joined by single spaces.
            if (taskElement.WordFormID != null)
            {
              targetSuffixRight += this.mclsSettings.ApplicationData.ContentLessons[this.mclsSettings.ContentShortID].
                ContentMainData.WordForms[taskElement.WordFormID].Value;
            }
            else
            {
              targetSuffixRight += this.mclsSettings.ApplicationData.ContentLessons[this.mclsSettings.ContentShortID]
                .ContentMainData.WordForms[new SGuid(iUserAnswerData.TaskElements[taskElement.ID].WordFormID)].Value;
            }
          }
        }
        if (targetSuffixRight.StartsWith(iUncorrectWordForm.Value))
        {
          retval = false;
        }
      }
      this.DebugMethodEnd(retval);
      return retval;
    }

    /// <summary>
    /// Возвращает правильный ответ для заданного задания.
    /// </summary>
    /// <param name="iTask">
    /// Задание, для которого необходимо получить текст.
    /// </param>
    /// <returns>Возвращает строку сооответствующую правильному ответу для заданного задания.</returns>
    /// <remarks>
    /// Метод сконструирован для единственного элемента задания.
    /// </remarks>
    private string EvveVoTextGet(PGContentDataDecl1.STask iTask, SUserAnswerData iUserAnswer)
    {
      // Joins each element's word, with its suffix, using single spaces. It also records each
      // element's start and end character offsets, keyed by its Position, for the contraction
      // step. For example, "i" gets start 0 and end 0, and the next piece " am" gets start 1 and
      // end 3, so a range includes its leading space.
      this.DebugMethodBegin(new MemberParamInfo(nameof(iTask), iTask),
        new MemberParamInfo(nameof(iUserAnswer), iUserAnswer));

      string retval = null;

      Dictionary<long, int> dicStartIndexCounter = new Dictionary<long, int>();
      Dictionary<long, int> dicEndIndexCounter = new Dictionary<long, int>();

      retval = string.Empty;

      // Elements are taken in list order, not sorted by Position. A repeated Position would make
      // the dictionary Add calls throw.
      foreach (PGContentDataDecl1.STaskElement taskElement in iTask.TaskElements)
      {
        string targetElementText;
        if (taskElement.WordFormID == null)
          targetElementText = this.mclsSettings.ApplicationData.ContentLessons[this.mclsSettings.ContentShortID]
              .ContentMainData.WordForms[new SGuid(iUserAnswer.TaskElements[taskElement.ID].WordFormID)].Value;
        else
          targetElementText = this.mclsSettings.ApplicationData.ContentLessons[this.mclsSettings.ContentShortID]
              .ContentMainData.WordForms[taskElement.WordFormID].Value;
        if (taskElement.TaskElementSuffix != null)
          targetElementText += taskElement.TaskElementSuffix;
        if (retval.Length > 0)
          targetElementText = " " + targetElementText;
        dicStartIndexCounter.Add(taskElement.Position, retval.Length);
        dicEndIndexCounter.Add(taskElement.Position, retval.Length + targetElementText.Length - 1);
        retval += targetElementText;
      }

      // The contraction indices are looked up in the Position-keyed offset tables, so they are
      // element positions, and Replace acts only within the span from the first element's start to
      // the last element's end.
      if (this.mclsSettings.ApplicationData.CurrentUser.UseContraction)
      {
        // Contractions run in reverse order of first element, each replacing its full text only inside its
        // own character range. The offsets come from the uncontracted text; going from the end keeps
        // the earlier ranges valid after a replacement.
        iTask.Contractions.Sort((x, y) => { return x.FirstElementIndex - y.FirstElementIndex; });
        StringBuilder localBuilder = new StringBuilder(retval);
        foreach (PGContentDataDecl1.SContractionInstance contraction in Enumerable.Reverse(iTask.Contractions))
        {
          localBuilder = localBuilder.Replace(contraction.Metadata.FullText, contraction.Metadata.ContractedText,
            dicStartIndexCounter[contraction.FirstElementIndex],
            dicEndIndexCounter[contraction.LastElementIndex] - dicStartIndexCounter[contraction.FirstElementIndex] + 1);
        }
        retval = localBuilder.ToString();
      }
      // Without an explicit ending, a task tagged as a question gets "?", and any other text gets
      // "." unless it already ends with one. With an ending, the TaskEnd of mclsTaskData is
      // appended.
      if (iTask.TaskEnd == null)
      {
        TaskTypesEnum? taskType = null;
        PGContentDataDecl1.STag nmspgTag;
        if (iTask.Tags.TryGetValue(TagTypesEnum.Task, out nmspgTag))
        {
          taskType = AIPortableService2.CConverter.StringValueConvert<TaskTypesEnum>(nmspgTag.Value);
        }
        if (taskType != null && (taskType == TaskTypesEnum.Question))
        {
          retval += "?";
        }
        else if (!(retval.EndsWith(".")))
        {
          retval += ".";
        }
      }
      else
        retval += this.mclsTaskData.TaskEnd;
      // Only the first character is upper-cased; the rest keeps the case of the word forms.
      retval = char.ToUpper(retval[0]) + retval.Substring(1);
      this.DebugMethodEnd(retval);
      return retval;
    }

    /// <summary>
    /// Возвращает строку с отображением транскрипции для текущего задания.
    /// </summary>
    /// <returns>Возвращает строку с отображением транскрипции для текущего задания.</returns>
    private string PhoneticsTextGet()
    {
      // Translation logic objects are created once per TranslationLogicID and reused from
      // mdicTranslationLogics. A new one is built by reflection from the assembly and class names
      // stored in the content, then initialised with the application data and content ID.
      this.DebugMethodBegin();

      string retval = null;

      ATranslationLogic localLogic = null;
      try
      {
        if (!this.mdicTranslationLogics.TryGetValue(this.mclsTaskData.TranslationLogicID, out localLogic))
        {
          PGContentDataDecl1.STranslationLogic translationlLogic = this.mclsSettings.ApplicationData.ContentLessons[
            this.mclsSettings.ContentShortID].ContentMainData.TranslationLogics[this.mclsTaskData.TranslationLogicID];
          localLogic = CActivator.ObjectCreate<ATranslationLogic>(translationlLogic.LogicAssemblyName,
            translationlLogic.LogicClassName);
          STranslationLogicSettings nmspgTranslationLogicSettings = new STranslationLogicSettings();
          nmspgTranslationLogicSettings.ApplicationData = this.mclsSettings.ApplicationData;
          nmspgTranslationLogicSettings.ContentShortID = this.mclsSettings.ContentShortID;
          localLogic.Init(nmspgTranslationLogicSettings);
          // The logic is cached only after Init has returned, so a failing Init never leaves a
          // half-built entry in the cache.
          this.mdicTranslationLogics.Add(this.mclsTaskData.TranslationLogicID, localLogic);
        }

        // Exam transcription is produced from the task and the answer alone, while the normal path
        // also passes the content's main data ID.
        if (this.mclsSettings.IsExam)
        {
          retval = localLogic.ExamTaskTranscriptionGet(this.mclsTaskData, this.mclsAnswerData);
        }
        else
        {
          retval = localLogic.TaskTranscriptionGet(this.mclsTaskData, this.mclsSettings.ContentData.MainData.ID.Value,
            this.mclsAnswerData);
        }
      }
      catch
      {
        CExceptionService.ObjectDispose(localLogic, true);
        throw;
      }

      this.DebugMethodEnd(retval);
      return retval;
    }

    private void AnswerCheck()
    {
      // Walks the task elements in order and pairs each element that is not of type Any with the
      // next answer element, so Any elements consume no answer. A missing answer or an answered
      // word found in no choice list counts as a grammatic error. Otherwise the first list holding
      // the word decides between a grammatic and a word error. For example, with elements [A, Any,
      // B] and answers [a', b], where a' sits in a lexical list and b matches B, only WordError is
      // set.
      this.DebugMethodBegin();

      int currentAnswer = 0;
      for (int i = 0; i <= this.mclsTaskData.TaskElements.Count - 1; i++)
      {
        PGContentDataDecl1.STaskElement taskElementData = this.mclsTaskData.TaskElements[i];
        if (taskElementData.TaskElementAlgorithmType != TaskElementAlgorithmTypesEnum.Any)
        {
          if (this.mclsAnswerData.AnswerElements.Count > currentAnswer)
          {
            SUserAnswerElementData localAnswerData = this.mclsAnswerData.AnswerElements[currentAnswer];
            currentAnswer += 1;
            // A match is tested by word form ID against the element's expected word form, not by
            // text.
            Guid currentTaskElementData = this.TaskElementWordFormIDGet(taskElementData);
            if (localAnswerData.WordFormID != currentTaskElementData)
            {
              PGContentDataDecl1.SWordSetForChoiceList choiceListData = null;
              // Only the first choice list containing the answered word is used, so list order
              // decides the error type when a word appears in several lists.
              foreach (PGContentDataDecl1.SWordSetForChoiceList choiceList in taskElementData.ChoiceLists)
              {
                PGContentDataDecl1.SWordSet wordSet = this.mclsSettings.ContentData.WordSets[choiceList.WordSetID];
                if (wordSet.Items.ContainsKey(new SGuid(localAnswerData.WordFormID)))
                {
                  choiceListData = choiceList;
                  break;
                }
              }
              if (choiceListData == null)
              {
                this.mclsAnswerData.GrammaticError = true;
              }
              else
              {
                if (choiceListData.IsGrammaticError)
                  this.mclsAnswerData.GrammaticError = true;
                else
                  this.mclsAnswerData.WordError = true;
              }
            }
          }
          else
          {
            this.mclsAnswerData.GrammaticError = true;
          }
        }
        // A grammatic error outranks a word error: it clears WordError and stops the walk, so
        // later elements are not checked.
        if (this.mclsAnswerData.GrammaticError)
        {
          this.mclsAnswerData.WordError = false;
          break;
        }
      }
      // The result is marked for display and the graded answer is handed on to the questions logic
      // only after all flags are settled.
      this.mblnAnswerCheckResultShow = true;
      this.mclsQuestionsLogic.UserAnswerAdd(this.mclsAnswerData);
      this.DebugMethodEnd();
    }

    #endregion
  }
}
