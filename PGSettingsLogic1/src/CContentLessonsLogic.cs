/*
 * Moves a user's lesson progress between the in-app model held in SApplicationData and the roaming
 * records read and written through COldSettingsLogic and CNewSettingsLogic. The Prepare and Load
 * methods run on demand for one content, lesson, dictionary or exam set. They load content into
 * SApplicationData.ContentLessons when it is missing, ensure the current user's entries exist, and
 * merge roaming answers into them while rebuilding statistics, counters and states. The Save
 * methods go the other way: they collect answers whose SaveToStorage flag is false, set it to
 * true, and hand the batch to CNewSettingsLogic. That flag links the two directions, because
 * merged answers that came from the old-settings source enter with it false and are therefore
 * written out by the next Save call. Every method wraps its body in the same CExceptionService
 * pattern, so failures go to AfterBodyProcess rather than straight to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalroRio;
using AIPortableService2;
using AIPortableApplicationService1;
using PGContentDataDecl1;
using PGUserDataDecl1;
using ElvaNix;
using GarviViaCommonLogicDecl1;
using PGUserDecl1;
using PGContentDecl1;
using PGFileDecl1;
using GarviViaCommonLogic1;

namespace PGSettingsLogic1
{
    /// <summary>
    /// A static class with no fields; all state lives in the SApplicationData, user and roaming
    /// objects passed in, which the methods change in place, so the order in which callers invoke
    /// Prepare, Load and Save decides what data exists.
    /// </summary>
    static class CContentLessonsLogic
    {
        ///////////////////////////////////////////////////////////////////////////////

        public static Dictionary<string,SUserContentLessonsData> ContentLessonsRoamingDataGet(SUserData iUserData)
        {
            // Builds the roaming snapshot of one user's lesson progress, keyed by content short
            // ID. For each content entry it copies the exam, lesson and dictionary headers,
            // dictionary learn rounds and dictionary exams. Raw answers are not copied; lessons
            // and exams carry only the statistics aggregated by CPolyglotCommonLogic and converted
            // by CStatisticsLogic. lParameters pairs each argument name with its value so
            // AfterBodyProcess can report them if the body fails.
            object[,] lParameters = new object[,]
                {
                    { "iUserData", iUserData }
                };
            // rValue stays null until the body starts building it; if a step throws partway, it
            // holds a partly filled dictionary, and what the caller then sees is decided by
            // AfterBodyProcess under ReturnThrow.
            Dictionary<string, SUserContentLessonsData> rValue = null;
            Exception lEx = null;
            CException lExcept = null;
            CException lExceptDummy = null;
            try
            {
                // BeforeBodyProcess receives the handling mode, the declaring type and the
                // signature text; lExceptDummy is passed by ref here and handed to
                // AfterBodyProcess at the end, so both calls must share the same variable.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ReturnThrow, null, typeof(CContentLessonsLogic), "ContentLessonsRoamingDataGet(GarviViaCommonLogicDecl1.SUserData)", ref lExceptDummy);
                rValue = new Dictionary<string, SUserContentLessonsData>();
                // The output key comes from each entry's own ContentShortID rather than from the
                // ContentLessons key; Dictionary.Add on rValue throws if two entries carry the
                // same ContentShortID.
                foreach (SAppUserContentLessonsData lAppContentLessonsData in iUserData.ContentLessons.Values)
                {
                    // A fresh roaming object is built per content, so nothing in the app-side
                    // entry is shared with the result except the copied values.
                    SUserContentLessonsData lContentLessonsData = new SUserContentLessonsData();
                    lContentLessonsData.ContentShortID = lAppContentLessonsData.ContentShortID;
                    lContentLessonsData.LastWorkExam = lAppContentLessonsData.LastWorkExam;
                    lContentLessonsData.LastWorkLessonID = lAppContentLessonsData.LastWorkLessonID;
                    rValue.Add(lContentLessonsData.ContentShortID, lContentLessonsData);
                    foreach (SUserExamData lAppUserExamData in lAppContentLessonsData.Exams.Values)
                    {
                        // Exam records keep only dates, state and ID; exam answers stay on the app
                        // side.
                        SUserExam lUserExamData = new SUserExam();
                        lUserExamData.BeginDate = lAppUserExamData.BeginDate;
                        lUserExamData.EndDate = lAppUserExamData.EndDate;
                        lUserExamData.ExamState = lAppUserExamData.ExamState;
                        lUserExamData.ID = lAppUserExamData.ID;
                        lContentLessonsData.Exams.Add(new SGuid(lUserExamData.ID), lUserExamData);
                    }
                    // The exam aggregation receives the whole content entry, and one result is
                    // stored per content rather than one per exam.
                    SRTUserLessonStatisticsAggregation lAggregatedExamStatistics = CPolyglotCommonLogic.ExamStatisticsAggregate(lAppContentLessonsData);
                    lContentLessonsData.ExamStatistics = CStatisticsLogic.StatisticsConvert(lAggregatedExamStatistics);
                    foreach (SUserLessonData lAppUserLessonData in lAppContentLessonsData.Lessons.Values)
                    {
                        // Lesson records copy the progress flags and the last dictionary-cancel
                        // date and word form, which ContentLessonsLessonDataPrepare reads back
                        // when it recomputes in-a-row counts.
                        SUserLesson lUserLessonData = new SUserLesson();
                        lUserLessonData.ConspectRead = lAppUserLessonData.ConspectRead;
                        lUserLessonData.LessonID = lAppUserLessonData.LessonID;
                        lUserLessonData.LessonState = lAppUserLessonData.LessonState;
                        lUserLessonData.DictionaryFinish = lAppUserLessonData.DictionaryFinish;
                        lUserLessonData.LastDictionaryFinishCancelByDictionaryErrorDate = lAppUserLessonData.LastDictionaryFinishCancelByDictionaryErrorDate;
                        lUserLessonData.LastDictionaryFinishCancelByDictionaryErrorWordFormID = lAppUserLessonData.LastDictionaryFinishCancelByDictionaryErrorWordFormID;
                        // Lesson statistics are aggregated from the app lesson, so the roaming
                        // record carries totals rather than the answers they came from.
                        SRTUserLessonStatisticsAggregation lAggregatedStatistics = CPolyglotCommonLogic.LessonStatisticsAggregate(lAppUserLessonData);
                        lUserLessonData.Statistics = CStatisticsLogic.StatisticsConvert(lAggregatedStatistics);
                        lContentLessonsData.Lessons.Add(new SGuid(lUserLessonData.LessonID), lUserLessonData);
                    }
                    foreach (SUserDictionaryData lAppUserDictionaryData in lAppContentLessonsData.Dictionaries.Values)
                    {
                        // Dictionaries carry their learn state plus the IDs and dates of their
                        // learn rounds and exams; word-meaning statistics and answers are left
                        // out.
                        SUserNewDictionary lUserDictionary = new SUserNewDictionary();
                        lUserDictionary.DictionaryID = lAppUserDictionaryData.DictionaryID;
                        lUserDictionary.LearnState = lAppUserDictionaryData.LearnState;
                        lContentLessonsData.Dictionaries.Add(new SGuid(lUserDictionary.DictionaryID), lUserDictionary);
                        // DetailsData must be non-null here; ContentLessonsDictionaryDataPrepare
                        // sets it on every dictionary entry it creates.
                        foreach (SUserDictionaryLearnRoundData lAppUserDictionaryLearnRoundData in lAppUserDictionaryData.DetailsData.LearnRounds.Values)
                        {
                            SUserNewDictionaryLearnRound lUserDictionaryLearnRound = new SUserNewDictionaryLearnRound();
                            lUserDictionaryLearnRound.BeginDate = lAppUserDictionaryLearnRoundData.BeginDate;
                            lUserDictionaryLearnRound.EndDate = lAppUserDictionaryLearnRoundData.EndDate;
                            // The roaming round ID comes from LearnRoundID, and the same value,
                            // wrapped in SGuid, is the key in LearnRounds.
                            lUserDictionaryLearnRound.ID = lAppUserDictionaryLearnRoundData.LearnRoundID;
                            lUserDictionary.LearnRounds.Add(new SGuid(lUserDictionaryLearnRound.ID), lUserDictionaryLearnRound);
                        }
                        foreach (SUserDictionaryExamData lAppUserDictionaryExamData in lAppUserDictionaryData.DetailsData.Exams.Values)
                        {
                            SUserNewDictionaryExam lUserDictionaryExam = new SUserNewDictionaryExam();
                            lUserDictionaryExam.BeginDate = lAppUserDictionaryExamData.BeginDate;
                            lUserDictionaryExam.EndDate = lAppUserDictionaryExamData.EndDate;
                            // Dictionary exams likewise take their roaming ID from ExamID and are
                            // keyed by it.
                            lUserDictionaryExam.ID = lAppUserDictionaryExamData.ExamID;
                            lUserDictionary.Exams.Add(new SGuid(lUserDictionaryExam.ID), lUserDictionaryExam);
                        }
                    }
                }
            }
            catch (Exception lExceptLocal)
            {
                // Any exception from the body is kept here instead of propagating, so
                // AfterBodyProcess always runs and receives it together with the parameter table.
                lEx = lExceptLocal;
            }
            // Under ReturnThrow, AfterBodyProcess decides whether the captured exception reaches
            // the caller; on success the fully built rValue is returned.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ReturnThrow, null, lEx, lExceptDummy, lParameters, lExcept);
            return rValue;
        }

        /// <summary>
        /// Merges one loaded dictionary into the shared content tables: the dictionary itself, its
        /// pictures at application level, and its words, meanings and word forms. Each insert is
        /// guarded by a ContainsKey or TryGetValue check, so merging the same dictionary again, or
        /// a dictionary that shares words with one already merged, adds only what is new. It uses
        /// OnlyMessage handling, unlike the public ReturnThrow methods.
        /// </summary>
        private static void DictionaryToApplicationDataAdd(SApplicationData iApplicationData, SApplicationContentLessonsData iContentData, SDictionary iDictionaryData)
        {
            object[,] lParameters = new object[,]
                {
                    { "iApplicationData", iApplicationData },
                    { "iContentData", iContentData },
                    { "iDictionaryData", iDictionaryData }
                };
            Exception lEx = null;
            CException lExcept = null;
            CException lExceptDummy = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnlyMessage, null, typeof(CContentLessonsLogic), "DictionaryToApplicationDataAdd(GarviViaCommonLogicDecl1.SApplicationData, GarviViaCommonLogicDecl1.SApplicationContentLessonsData, PGContentDataDecl1.SDictionary)", ref lExceptDummy);
                // Keyed by MainData.ID; when an entry already exists it is kept, but the pictures
                // and words of the passed object are still merged below.
                if (!iContentData.Dictionaries.ContainsKey(iDictionaryData.MainData.ID))
                {
                    iContentData.Dictionaries.Add(iDictionaryData.MainData.ID, iDictionaryData);
                }
                // Pictures and WordDatas may each be null on a loaded dictionary; null just skips
                // that part.
                if (iDictionaryData.Pictures != null)
                {
                    foreach (SPicture lContentPictureData in iDictionaryData.Pictures.Values)
                    {
                        // Pictures are pooled in iApplicationData.DictionaryPictures across all
                        // content, and the first picture stored under an ID is the one kept.
                        if (!iApplicationData.DictionaryPictures.ContainsKey(lContentPictureData.ID))
                        {
                            iApplicationData.DictionaryPictures.Add(lContentPictureData.ID, lContentPictureData);
                        }
                    }
                }
                if (iDictionaryData.WordDatas != null)
                {
                    foreach (SDictionaryWord lContentDictionaryWordData in iDictionaryData.WordDatas.Values)
                    {
                        // Words are not taken from the loaded dictionary: a new SDictionaryWord
                        // holding only the ID is stored, so meanings from several dictionaries can
                        // gather under one shared word object.
                        SDictionaryWord lDictionaryWordData;
                        if (!iContentData.DictionaryWords.TryGetValue(lContentDictionaryWordData.ID, out lDictionaryWordData))
                        {
                            lDictionaryWordData = new SDictionaryWord();
                            lDictionaryWordData.ID = lContentDictionaryWordData.ID;
                            iContentData.DictionaryWords.Add(lDictionaryWordData.ID, lDictionaryWordData);
                        }
                        foreach (SDictionaryWordMeaning lContentDictionaryWordMeaningData in lContentDictionaryWordData.WordMeanings.Values)
                        {
                            SDictionaryWordMeaning lDictionaryWordMeaningData;
                            // A new meaning is copied with its ID, Definition and PictureID and
                            // stored both under its word and in the flat DictionaryWordMeanings
                            // table; a meaning already present is reused and its Definition and
                            // PictureID are not refreshed.
                            if (!lDictionaryWordData.WordMeanings.TryGetValue(lContentDictionaryWordMeaningData.ID, out lDictionaryWordMeaningData))
                            {
                                lDictionaryWordMeaningData = new SDictionaryWordMeaning();
                                lDictionaryWordMeaningData.ID = lContentDictionaryWordMeaningData.ID;
                                lDictionaryWordMeaningData.Definition = lContentDictionaryWordMeaningData.Definition;
                                lDictionaryWordMeaningData.PictureID = lContentDictionaryWordMeaningData.PictureID;
                                lDictionaryWordData.WordMeanings.Add(lDictionaryWordMeaningData.ID, lDictionaryWordMeaningData);
                                // The flat meaning table is written only when the meaning is new
                                // to this word, which keeps it in step with the word-level table.
                                iContentData.DictionaryWordMeanings.Add(lDictionaryWordMeaningData.ID, lDictionaryWordMeaningData);
                            }
                            foreach (SDictionaryWordForm lContentDictionaryWordFormData in lContentDictionaryWordMeaningData.WordForms.Values)
                            {
                                // Word forms are stored as the loaded objects themselves, in three
                                // places: the meaning's WordForms, the flat DictionaryWordForms
                                // table, and DictionaryWordMeaningByWordFormID, which maps a form
                                // back to the meaning that owns it.
                                if (!lDictionaryWordMeaningData.WordForms.ContainsKey(lContentDictionaryWordFormData.ID))
                                {
                                    lDictionaryWordMeaningData.WordForms.Add(lContentDictionaryWordFormData.ID, lContentDictionaryWordFormData);
                                    // This table is keyed by the raw ID.Value, while the meaning's
                                    // WordForms and the reverse map use the SGuid ID itself.
                                    iContentData.DictionaryWordForms.Add(lContentDictionaryWordFormData.ID.Value, lContentDictionaryWordFormData);
                                    iContentData.DictionaryWordMeaningByWordFormID.Add(lContentDictionaryWordFormData.ID, lDictionaryWordMeaningData);
                                }
                                // Checked for every form, including ones already present, so
                                // MainForm is always reset to the instance held in the merged
                                // meaning; that may be an earlier-loaded form with the same ID, so
                                // MainForm and WordForms share one object.
                                if (lContentDictionaryWordMeaningData.MainForm.ID == lContentDictionaryWordFormData.ID)
                                {
                                    lDictionaryWordMeaningData.MainForm = lDictionaryWordMeaningData.WordForms[lContentDictionaryWordFormData.ID];
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception lExceptLocal)
            {
                lEx = lExceptLocal;
            }
            // OnlyMessage is passed to AfterBodyProcess as well, matching the mode given to
            // BeforeBodyProcess.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnlyMessage, null, lEx, lExceptDummy, lParameters, lExcept);
        }

        /// <summary>
        /// Prepares one dictionary of content iContentShortID for the current user. It loads and
        /// merges the dictionary content when it is missing and ensures the user's content and
        /// dictionary entries exist. On the first run for the entry it pools roaming dictionary
        /// records of the current and linked users, then rebuilds the dictionary-level answers,
        /// word-meaning statistics and learn state, merges learn rounds, and closes exams that have
        /// enough answers. A null WordMeaningStatistics marks the entry as not yet built; once it
        /// is set, later calls skip the rebuild.
        /// </summary>
        public static void ContentLessonsDictionaryDataPrepare(COldSettingsLogic iOldSettingsLogic, CNewSettingsLogic iNewSettingsLogic, SApplicationStatistics iStatistics, SFilesGroupData iContentMainFile, Dictionary<string, object> iFilesCache, SApplicationData iApplicationData, string iContentShortID, Dictionary<string, SFileInfo> iLocalFiles, Dictionary<string, SFileInfo> iInstalledFiles, List<SFileSystemException> iFileSystemExceptions, Guid iDictionaryID)
        {
            object[,] lParameters = new object[,]
                {
                    { "iOldSettingsLogic", iOldSettingsLogic },
                    { "iNewSettingsLogic", iNewSettingsLogic },
                    { "iStatistics", iStatistics },
                    { "iContentMainFile", iContentMainFile },
                    { "iFilesCache", iFilesCache },
                    { "iApplicationData", iApplicationData },
                    { "iContentShortID", iContentShortID },
                    { "iLocalFiles", iLocalFiles },
                    { "iInstalledFiles", iInstalledFiles },
                    { "iFileSystemExceptions", iFileSystemExceptions },
                    { "iDictionaryID", iDictionaryID }
                };
            Exception lEx = null;
            CException lExcept = null;
            CException lExceptDummy = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ReturnThrow, null, typeof(CContentLessonsLogic), "ContentLessonsDictionaryDataPrepare(PGSettingsLogic1.COldSettingsLogic, PGSettingsLogic1.CNewSettingsLogic, GarviViaCommonLogicDecl1.SApplicationStatistics, PGContentDataDecl1.SFilesGroupData, System.Collections.Generic.Dictionary<System.String, System.Object>, GarviViaCommonLogicDecl1.SApplicationData, System.String, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.List<ElvaNix.SFileSystemException>, System.Guid)", ref lExceptDummy);
                // The content entry must already be in iApplicationData.ContentLessons; the
                // indexer throws otherwise, and the failure goes to AfterBodyProcess.
                SApplicationContentLessonsData lApplicationContentLessonsData = iApplicationData.ContentLessons[iContentShortID];
                SAppUserContentLessonsData lAppUserContentLessonsData;
                // The user's per-content entry is created on demand, so this method may be the
                // first to touch a content for this user.
                if (!iApplicationData.CurrentUser.ContentLessons.TryGetValue(iContentShortID, out lAppUserContentLessonsData))
                {
                    lAppUserContentLessonsData = new SAppUserContentLessonsData();
                    lAppUserContentLessonsData.ContentShortID = iContentShortID;
                    iApplicationData.CurrentUser.ContentLessons.Add(lAppUserContentLessonsData.ContentShortID, lAppUserContentLessonsData);
                }
                SDictionary lDictionary;
                // Content dictionaries are looked up by SGuid, while the user's Dictionaries below
                // are keyed by the plain Guid.
                if (!lApplicationContentLessonsData.Dictionaries.TryGetValue(new SGuid(iDictionaryID), out lDictionary))
                {
                    // The dictionary is loaded from file data and merged at once, so
                    // DictionaryWordMeanings holds its meanings before any answers are built
                    // against it.
                    lDictionary = CContentDataLogic.DictionaryDataLoad(iStatistics, iContentMainFile, iContentShortID, iDictionaryID, iLocalFiles, iInstalledFiles, iFilesCache);
                    DictionaryToApplicationDataAdd(iApplicationData, lApplicationContentLessonsData, lDictionary);
                }
                SUserDictionaryData lAppUserDictionaryData;
                if (!lAppUserContentLessonsData.Dictionaries.TryGetValue(iDictionaryID, out lAppUserDictionaryData))
                {
                    lAppUserDictionaryData = new SUserDictionaryData();
                    lAppUserDictionaryData.DictionaryID = iDictionaryID;
                    // A new user dictionary starts as New with an empty details object; its
                    // LearnState is recalculated during the rebuild below.
                    lAppUserDictionaryData.LearnState = LessonStatesEnum.New;
                    lAppUserDictionaryData.DetailsData = new SUserDictionaryDetailsData();
                    lAppUserContentLessonsData.Dictionaries.Add(lAppUserDictionaryData.DictionaryID, lAppUserDictionaryData);
                }

                // WordMeaningStatistics is assigned before any roaming data is read, so the entry
                // counts as built even if a later step throws.
                if (lAppUserDictionaryData.DetailsData.WordMeaningStatistics == null)
                {
                    lAppUserDictionaryData.DetailsData.WordMeaningStatistics = new Dictionary<Guid, SDictionaryWordMeaningStatistics>();

                    // The current user comes first and linked users follow; answers from all of
                    // them are pooled into the same sets, each tagged with the device that
                    // recorded it.
                    List<SUserData> lUserList = new List<SUserData>() { iApplicationData.CurrentUser };
                    lUserList.AddRange(iApplicationData.LinkedUsers);

                    List<SRoamingDictionaryData> lDictionaryDatas = new List<SRoamingDictionaryData>();
                    foreach (SUserData lUser in lUserList)
                    {
                        // One fetch per user, addressed by the dictionary's ShortID rather than
                        // its Guid; the values of the returned map are the records used below.
                        Dictionary<SGuid, SRoamingDictionaryData> lRoamingContentLessonsDictionaryDatas = iNewSettingsLogic.RoamingUserDictionaryDataGet(lUser.ID, iContentShortID, lDictionary.MainData.ShortID, iLocalFiles, iFileSystemExceptions);
                        lDictionaryDatas.AddRange(lRoamingContentLessonsDictionaryDatas.Values);
                    }

                    // Maps each learn answer to its record's DeviceID; Dictionary.Add throws if an
                    // answer equal to one already added appears, and what counts as equal depends
                    // on SNewDictionaryUserAnswer.
                    Dictionary<SNewDictionaryUserAnswer, Guid> lAllAnswers = new Dictionary<SNewDictionaryUserAnswer, Guid>();
                    foreach (SRoamingDictionaryData lDictionaryData in lDictionaryDatas)
                    {
                        // A record without learn data adds nothing to the dictionary-level answers
                        // but may still carry learn rounds and exams, read further down.
                        if (lDictionaryData.LearnRoamingUserData != null)
                        {
                            foreach (SNewDictionaryUserAnswer lDictionaryAnswer in lDictionaryData.LearnRoamingUserData.LearnAnswers)
                            {
                                lAllAnswers.Add(lDictionaryAnswer, lDictionaryData.DeviceID);
                            }
                        }
                    }
                    // Builds the dictionary-level answers and word-meaning statistics from all
                    // pooled learn answers into the collections on DetailsData, then derives
                    // LearnState from them; that state is replaced below if any learn round
                    // exists.
                    CCommon.UserAnswersBuild(lApplicationContentLessonsData.DictionaryWordMeanings, lDictionary, lAllAnswers, lAppUserDictionaryData.DetailsData.Answers, lAppUserDictionaryData.DetailsData.WordMeaningStatistics);
                    lAppUserDictionaryData.LearnState = CPolyglotCommonLogic.DictionaryLearnStateCalculate(lDictionary, lAppUserDictionaryData.DetailsData.WordMeaningStatistics);

                    // The same pooling grouped by learn round ID, so a round recorded on several
                    // devices or by several users merges into one answer set.
                    Dictionary<Guid, Dictionary<SNewDictionaryUserAnswer, Guid>> lLearnRoundAnswers = new Dictionary<Guid, Dictionary<SNewDictionaryUserAnswer, Guid>>();
                    foreach (SRoamingDictionaryData lDictionaryData in lDictionaryDatas)
                    {
                        foreach (SNewDictionaryLearnRoundRoamingUserData lLearnRoundData in lDictionaryData.LearnRoundRoamingUserDatas.Values)
                        {
                            Dictionary<SNewDictionaryUserAnswer, Guid> lRoundAnswers;
                            if (!lLearnRoundAnswers.TryGetValue(lLearnRoundData.DictionaryLearnRoundID, out lRoundAnswers))
                            {
                                lRoundAnswers = new Dictionary<SNewDictionaryUserAnswer, Guid>();
                                lLearnRoundAnswers.Add(lLearnRoundData.DictionaryLearnRoundID, lRoundAnswers);
                            }
                            foreach (SNewDictionaryUserAnswer lDictionaryAnswer in lLearnRoundData.Answers)
                            {
                                // Within a round the answer is again the key, so an equal answer
                                // appearing twice throws as above.
                                lRoundAnswers.Add(lDictionaryAnswer, lDictionaryData.DeviceID);
                            }
                        }
                    }
                    SUserDictionaryLearnRoundData lLastLearnRound = null;
                    foreach (KeyValuePair<Guid, Dictionary<SNewDictionaryUserAnswer, Guid>> lLearnRoundItem in lLearnRoundAnswers)
                    {
                        SUserDictionaryLearnRoundData lLearnRound;
                        // A round that only exists in roaming data gets a new entry holding just
                        // its ID.
                        if (!lAppUserDictionaryData.DetailsData.LearnRounds.TryGetValue(lLearnRoundItem.Key, out lLearnRound))
                        {
                            lLearnRound = new SUserDictionaryLearnRoundData();
                            lLearnRound.LearnRoundID = lLearnRoundItem.Key;
                            lAppUserDictionaryData.DetailsData.LearnRounds.Add(lLearnRound.LearnRoundID, lLearnRound);
                        }
                        // Each round's own answers and statistics are rebuilt from that round's
                        // pooled answers only.
                        CCommon.UserAnswersBuild(lApplicationContentLessonsData.DictionaryWordMeanings, lDictionary, lLearnRoundItem.Value, lLearnRound.Answers, lLearnRound.WordMeaningStatistics);
                        // An open round is closed once its own statistics give Completed, and its
                        // EndDate becomes the latest answer BeginDate; for answers beginning
                        // 10:00, 10:05 and 10:09 the round ends at 10:09.
                        if (lLearnRound.EndDate == null && CPolyglotCommonLogic.DictionaryLearnStateCalculate(lDictionary, lLearnRound.WordMeaningStatistics) == LessonStatesEnum.Completed)
                        {
                            lLearnRound.EndDate = lLearnRound.Answers.Values.Max(iAnswer => iAnswer.BeginDate);
                        }
                        // Both sides go through ToUniversalTime so dates of different DateTimeKind
                        // compare on one clock; with strict less-than, a tie keeps the round met
                        // first in enumeration.
                        if (lLastLearnRound == null || lLastLearnRound.BeginDate.ToUniversalTime() < lLearnRound.BeginDate.ToUniversalTime())
                        {
                            lLastLearnRound = lLearnRound;
                        }
                    }
                    if (lLastLearnRound != null)
                    {
                        // When any round exists, the latest round's statistics decide LearnState,
                        // overriding the state derived from all learn answers together.
                        lAppUserDictionaryData.LearnState = CPolyglotCommonLogic.DictionaryLearnStateCalculate(lDictionary, lLastLearnRound.WordMeaningStatistics);
                    }

                    // Exam answers are grouped by exam ID the same way learn rounds are.
                    Dictionary<Guid, Dictionary<SNewDictionaryUserAnswer, Guid>> lExamAnswers = new Dictionary<Guid, Dictionary<SNewDictionaryUserAnswer, Guid>>();
                    foreach (SRoamingDictionaryData lDictionaryData in lDictionaryDatas)
                    {
                        foreach (SNewDictionaryExamRoamingUserData lExamData in lDictionaryData.ExamRoamingUserDatas.Values)
                        {
                            Dictionary<SNewDictionaryUserAnswer, Guid> lOneExamAnswers;
                            if (!lExamAnswers.TryGetValue(lExamData.DictionaryExamID, out lOneExamAnswers))
                            {
                                lOneExamAnswers = new Dictionary<SNewDictionaryUserAnswer, Guid>();
                                lExamAnswers.Add(lExamData.DictionaryExamID, lOneExamAnswers);
                            }
                            foreach (SNewDictionaryUserAnswer lDictionaryAnswer in lExamData.Answers)
                            {
                                lOneExamAnswers.Add(lDictionaryAnswer, lDictionaryData.DeviceID);
                            }
                        }
                    }
                    foreach (KeyValuePair<Guid, Dictionary<SNewDictionaryUserAnswer, Guid>> lExamItem in lExamAnswers)
                    {
                        SUserDictionaryExamData lExam;
                        // Unlike learn rounds, exams the user entry does not already hold are
                        // skipped, so roaming answers only fill exams that exist locally.
                        lAppUserDictionaryData.DetailsData.Exams.TryGetValue(lExamItem.Key, out lExam);
                        if (lExam != null)
                        {
                            CCommon.UserAnswersBuild(lApplicationContentLessonsData.DictionaryWordMeanings, lDictionary, lExamItem.Value, lExam.Answers, lExam.WordMeaningStatistics);
                            // An exam still open closes once it holds at least
                            // DICTIONARY_EXAM_TESTS_COUNT answers.
                            if (lExam.Answers.Count >= CPolyglotConst.DICTIONARY_EXAM_TESTS_COUNT && lExam.EndDate == null)
                            {
                                List<SUserDictionaryAnswerData> lOrderedAnswers = new List<SUserDictionaryAnswerData>(lExam.Answers.Values);
                                // Multiplying CompareTo by -1 sorts by UTC EndDate, latest first;
                                // EndDate.Value requires every exam answer to have an end date.
                                // Ends of 9:01, 9:07 and 9:04 sort to 9:07, 9:04, 9:01.
                                lOrderedAnswers.Sort((iFirstValue, iSecondValue) => -1 * iFirstValue.EndDate.Value.ToUniversalTime().CompareTo(iSecondValue.EndDate.Value.ToUniversalTime()));
                                // The first item after the descending sort is the latest-ending
                                // answer, and its EndDate closes the exam.
                                lExam.EndDate = lOrderedAnswers[0].EndDate;
                            }
                        }
                    }
                }
            }
            catch (Exception lExceptLocal)
            {
                lEx = lExceptLocal;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ReturnThrow, null, lEx, lExceptDummy, lParameters, lExcept);
        }

        /// <summary>
        /// Sends the current user's unsaved exam answers for one content as a single
        /// SExamRoamingUserData stamped with device ID, content, application version and user ID.
        /// Each answer is marked SaveToStorage before the write is issued, so an answer is
        /// collected only once even if the save call fails afterwards. Nothing is written when no
        /// answer is new.
        /// </summary>
        public static void ContentLessonsExamsDataSave(CNewSettingsLogic iNewSettingsLogic, SApplicationData iApplicationData, string iContentShortID, Dictionary<string, SFileInfo> iLocalFiles, List<SFileSystemException> iFileSystemExceptions)
        {
            object[,] lParameters = new object[,]
                {
                    { "iNewSettingsLogic", iNewSettingsLogic },
                    { "iApplicationData", iApplicationData },
                    { "iContentShortID", iContentShortID },
                    { "iLocalFiles", iLocalFiles },
                    { "iFileSystemExceptions", iFileSystemExceptions }
                };
            Exception lEx = null;
            CException lExcept = null;
            CException lExceptDummy = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ReturnThrow, null, typeof(CContentLessonsLogic), "ContentLessonsExamsDataSave(PGSettingsLogic1.CNewSettingsLogic, GarviViaCommonLogicDecl1.SApplicationData, System.String, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.List<ElvaNix.SFileSystemException>)", ref lExceptDummy);
                // The user's content entry must already exist; the Prepare methods create it.
                SAppUserContentLessonsData lAppUserContentLessonsData = iApplicationData.CurrentUser.ContentLessons[iContentShortID];
                SExamRoamingUserData lExamRoamingUserData = new SExamRoamingUserData();
                lExamRoamingUserData.DeviceID = iApplicationData.DeviceID;
                lExamRoamingUserData.ContentShortID = iContentShortID;
                lExamRoamingUserData.Version = CApplication.Version;
                lExamRoamingUserData.UserID = iApplicationData.CurrentUser.ID;
                foreach (SUserExamData lAppUserExamData in lAppUserContentLessonsData.Exams.Values)
                {
                    // All exams of the content go into one record, each answer tagged with its
                    // ExamID so ContentLessonsExamsDataLoad can regroup them.
                    foreach (SUserAnswerData lAnswer in lAppUserExamData.Answers.Values)
                    {
                        if (!lAnswer.SaveToStorage)
                        {
                            // The flag is flipped before the roaming copy is built, which is what
                            // keeps the next save from sending the answer again.
                            lAnswer.SaveToStorage = true;
                            SExamUserAnswer lExamAnswer = new SExamUserAnswer();
                            lExamAnswer.ExamID = lAppUserExamData.ID;
                            // The cast requires ExamTaskLessonID to be set on every unsaved exam
                            // answer; ContentLessonsExamsDataLoad sets it on the answers it
                            // merges.
                            lExamAnswer.LessonID = (Guid)lAnswer.ExamTaskLessonID;
                            UserAnswerFill(lExamAnswer, lAnswer);
                            lExamRoamingUserData.Answers.Add(lExamAnswer);
                        }
                    }
                }
                // An empty batch is never sent, so calling this after each answer costs nothing
                // when nothing changed.
                if (lExamRoamingUserData.Answers.Count > 0)
                {
                    iNewSettingsLogic.RoamingUserContentLessonsExamsDataSave(lExamRoamingUserData, iContentShortID, iLocalFiles, iFileSystemExceptions);
                }
            }
            catch (Exception lExceptLocal)
            {
                lEx = lExceptLocal;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ReturnThrow, null, lEx, lExceptDummy, lParameters, lExcept);
        }

        /// <summary>
        /// Copies an app-side answer into a roaming answer of any of the types built on AUserAnswer
        /// (exam, dictionary and lesson-task answers). The cast of EndDate needs the app answer to
        /// have an end date. Answer and task elements are added to the target's collections; task
        /// elements go into TaskElementsProtoBuf, which UserAnswerDataGet reads back alongside
        /// TaskElements.
        /// </summary>
        private static void UserAnswerFill(AUserAnswer iUserAnswer, SUserAnswerData iUserAnswerData)
        {
            object[,] lParameters = new object[,]
                {
                    { "iUserAnswer", iUserAnswer },
                    { "iUserAnswerData", iUserAnswerData }
                };
            Exception lEx = null;
            CException lExcept = null;
            CException lExceptDummy = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnlyMessage, null, typeof(CContentLessonsLogic), "UserAnswerFill(PGUserDataDecl1.AUserAnswer, GarviViaCommonLogicDecl1.SUserAnswerData)", ref lExceptDummy);
                iUserAnswer.BeginDate = iUserAnswerData.BeginDate;
                // Explicit cast from the nullable EndDate; a null end date throws here and is
                // handed to AfterBodyProcess under OnlyMessage.
                iUserAnswer.EndDate = (DateTime)iUserAnswerData.EndDate;
                iUserAnswer.GrammaticError = iUserAnswerData.GrammaticError;
                iUserAnswer.InternalCurrencyReward = iUserAnswerData.InternalCurrencyReward;
                iUserAnswer.InternalCurrencyVersion = iUserAnswerData.InternalCurrencyVersion;
                iUserAnswer.ID = iUserAnswerData.ID;
                iUserAnswer.TaskID = iUserAnswerData.TaskID;
                iUserAnswer.WordError = iUserAnswerData.WordError;
                // Answer elements keep their Position and word form, preserving the order they
                // appear in the app answer.
                foreach (SUserAnswerElementData lAppAnswerElement in iUserAnswerData.AnswerElements)
                {
                    SUserAnswerElement lAnswerElement = new SUserAnswerElement();
                    lAnswerElement.Position = lAppAnswerElement.Position;
                    lAnswerElement.WordFormID = lAppAnswerElement.WordFormID;
                    iUserAnswer.AnswerElements.Add(lAnswerElement);
                }
                foreach (SUserAnswerTaskElementData lAppTaskElement in iUserAnswerData.TaskElements.Values)
                {
                    SUserAnswerTaskElement lTaskElement = new SUserAnswerTaskElement();
                    lTaskElement.TaskElementID = lAppTaskElement.TaskElementID;
                    lTaskElement.WordFormID = lAppTaskElement.WordFormID;
                    // Task elements are keyed by the SGuid of their TaskElementID, matching the
                    // key used on the app side.
                    iUserAnswer.TaskElementsProtoBuf.Add(new SGuid(lTaskElement.TaskElementID), lTaskElement);
                }
            }
            catch (Exception lExceptLocal)
            {
                lEx = lExceptLocal;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnlyMessage, null, lEx, lExceptDummy, lParameters, lExcept);
        }

        /// <summary>
        /// Sends the unsaved answers of one lesson: dictionary answers and lesson-round task
        /// answers go into one SRoamingLessonData with a dictionary section and a task section,
        /// each stamped with device, user and lesson. A lesson whose DetailsData is still null
        /// sends nothing. The record is stored by the lesson's Position from the content main data
        /// rather than by its ID.
        /// </summary>
        public static void ContentLessonsLessonDataSave(CNewSettingsLogic iNewSettingsLogic, SApplicationData iApplicationData, string iContentShortID, Guid iLessonID, Dictionary<string, SFileInfo> iLocalFiles, List<SFileSystemException> iFileSystemExceptions)
        {
            object[,] lParameters = new object[,]
                {
                    { "iNewSettingsLogic", iNewSettingsLogic },
                    { "iApplicationData", iApplicationData },
                    { "iContentShortID", iContentShortID },
                    { "iLessonID", iLessonID },
                    { "iLocalFiles", iLocalFiles },
                    { "iFileSystemExceptions", iFileSystemExceptions }
                };
            Exception lEx = null;
            CException lExcept = null;
            CException lExceptDummy = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ReturnThrow, null, typeof(CContentLessonsLogic), "ContentLessonsLessonDataSave(PGSettingsLogic1.CNewSettingsLogic, GarviViaCommonLogicDecl1.SApplicationData, System.String, System.Guid, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.List<ElvaNix.SFileSystemException>)", ref lExceptDummy);
                SApplicationContentLessonsData lApplicationContentLessonsData = iApplicationData.ContentLessons[iContentShortID];
                // Both the user's content entry and its lesson entry must exist;
                // ContentLessonsLessonDataPrepare creates them.
                SUserLessonData lAppUserLessonData = iApplicationData.CurrentUser.ContentLessons[iContentShortID].Lessons[new SGuid(iLessonID)];
                // DetailsData is only set by ContentLessonsLessonDataPrepare, so an unprepared
                // lesson has nothing to save.
                if (lAppUserLessonData.DetailsData != null)
                {
                    SRoamingLessonData lRoamingLessonData = new SRoamingLessonData();
                    lRoamingLessonData.DeviceID = iApplicationData.DeviceID;
                    lRoamingLessonData.LessonID = iLessonID;
                    lRoamingLessonData.ContentShortID = iContentShortID;
                    lRoamingLessonData.UserID = iApplicationData.CurrentUser.ID;
                    lRoamingLessonData.DictionaryRoamingUserData = new SDictionaryRoamingUserData();
                    lRoamingLessonData.DictionaryRoamingUserData.DeviceID = iApplicationData.DeviceID;
                    lRoamingLessonData.DictionaryRoamingUserData.UserID = iApplicationData.CurrentUser.ID;
                    lRoamingLessonData.DictionaryRoamingUserData.LessonID = iLessonID;
                    lRoamingLessonData.LessonTaskRoamingUserData = new SLessonTaskRoamingUserData();
                    lRoamingLessonData.LessonTaskRoamingUserData.DeviceID = iApplicationData.DeviceID;
                    lRoamingLessonData.LessonTaskRoamingUserData.UserID = iApplicationData.CurrentUser.ID;
                    lRoamingLessonData.LessonTaskRoamingUserData.LessonID = iLessonID;
                    // Dictionary answers of the lesson are flat, not grouped by round.
                    foreach (SUserAnswerData lAnswer in lAppUserLessonData.DetailsData.DictionaryAnswers.Values)
                    {
                        if (!lAnswer.SaveToStorage)
                        {
                            lAnswer.SaveToStorage = true;
                            SDictionaryUserAnswer lDictionaryAnswer = new SDictionaryUserAnswer();
                            UserAnswerFill(lDictionaryAnswer, lAnswer);
                            lRoamingLessonData.DictionaryRoamingUserData.Answers.Add(lDictionaryAnswer);
                        }
                    }
                    foreach (SUserLessonRoundData lAppUserLessonRoundData in lAppUserLessonData.DetailsData.LessonRounds.Values)
                    {
                        foreach (SUserAnswerData lAnswer in lAppUserLessonRoundData.Answers.Values)
                        {
                            if (!lAnswer.SaveToStorage)
                            {
                                lAnswer.SaveToStorage = true;
                                SLessonTaskUserAnswer lLessonTaskAnswer = new SLessonTaskUserAnswer();
                                // RoundID lets ContentLessonsLessonDataPrepare regroup task
                                // answers by round when the record is read back.
                                lLessonTaskAnswer.RoundID = lAppUserLessonRoundData.ID;
                                UserAnswerFill(lLessonTaskAnswer, lAnswer);
                                lRoamingLessonData.LessonTaskRoamingUserData.Answers.Add(lLessonTaskAnswer);
                            }
                        }
                    }
                    // A write happens when either section gained answers, and both sections are
                    // sent together even if one of them is empty.
                    if (lRoamingLessonData.DictionaryRoamingUserData.Answers.Count > 0 || lRoamingLessonData.LessonTaskRoamingUserData.Answers.Count > 0)
                    {
                        // LessonMainPageData must hold an entry for this lesson ID; its Position
                        // addresses where the record is stored.
                        iNewSettingsLogic.RoamingUserContentLessonsLessonDataSave(lRoamingLessonData, iContentShortID, lApplicationContentLessonsData.ContentMainData.LessonMainPageData[new SGuid(iLessonID)].Position, iLocalFiles, iFileSystemExceptions);
                    }
                }
            }
            catch (Exception lExceptLocal)
            {
                lEx = lExceptLocal;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ReturnThrow, null, lEx, lExceptDummy, lParameters, lExcept);
        }

        /// <summary>
        /// Sends the unsaved answers of one dictionary: top-level learn answers, answers per learn
        /// round and answers per exam go into one SRoamingDictionaryData, and rounds or exams with
        /// no new answers are left out. ContentLessonsDictionaryDataPrepare reads these three parts
        /// back and regroups them by round and exam ID.
        /// </summary>
        public static void ContentLessonsDictionaryDataSave(CNewSettingsLogic iNewSettingsLogic, SApplicationData iApplicationData, string iContentShortID, Guid iDictionaryID, Dictionary<string, SFileInfo> iLocalFiles, List<SFileSystemException> iFileSystemExceptions)
        {
            object[,] lParameters = new object[,]
                {
                    { "iNewSettingsLogic", iNewSettingsLogic },
                    { "iApplicationData", iApplicationData },
                    { "iContentShortID", iContentShortID },
                    { "iDictionaryID", iDictionaryID },
                    { "iLocalFiles", iLocalFiles },
                    { "iFileSystemExceptions", iFileSystemExceptions }
                };
            Exception lEx = null;
            CException lExcept = null;
            CException lExceptDummy = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ReturnThrow, null, typeof(CContentLessonsLogic), "ContentLessonsDictionaryDataSave(PGSettingsLogic1.CNewSettingsLogic, GarviViaCommonLogicDecl1.SApplicationData, System.String, System.Guid, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.List<ElvaNix.SFileSystemException>)", ref lExceptDummy);
                SApplicationContentLessonsData lApplicationContentLessonsData = iApplicationData.ContentLessons[iContentShortID];
                // The user's dictionary entry is keyed by plain Guid and must have DetailsData,
                // while the content dictionary used for the ShortID below is keyed by SGuid.
                SUserDictionaryData lAppUserDictionaryData = iApplicationData.CurrentUser.ContentLessons[iContentShortID].Dictionaries[iDictionaryID];
                SRoamingDictionaryData lRoamingDictionaryData = new SRoamingDictionaryData();
                lRoamingDictionaryData.DeviceID = iApplicationData.DeviceID;
                lRoamingDictionaryData.ContentShortID = iContentShortID;
                // The ShortID addresses the stored record, matching how
                // ContentLessonsDictionaryDataPrepare fetches it.
                lRoamingDictionaryData.DictionaryShortID = lApplicationContentLessonsData.Dictionaries[new SGuid(iDictionaryID)].MainData.ShortID;
                lRoamingDictionaryData.UserID = iApplicationData.CurrentUser.ID;
                lRoamingDictionaryData.LearnRoamingUserData = new SNewDictionaryRoamingUserData();
                lRoamingDictionaryData.LearnRoamingUserData.DeviceID = iApplicationData.DeviceID;
                lRoamingDictionaryData.LearnRoamingUserData.UserID = iApplicationData.CurrentUser.ID;
                lRoamingDictionaryData.LearnRoamingUserData.ContentShortID = iContentShortID;
                lRoamingDictionaryData.LearnRoamingUserData.DictionaryShortID = lRoamingDictionaryData.DictionaryShortID;
                foreach (SUserDictionaryAnswerData lAnswer in lAppUserDictionaryData.DetailsData.Answers.Values)
                {
                    if (!lAnswer.SaveToStorage)
                    {
                        lAnswer.SaveToStorage = true;
                        // These answers are SUserDictionaryAnswerData, so the conversion goes
                        // through CCommon rather than UserAnswerFill.
                        SNewDictionaryUserAnswer lDictionaryAnswer = CCommon.UserNewDictionaryAnswerDataGet(lAnswer);
                        lRoamingDictionaryData.LearnRoamingUserData.LearnAnswers.Add(lDictionaryAnswer);
                    }
                }
                foreach (SUserDictionaryLearnRoundData lAppUserDictionaryLearnRoundData in lAppUserDictionaryData.DetailsData.LearnRounds.Values)
                {
                    SNewDictionaryLearnRoundRoamingUserData lDictionaryLearnRoundRoamingUserData = new SNewDictionaryLearnRoundRoamingUserData();
                    lDictionaryLearnRoundRoamingUserData.DeviceID = iApplicationData.DeviceID;
                    lDictionaryLearnRoundRoamingUserData.ContentShortID = iContentShortID;
                    lDictionaryLearnRoundRoamingUserData.DictionaryLearnRoundID = lAppUserDictionaryLearnRoundData.LearnRoundID;
                    lDictionaryLearnRoundRoamingUserData.DictionaryShortID = lRoamingDictionaryData.DictionaryShortID;
                    lDictionaryLearnRoundRoamingUserData.UserID = iApplicationData.CurrentUser.ID;
                    foreach (SUserDictionaryAnswerData lAnswer in lAppUserDictionaryLearnRoundData.Answers.Values)
                    {
                        if (!lAnswer.SaveToStorage)
                        {
                            lAnswer.SaveToStorage = true;
                            SNewDictionaryUserAnswer lDictionaryAnswer = CCommon.UserNewDictionaryAnswerDataGet(lAnswer);
                            lDictionaryLearnRoundRoamingUserData.Answers.Add(lDictionaryAnswer);
                        }
                    }
                    // A round object is built for every learn round but attached only when it has
                    // new answers.
                    if (lDictionaryLearnRoundRoamingUserData.Answers.Count > 0)
                    {
                        lRoamingDictionaryData.LearnRoundRoamingUserDatas.Add(lDictionaryLearnRoundRoamingUserData.DictionaryLearnRoundID, lDictionaryLearnRoundRoamingUserData);
                    }
                }
                foreach (SUserDictionaryExamData lAppUserDictionaryExamData in lAppUserDictionaryData.DetailsData.Exams.Values)
                {
                    SNewDictionaryExamRoamingUserData lDictionaryExamRoamingUserData = new SNewDictionaryExamRoamingUserData();
                    lDictionaryExamRoamingUserData.DeviceID = iApplicationData.DeviceID;
                    lDictionaryExamRoamingUserData.ContentShortID = iContentShortID;
                    lDictionaryExamRoamingUserData.DictionaryExamID = lAppUserDictionaryExamData.ExamID;
                    lDictionaryExamRoamingUserData.DictionaryShortID = lRoamingDictionaryData.DictionaryShortID;
                    lDictionaryExamRoamingUserData.UserID = iApplicationData.CurrentUser.ID;
                    foreach (SUserDictionaryAnswerData lAnswer in lAppUserDictionaryExamData.Answers.Values)
                    {
                        if (!lAnswer.SaveToStorage)
                        {
                            lAnswer.SaveToStorage = true;
                            SNewDictionaryUserAnswer lDictionaryAnswer = CCommon.UserNewDictionaryAnswerDataGet(lAnswer);
                            lDictionaryExamRoamingUserData.Answers.Add(lDictionaryAnswer);
                        }
                    }
                    // Exams follow the same rule: attached only with at least one new answer.
                    if (lDictionaryExamRoamingUserData.Answers.Count > 0)
                    {
                        lRoamingDictionaryData.ExamRoamingUserDatas.Add(lDictionaryExamRoamingUserData.DictionaryExamID, lDictionaryExamRoamingUserData);
                    }
                }
                // A write happens when any of the three parts has new answers; the content type is
                // fixed to PolyglotLogic.
                if (lRoamingDictionaryData.LearnRoamingUserData.LearnAnswers.Count > 0 || lRoamingDictionaryData.LearnRoundRoamingUserDatas.Count > 0 || lRoamingDictionaryData.ExamRoamingUserDatas.Count > 0)
                {
                    iNewSettingsLogic.RoamingUserDictionaryDataSave(ContentTypesEnum.PolyglotLogic, lRoamingDictionaryData, iContentShortID, iLocalFiles, iFileSystemExceptions);
                }
            }
            catch (Exception lExceptLocal)
            {
                lEx = lExceptLocal;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ReturnThrow, null, lEx, lExceptDummy, lParameters, lExcept);
        }

        /// <summary>
        /// Prepares one lesson for the current user. On the first run for the lesson, marked by a
        /// null DetailsData, it gathers roaming lesson records of the current and linked users from
        /// three sources and merges dictionary answers and task answers into the details. It then
        /// recomputes per-word in-a-row counts limited to iLessonDictionaryWordFormIDs, the
        /// DictionaryFinish flag, round statistics, rates and lesson state, and aggregates
        /// statistics. The lesson content must already be loaded by
        /// ContentLessonsLessonContentPrepare. Counters are added to rather than reset, which is
        /// sound only because the merge runs once per lesson entry.
        /// </summary>
        public static void ContentLessonsLessonDataPrepare(COldSettingsLogic iOldSettingsLogic, CNewSettingsLogic iNewSettingsLogic, SApplicationStatistics iStatistics, SFilesGroupData iContentMainFile, Dictionary<string, object> iFilesCache, SApplicationData iApplicationData, string iContentShortID, Dictionary<string, SFileInfo> iLocalFiles, Dictionary<string, SFileInfo> iInstalledFiles, List<SFileSystemException> iFileSystemExceptions, Guid iLessonID, HashSet<SGuid> iLessonDictionaryWordFormIDs)
        {
            object[,] lParameters = new object[,]
                {
                    { "iOldSettingsLogic", iOldSettingsLogic },
                    { "iNewSettingsLogic", iNewSettingsLogic },
                    { "iStatistics", iStatistics },
                    { "iContentMainFile", iContentMainFile },
                    { "iFilesCache", iFilesCache },
                    { "iApplicationData", iApplicationData },
                    { "iContentShortID", iContentShortID },
                    { "iLocalFiles", iLocalFiles },
                    { "iInstalledFiles", iInstalledFiles },
                    { "iFileSystemExceptions", iFileSystemExceptions },
                    { "iLessonID", iLessonID },
                    { "iLessonDictionaryWordFormIDs", iLessonDictionaryWordFormIDs }
                };
            Exception lEx = null;
            CException lExcept = null;
            CException lExceptDummy = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ReturnThrow, null, typeof(CContentLessonsLogic), "ContentLessonsLessonDataPrepare(PGSettingsLogic1.COldSettingsLogic, PGSettingsLogic1.CNewSettingsLogic, GarviViaCommonLogicDecl1.SApplicationStatistics, PGContentDataDecl1.SFilesGroupData, System.Collections.Generic.Dictionary<System.String, System.Object>, GarviViaCommonLogicDecl1.SApplicationData, System.String, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.List<ElvaNix.SFileSystemException>, System.Guid, System.Collections.Generic.HashSet<AIPortableService2.SGuid>)", ref lExceptDummy);
                SApplicationContentLessonsData lApplicationContentLessonsData = iApplicationData.ContentLessons[iContentShortID];
                SAppUserContentLessonsData lAppUserContentLessonsData;
                if (!iApplicationData.CurrentUser.ContentLessons.TryGetValue(iContentShortID, out lAppUserContentLessonsData))
                {
                    lAppUserContentLessonsData = new SAppUserContentLessonsData();
                    lAppUserContentLessonsData.ContentShortID = iContentShortID;
                    iApplicationData.CurrentUser.ContentLessons.Add(lAppUserContentLessonsData.ContentShortID, lAppUserContentLessonsData);
                }
                // Indexes Lessons directly, so ContentLessonsLessonContentPrepare must have run
                // for this lesson; its MainData.Position addresses the roaming records.
                SLesson lLesson = lApplicationContentLessonsData.Lessons[new SGuid(iLessonID)];
                SUserLessonData lAppUserLessonData;
                if (!lAppUserContentLessonsData.Lessons.TryGetValue(new SGuid(iLessonID), out lAppUserLessonData))
                {
                    lAppUserLessonData = new SUserLessonData();
                    lAppUserLessonData.LessonID = iLessonID;
                    // A new lesson starts as New with no progress and no dictionary-cancel data.
                    lAppUserLessonData.LessonState = LessonStatesEnum.New;
                    lAppUserLessonData.ConspectRead = false;
                    lAppUserLessonData.DictionaryFinish = false;
                    lAppUserLessonData.LastDictionaryFinishCancelByDictionaryErrorDate = null;
                    lAppUserLessonData.LastDictionaryFinishCancelByDictionaryErrorWordFormID = null;
                    lAppUserContentLessonsData.Lessons.Add(new SGuid(lAppUserLessonData.LessonID), lAppUserLessonData);
                }
                if (lAppUserLessonData.DetailsData == null)
                {
                    // DetailsData is assigned before any merge, so it doubles as the marker that
                    // this lesson has been prepared.
                    lAppUserLessonData.DetailsData = new SUserLessonDetailsData();
                    List<SRoamingLessonData> lLessonDatas = new List<SRoamingLessonData>();
                    // Records from the old-settings source are remembered by reference so their
                    // answers can be stored with SaveToStorage false and written through
                    // CNewSettingsLogic on the next save.
                    HashSet<SRoamingLessonData> lOldLessonDatas = new HashSet<SRoamingLessonData>();
                    List<SUserData> lUserList = new List<SUserData>() { iApplicationData.CurrentUser };
                    lUserList.AddRange(iApplicationData.LinkedUsers);
                    foreach (SUserData lUser in lUserList)
                    {
                        // Only users with Polyglot1DeviceIDs read the two device-filtered sources,
                        // and a record counts only if its DeviceID is one of that user's listed
                        // devices.
                        if (lUser.Polyglot1DeviceIDs.Count > 0)
                        {
                            SRoamingLessonData lLessonData = iOldSettingsLogic.RoamingLessonDataGet(lUser.ID, iLessonID);
                            if (lLessonData != null && lUser.Polyglot1DeviceIDs.Contains(lLessonData.DeviceID))
                            {
                                lLessonDatas.Add(lLessonData);
                                lOldLessonDatas.Add(lLessonData);
                            }
                        }
                        if (lUser.Polyglot1DeviceIDs.Count > 0)
                        {
                            // This query passes null as the user ID; matching records are kept by
                            // device and stamped with the current loop user's ID.
                            Dictionary<SGuid, SRoamingLessonData> lRoamingContentLessonsLessonDatas = iNewSettingsLogic.RoamingUserContentLessonsLessonDataGet(null, iContentShortID, lLesson.MainData.Position, iLocalFiles, iFileSystemExceptions);
                            if (lRoamingContentLessonsLessonDatas != null)
                            {
                                foreach (var lItem in lRoamingContentLessonsLessonDatas.Values)
                                {
                                    if (lUser.Polyglot1DeviceIDs.Contains(lItem.DeviceID))
                                    {
                                        lItem.UserID = lUser.ID;
                                        lLessonDatas.Add(lItem);
                                    }
                                }
                            }
                        }
                        {
                            // The user's own records are taken as returned, with no device filter;
                            // the bare block only scopes the variable name.
                            Dictionary<SGuid, SRoamingLessonData> lRoamingContentLessonsLessonDatas = iNewSettingsLogic.RoamingUserContentLessonsLessonDataGet(lUser.ID, iContentShortID, lLesson.MainData.Position, iLocalFiles, iFileSystemExceptions);
                            if (lRoamingContentLessonsLessonDatas != null)
                            {
                                lLessonDatas.AddRange(lRoamingContentLessonsLessonDatas.Values);
                            }
                        }
                    }
                    // Dictionary answers are merged from every gathered record, and the first
                    // answer seen with a given ID wins, so an answer present in several sources
                    // counts once.
                    foreach (SRoamingLessonData lRoamingLessonData in lLessonDatas)//Roaming
                    {
                        if (lRoamingLessonData.DictionaryRoamingUserData != null)
                        {
                            foreach (SDictionaryUserAnswer lDictionaryAnswer in lRoamingLessonData.DictionaryRoamingUserData.Answers)
                            {
                                if (!lAppUserLessonData.DetailsData.DictionaryAnswers.ContainsKey(new SGuid(lDictionaryAnswer.ID)))
                                {
                                    bool lSaveToStorage;
                                    // Old-source answers get SaveToStorage false so
                                    // ContentLessonsLessonDataSave will write them; all others are
                                    // stored as already saved.
                                    if (lOldLessonDatas.Contains(lRoamingLessonData))
                                    {
                                        lSaveToStorage = false;
                                    }
                                    else
                                    {
                                        lSaveToStorage = true;
                                    }
                                    SUserAnswerData lAnswer = UserAnswerDataGet(lDictionaryAnswer, lSaveToStorage);
                                    // The device is taken from the record, not from the answer.
                                    lAnswer.DeviceID = lRoamingLessonData.DeviceID;
                                    lAppUserLessonData.DetailsData.DictionaryAnswers.Add(new SGuid(lAnswer.ID), lAnswer);
                                    // Duration is capped per answer at TASKANSWER_MAXDURATION, so
                                    // one answer left open for hours adds at most the cap;
                                    // EndDate.Value requires every answer to have an end date.
                                    TimeSpan lRealDuration = lAnswer.EndDate.Value - lAnswer.BeginDate;
                                    if (lRealDuration > CPolyglotConst.TASKANSWER_MAXDURATION)
                                    {
                                        lRealDuration = CPolyglotConst.TASKANSWER_MAXDURATION;
                                    }
                                    // DictionaryStatistics counters are incremented from whatever
                                    // the lesson entry already held.
                                    lAppUserLessonData.DictionaryStatistics.Duration += lRealDuration;
                                    if (lAnswer.WordError)
                                    {
                                        lAppUserLessonData.DictionaryStatistics.WordErrorsCount++;
                                    }
                                    lAppUserLessonData.DictionaryStatistics.TasksCount++;
                                }
                            }
                        }
                    }
                    // Answers are walked newest first, by UTC begin time. lSetWords marks a word
                    // form as settled once the walk hits a word error, or an answer older than the
                    // last error-triggered cancel. Only the correct answers newer than that point
                    // raise the in-a-row count, up to DICTIONARY_EVVEVOSINAROW_COUNT. So
                    // the count means "correct answers since the most recent mistake".
                    List<SUserAnswerData> lOrderedDictionaryLessonDatas = new List<SUserAnswerData>(lAppUserLessonData.DetailsData.DictionaryAnswers.Values);
                    // Multiplying by -1 reverses the UTC BeginDate comparison; lSetWords holds
                    // word forms whose count is already settled for this walk.
                    lOrderedDictionaryLessonDatas.Sort((iFirstValue, iSecondValue) => -1 * iFirstValue.BeginDate.ToUniversalTime().CompareTo(iSecondValue.BeginDate.ToUniversalTime()));
                    HashSet<Guid> lSetWords = new HashSet<Guid>();
                    foreach (SUserAnswerData lDictionaryAnswer in lOrderedDictionaryLessonDatas)
                    {
                        // Answers for which no word form is found are skipped, as are words
                        // already settled.
                        Guid? lDictionaryAnswerWordFormID = CCommon.DictionaryAnswerWordFormIDGet(lDictionaryAnswer);
                        if (lDictionaryAnswerWordFormID != null && !lSetWords.Contains((Guid)lDictionaryAnswerWordFormID))
                        {
                            SWordStatistics lWordStatistics;
                            if (!lAppUserLessonData.DetailsData.WordStatistics.TryGetValue(new SGuid((Guid)lDictionaryAnswerWordFormID), out lWordStatistics))
                            {
                                lWordStatistics = new SWordStatistics();
                                lWordStatistics.WordFormID = (Guid)lDictionaryAnswerWordFormID;
                                lAppUserLessonData.DetailsData.WordStatistics.Add(new SGuid(lWordStatistics.WordFormID), lWordStatistics);
                            }
                            // With a recorded cancel date, answers split at that date: those
                            // ending after it count as usual, and the first one at or before it
                            // settles the word.
                            if (lAppUserLessonData.LastDictionaryFinishCancelByDictionaryErrorDate != null)
                            {
                                if (lDictionaryAnswer.EndDate.Value.ToUniversalTime() > ((DateTime)lAppUserLessonData.LastDictionaryFinishCancelByDictionaryErrorDate).ToUniversalTime())
                                {
                                    if (lDictionaryAnswer.WordError)
                                    {
                                        lSetWords.Add(lDictionaryAnswerWordFormID.Value);
                                    }
                                    else if (lWordStatistics.EvveVosInARowCount < CPolyglotConst.DICTIONARY_EVVEVOSINAROW_COUNT)
                                    {
                                        lWordStatistics.EvveVosInARowCount++;
                                    }
                                }
                                else
                                {
                                    // The word that caused the cancel is reset to 0; any other
                                    // word gets DICTIONARY_EVVEVOSINAROW_COUNT - 1 added and is
                                    // then capped. Taking the limit as 3, a word with 1 correct
                                    // answer after the cancel goes to 3, and one with 0 goes to 2
                                    // and needs one more; the cast requires the cancel word form
                                    // ID to be set whenever the cancel date is.
                                    if (lWordStatistics.WordFormID == (Guid)lAppUserLessonData.LastDictionaryFinishCancelByDictionaryErrorWordFormID)
                                    {
                                        lWordStatistics.EvveVosInARowCount = 0;
                                    }
                                    else
                                    {
                                        lWordStatistics.EvveVosInARowCount += CPolyglotConst.DICTIONARY_EVVEVOSINAROW_COUNT - 1;
                                    }
                                    if (lWordStatistics.EvveVosInARowCount > CPolyglotConst.DICTIONARY_EVVEVOSINAROW_COUNT)
                                    {
                                        lWordStatistics.EvveVosInARowCount = CPolyglotConst.DICTIONARY_EVVEVOSINAROW_COUNT;
                                    }
                                    lSetWords.Add(lDictionaryAnswerWordFormID.Value);
                                }
                            }
                            else if (lDictionaryAnswer.WordError)
                            {
                                lSetWords.Add(lDictionaryAnswerWordFormID.Value);
                            }
                            else if (lWordStatistics.EvveVosInARowCount < CPolyglotConst.DICTIONARY_EVVEVOSINAROW_COUNT)
                            {
                                lWordStatistics.EvveVosInARowCount++;
                            }
                        }
                    }
                    // Every word form of the lesson's dictionary gets an entry; a missing one
                    // starts at 0, or at the full limit when DictionaryFinish is already true, so
                    // new entries do not fall below the limit for a finished dictionary.
                    foreach (var lWordFormID in iLessonDictionaryWordFormIDs)
                    {
                        SWordStatistics lWordStatistics;
                        if (!lAppUserLessonData.DetailsData.WordStatistics.TryGetValue(lWordFormID, out lWordStatistics))
                        {
                            lWordStatistics = new SWordStatistics();
                            lWordStatistics.WordFormID = lWordFormID.Value;
                            if (lAppUserLessonData.DictionaryFinish)
                            {
                                lWordStatistics.EvveVosInARowCount = CPolyglotConst.DICTIONARY_EVVEVOSINAROW_COUNT;
                            }
                            lAppUserLessonData.DetailsData.WordStatistics.Add(new SGuid(lWordStatistics.WordFormID), lWordStatistics);
                        }
                    }
                    // Keys are copied to a list first so entries can be removed while looping;
                    // statistics for word forms not in the lesson set are dropped and the rest are
                    // capped at the limit.
                    List<SGuid> lStatistisWordIDs = new List<SGuid>(lAppUserLessonData.DetailsData.WordStatistics.Keys);
                    foreach (SGuid lStatistisWordID in lStatistisWordIDs)
                    {
                        if (!iLessonDictionaryWordFormIDs.Contains(lStatistisWordID))
                        {
                            lAppUserLessonData.DetailsData.WordStatistics.Remove(lStatistisWordID);
                            continue;
                        }
                        SWordStatistics lWordStatistics = lAppUserLessonData.DetailsData.WordStatistics[lStatistisWordID];
                        if (lWordStatistics.EvveVosInARowCount > CPolyglotConst.DICTIONARY_EVVEVOSINAROW_COUNT)
                        {
                            lWordStatistics.EvveVosInARowCount = CPolyglotConst.DICTIONARY_EVVEVOSINAROW_COUNT;
                        }
                    }
                    // DictionaryFinish only goes from false to true here, and it turns true when
                    // every remaining word has reached the limit; with no words at all the loop
                    // finds nothing below the limit and it becomes true.
                    if (!lAppUserLessonData.DictionaryFinish)
                    {
                        bool lDictionaryFinish = true;
                        foreach (SWordStatistics lWordStatistics in lAppUserLessonData.DetailsData.WordStatistics.Values)
                        {
                            if (lWordStatistics.EvveVosInARowCount < CPolyglotConst.DICTIONARY_EVVEVOSINAROW_COUNT)
                            {
                                lDictionaryFinish = false;
                                break;
                            }
                        }
                        lAppUserLessonData.DictionaryFinish = lDictionaryFinish;
                    }
                    // lPreLessonRounds holds the IDs of task answers, not rounds, that came from
                    // old-source records.
                    HashSet<Guid> lPreLessonRounds = new HashSet<Guid>();
                    Dictionary<SGuid, List<SLessonTaskUserAnswer>> lLessonRoundDatas = new Dictionary<SGuid, List<SLessonTaskUserAnswer>>();
                    foreach (SRoamingLessonData lRoamingLessonData in lLessonDatas)
                    {
                        if (lRoamingLessonData.LessonTaskRoamingUserData != null)
                        {
                            foreach (var lLessonRoundDetail in lRoamingLessonData.LessonTaskRoamingUserData.Answers)
                            {
                                List<SLessonTaskUserAnswer> lAnswers;
                                // Task answers from every record are grouped by RoundID, so one
                                // round recorded on several devices merges.
                                if (!lLessonRoundDatas.TryGetValue(new SGuid(lLessonRoundDetail.RoundID), out lAnswers))
                                {
                                    lAnswers = new List<SLessonTaskUserAnswer>();
                                    lLessonRoundDatas.Add(new SGuid(lLessonRoundDetail.RoundID), lAnswers);
                                }
                                lAnswers.Add(lLessonRoundDetail);
                                if (lOldLessonDatas.Contains(lRoamingLessonData))
                                {
                                    lPreLessonRounds.Add(lLessonRoundDetail.ID);
                                }
                            }
                        }
                    }
                    foreach (var lLessonRoundDetail in lLessonRoundDatas)
                    {
                        // Answers are sorted oldest first by UTC BeginDate, so CurrentRate follows
                        // the real answer order and the last item is the latest.
                        lLessonRoundDetail.Value.Sort((iFirstValue, iSecondValue) => iFirstValue.BeginDate.ToUniversalTime().CompareTo(iSecondValue.BeginDate.ToUniversalTime()));
                        SUserLessonRoundData lLessonRoundData;
                        if (!lAppUserLessonData.DetailsData.LessonRounds.TryGetValue(lLessonRoundDetail.Key, out lLessonRoundData))
                        {
                            lLessonRoundData = new SUserLessonRoundData();
                            lLessonRoundData.ID = (Guid)lLessonRoundDetail.Key.Value;
                            // A new round starts at UtcNow, and its BeginDate is then lowered to
                            // the earliest answer's begin time.
                            lLessonRoundData.BeginDate = DateTime.UtcNow;
                            lLessonRoundData.Statistics = new SStatistics();
                            lAppUserLessonData.DetailsData.LessonRounds.Add(new SGuid(lLessonRoundData.ID), lLessonRoundData);
                        }
                        foreach (SLessonTaskUserAnswer lAppLessonTask in lLessonRoundDetail.Value)
                        {
                            // An answer ID already in the round is skipped, so repeated calls or
                            // duplicate records count it once.
                            if (!lLessonRoundData.Answers.ContainsKey(new SGuid(lAppLessonTask.ID)))
                            {
                                bool lSaveToStorage;
                                if (lPreLessonRounds.Contains(lAppLessonTask.ID))
                                {
                                    lSaveToStorage = false;
                                }
                                else
                                {
                                    lSaveToStorage = true;
                                }
                                SUserAnswerData lAnswer = UserAnswerDataGet(lAppLessonTask, lSaveToStorage);
                                lLessonRoundData.Answers.Add(new SGuid(lAnswer.ID), lAnswer);
                                TimeSpan lRealDuration = lAnswer.EndDate.Value - lAnswer.BeginDate;
                                if (lRealDuration > CPolyglotConst.TASKANSWER_MAXDURATION)
                                {
                                    lRealDuration = CPolyglotConst.TASKANSWER_MAXDURATION;
                                }
                                lLessonRoundData.Statistics.Duration += lRealDuration;
                                // Each new answer counts in both the round's and the lesson-wide
                                // statistics, and a word error is not also counted as a
                                // grammatical error.
                                lAppUserLessonData.LessonStatistics.Duration += lRealDuration;
                                if (lAnswer.WordError)
                                {
                                    lLessonRoundData.Statistics.WordErrorsCount++;
                                    lAppUserLessonData.LessonStatistics.WordErrorsCount++;
                                }
                                else if (lAnswer.GrammaticError)
                                {
                                    lLessonRoundData.Statistics.GrammaticErrorsCount++;
                                    lAppUserLessonData.LessonStatistics.GrammaticErrorsCount++;
                                }
                                lLessonRoundData.Statistics.TasksCount++;
                                lAppUserLessonData.LessonStatistics.TasksCount++;
                                if (lLessonRoundData.BeginDate.ToUniversalTime() > lAnswer.BeginDate.ToUniversalTime())
                                {
                                    lLessonRoundData.BeginDate = lAnswer.BeginDate;
                                }
                                // CurrentRate rises by one per correct answer and falls by one per
                                // error, never below 0; correct, correct, error, correct gives 1,
                                // 2, 1, 2.
                                if (lAnswer.WordError || lAnswer.GrammaticError)
                                {
                                    if (lLessonRoundData.CurrentRate > 0)
                                    {
                                        lLessonRoundData.CurrentRate--;
                                    }
                                }
                                else
                                {
                                    lLessonRoundData.CurrentRate++;
                                }
                            }
                        }
                        // Reaching LESSONROUND_FINISH_RATE closes the round with its latest
                        // answer's end date and marks the whole lesson Completed; one finished
                        // round is enough, and the check also applies to rounds that were already
                        // at the rate.
                        if (lLessonRoundData.CurrentRate >= CPolyglotConst.LESSONROUND_FINISH_RATE)
                        {
                            lLessonRoundData.EndDate = lLessonRoundDetail.Value[lLessonRoundDetail.Value.Count - 1].EndDate;
                            lAppUserLessonData.LessonState = LessonStatesEnum.Completed;
                        }
                    }
                    // Any activity (a dictionary answer, a read conspect or any round) moves a New
                    // lesson to InProgress, while Completed is left as it is.
                    if (lAppUserLessonData.DetailsData.DictionaryAnswers.Count > 0 || lAppUserLessonData.ConspectRead || lAppUserLessonData.DetailsData.LessonRounds.Count > 0)
                    {
                        if (lAppUserLessonData.LessonState == LessonStatesEnum.New)
                        {
                            lAppUserLessonData.LessonState = LessonStatesEnum.InProgress;
                        }
                    }
                    // Aggregated statistics are computed after all merging so they include every
                    // round and answer added above.
                    lAppUserLessonData.AggregatedStatistics = CPolyglotCommonLogic.LessonStatisticsAggregate(lAppUserLessonData);
                    foreach (SRTUserLessonRoundStatistics lAggregatedRound in lAppUserLessonData.AggregatedStatistics.Rounds)
                    {
                        SUserLessonRoundData lPreparedRound;
                        // Rounds in the aggregated statistics but missing from DetailsData are
                        // added as empty rounds with the aggregated dates, so each aggregated
                        // round has a details entry.
                        if (!lAppUserLessonData.DetailsData.LessonRounds.TryGetValue(lAggregatedRound.ID, out lPreparedRound))
                        {
                            lPreparedRound = new SUserLessonRoundData();
                            lPreparedRound.ID = lAggregatedRound.ID.Value;
                            lPreparedRound.BeginDate = lAggregatedRound.BeginDate;
                            lPreparedRound.EndDate = lAggregatedRound.EndDate;
                            lPreparedRound.Statistics = new SStatistics();
                            lAppUserLessonData.DetailsData.LessonRounds.Add(new SGuid(lPreparedRound.ID), lPreparedRound);
                        }
                    }
                }
            }
            catch (Exception lExceptLocal)
            {
                lEx = lExceptLocal;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ReturnThrow, null, lEx, lExceptDummy, lParameters, lExcept);
        }

        /// <summary>
        /// Loads exam content once per content and merges exam answers of the current user only,
        /// from the old-settings source, the device-filtered new source and the user's own new
        /// records. Answers are grouped by exam ID, each exam's statistics are accumulated, and its
        /// state becomes Completed once it has an end date. The user's content entry must already
        /// exist. There is no prepared marker, so a repeat call adds only answers with new IDs to
        /// the existing counters.
        /// </summary>
        public static void ContentLessonsExamsDataLoad(COldSettingsLogic iOldSettingsLogic, CNewSettingsLogic iNewSettingsLogic, SApplicationStatistics iStatistics, SFilesGroupData iContentMainFile, Dictionary<string, object> iFilesCache, SApplicationData iApplicationData, string iContentShortID, Dictionary<string, SFileInfo> iLocalFiles, Dictionary<string, SFileInfo> iInstalledFiles, List<SFileSystemException> iFileSystemExceptions)
        {
            object[,] lParameters = new object[,]
                {
                    { "iOldSettingsLogic", iOldSettingsLogic },
                    { "iNewSettingsLogic", iNewSettingsLogic },
                    { "iStatistics", iStatistics },
                    { "iContentMainFile", iContentMainFile },
                    { "iFilesCache", iFilesCache },
                    { "iApplicationData", iApplicationData },
                    { "iContentShortID", iContentShortID },
                    { "iLocalFiles", iLocalFiles },
                    { "iInstalledFiles", iInstalledFiles },
                    { "iFileSystemExceptions", iFileSystemExceptions }
                };
            Exception lEx = null;
            CException lExcept = null;
            CException lExceptDummy = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ReturnThrow, null, typeof(CContentLessonsLogic), "ContentLessonsExamsDataLoad(PGSettingsLogic1.COldSettingsLogic, PGSettingsLogic1.CNewSettingsLogic, GarviViaCommonLogicDecl1.SApplicationStatistics, PGContentDataDecl1.SFilesGroupData, System.Collections.Generic.Dictionary<System.String, System.Object>, GarviViaCommonLogicDecl1.SApplicationData, System.String, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.List<ElvaNix.SFileSystemException>)", ref lExceptDummy);
                SApplicationContentLessonsData lApplicationContentLessonsData = iApplicationData.ContentLessons[iContentShortID];
                SAppUserContentLessonsData lAppUserContentLessonsData = iApplicationData.CurrentUser.ContentLessons[iContentShortID];
                // ExamContentData is shared by the content and loaded only while it is null.
                if (lApplicationContentLessonsData.ExamContentData == null)
                {
                    lApplicationContentLessonsData.ExamContentData = CContentDataLogic.ExamDataLoad(iStatistics, iContentMainFile, iLocalFiles, iInstalledFiles, iFilesCache);
                }
                List<SExamRoamingUserData> lCloudExamDatas = new List<SExamRoamingUserData>();
                HashSet<SExamRoamingUserData> lOldExamDatas = new HashSet<SExamRoamingUserData>();
                if (iApplicationData.CurrentUser.Polyglot1DeviceIDs.Count > 0)
                {
                    // The old source returns at most one record, accepted only when its DeviceID
                    // is one of the user's devices; it is stamped with the user's ID.
                    SExamRoamingUserData lCloudExamData = iOldSettingsLogic.RoamingExamsDataGet();
                    if (lCloudExamData != null && iApplicationData.CurrentUser.Polyglot1DeviceIDs.Contains(lCloudExamData.DeviceID))
                    {
                        lCloudExamData.UserID = iApplicationData.CurrentUser.ID;
                        lCloudExamDatas.Add(lCloudExamData);
                        lOldExamDatas.Add(lCloudExamData);
                    }
                }
                if (iApplicationData.CurrentUser.Polyglot1DeviceIDs.Count > 0)
                {
                    // This query passes null as the user ID and keeps only records from the user's
                    // listed devices.
                    Dictionary<SGuid, SExamRoamingUserData> lNetworkExamDatas = iNewSettingsLogic.RoamingUserContentLessonsExamsDataGet(null, iContentShortID, iLocalFiles, iFileSystemExceptions);
                    if (lNetworkExamDatas != null)
                    {
                        foreach (SExamRoamingUserData lCloudExamData in lNetworkExamDatas.Values)
                        {
                            if (iApplicationData.CurrentUser.Polyglot1DeviceIDs.Contains(lCloudExamData.DeviceID))
                            {
                                lCloudExamData.UserID = iApplicationData.CurrentUser.ID;
                                lCloudExamDatas.Add(lCloudExamData);
                            }
                        }
                    }
                }
                {
                    // The user's own records are added with no device filter; the bare block only
                    // scopes the variable name.
                    Dictionary<SGuid, SExamRoamingUserData> lNetworkExamDatas = iNewSettingsLogic.RoamingUserContentLessonsExamsDataGet(iApplicationData.CurrentUser.ID, iContentShortID, iLocalFiles, iFileSystemExceptions);
                    if (lNetworkExamDatas != null)
                    {
                        lCloudExamDatas.AddRange(lNetworkExamDatas.Values);
                    }
                    if (lCloudExamDatas.Count > 0)
                    {
                        // lSetWords collects the IDs of answers from the old-source record; those
                        // answers are stored with SaveToStorage false so
                        // ContentLessonsExamsDataSave writes them.
                        HashSet<SGuid> lSetWords = new HashSet<SGuid>();
                        Dictionary<SGuid, List<SExamUserAnswer>> lAllExamAnswers = new Dictionary<SGuid, List<SExamUserAnswer>>();
                        foreach (SExamRoamingUserData lRoamingExamData in lCloudExamDatas)
                        {
                            foreach (SExamUserAnswer lExamAnswer in lRoamingExamData.Answers)
                            {
                                List<SExamUserAnswer> lExamAnswers;
                                if (!lAllExamAnswers.TryGetValue(new SGuid(lExamAnswer.ExamID), out lExamAnswers))
                                {
                                    lExamAnswers = new List<SExamUserAnswer>();
                                    lAllExamAnswers.Add(new SGuid(lExamAnswer.ExamID), lExamAnswers);
                                }
                                lExamAnswers.Add(lExamAnswer);
                                if (lOldExamDatas.Contains(lRoamingExamData))
                                {
                                    lSetWords.Add(new SGuid(lExamAnswer.ID));
                                }
                            }
                        }
                        foreach (var item in lAllExamAnswers)
                        {
                            SUserExamData lPreparedExamData;
                            if (!lAppUserContentLessonsData.Exams.TryGetValue(item.Key, out lPreparedExamData))
                            {
                                // An exam new to the entry starts at UtcNow and its BeginDate is
                                // then lowered to the earliest answer.
                                lPreparedExamData = new SUserExamData();
                                lPreparedExamData.ID = item.Key.Value;
                                lPreparedExamData.BeginDate = DateTime.UtcNow;
                                lPreparedExamData.Statistics = new SStatistics();
                                lAppUserContentLessonsData.Exams.Add(new SGuid(lPreparedExamData.ID), lPreparedExamData);
                            }
                            // Sorted oldest first by UTC BeginDate, so the last item is the latest
                            // answer.
                            item.Value.Sort((iFirstValue, iSecondValue) => iFirstValue.BeginDate.ToUniversalTime().CompareTo(iSecondValue.BeginDate.ToUniversalTime()));
                            foreach (SExamUserAnswer lExamAnswer in item.Value)
                            {
                                // An answer ID already in the exam is skipped, so repeat calls do
                                // not double the counters.
                                if (!lPreparedExamData.Answers.ContainsKey(new SGuid(lExamAnswer.ID)))
                                {
                                    bool lSaveToStorage;
                                    if (lSetWords.Contains(new SGuid(lExamAnswer.ID)))
                                    {
                                        lSaveToStorage = false;
                                    }
                                    else
                                    {
                                        lSaveToStorage = true;
                                    }
                                    SUserAnswerData lAnswerData = UserAnswerDataGet(lExamAnswer, lSaveToStorage);
                                    // Keeps the lesson the exam task came from, which
                                    // ContentLessonsExamsDataSave casts back when sending.
                                    lAnswerData.ExamTaskLessonID = lExamAnswer.LessonID;
                                    lPreparedExamData.Answers.Add(new SGuid(lAnswerData.ID), lAnswerData);
                                    // Same per-answer cap as for lessons; EndDate.Value requires
                                    // every exam answer to have an end date.
                                    TimeSpan lRealDuration = lAnswerData.EndDate.Value - lAnswerData.BeginDate;
                                    if (lRealDuration > CPolyglotConst.TASKANSWER_MAXDURATION)
                                    {
                                        lRealDuration = CPolyglotConst.TASKANSWER_MAXDURATION;
                                    }
                                    lPreparedExamData.Statistics.Duration += lRealDuration;
                                    if (lAnswerData.WordError)
                                    {
                                        lPreparedExamData.Statistics.WordErrorsCount++;
                                    }
                                    else if (lAnswerData.GrammaticError)
                                    {
                                        lPreparedExamData.Statistics.GrammaticErrorsCount++;
                                    }
                                    lPreparedExamData.Statistics.TasksCount++;
                                    if (lPreparedExamData.BeginDate.ToUniversalTime() > lAnswerData.BeginDate.ToUniversalTime())
                                    {
                                        lPreparedExamData.BeginDate = lAnswerData.BeginDate;
                                    }
                                }
                            }
                            // At 80 or more counted tasks the exam takes the end date of its
                            // latest answer; this is reassigned on every call once reached.
                            if (lPreparedExamData.Statistics.TasksCount >= 80)
                            {
                                lPreparedExamData.EndDate = item.Value[item.Value.Count - 1].EndDate;
                            }
                            // The state is derived from EndDate alone, so an exam with an end date
                            // from earlier data stays Completed even below the threshold.
                            if (lPreparedExamData.EndDate != null)
                            {
                                lPreparedExamData.ExamState = LessonStatesEnum.Completed;
                            }
                            else
                            {
                                lPreparedExamData.ExamState = LessonStatesEnum.InProgress;
                            }
                        }
                    }
                }
            }
            catch (Exception lExceptLocal)
            {
                lEx = lExceptLocal;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ReturnThrow, null, lEx, lExceptDummy, lParameters, lExcept);
        }

        /// <summary>
        /// Loads one lesson's content into the content's Lessons table when it is absent;
        /// ContentLessonsLessonDataPrepare indexes that table directly, so this must run first.
        /// </summary>
        public static void ContentLessonsLessonContentPrepare(SApplicationStatistics iStatistics, SFilesGroupData iContentMainFile, Dictionary<string, object> iFilesCache, SApplicationData iApplicationData, string iContentShortID, Dictionary<string, SFileInfo> iLocalFiles, Dictionary<string, SFileInfo> iInstalledFiles, Guid iLessonID)
        {
            object[,] lParameters = new object[,]
                {
                    { "iStatistics", iStatistics },
                    { "iContentMainFile", iContentMainFile },
                    { "iFilesCache", iFilesCache },
                    { "iApplicationData", iApplicationData },
                    { "iContentShortID", iContentShortID },
                    { "iLocalFiles", iLocalFiles },
                    { "iInstalledFiles", iInstalledFiles },
                    { "iLessonID", iLessonID }
                };
            Exception lEx = null;
            CException lExcept = null;
            CException lExceptDummy = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ReturnThrow, null, typeof(CContentLessonsLogic), "ContentLessonsLessonContentPrepare(GarviViaCommonLogicDecl1.SApplicationStatistics, PGContentDataDecl1.SFilesGroupData, System.Collections.Generic.Dictionary<System.String, System.Object>, GarviViaCommonLogicDecl1.SApplicationData, System.String, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Guid)", ref lExceptDummy);
                SApplicationContentLessonsData lApplicationContentLessonsData = iApplicationData.ContentLessons[iContentShortID];
                SLesson lLesson;
                if (!lApplicationContentLessonsData.Lessons.TryGetValue(new SGuid(iLessonID), out lLesson))
                {
                    // The lesson is stored under its own MainData.ID, while the lookup uses
                    // iLessonID, so the two must match for later calls to find it.
                    lLesson = CContentDataLogic.LessonDataLoad(iStatistics, iContentMainFile, iLessonID, iLocalFiles, iInstalledFiles, iFilesCache);
                    lApplicationContentLessonsData.Lessons.Add(lLesson.MainData.ID, lLesson);
                }
            }
            catch (Exception lExceptLocal)
            {
                lEx = lExceptLocal;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ReturnThrow, null, lEx, lExceptDummy, lParameters, lExcept);
        }

        /// <summary>
        /// Converts a roaming answer into an app answer with the given SaveToStorage flag. A null
        /// currency reward or version becomes 0. Task elements are read from both TaskElements and
        /// TaskElementsProtoBuf, either of which may be null, into one table keyed by task element
        /// ID. Uses OnlyMessage handling; after a failure the returned value is null or partly
        /// filled.
        /// </summary>
        private static SUserAnswerData UserAnswerDataGet(AUserAnswer iUserAnswer, bool iSaveToStorage)
        {
            object[,] lParameters = new object[,]
                {
                    { "iUserAnswer", iUserAnswer },
                    { "iSaveToStorage", iSaveToStorage }
                };
            SUserAnswerData rValue = null;
            Exception lEx = null;
            CException lExcept = null;
            CException lExceptDummy = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.OnlyMessage, null, typeof(CContentLessonsLogic), "UserAnswerDataGet(PGUserDataDecl1.AUserAnswer, System.Boolean)", ref lExceptDummy);
                rValue = new SUserAnswerData();
                rValue.BeginDate = iUserAnswer.BeginDate;
                // EndDate is copied as given; every caller reads EndDate.Value right afterwards,
                // so answers need an end date.
                rValue.EndDate = iUserAnswer.EndDate;
                rValue.GrammaticError = iUserAnswer.GrammaticError;
                rValue.ID = iUserAnswer.ID;
                rValue.TaskID = iUserAnswer.TaskID;
                rValue.WordError = iUserAnswer.WordError;
                if (iUserAnswer.InternalCurrencyReward != null)
                {
                    rValue.InternalCurrencyReward = (long)iUserAnswer.InternalCurrencyReward;
                }
                else
                {
                    rValue.InternalCurrencyReward = 0;
                }
                // The null-coalescing form does for the version what the explicit branch does for
                // the reward.
                rValue.InternalCurrencyVersion = iUserAnswer.InternalCurrencyVersion ?? 0;
                rValue.SaveToStorage = iSaveToStorage;
                // AnswerElements on the source is enumerated without a null check, so it must be
                // non-null.
                foreach (SUserAnswerElement lAnswerElement in iUserAnswer.AnswerElements)
                {
                    SUserAnswerElementData lAppAnswerElement = new SUserAnswerElementData();
                    lAppAnswerElement.Position = lAnswerElement.Position;
                    lAppAnswerElement.WordFormID = lAnswerElement.WordFormID;
                    rValue.AnswerElements.Add(lAppAnswerElement);
                }
                // The two task-element collections are read in turn and both feed the same
                // TaskElements table.
                if (iUserAnswer.TaskElements != null)
                {
                    foreach (SUserAnswerTaskElement lTaskElement in iUserAnswer.TaskElements.Values)
                    {
                        SUserAnswerTaskElementData lAppTaskElement = new SUserAnswerTaskElementData();
                        lAppTaskElement.TaskElementID = lTaskElement.TaskElementID;
                        lAppTaskElement.WordFormID = lTaskElement.WordFormID;
                        rValue.TaskElements.Add(new SGuid(lAppTaskElement.TaskElementID), lAppTaskElement);
                    }
                }
                if (iUserAnswer.TaskElementsProtoBuf != null)
                {
                    foreach (SUserAnswerTaskElement lTaskElement in iUserAnswer.TaskElementsProtoBuf.Values)
                    {
                        SUserAnswerTaskElementData lAppTaskElement = new SUserAnswerTaskElementData();
                        lAppTaskElement.TaskElementID = lTaskElement.TaskElementID;
                        lAppTaskElement.WordFormID = lTaskElement.WordFormID;
                        rValue.TaskElements.Add(new SGuid(lAppTaskElement.TaskElementID), lAppTaskElement);
                    }
                }
            }
            catch (Exception lExceptLocal)
            {
                lEx = lExceptLocal;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.OnlyMessage, null, lEx, lExceptDummy, lParameters, lExcept);
            // Returns the built answer, or null if the body failed before it was created.
            return rValue;
        }
        ///////////////////////////////////////////////////////
    }
}
