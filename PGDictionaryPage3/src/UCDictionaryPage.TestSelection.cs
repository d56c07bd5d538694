/*
 * Chooses the next dictionary test for the user in exam or learn mode, and derives an exam state
 * and a 0–5 grade from recorded answers. Both selectors filter candidate word meanings, drop the
 * meanings behind the newest answers, then pick a trainable word form and a test type at random
 * from shuffled lists. They share mdicUserWordMeaningStatistics, adding empty statistics objects
 * for meanings and forms seen for the first time, so later calls find them. Each result carries a
 * fresh answer record with SaveToStorage false. Every method runs its body between
 * CExceptionService.BeforeBodyProcess and AfterBodyProcess; a thrown exception is caught and
 * handed to AfterBodyProcess, after which the method returns its result variable as it stands.
 */
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using PGAdManagerCommonLogic1;
using PGContentDataDecl1;
using PGLocalizationConstManager1;
using AIPortableTextToSpeech1;
using PGMainPageDecl1;
using GarviViaCommonLogicDecl1;
using GarviViaCommonLogic1;
using PGSettingsLogic1;
using PGUserDataDecl1;
using System;
using System.Collections.Generic;
using System.Linq;
using PGQuestionPage1;
using PGPurchasePageDecl1;

namespace PGDictionaryPage3
{
   public partial class UCDictionaryPage : APageContent, IExceptionParametersProvider, IChildObjectsDisposeMethod
   {
      /// <summary>
      /// Exam mode draws from every meaning in the dictionary regardless of lesson state, so
      /// learned and unopened meanings are equally likely apart from the recent-answer exclusion.
      /// On failure the returned object may be null (before it is created) or only partly filled.
      /// </summary>
      private SDictionaryWordInfo ExamModeNextTestGet()
      {
         IExceptionHandle clsExceptionProcessingObject = this;
         object[,] twoDimObjArrParams = null;
         Type clsOwnerType = typeof(UCDictionaryPage);
         string strMethodName = "ExamModeNextTestGet()";
         SDictionaryWordInfo clsResult = null;
         Exception clsExc = null;
         CException clsException = null;
         CException clsBeforeBodyException = null;
         try
         {
            // clsBeforeBodyException is filled by reference here and later passed to
            // AfterBodyProcess along with any exception caught from the body, so the two calls
            // must stay paired around the whole body.
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ReturnValueComplex, clsExceptionProcessingObject, clsOwnerType, strMethodName, ref clsBeforeBodyException );
            List<Guid> lstWordMeaningIDs = new List<Guid>();
            foreach (SDictionaryWordMeaningIns clsWordMeaningIns in mclsSettings.DictionaryData.WordMeanings.Values)
            {
               lstWordMeaningIDs.Add(clsWordMeaningIns.WordMeaningID.Value);
            }
            // The shuffled list is the candidate pool; the exclusion loop below removes from it,
            // and the final pick takes a random index from what is left.
            lstWordMeaningIDs = CPolyglotCommonLogic.RandomArrangeElementsGet(mclsRandom, lstWordMeaningIDs);
            List<SUserDictionaryAnswerData> lstAnswers = new List<SUserDictionaryAnswerData>(mdicUserAnswers.Values);
            lstAnswers.Sort(delegate( SUserDictionaryAnswerData to1, SUserDictionaryAnswerData to2 )
            {
               return to2.BeginDate.CompareTo(to1.BeginDate);
            });
            // The window is capped by the answer count, by 50, and by the meaning count minus 10.
            // Example: 80 answers and 30 meanings give min(80, 50) = 50, then min(50, 20) = 20, so
            // the 20 newest answers are excluded. With 8 meanings the limit is -2 and the loop
            // does not run at all.
            int intIndexLimit = Math.Min(lstAnswers.Count, 50);
            intIndexLimit = Math.Min(intIndexLimit, mclsSettings.DictionaryData.WordMeanings.Count - 10);
            for (int intInd = 0; intInd <= intIndexLimit - 1; ++intInd)
            {
               // The Count > 1 guard stops removal once one candidate remains, so the pick below
               // always has something unless the dictionary has no meanings. Each answer needs a
               // TestWordFormID present in DictionaryWordMeaningByWordFormID, or the lookup throws
               // and the caught exception ends the method.
               if (lstWordMeaningIDs.Count > 1)
               {
                  // Answers are sorted newest first, so this drops the meanings of the latest
                  // answers. The lookup goes from the answered word form to its
                  // meaning; removing an ID already gone is a no-op, so duplicates are harmless.
                  lstWordMeaningIDs.Remove(this.mclsSettings.DictionaryWordMeaningByWordFormID[new SGuid(lstAnswers[intInd].TestWordFormID.Value)].ID.Value);
               }
            }
            // With an empty pool, Random.Next(0) returns 0 and indexing the empty list throws
            // ArgumentOutOfRangeException, which the catch below receives while clsResult is still
            // null.
            Guid clsWordMeaningID = lstWordMeaningIDs[mclsRandom.Next(lstWordMeaningIDs.Count)];
            clsResult = new SDictionaryWordInfo();
            clsResult.DictionaryWordMeaningIns = this.mclsSettings.DictionaryData.WordMeanings[new SGuid(clsWordMeaningID)];
            clsResult.WordMeaning = this.mclsSettings.DictionaryWordMeanings[clsResult.DictionaryWordMeaningIns.WordMeaningID];
            // The statistics types are reference types (they are compared with null elsewhere), so
            // the object stored in the dictionary here is the same one the result holds, and later
            // changes through the result show up in mdicUserWordMeaningStatistics.
            if (!mdicUserWordMeaningStatistics.TryGetValue( clsWordMeaningID, out clsResult.WordMeaningStatistics ))
            {
               clsResult.WordMeaningStatistics = new SDictionaryWordMeaningStatistics();
               clsResult.WordMeaningStatistics.State = LessonStatesEnum.NotOpened;
               clsResult.WordMeaningStatistics.WordCardCount = 0;
               clsResult.WordMeaningStatistics.WordMeaningID = clsWordMeaningID;
               mdicUserWordMeaningStatistics.Add(clsResult.WordMeaningStatistics.WordMeaningID, clsResult.WordMeaningStatistics);
            }
            // Only forms flagged IsTrain are eligible; a meaning without any leaves the list empty
            // and the index below throws.
            List<Guid> lstNotKnownWordFormIDs = new List<Guid>();
            foreach (SDictionaryWordFormIns clsWordFormIns in clsResult.DictionaryWordMeaningIns.WordForms)
            {
               if (clsWordFormIns.IsTrain)
                  lstNotKnownWordFormIDs.Add(clsWordFormIns.WordFormID.Value);
            }
            lstNotKnownWordFormIDs = CPolyglotCommonLogic.RandomArrangeElementsGet(mclsRandom, lstNotKnownWordFormIDs);
            Guid clsWordFormID = lstNotKnownWordFormIDs[mclsRandom.Next(lstNotKnownWordFormIDs.Count)];
            // A new form statistics entry is attached to the meaning's WordForms dictionary, so
            // the same form is found on the next call instead of being created again.
            if (!clsResult.WordMeaningStatistics.WordForms.TryGetValue( clsWordFormID, out clsResult.WordFormStatistics ))
            {
               clsResult.WordFormStatistics = new SDictionaryWordFormStatistics();
               clsResult.WordFormStatistics.WordFormID = clsWordFormID;
               clsResult.WordMeaningStatistics.WordForms.Add(clsResult.WordFormStatistics.WordFormID, clsResult.WordFormStatistics);
            }
            clsResult.WordForm = mclsSettings.DictionaryWordForms[clsWordFormID];
            // MultipleChoiceWord is always possible; only the main form adds the two other types.
            // So a main form gets each of three types with probability 1/3, and any other form
            // always gets MultipleChoiceWord.
            List<DictionaryTestTypesEnum> lstTestTypesEnum = new List<DictionaryTestTypesEnum>();
            lstTestTypesEnum.Add(DictionaryTestTypesEnum.MultipleChoiceWord);
            if (clsResult.WordMeaning.MainForm.ID.Value == clsResult.WordForm.ID.Value)
            {
               lstTestTypesEnum.Add(DictionaryTestTypesEnum.MultipleChoiceTranslateToWord);
               lstTestTypesEnum.Add(DictionaryTestTypesEnum.FromTheBasicForm);
            }
            lstTestTypesEnum = CPolyglotCommonLogic.RandomArrangeElementsGet(mclsRandom, lstTestTypesEnum);
            clsResult.TestType = lstTestTypesEnum[mclsRandom.Next(lstTestTypesEnum.Count)];
            // BeginDate is the value both selectors sort answers by, newest first, when deciding
            // which meanings to exclude.
            clsResult.Answer = new SUserDictionaryAnswerData();
            clsResult.Answer.BeginDate = DateTime.UtcNow;
            clsResult.Answer.DeviceID = mclsSettings.ApplicationData.DeviceID;
            clsResult.Answer.ID = Guid.NewGuid();
            clsResult.Answer.SaveToStorage = false;
            clsResult.Answer.TestType = clsResult.TestType;
            if (clsResult.WordForm.ID != null)
            {
               clsResult.Answer.TestWordFormID = clsResult.WordForm.ID.Value;
            }
            clsResult.Answer.TestWordMeaningID = clsResult.WordMeaning.ID.Value;
         }
         catch (Exception clsExcLoc)
         {
            clsExc = clsExcLoc;
         }
         CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ReturnValueComplex, clsExceptionProcessingObject, clsExc, clsBeforeBodyException, twoDimObjArrParams, clsException );
         return clsResult;
      }
      /// <summary>
      /// Learn mode works on a small working set: every in-progress meaning, topped up with
      /// shuffled unopened meanings up to DICTIONARY_LEARN_WORDS_COUNT, falling back to learned
      /// meanings only when neither of the other groups has any. It then either shows a word card
      /// or picks a form and test type whose correct-in-a-row counters are still below the
      /// threshold.
      /// </summary>
      private SDictionaryWordInfo LearnModeNextTestGet()
      {
         IExceptionHandle clsExceptionProcessingObject = this;
         object[,] twoDimObjArrParams = null;
         Type clsOwnerType = typeof(UCDictionaryPage);
         string strMethodName = "LearnModeNextTestGet()";
         SDictionaryWordInfo clsResult = null;
         Exception clsExc = null;
         CException clsException = null;
         CException clsBeforeBodyException = null;
         try
         {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ReturnValueComplex, clsExceptionProcessingObject, clsOwnerType, strMethodName, ref clsBeforeBodyException );
            List<Guid> lstOpenNotStartedWordMeaningIDs = new List<Guid>();
            List<Guid> lstOpenButNotLearnedWordMeaningIDs = new List<Guid>();
            List<Guid> lstLearnedWordMeaningIDs = new List<Guid>();
            List<Guid> lstWordMeaningIDs;
            // A meaning with no statistics counts as NotOpened; a state other than the three
            // tested lands in no list and is never offered.
            foreach (SDictionaryWordMeaningIns clsWordMeaningIns in mclsSettings.DictionaryData.WordMeanings.Values)
            {
               SDictionaryWordMeaningStatistics clsWordStat = null;
               mdicUserWordMeaningStatistics.TryGetValue(clsWordMeaningIns.WordMeaningID.Value, out clsWordStat);
               if (clsWordStat == null || clsWordStat.State == LessonStatesEnum.NotOpened)
               {
                  lstOpenNotStartedWordMeaningIDs.Add(clsWordMeaningIns.WordMeaningID.Value);
               }
               else if (clsWordStat.State == LessonStatesEnum.InProcess)
               {
                  lstOpenButNotLearnedWordMeaningIDs.Add(clsWordMeaningIns.WordMeaningID.Value);
               }
               else if (clsWordStat.State == LessonStatesEnum.Learned)
               {
                  lstLearnedWordMeaningIDs.Add(clsWordMeaningIns.WordMeaningID.Value);
               }
            }
            // All in-progress meanings are kept even when they exceed the limit; the limit only
            // caps how many unopened ones are added. For instance, with 3 in-progress meanings and
            // a limit of 5, two shuffled unopened meanings are added; with 6 in-progress meanings,
            // none are.
            lstWordMeaningIDs = new List<Guid>(lstOpenButNotLearnedWordMeaningIDs);
            if (lstWordMeaningIDs.Count < CPolyglotConst.DICTIONARY_LEARN_WORDS_COUNT)
            {
               foreach (Guid clsWordMeaningID in CPolyglotCommonLogic.RandomArrangeElementsGet(mclsRandom, lstOpenNotStartedWordMeaningIDs))
               {
                  lstWordMeaningIDs.Add(clsWordMeaningID);
                  if (lstWordMeaningIDs.Count >= CPolyglotConst.DICTIONARY_LEARN_WORDS_COUNT)
                  {
                     break;
                  }
               }
               // Learned meanings are used only when the set is still empty here, which means
               // there were no in-progress and no unopened meanings; if there are no meanings at
               // all, the later pick throws on the empty list.
               if (lstWordMeaningIDs.Count == 0)
               {
                  lstWordMeaningIDs = CPolyglotCommonLogic.RandomArrangeElementsGet(mclsRandom, lstLearnedWordMeaningIDs);
               }
            }
            // Sorted newest first by BeginDate, like the exam-mode list, so the first entries are
            // the most recent answers.
            List<SUserDictionaryAnswerData> lstAnswers = new List<SUserDictionaryAnswerData>(mdicUserAnswers.Values);
            lstAnswers.Sort(delegate( SUserDictionaryAnswerData to1, SUserDictionaryAnswerData to2 )
            {
               return to2.BeginDate.CompareTo(to1.BeginDate);
            });
            // Excludes the meanings of the four newest answers by BeginDate; as above, at least
            // one candidate is always kept.
            int intIndexLimit = Math.Min(lstAnswers.Count, 4);
            for (int intInd = 0; intInd <= intIndexLimit - 1; ++intInd)
            {
               if (lstWordMeaningIDs.Count > 1)
               {
                  // Unlike exam mode, the meaning ID is taken straight from the answer rather than
                  // looked up through its word form.
                  lstWordMeaningIDs.Remove(lstAnswers[intInd].TestWordMeaningID);
               }
            }
            Guid clsSelectedWordMeaningID = lstWordMeaningIDs[mclsRandom.Next(lstWordMeaningIDs.Count)];
            clsResult = new SDictionaryWordInfo();
            clsResult.DictionaryWordMeaningIns = this.mclsSettings.DictionaryData.WordMeanings[new SGuid(clsSelectedWordMeaningID)];
            clsResult.WordMeaning = this.mclsSettings.DictionaryWordMeanings[clsResult.DictionaryWordMeaningIns.WordMeaningID];
            if (!mdicUserWordMeaningStatistics.TryGetValue( clsSelectedWordMeaningID, out clsResult.WordMeaningStatistics ))
            {
               clsResult.WordMeaningStatistics = new SDictionaryWordMeaningStatistics();
               clsResult.WordMeaningStatistics.State = LessonStatesEnum.NotOpened;
               clsResult.WordMeaningStatistics.WordCardCount = 0;
               clsResult.WordMeaningStatistics.WordMeaningID = clsSelectedWordMeaningID;
               mdicUserWordMeaningStatistics.Add(clsResult.WordMeaningStatistics.WordMeaningID, clsResult.WordMeaningStatistics);
            }


            ///Если не старт тест, дается карточка, и дальше тип теста 
            if (clsResult.WordMeaningStatistics.RememberNotRememberCount==0&&
               clsResult.WordMeaningStatistics.WorkMode==null)
            {
               // First encounter with a meaning: the main form is shown as a WordCard. WordForm
               // and WordFormStatistics stay unset in this branch, so the answer below gets no
               // TestWordFormID.
               clsResult.TestType = DictionaryTestTypesEnum.WordCard;
               clsResult.WordCardCurrentWordFormID = clsResult.WordMeaning.MainForm.ID.Value ;
            }
            ///Если старт тест но нет карточек, дается карточка 
            else if( clsResult.WordMeaningStatistics.WorkMode == DictionaryWordMeaningWorkModesEnum.FromTheBasicForm&&
                 clsResult.WordMeaningStatistics.WordCardCount==0)
            {
               // The Word test type, like WordCard, is skipped by RoundGradeCalculate, so neither
               // counts toward the grade. WordForm again stays unset here.
               clsResult.TestType = DictionaryTestTypesEnum.Word;
               clsResult.WordCardCurrentWordFormID = clsResult.WordMeaning.MainForm.ID.Value;
            }
            else
            {
               // Candidate forms among IsTrain forms: one with no statistics, or any form of a
               // Learned meaning, always qualifies; in AdditionSimple mode every such form
               // qualifies. Otherwise the main form stays while any of its three streaks is below
               // NEW_DICTIONARY_EVVEVOSINAROW_COUNT, and other forms stay while their
               // translation-to-original streak is below it. Example: with a threshold of 3, a
               // main form with streaks 3, 3 and 1 still qualifies because of the by-letters
               // streak.
               List<Guid> lstNotKnownWordFormIDs = new List<Guid>();
               foreach (SDictionaryWordFormIns clsWordFormIns in clsResult.DictionaryWordMeaningIns.WordForms)
               {
                  if (clsWordFormIns.IsTrain)
                  {
                     SDictionaryWordFormStatistics clsWordFormStat = null;
                     clsResult.WordMeaningStatistics.WordForms.TryGetValue(clsWordFormIns.WordFormID.Value, out clsWordFormStat);
                     if (clsWordFormStat == null || clsResult.WordMeaningStatistics.State == LessonStatesEnum.Learned)
                     {
                        lstNotKnownWordFormIDs.Add(clsWordFormIns.WordFormID.Value);
                     }
                     else
                     {
                        if (clsResult.WordMeaningStatistics.WorkMode == DictionaryWordMeaningWorkModesEnum.AdditionSimple)
                        {
                           lstNotKnownWordFormIDs.Add(clsWordFormIns.WordFormID.Value);
                        }
                        else
                        {
                           if (clsWordFormIns.WordFormID.Value == clsResult.WordMeaning.MainForm.ID.Value)
                           {
                              if (clsWordFormStat.OriginalToTranslationEvveVosInARowCount < CPolyglotConst.NEW_DICTIONARY_EVVEVOSINAROW_COUNT 
                                  || clsWordFormStat.TranslationToOriginalEvveVosInARowCount < CPolyglotConst.NEW_DICTIONARY_EVVEVOSINAROW_COUNT
                                  || clsWordFormStat.TranslationToOriginalByLettersEvveVosInARowCount < CPolyglotConst.NEW_DICTIONARY_EVVEVOSINAROW_COUNT)
                              {
                                 lstNotKnownWordFormIDs.Add(clsWordFormIns.WordFormID.Value);
                              }
                           }
                           else
                           {
                              if (clsWordFormStat.TranslationToOriginalEvveVosInARowCount < CPolyglotConst.NEW_DICTIONARY_EVVEVOSINAROW_COUNT)
                              {
                                 lstNotKnownWordFormIDs.Add(clsWordFormIns.WordFormID.Value);
                              }
                           }
                           
                        }
                     }
                  }
               }
               // At least one form must qualify; if every streak has reached the threshold the
               // list is empty, the index throws, and the caught exception leaves clsResult partly
               // filled.
               lstNotKnownWordFormIDs = CPolyglotCommonLogic.RandomArrangeElementsGet(mclsRandom, lstNotKnownWordFormIDs);
               Guid clsWordFormID = lstNotKnownWordFormIDs[mclsRandom.Next(lstNotKnownWordFormIDs.Count)];
               if (!clsResult.WordMeaningStatistics.WordForms.TryGetValue(clsWordFormID, out clsResult.WordFormStatistics))
               {
                  clsResult.WordFormStatistics = new SDictionaryWordFormStatistics();
                  clsResult.WordFormStatistics.WordFormID = clsWordFormID;
                  clsResult.WordMeaningStatistics.WordForms.Add(clsResult.WordFormStatistics.WordFormID, clsResult.WordFormStatistics);
               }
               clsResult.WordForm = mclsSettings.DictionaryWordForms[clsWordFormID];
               // Each type is offered while its own streak is under the threshold, and all
               // applicable types are offered once the meaning is Learned. Non-main forms can only
               // get MultipleChoiceWord. Example: a main form with OriginalToTranslation at the
               // threshold, TranslationToOriginal 1 and by-letters 0 gets MultipleChoiceWord or
               // FromTheBasicForm, each with probability 1/2.
               List<DictionaryTestTypesEnum> lstTestTypesEnum = new List<DictionaryTestTypesEnum>();
               if (clsWordFormID == clsResult.WordMeaning.MainForm.ID.Value)
               {
                  if (clsResult.WordFormStatistics.OriginalToTranslationEvveVosInARowCount < CPolyglotConst.NEW_DICTIONARY_EVVEVOSINAROW_COUNT 
                     || clsResult.WordMeaningStatistics.State == LessonStatesEnum.Learned)
                  {
                     lstTestTypesEnum.Add(DictionaryTestTypesEnum.MultipleChoiceTranslateToWord);
                  }
               }
               if (clsResult.WordFormStatistics.TranslationToOriginalEvveVosInARowCount < CPolyglotConst.NEW_DICTIONARY_EVVEVOSINAROW_COUNT 
                  || clsResult.WordMeaningStatistics.State == LessonStatesEnum.Learned)
               {
                  lstTestTypesEnum.Add(DictionaryTestTypesEnum.MultipleChoiceWord);
               }
               if (clsWordFormID == clsResult.WordMeaning.MainForm.ID.Value)
               {
                  if (clsResult.WordFormStatistics.TranslationToOriginalByLettersEvveVosInARowCount < CPolyglotConst.NEW_DICTIONARY_EVVEVOSINAROW_COUNT 
                     || clsResult.WordMeaningStatistics.State == LessonStatesEnum.Learned)
                  {
                     lstTestTypesEnum.Add(DictionaryTestTypesEnum.FromTheBasicForm);
                  }
               }
               lstTestTypesEnum = CPolyglotCommonLogic.RandomArrangeElementsGet(mclsRandom, lstTestTypesEnum);
               clsResult.TestType = lstTestTypesEnum[mclsRandom.Next(lstTestTypesEnum.Count)];
            }
            // Same answer record as in exam mode; in the two card branches WordForm is null, so
            // TestWordFormID keeps its default.
            clsResult.Answer = new SUserDictionaryAnswerData();
            clsResult.Answer.BeginDate = DateTime.UtcNow;
            clsResult.Answer.DeviceID = mclsSettings.ApplicationData.DeviceID;
            clsResult.Answer.ID = Guid.NewGuid();
            clsResult.Answer.SaveToStorage = false;
            clsResult.Answer.TestType = clsResult.TestType;
            if (clsResult.WordForm != null)
            {
               clsResult.Answer.TestWordFormID = clsResult.WordForm.ID.Value;
            }
            clsResult.Answer.TestWordMeaningID = clsResult.WordMeaning.ID.Value;
         }
         catch (Exception clsExcLoc)
         {
            clsExc = clsExcLoc;
         }
         CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ReturnValueComplex, clsExceptionProcessingObject, clsExc, clsBeforeBodyException, twoDimObjArrParams, clsException );
         return clsResult;
      }


      /// <summary>
      /// The state depends only on how many answers are in mdicUserAnswers, not on their
      /// correctness or type. Example: 0 answers give NotOpened, a count at or above
      /// DICTIONARY_EXAM_TESTS_COUNT gives Learned, and anything between gives InProcess. On
      /// failure the enum's default value is returned.
      /// </summary>
      private LessonStatesEnum DictionaryExamStateCalculate()
      {
         IExceptionHandle clsExceptionProcessingObject = this;
         object[,] twoDimObjArrParams = null;
         Type clsOwnerType = typeof(UCDictionaryPage);
         string strMethodName = "DictionaryExamStateCalculate()";
         LessonStatesEnum enmResult = default(LessonStatesEnum);
         Exception clsExc = null;
         CException clsException = null;
         CException clsBeforeBodyException = null;
         try
         {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ReturnValueComplex, clsExceptionProcessingObject, clsOwnerType, strMethodName, ref clsBeforeBodyException );
            if (mdicUserAnswers.Count == 0)
            {
               enmResult = LessonStatesEnum.NotOpened;
            }
            else if (mdicUserAnswers.Count >= CPolyglotConst.DICTIONARY_EXAM_TESTS_COUNT)
            {
               enmResult = LessonStatesEnum.Learned;
            }
            else
            {
               enmResult = LessonStatesEnum.InProcess;
            }
         }
         catch (Exception clsExcLoc)
         {
            clsExc = clsExcLoc;
         }
         CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ReturnValueComplex, clsExceptionProcessingObject, clsExc, clsBeforeBodyException, twoDimObjArrParams, clsException );
         return enmResult;
      }

      /// <summary>
      /// Последняя оценка за курс проверки изученных слов
      /// </summary>
      private static double RoundGradeCalculate(Dictionary<Guid, SUserDictionaryAnswerData> iAnswers)
      {
         // The method is static, so there is no instance to pass as the exception processing
         // object; the argument is instead recorded in twoDimObjArrParams for AfterBodyProcess.
         IExceptionHandle clsExceptionProcessingObject = null;
         object[,] twoDimObjArrParams = new object[,] {
{ "iAnswers", iAnswers }};
         Type clsOwnerType = typeof(UCDictionaryPage);
         string strMethodName = "RoundGradeCalculate(System.Collections.Generic.Dictionary<System.Guid, GarviViaCommonLogicDecl1.SUserDictionaryAnswerData>)";
         double dbResult = 0;
         Exception clsExc = null;
         CException clsException = null;
         CException clsBeforeBodyException = null;
         try
         {
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ReturnValueComplex, clsExceptionProcessingObject, clsOwnerType, strMethodName, ref clsBeforeBodyException );
            // The grade is 5 times the share of correct answers among graded ones, where WordCard
            // and Word answers are not graded. Example: 12 graded answers with 3 wrong give 5 × 9
            // / 12 = 3.75.
            long lngAllAnswersCount = 0;
            long lngBadAnswersCount = 0;
            foreach (SUserDictionaryAnswerData clsAnswerData in iAnswers.Values)
            {
               if (clsAnswerData.TestType != DictionaryTestTypesEnum.WordCard &&
                   clsAnswerData.TestType != DictionaryTestTypesEnum.Word)
               {
                  lngAllAnswersCount += 1;
                  if (!clsAnswerData.IsAnswerCorrect)
                     lngBadAnswersCount += 1;
               }
            }
            // With no graded answers the grade is 0, the same value as all answers wrong; a null
            // dictionary throws in the loop and also ends with 0 returned.
            if (lngAllAnswersCount == 0)
            {
               dbResult = 0;
            }
            else
            {
               dbResult = 5.0 * Convert.ToDouble(lngAllAnswersCount - lngBadAnswersCount) / lngAllAnswersCount;
            }
         }
         catch (Exception clsExcLoc)
         {
            clsExc = clsExcLoc;
         }
         CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ReturnValueComplex, clsExceptionProcessingObject, clsExc, clsBeforeBodyException, twoDimObjArrParams, clsException );
         return dbResult;
      }
   }
}
