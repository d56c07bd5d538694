/*
 * Builds and persists a user's learning state for one content dictionary.
 * ContentDictionaryDataPrepare finds the content entry and loads its dictionary on first use,
 * indexing it through DictionaryToApplicationDataAdd. It then creates the user's per-content
 * record and rebuilds round and exam statistics once, from roaming answers of the current user and
 * all linked users. ContentDictionaryDataSave collects answers whose SaveToStorage flag is still
 * false into one roaming record and saves it. It reads records that Prepare creates, so Prepare
 * must run first for the same content. ContentDictionaryRoamingDataGet projects a user's records
 * into an answer-free summary, and every method hands body exceptions to CExceptionService instead
 * of letting them escape the body.
 */
namespace PGSettingsLogic1
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using GalroRio;

    using PGContentDataDecl1;
    using PGNotificationDecl1;
    using GarviViaCommonLogic1;
    using GarviViaCommonLogicDecl1;
    using ElvaNix;
    using PGSettingsLogic1;
    using PGUserDataDecl1;

    using AIPortableService2;

    /// <summary>
    /// Holds no state of its own: everything it reads or changes lives in the SApplicationData,
    /// user data and file collections passed in by the caller.
    /// </summary>
    internal static class CContentDictionaryLogic
    {
        /// <summary>
        /// Merges a loaded dictionary into the content's indexes. Pictures go into the
        /// application-wide DictionaryPictures, words into DictionaryWords, meanings into
        /// DictionaryWordMeanings, and forms into DictionaryWordForms and
        /// DictionaryWordMeaningByWordFormID. Existing words and meanings are reused, so a repeated
        /// load merges rather than duplicates. A meaning or form ID that turns up under a second
        /// word or meaning makes the content-wide Add throw, and the catch block takes it.
        /// </summary>
        private static void DictionaryToApplicationDataAdd(SApplicationData iApplicationData, SApplicationContentDictionaryData iContentData, SDictionary iDictionaryData)
        {
            #region Вход в метод.
            IExceptionHandle clsTraceLog = null;
            // Parameter names paired with their values, handed to AfterBodyProcess together with
            // any exception raised by the body.
            object[,] two_dimensional_array = new object[,]
            {
                { "iApplicationData", iApplicationData },
                { "iContentData", iContentData },
                { "iDictionaryData", iDictionaryData } 
            };
            Type parent_Class = typeof(CContentDictionaryLogic);
            // A hand-written signature string that does not follow renames, so it must be edited
            // whenever the method's name or parameters change.
            string method_name = "DictionaryToApplicationDataAdd(GarviViaCommonLogicDecl1.SApplicationData, GarviViaCommonLogicDecl1.SApplicationContentDictionaryData, PGContentDataDecl1.SDictionary)";
            Exception bodyException = null;
            CException hasExcep = null;
            CException outException = null;
            // BeforeBodyProcess runs first, inside the try. This method uses the
            // WriteOnEntrance_CatchAndRewriteTheHasException mode, while the other three methods
            // here pass RunDeffect.
            try
            { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.WriteOnEntrance_CatchAndRewriteTheHasException, clsTraceLog, parent_Class, method_name, ref outException); //Это метод, обязательно сначала выполнить этот метод при входе метода, nothing if not error
            #endregion Вход в метод.
                #region Тело метода
                // The dictionary is attached before indexing. ContentDictionaryDataPrepare tests
                // this field for null, so once it is set, later calls skip the load.
                iContentData.Dictionary = iDictionaryData;

                // A dictionary without pictures or words is allowed: the null checks skip that
                // part and still keep the attachment above.
                if (iDictionaryData.Pictures != null)
                {
                    foreach (SPicture pictureTempData in iDictionaryData.Pictures.Values)
                    {
                        // The first picture stored under an ID wins, and a later dictionary
                        // carrying the same picture ID does not replace it.
                        if (!iApplicationData.DictionaryPictures.ContainsKey(pictureTempData.ID))
                        {
                            iApplicationData.DictionaryPictures.Add(pictureTempData.ID, pictureTempData);
                        }
                    }
                }

                if (iDictionaryData.WordDatas != null)
                {
                    foreach (SDictionaryWord wordData in iDictionaryData.WordDatas.Values)
                    {
                        SDictionaryWord wordTempData;

                        // An existing word with this ID is reused, so meanings from several loads
                        // collect under one word object.
                        if (!iContentData.DictionaryWords.TryGetValue(wordData.ID, out wordTempData))
                        {
                            // The new word copies only the ID from the source; its other fields
                            // stay at their defaults.
                            wordTempData = new SDictionaryWord();
                            wordTempData.ID = wordData.ID;

                            iContentData.DictionaryWords.Add(wordTempData.ID, wordTempData);
                        }

                        // WordMeanings, and WordForms below, are not null-checked the way Pictures
                        // and WordDatas are. A null here throws into the catch, and whatever was
                        // added up to that point stays.
                        foreach (SDictionaryWordMeaning wordMeaningData in wordData.WordMeanings.Values)
                        {
                            SDictionaryWordMeaning wordMeaningTempData;

                            if (!wordTempData.WordMeanings.TryGetValue(wordMeaningData.ID, out wordMeaningTempData))
                            {
                                // Only ID, Definition and PictureID are copied. MainForm is filled
                                // in separately inside the form loop below.
                                wordMeaningTempData = new SDictionaryWordMeaning();
                                wordMeaningTempData.ID = wordMeaningData.ID;
                                wordMeaningTempData.Definition = wordMeaningData.Definition;
                                wordMeaningTempData.PictureID = wordMeaningData.PictureID;

                                wordTempData.WordMeanings.Add(wordMeaningTempData.ID, wordMeaningTempData);
                                // The same meaning object sits in both the word's map and the
                                // content-wide map, so a change made through one is seen through
                                // the other.
                                iContentData.DictionaryWordMeanings.Add(wordMeaningTempData.ID, wordMeaningTempData);
                            }

                            foreach (SDictionaryWordForm wordFormData in wordMeaningData.WordForms.Values)
                            {
                                // Forms are not copied: the source form object itself is stored in
                                // all three indexes. It is keyed by ID.Value in
                                // DictionaryWordForms and by ID in the other two.
                                if (!wordMeaningTempData.WordForms.ContainsKey(wordFormData.ID))
                                {
                                    wordMeaningTempData.WordForms.Add(wordFormData.ID, wordFormData);
                                    iContentData.DictionaryWordForms.Add(wordFormData.ID.Value, wordFormData);
                                    // This reverse map lets a form ID be traced back to its
                                    // meaning. A form ID that is already present under another
                                    // meaning makes this Add throw.
                                    iContentData.DictionaryWordMeaningByWordFormID.Add(wordFormData.ID, wordMeaningTempData);
                                }

                                // MainForm is read from the stored map, so if the form ID was
                                // already registered, the existing form object becomes the main
                                // form. wordMeaningData.MainForm must not be null, or this line
                                // throws.
                                if (wordMeaningData.MainForm.ID == wordFormData.ID)
                                {
                                    wordMeaningTempData.MainForm = wordMeaningTempData.WordForms[wordFormData.ID];
                                }
                            }
                        }
                    }
                }
                #endregion Тело метода
            }
            catch (Exception bodyExceptionTemp)
            { //Перехватываем все исключения в теле метода.
                bodyException = bodyExceptionTemp;
            }
            // Runs outside the try, so it always runs, whether or not the body failed, and
            // receives the caught exception or null.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.WriteOnEntrance_CatchAndRewriteTheHasException, clsTraceLog, bodyException, outException, two_dimensional_array, hasExcep);
        }
        /// <summary>
        /// Readies one content's dictionary and the current user's learning state for it. The
        /// dictionary is loaded only if it is not attached yet. The user record is created if
        /// missing. The statistics pass runs only while WordMeaningStatistics is null, merging
        /// roaming answers into learn rounds and existing exams and deriving end dates and the
        /// overall learn state.
        /// </summary>
        public static void ContentDictionaryDataPrepare(
            COldSettingsLogic iOldSettingsLogic,
            CNewSettingsLogic iNewSettingsLogic,
            SApplicationStatistics iStatistics,
            SFilesGroupData iContentMainFile,
            Dictionary<string, object> iFilesCache,
            SApplicationData iApplicationData,
            string iContentShortID,
            Dictionary<string, SFileInfo> iLocalFiles,
            Dictionary<string, SFileInfo> iInstalledFiles,
            List<SFileSystemException> iFileSystemExceptions,
            Guid iDictionaryID)
        {
            #region Вход в метод.
            IExceptionHandle clsTraceLog = null;
            object[,] two_dimensional_array = new object[,]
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
            Type parent_Class = typeof(CContentDictionaryLogic);
            string method_name = "ContentDictionaryDataPrepare(PGSettingsLogic1.COldSettingsLogic, PGSettingsLogic1.CNewSettingsLogic, GarviViaCommonLogicDecl1.SApplicationStatistics, PGContentDataDecl1.SFilesGroupData, System.Collections.Generic.Dictionary<System.String, System.Object>, GarviViaCommonLogicDecl1.SApplicationData, System.String, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.List<ElvaNix.SFileSystemException>, System.Guid)";
            Exception bodyException = null;
            CException hasExcep = null;
            CException outException = null;
            try
            { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.RunDeffect, clsTraceLog, parent_Class, method_name, ref outException); //Это метод, обязательно сначала выполнить этот метод при входе метода, nothing if not error
            #endregion Вход в метод.
                #region Тело метода
                // The content entry must already exist: a missing key throws KeyNotFoundException,
                // which the catch takes, and nothing below runs.
                SApplicationContentDictionaryData contentDictionaryData = iApplicationData.ContentDictionary[iContentShortID];

                SAppUserContentDictionaryData userContentDictionaryData;

                // On the first call for this content, the user gets an empty per-content record
                // keyed by the same short ID.
                if (!iApplicationData.CurrentUser.ContentDictionary.TryGetValue(iContentShortID, out userContentDictionaryData))
                {
                    userContentDictionaryData = new SAppUserContentDictionaryData();
                    userContentDictionaryData.ContentShortID = iContentShortID;

                    iApplicationData.CurrentUser.ContentDictionary.Add(userContentDictionaryData.ContentShortID, userContentDictionaryData);
                }

                SDictionary dictionaryData = contentDictionaryData.Dictionary;

                // The file is loaded only when no dictionary is attached, so repeated calls reuse
                // the one already indexed. If DictionaryDataLoad returns null, the
                // dictionaryData.MainData access further down throws.
                if (contentDictionaryData.Dictionary == null)
                {
                    dictionaryData = CContentDataLogic.DictionaryDataLoad(iStatistics, iContentMainFile, iContentShortID, iDictionaryID, iLocalFiles, iInstalledFiles, iFilesCache);
                    DictionaryToApplicationDataAdd(iApplicationData, contentDictionaryData, dictionaryData);
                }

                SUserDictionaryData userDictionaryData = userContentDictionaryData.DictionaryData;

                // A new user dictionary record starts as LESSON_STATE_UNLEARN, with empty details
                // and the requested dictionary ID.
                if (userContentDictionaryData.DictionaryData == null)
                {
                    userDictionaryData = new SUserDictionaryData();
                    userDictionaryData.DictionaryID = iDictionaryID;

                    userDictionaryData.LearnState = LessonStatesEnum.LESSON_STATE_UNLEARN;
                    userDictionaryData.DetailsData = new SUserDictionaryDetailsData();
                    userContentDictionaryData.DictionaryData = userDictionaryData;
                }

                #region Если нет раундов, то необходимо сформировать статистику используя ответы пользователя.
                // An empty map is assigned before the rebuild starts, so this block runs at most
                // once per record, even if it throws partway. A second call finds a non-null map
                // and skips the whole pass.
                if (userDictionaryData.DetailsData.WordMeaningStatistics == null)
                {
                    userDictionaryData.DetailsData.WordMeaningStatistics = new Dictionary<Guid, SDictionaryWordMeaningStatistics>();

                    #region Код проверки

                    // The current user comes first and linked users follow, so answers from every
                    // account tied to this session are merged together.
                    List<SUserData> usersResult = new List<SUserData>();

                    usersResult.Add(iApplicationData.CurrentUser);
                    usersResult.AddRange(iApplicationData.LinkedUsers);

                    List<SRoamingDictionaryData> dictionaryRoamingData = new List<SRoamingDictionaryData>();

                    foreach (SUserData userDataTemp in usersResult)
                    {
                        // Each user's roaming records are looked up by user ID, content short ID
                        // and the dictionary's ShortID, and the values from all users go into one
                        // flat list.
                        Dictionary<SGuid, SRoamingDictionaryData> curUserDictionaryData = iNewSettingsLogic.RoamingUserDictionaryDataGet(userDataTemp.ID, iContentShortID, dictionaryData.MainData.ShortID, iLocalFiles, iFileSystemExceptions);
                        dictionaryRoamingData.AddRange(curUserDictionaryData.Values);
                    }

                    // Maps a learn round ID to that round's answers, each paired with the device
                    // ID it came from. Answers sharing a round ID are merged across users and
                    // devices.
                    Dictionary<Guid, Dictionary<SNewDictionaryUserAnswer, Guid>> dictionaryRoundUserAnswers = new Dictionary<Guid, Dictionary<SNewDictionaryUserAnswer, Guid>>();
                    SUserDictionaryLearnRoundData curRoundData;

                    foreach (SRoamingDictionaryData roamingDataTemp in dictionaryRoamingData)
                    {
                        foreach (SNewDictionaryLearnRoundRoamingUserData learnRoamingDataTemp in roamingDataTemp.LearnRoundRoamingUserDatas.Values)
                        {
                            Dictionary<SNewDictionaryUserAnswer, Guid> curRoundAnswer;

                            // Example: device A and device B both report round R. The first one
                            // creates R's map, and the second adds its answers into that same map.
                            if (!dictionaryRoundUserAnswers.TryGetValue(learnRoamingDataTemp.DictionaryLearnRoundID, out curRoundAnswer))
                            {
                                curRoundAnswer = new Dictionary<SNewDictionaryUserAnswer, Guid>();
                                dictionaryRoundUserAnswers.Add(learnRoamingDataTemp.DictionaryLearnRoundID, curRoundAnswer);
                            }


                            foreach (SNewDictionaryUserAnswer answerTemp in learnRoamingDataTemp.Answers)
                            {
                                // Dictionary.Add throws if an equal answer key is already present.
                                // Equality is whatever SNewDictionaryUserAnswer defines, so one
                                // repeated answer aborts the rest of the rebuild through the
                                // catch.
                                curRoundAnswer.Add(answerTemp, roamingDataTemp.DeviceID);
                            }
                        }
                    }

                    //// Загружаем раунды.
                    curRoundData = null;

                    foreach (KeyValuePair<Guid, Dictionary<SNewDictionaryUserAnswer, Guid>> itemRoundAnswers in dictionaryRoundUserAnswers)
                    {
                        SUserDictionaryLearnRoundData curRoundUserRoamingData;

                        // Rounds seen only in roaming data are created here with just their ID, so
                        // every round that has answers gets a local record.
                        if (!userDictionaryData.DetailsData.LearnRounds.TryGetValue(itemRoundAnswers.Key, out curRoundUserRoamingData))
                        {
                            curRoundUserRoamingData = new SUserDictionaryLearnRoundData();
                            curRoundUserRoamingData.LearnRoundID = itemRoundAnswers.Key;

                            userDictionaryData.DetailsData.LearnRounds.Add(curRoundUserRoamingData.LearnRoundID, curRoundUserRoamingData);
                        }

                        // Receives the merged answers along with the round's Answers and
                        // WordMeaningStatistics collections. The checks right after read those two
                        // collections, so they are expected to be filled by this call.
                        CCommon.UserAnswersBuild(contentDictionaryData.DictionaryWordMeanings, dictionaryData, itemRoundAnswers.Value, curRoundUserRoamingData.Answers, curRoundUserRoamingData.WordMeaningStatistics);

                        //// Определяем дату окончания курса.
                        if (!curRoundUserRoamingData.EndDate.HasValue && CPolyglotCommonLogic.DictionaryLearnStateCalculate(dictionaryData, curRoundUserRoamingData.WordMeaningStatistics) == LessonStatesEnum.LESSON_STATE_LEARNED)
                        {
                            // EndDate is set only once, when the round first counts as learned. It
                            // takes the latest answer BeginDate, e.g. answers begun at 10:00,
                            // 10:05 and 10:12 give 10:12. Max throws if Answers is empty.
                            curRoundUserRoamingData.EndDate = curRoundUserRoamingData.Answers.Values.Max((clsAnswer) => { return clsAnswer.BeginDate; });
                        }

                        // Keeps the round with the latest BeginDate, comparing in UTC so that
                        // local and UTC timestamps order consistently. On a tie, the round met
                        // first stays.
                        if ((curRoundData == null) || curRoundData.BeginDate.ToUniversalTime() < curRoundUserRoamingData.BeginDate.ToUniversalTime())
                        {
                            curRoundData = curRoundUserRoamingData;
                        }
                    }

                    //// Проверяем к какому локальному состоянию привязан последний раунд.
                    if (curRoundData != null)
                    {
                        // Only the latest round decides the dictionary's learn state. With no
                        // rounds at all, the state stays as it was, which is UNLEARN for a freshly
                        // created record.
                        userDictionaryData.LearnState = CPolyglotCommonLogic.DictionaryLearnStateCalculate(dictionaryData, curRoundData.WordMeaningStatistics);
                    }
                    #endregion

                    #region Экзамены

                    // The same grouping as for rounds, keyed by exam ID. Repeated answer keys
                    // throw here in the same way.
                    Dictionary<Guid, Dictionary<SNewDictionaryUserAnswer, Guid>> dictionaryExamUserAnswers = new Dictionary<Guid, Dictionary<SNewDictionaryUserAnswer, Guid>>();

                    foreach (SRoamingDictionaryData roamingDataTemp in dictionaryRoamingData)
                    {
                        foreach (SNewDictionaryExamRoamingUserData examRoamingDataTemp in roamingDataTemp.ExamRoamingUserDatas.Values)
                        {
                            Dictionary<SNewDictionaryUserAnswer, Guid> curExamAnswer;

                            if (!dictionaryExamUserAnswers.TryGetValue(examRoamingDataTemp.DictionaryExamID, out curExamAnswer))
                            {
                                curExamAnswer = new Dictionary<SNewDictionaryUserAnswer, Guid>();
                                dictionaryExamUserAnswers.Add(examRoamingDataTemp.DictionaryExamID, curExamAnswer);
                            }


                            foreach (SNewDictionaryUserAnswer answerTemp in examRoamingDataTemp.Answers)
                            {
                                curExamAnswer.Add(answerTemp, roamingDataTemp.DeviceID);
                            }
                        }
                    }

                    //// Загружаем экзамены.
                    foreach (KeyValuePair<Guid, Dictionary<SNewDictionaryUserAnswer, Guid>> itemExamAnswers in dictionaryExamUserAnswers)
                    {
                        SUserDictionaryExamData curExamUserRoamingData;

                        // Exam answers are applied only to exams the user already has. Roaming
                        // data for an unknown exam ID is dropped, whereas unknown rounds are
                        // created above.
                        userDictionaryData.DetailsData.Exams.TryGetValue(itemExamAnswers.Key, out curExamUserRoamingData);

                        if (curExamUserRoamingData != null)
                        {
                            CCommon.UserAnswersBuild(contentDictionaryData.DictionaryWordMeanings, dictionaryData, itemExamAnswers.Value, curExamUserRoamingData.Answers, curExamUserRoamingData.WordMeaningStatistics);

                            //// Определяем дату окончания курса.
                            if (curExamUserRoamingData.Answers.Count >= CPolyglotConst.DICTIONARY_EXAM_TESTS_COUNT && !curExamUserRoamingData.EndDate.HasValue)
                            {
                                List<SUserDictionaryAnswerData> lstExamAnswers = new List<SUserDictionaryAnswerData>(curExamUserRoamingData.Answers.Values);
                                // The comparer multiplies by -1 to sort in descending order.
                                // Example: answers ending at 9:00 and 9:30 sort with 9:30 first.
                                // An answer with a null EndDate makes .Value throw.
                                lstExamAnswers.Sort(delegate(
                                    SUserDictionaryAnswerData iFirstValue,
                                    SUserDictionaryAnswerData iSecondValue)
                                {
                                    Int32 resultSort = -1; //дата от самой поздней к самой ранней.

                                    return resultSort * iFirstValue.EndDate.Value.ToUniversalTime().CompareTo(iSecondValue.EndDate.Value.ToUniversalTime());
                                }
                                );
                                // The exam's end becomes the latest EndDate among its answers.
                                curExamUserRoamingData.EndDate = lstExamAnswers[0].EndDate;
                            }
                        }
                    }
                    #endregion Экзамены
                }
                #endregion

                #endregion Тело метода
            }
            catch (Exception bodyExceptionTemp)
            { //Перехватываем все исключения в теле метода.
                // The exception is stored rather than rethrown here. What happens to it next is
                // decided in AfterBodyProcess.
                bodyException = bodyExceptionTemp;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.RunDeffect, clsTraceLog, bodyException, outException, two_dimensional_array, hasExcep);
        }
        /// <summary>
        /// Sends only answers that have not been stored yet, for free learning, rounds and exams,
        /// in one roaming record tagged with this device and the current user. Both the content
        /// entry and the user's DictionaryData must exist, as ContentDictionaryDataPrepare creates
        /// them. A missing entry throws into the catch, and nothing is saved.
        /// </summary>
        public static void ContentDictionaryDataSave(
            CNewSettingsLogic iNewSettingsLogic,
            SApplicationData iApplicationData,
            string iContentShortID,
            Dictionary<string, SFileInfo> iLocalFiles,
            List<SFileSystemException> iFileSystemExceptions)
        {
            #region Вход в метод.
            IExceptionHandle clsTraceLog = null;
            object[,] two_dimensional_array = new object[,]
            {
                { "iNewSettingsLogic", iNewSettingsLogic },
                { "iApplicationData", iApplicationData },
                { "iContentShortID", iContentShortID },
                { "iLocalFiles", iLocalFiles },
                { "iFileSystemExceptions", iFileSystemExceptions } 
            };
            Type parent_Class = typeof(CContentDictionaryLogic);
            string method_name = "ContentDictionaryDataSave(PGSettingsLogic1.CNewSettingsLogic, GarviViaCommonLogicDecl1.SApplicationData, System.String, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.List<ElvaNix.SFileSystemException>)";
            Exception bodyException = null;
            CException hasExcep = null;
            CException outException = null;
            try
            { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.RunDeffect, clsTraceLog, parent_Class, method_name, ref outException); //Это метод, обязательно сначала выполнить этот метод при входе метода, nothing if not error
            #endregion Вход в метод.
                #region Тело метода
                SApplicationContentDictionaryData contentDictionaryData = iApplicationData.ContentDictionary[iContentShortID];

                // The indexer requires the user's per-content record, and DictionaryData must be
                // non-null or the loops below throw.
                SUserDictionaryData userDictionaryRoamingData = iApplicationData.CurrentUser.ContentDictionary[iContentShortID].DictionaryData;

                SRoamingDictionaryData learnRoamingData = new SRoamingDictionaryData();
                learnRoamingData.DeviceID = iApplicationData.DeviceID;
                learnRoamingData.ContentShortID = iContentShortID;
                // The dictionary ShortID comes from the content's main data, not from the loaded
                // dictionary.
                learnRoamingData.DictionaryShortID = contentDictionaryData.ContentMainData.DictionaryMainData.ShortID;
                learnRoamingData.UserID = iApplicationData.CurrentUser.ID;

                // Free answers that belong to no round or exam go into this nested record, which
                // carries the same device, user and ID fields.
                learnRoamingData.LearnRoamingUserData = new SNewDictionaryRoamingUserData();
                learnRoamingData.LearnRoamingUserData.DeviceID = iApplicationData.DeviceID;
                learnRoamingData.LearnRoamingUserData.UserID = iApplicationData.CurrentUser.ID;
                learnRoamingData.LearnRoamingUserData.ContentShortID = iContentShortID;
                learnRoamingData.LearnRoamingUserData.DictionaryShortID = learnRoamingData.DictionaryShortID;

                // Сохраняем изученные ответы (не входящие в раунды и тесты).
                foreach (SUserDictionaryAnswerData itemAnswer in userDictionaryRoamingData.DetailsData.Answers.Values)
                {
                    // The flag is set at the moment an answer is collected, ahead of the save call
                    // below. A later call will not collect that answer again, however this save
                    // ends.
                    if (!itemAnswer.SaveToStorage)
                    {
                        itemAnswer.SaveToStorage = true;
                        SNewDictionaryUserAnswer learnAnswer = CCommon.UserNewDictionaryAnswerDataGet(itemAnswer);

                        learnRoamingData.LearnRoamingUserData.LearnAnswers.Add(learnAnswer);
                    }
                }

                // Сохраняем изученные раунды.
                foreach (SUserDictionaryLearnRoundData itemLearnRound in userDictionaryRoamingData.DetailsData.LearnRounds.Values)
                {
                    // One record per local round. It is kept only if at least one new answer was
                    // collected for that round.
                    SNewDictionaryLearnRoundRoamingUserData learnRoundRoamingData = new SNewDictionaryLearnRoundRoamingUserData();
                    learnRoundRoamingData.DeviceID = iApplicationData.DeviceID;
                    learnRoundRoamingData.ContentShortID = iContentShortID;
                    learnRoundRoamingData.DictionaryLearnRoundID = itemLearnRound.LearnRoundID;
                    learnRoundRoamingData.DictionaryShortID = learnRoamingData.DictionaryShortID;
                    learnRoundRoamingData.UserID = iApplicationData.CurrentUser.ID;

                    foreach (SUserDictionaryAnswerData itemAnswer in itemLearnRound.Answers.Values)
                    {
                        if (!itemAnswer.SaveToStorage)
                        {
                            itemAnswer.SaveToStorage = true;
                            SNewDictionaryUserAnswer learnAnswer = CCommon.UserNewDictionaryAnswerDataGet(itemAnswer);

                            learnRoundRoamingData.Answers.Add(learnAnswer);
                        }
                    }

                    // Rounds with nothing new are left out. Example: rounds R1 (two new answers)
                    // and R2 (none) produce a record holding only R1.
                    if (learnRoundRoamingData.Answers.Count > 0)
                    {
                        learnRoamingData.LearnRoundRoamingUserDatas.Add(learnRoundRoamingData.DictionaryLearnRoundID, learnRoundRoamingData);
                    }
                }

                // Сохраняем изученные экзамены.
                foreach (SUserDictionaryExamData itemExam in userDictionaryRoamingData.DetailsData.Exams.Values)
                {
                    // The same per-exam collection as for rounds, keyed by exam ID and kept only
                    // when it has new answers.
                    SNewDictionaryExamRoamingUserData examRoamingData = new SNewDictionaryExamRoamingUserData();
                    examRoamingData.DeviceID = iApplicationData.DeviceID;
                    examRoamingData.ContentShortID = iContentShortID;
                    examRoamingData.DictionaryExamID = itemExam.ExamID;
                    examRoamingData.DictionaryShortID = learnRoamingData.DictionaryShortID;
                    examRoamingData.UserID = iApplicationData.CurrentUser.ID;

                    foreach (SUserDictionaryAnswerData itemAnswer in itemExam.Answers.Values)
                    {
                        if (!itemAnswer.SaveToStorage)
                        {
                            itemAnswer.SaveToStorage = true;
                            SNewDictionaryUserAnswer learnAnswer = CCommon.UserNewDictionaryAnswerDataGet(itemAnswer);

                            examRoamingData.Answers.Add(learnAnswer);
                        }
                    }

                    if (examRoamingData.Answers.Count > 0)
                    {
                        learnRoamingData.ExamRoamingUserDatas.Add(examRoamingData.DictionaryExamID, examRoamingData);
                    }
                }

                // Writes only when something new was found, so a second call right after a save,
                // with no fresh answers, writes nothing.
                if (learnRoamingData.LearnRoamingUserData.LearnAnswers.Count > 0 || learnRoamingData.LearnRoundRoamingUserDatas.Count > 0 || learnRoamingData.ExamRoamingUserDatas.Count > 0)
                {
                    // Saved as dictionary content, for the content short ID given, through the
                    // same file collections the prepare step reads roaming data from.
                    iNewSettingsLogic.RoamingUserDictionaryDataSave(ContentTypesEnum.CONTENT_TYPE_DICTIONARY, learnRoamingData, iContentShortID, iLocalFiles, iFileSystemExceptions);
                }
                #endregion Тело метода
            }
            catch (Exception bodyExceptionTemp)
            { //Перехватываем все исключения в теле метода.
                bodyException = bodyExceptionTemp;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.RunDeffect, clsTraceLog, bodyException, outException, two_dimensional_array, hasExcep);
        }
        /// <summary>
        /// Builds one summary entry per content dictionary the user has loaded, keyed by content
        /// short ID. Each entry carries the dictionary ID, the learn state and, for each round and
        /// exam, its ID and dates, with no answers. A record without DictionaryData gives an entry
        /// whose DictionaryData stays unset.
        /// </summary>
        public static Dictionary<string, SUserContentDictionaryData> ContentDictionaryRoamingDataGet(SUserData iUserData)
        {
            #region Вход в метод.
            IExceptionHandle clsTraceLog = null;
            object[,] two_dimensional_array = new object[,]
            {
                { "iUserData", iUserData } 
            };
            Type parent_Class = typeof(CContentDictionaryLogic);
            string method_name = "ContentDictionaryRoamingDataGet(GarviViaCommonLogicDecl1.SUserData)";
            Dictionary<string, SUserContentDictionaryData> result = null;
            Exception bodyException = null;
            CException hasExcep = null;
            CException outException = null;
            try
            { CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.RunDeffect, clsTraceLog, parent_Class, method_name, ref outException); //Это метод, обязательно сначала выполнить этот метод при входе метода, nothing if not error
            #endregion Вход в метод.
                #region Тело метода
                // The result is assigned before the loop. If the body throws partway, the entries
                // built so far are what gets returned, unless AfterBodyProcess itself throws.
                result = new Dictionary<string, SUserContentDictionaryData>();

                foreach (SAppUserContentDictionaryData userContentDictionaryData in iUserData.ContentDictionary.Values) // Перебираем загруженные словари пользователя
                {
                    SUserContentDictionaryData userContentDictionaryRoamData = new SUserContentDictionaryData();
                    userContentDictionaryRoamData.ContentShortID = userContentDictionaryData.ContentShortID;

                    // Keyed by the record's own ContentShortID. Two records carrying the same
                    // short ID make this Add throw into the catch.
                    result.Add(userContentDictionaryRoamData.ContentShortID, userContentDictionaryRoamData);

                    if (userContentDictionaryData.DictionaryData != null)
                    {
                        SUserNewDictionary userDictionaryData = new SUserNewDictionary();
                        userDictionaryData.DictionaryID = userContentDictionaryData.DictionaryData.DictionaryID;
                        userDictionaryData.LearnState = userContentDictionaryData.DictionaryData.LearnState;

                        userContentDictionaryRoamData.DictionaryData = userDictionaryData;

                        // DetailsData must be non-null whenever DictionaryData is set;
                        // ContentDictionaryDataPrepare always sets both together.
                        foreach (SUserDictionaryLearnRoundData userLearnRoundData in userContentDictionaryData.DictionaryData.DetailsData.LearnRounds.Values)
                        {
                            SUserNewDictionaryLearnRound roundRoamData = new SUserNewDictionaryLearnRound();
                            roundRoamData.BeginDate = userLearnRoundData.BeginDate;
                            roundRoamData.EndDate = userLearnRoundData.EndDate;
                            roundRoamData.ID = userLearnRoundData.LearnRoundID;

                            // Round and exam Guids are wrapped in SGuid for the roaming maps. Two
                            // rounds with the same ID would make this Add throw.
                            userDictionaryData.LearnRounds.Add(new SGuid(roundRoamData.ID), roundRoamData);
                        }

                        foreach (SUserDictionaryExamData userDictionaryExamData in userContentDictionaryData.DictionaryData.DetailsData.Exams.Values)
                        {
                            SUserNewDictionaryExam examRoamData = new SUserNewDictionaryExam();
                            examRoamData.BeginDate = userDictionaryExamData.BeginDate;
                            examRoamData.EndDate = userDictionaryExamData.EndDate;
                            examRoamData.ID = userDictionaryExamData.ExamID;

                            userDictionaryData.Exams.Add(new SGuid(examRoamData.ID), examRoamData);
                        }
                    }
                }
                #endregion Тело метода
            }
            catch (Exception bodyExceptionTemp)
            { //Перехватываем все исключения в теле метода.
                bodyException = bodyExceptionTemp;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.RunDeffect, clsTraceLog, bodyException, outException, two_dimensional_array, hasExcep);
            // Can still be null if BeforeBodyProcess threw before the assignment above and
            // AfterBodyProcess then returned normally.
            return result;
        }
    }
}
