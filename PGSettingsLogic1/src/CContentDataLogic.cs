/*
 * Picks and reads an application's content files from two file-info dictionaries, local and
 * installed, that map file names to SFileInfo. ContentMainDataLoad chooses the highest-version
 * main file of a content, keeps the parsed group on that SFileInfo, and returns it only when every
 * file it names is present in either storage. The typed loaders take that group and pass it to
 * ContentFileLoad. ContentFileLoad finds the named file that matches a logical type and IDs, then
 * reads it through the shared files cache and StorageFileLoad. Each of the three dictionaries is
 * locked on itself for every read or write, so other code that changes them must take the same
 * locks. Every public method wraps its body in one pattern: BeforeBodyProcess, a catch that keeps
 * the exception, then AfterBodyProcess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalroRio;
using AIPortableService2;
using PGContentDataDecl1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;

namespace PGSettingsLogic1
{
    /// <summary>
    /// Loads the content files: the application version data, the main file of each content (the
    /// group that names its files) and the files the group names. Not in the repo; written from its
    /// callers in CSettingsLogic, CContentLessonsLogic and CContentDictionaryLogic.
    /// Rules: of the files of one kind, the one with the highest version in the local or installed
    /// storage wins, and local wins at equal versions; a file that the group names is read from local
    /// storage when it is there, else from the installed one. Names follow CFileNameLogic (the
    /// group names its files by their full names, version included, so the files cache is keyed by
    /// name); the extension gives the serialization mode.
    /// </summary>
    internal static class CContentDataLogic
    {
        /// <summary>
        /// Chooses the highest-version ApplicationVersion file from both storages and reads it. A
        /// null content ID means files of any content match. Returns null when neither storage
        /// lists such a file.
        /// </summary>
        public static SClientApplicationVersionData ApplicationVersionDataLoad(SApplicationStatistics iStatistics, Dictionary<string, SFileInfo> iLocalFiles, Dictionary<string, SFileInfo> iInstalledFiles)
        {
            // The name/value pairs of the arguments are handed to AfterBodyProcess along with any
            // caught exception; every public method here builds the same array.
            Object[,] lclsMethodParameters = { { "iStatistics", iStatistics }, { "iLocalFiles", iLocalFiles }, { "iInstalledFiles", iInstalledFiles } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            SClientApplicationVersionData lclsResult = null;
            try
            {
                // This call sits inside the try, so a failure here is caught as well. The
                // signature is a plain string literal, so it does not follow a rename or a
                // parameter change.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Static, null, typeof(CContentDataLogic), "ApplicationVersionDataLoad(GarviViaCommonLogicDecl1.SApplicationStatistics, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>)", out lclsTraceException);

                SFileInfo lclsFileInfo = LastVersionFileInfoGet(iLocalFiles, iInstalledFiles, FileLogicalTypesEnum.ApplicationVersion, null);
                if (lclsFileInfo != null)
                {
                    lclsResult = StorageFileLoad<SClientApplicationVersionData>(iStatistics, lclsFileInfo.Name, lclsFileInfo.SerializationMode, iLocalFiles, iInstalledFiles);
                }
            }
            catch (Exception lobjException)
            {
                // The exception is not rethrown here. It goes to AfterBodyProcess, and lclsResult
                // keeps whatever was set before the failure, which in this method is null.
                lclsInternalException = lobjException;
            }
            // Runs on both paths. When the body finished normally, lclsInternalException is null.
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Static, null, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
            return lclsResult;
        }

        /// <summary>
        /// The last version of every content's main file, keyed by the content short ID.
        /// </summary>
        public static Dictionary<string, SFileInfo> ContentMainFileLastVersionsGet(Dictionary<string, SFileInfo> iLocalFiles, Dictionary<string, SFileInfo> iInstalledFiles)
        {
            Object[,] lclsMethodParameters = { { "iLocalFiles", iLocalFiles }, { "iInstalledFiles", iInstalledFiles } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            Dictionary<string, SFileInfo> lclsResult = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Static, null, typeof(CContentDataLogic), "ContentMainFileLastVersionsGet(System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>)", out lclsTraceException);

                // A new dictionary is built on every call, so callers may change it without
                // touching the storages.
                lclsResult = new Dictionary<string, SFileInfo>();
                // Local is scanned before installed, and the comparison below uses a strict
                // greater-than. Example: local CL1 v3 and installed CL1 v5 give installed v5, but
                // local v3 and installed v3 keep local v3.
                foreach (Dictionary<string, SFileInfo> lclsFiles in new Dictionary<string, SFileInfo>[] { iLocalFiles, iInstalledFiles })
                {
                    // Each storage is locked only while it is enumerated. A writer that took the
                    // same lock during the loop would otherwise make the enumeration throw.
                    lock (lclsFiles)
                    {
                        foreach (SFileInfo lclsFileInfo in lclsFiles.Values)
                        {
                            SFileInfo lclsLastFileInfo;
                            // If two files in one storage share a content and a version, the one
                            // enumerated first is kept.
                            if (lclsFileInfo.FileLogicalType == FileLogicalTypesEnum.ContentMain &&
                                (!lclsResult.TryGetValue(lclsFileInfo.ContentShortID, out lclsLastFileInfo) || lclsFileInfo.Version > lclsLastFileInfo.Version))
                            {
                                lclsResult[lclsFileInfo.ContentShortID] = lclsFileInfo;
                            }
                        }
                    }
                }
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Static, null, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
            return lclsResult;
        }

        /// <summary>
        /// The last version of the content's main file (lessons or dictionary), or null when neither
        /// storage has one or a file the group names is not stored yet (a download saves the group
        /// before its files). The group read is kept in the file info's FileData.
        /// </summary>
        public static SFilesGroupData ContentMainDataLoad(SApplicationStatistics iStatistics, string iContentShortID, Dictionary<string, SFileInfo> iLocalFiles, Dictionary<string, SFileInfo> iInstalledFiles)
        {
            Object[,] lclsMethodParameters = { { "iStatistics", iStatistics }, { "iContentShortID", iContentShortID }, { "iLocalFiles", iLocalFiles }, { "iInstalledFiles", iInstalledFiles } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            SFilesGroupData lclsResult = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Static, null, typeof(CContentDataLogic), "ContentMainDataLoad(GarviViaCommonLogicDecl1.SApplicationStatistics, System.String, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>)", out lclsTraceException);

                // Unlike ApplicationVersionDataLoad, this call filters by content, so only that
                // content's main files compete.
                SFileInfo lclsFileInfo = LastVersionFileInfoGet(iLocalFiles, iInstalledFiles, FileLogicalTypesEnum.ContentMain, iContentShortID);
                if (lclsFileInfo != null)
                {
                    // A group parsed by an earlier call is reused. The as-cast turns an unset
                    // FileData, or an object of another type, into null, which forces a read.
                    lclsResult = lclsFileInfo.FileData as SFilesGroupData;
                    if (lclsResult == null)
                    {
                        // When the read fails and returns null, null is stored in FileData as
                        // well, so the next call reads the file again.
                        lclsResult = StorageFileLoad<SFilesGroupData>(iStatistics, lclsFileInfo.Name, lclsFileInfo.SerializationMode, iLocalFiles, iInstalledFiles);
                        lclsFileInfo.FileData = lclsResult;
                    }
                    // A null group gives an empty loop, and the method returns null. A group that
                    // names no files is returned as it is.
                    foreach (SFileData lclsFileData in lclsResult == null ? Enumerable.Empty<SFileData>() : lclsResult.Files.Values)
                    {
                        bool lblnStored;
                        // The two storages are locked one after the other, never together, so a
                        // file can be added or removed between the two checks.
                        lock (iLocalFiles)
                        {
                            lblnStored = iLocalFiles.ContainsKey(lclsFileData.Name);
                        }
                        lock (iInstalledFiles)
                        {
                            // When the local check already found the file, the || skips the
                            // installed lookup, but the lock on the installed storage is still
                            // taken.
                            lblnStored = lblnStored || iInstalledFiles.ContainsKey(lclsFileData.Name);
                        }
                        // A single missing file makes the result null. FileData still holds the
                        // group, so a later call after the download only repeats this check and
                        // does not read the group again.
                        if (!lblnStored)
                        {
                            lclsResult = null;
                            break;
                        }
                    }
                }
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Static, null, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
            return lclsResult;
        }

        /// <summary>
        /// Loads the lessons content's common file. Because the content, lesson and dictionary IDs
        /// are all passed as null, only a named file whose LessonID and DictionaryID are both null
        /// matches.
        /// </summary>
        public static SContentLessonsData LessonsContentCommonDataLoad(SApplicationStatistics iStatistics, SFilesGroupData iContentMainFile, Dictionary<string, SFileInfo> iLocalFiles, Dictionary<string, SFileInfo> iInstalledFiles, Dictionary<string, object> iFilesCache)
        {
            Object[,] lclsMethodParameters = { { "iStatistics", iStatistics }, { "iContentMainFile", iContentMainFile }, { "iLocalFiles", iLocalFiles }, { "iInstalledFiles", iInstalledFiles }, { "iFilesCache", iFilesCache } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            SContentLessonsData lclsResult = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Static, null, typeof(CContentDataLogic), "LessonsContentCommonDataLoad(GarviViaCommonLogicDecl1.SApplicationStatistics, PGContentDataDecl1.SFilesGroupData, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, System.Object>)", out lclsTraceException);

                // iContentMainFile must not be null: ContentFileLoad reads its Files directly, and
                // the exception it throws is caught here.
                lclsResult = ContentFileLoad<SContentLessonsData>(iStatistics, iContentMainFile, FileLogicalTypesEnum.LessonsContentCommon, null, null, null, iLocalFiles, iInstalledFiles, iFilesCache);
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Static, null, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
            return lclsResult;
        }

        /// <summary>
        /// Loads the dictionary content's common file, matched the same way as the lessons common
        /// file but with the DictionaryContentCommon type.
        /// </summary>
        public static SContentDictionaryData DictionaryContentCommonDataLoad(SApplicationStatistics iStatistics, SFilesGroupData iContentMainFile, Dictionary<string, SFileInfo> iLocalFiles, Dictionary<string, SFileInfo> iInstalledFiles, Dictionary<string, object> iFilesCache)
        {
            Object[,] lclsMethodParameters = { { "iStatistics", iStatistics }, { "iContentMainFile", iContentMainFile }, { "iLocalFiles", iLocalFiles }, { "iInstalledFiles", iInstalledFiles }, { "iFilesCache", iFilesCache } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            SContentDictionaryData lclsResult = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Static, null, typeof(CContentDataLogic), "DictionaryContentCommonDataLoad(GarviViaCommonLogicDecl1.SApplicationStatistics, PGContentDataDecl1.SFilesGroupData, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, System.Object>)", out lclsTraceException);

                lclsResult = ContentFileLoad<SContentDictionaryData>(iStatistics, iContentMainFile, FileLogicalTypesEnum.DictionaryContentCommon, null, null, null, iLocalFiles, iInstalledFiles, iFilesCache);
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Static, null, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
            return lclsResult;
        }

        /// <summary>
        /// Loads one lesson's file. It matches only the entry whose LessonID equals iLessonID and
        /// whose DictionaryID is null.
        /// </summary>
        public static SLesson LessonDataLoad(SApplicationStatistics iStatistics, SFilesGroupData iContentMainFile, Guid iLessonID, Dictionary<string, SFileInfo> iLocalFiles, Dictionary<string, SFileInfo> iInstalledFiles, Dictionary<string, object> iFilesCache)
        {
            Object[,] lclsMethodParameters = { { "iStatistics", iStatistics }, { "iContentMainFile", iContentMainFile }, { "iLessonID", iLessonID }, { "iLocalFiles", iLocalFiles }, { "iInstalledFiles", iInstalledFiles }, { "iFilesCache", iFilesCache } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            SLesson lclsResult = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Static, null, typeof(CContentDataLogic), "LessonDataLoad(GarviViaCommonLogicDecl1.SApplicationStatistics, PGContentDataDecl1.SFilesGroupData, System.Guid, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, System.Object>)", out lclsTraceException);

                lclsResult = ContentFileLoad<SLesson>(iStatistics, iContentMainFile, FileLogicalTypesEnum.LessonsContentLesson, null, iLessonID, null, iLocalFiles, iInstalledFiles, iFilesCache);
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Static, null, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
            return lclsResult;
        }

        /// <summary>
        /// A dictionary of a lessons content (CLsid_..._Did_...) or of a dictionary content
        /// (CDsid_..._Did_...).
        /// </summary>
        public static SDictionary DictionaryDataLoad(SApplicationStatistics iStatistics, SFilesGroupData iContentMainFile, string iContentShortID, Guid iDictionaryID, Dictionary<string, SFileInfo> iLocalFiles, Dictionary<string, SFileInfo> iInstalledFiles, Dictionary<string, object> iFilesCache)
        {
            Object[,] lclsMethodParameters = { { "iStatistics", iStatistics }, { "iContentMainFile", iContentMainFile }, { "iContentShortID", iContentShortID }, { "iDictionaryID", iDictionaryID }, { "iLocalFiles", iLocalFiles }, { "iInstalledFiles", iInstalledFiles }, { "iFilesCache", iFilesCache } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            SDictionary lclsResult = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Static, null, typeof(CContentDataLogic), "DictionaryDataLoad(GarviViaCommonLogicDecl1.SApplicationStatistics, PGContentDataDecl1.SFilesGroupData, System.String, System.Guid, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, System.Object>)", out lclsTraceException);

                // Both attempts filter by iContentShortID. The lessons-content type is tried
                // first, and the dictionary-content type only when nothing is found.
                lclsResult = ContentFileLoad<SDictionary>(iStatistics, iContentMainFile, FileLogicalTypesEnum.LessonsContentDictionary, iContentShortID, null, iDictionaryID, iLocalFiles, iInstalledFiles, iFilesCache);
                if (lclsResult == null)
                {
                    // A null from the first attempt can also mean that a matching file was found
                    // but could not be read; in that case this second attempt runs as well.
                    lclsResult = ContentFileLoad<SDictionary>(iStatistics, iContentMainFile, FileLogicalTypesEnum.DictionaryContentDictionary, iContentShortID, null, iDictionaryID, iLocalFiles, iInstalledFiles, iFilesCache);
                }
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Static, null, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
            return lclsResult;
        }

        /// <summary>
        /// The content's exam, which is stored as a lesson; null when the content has none.
        /// </summary>
        public static SLesson ExamDataLoad(SApplicationStatistics iStatistics, SFilesGroupData iContentMainFile, Dictionary<string, SFileInfo> iLocalFiles, Dictionary<string, SFileInfo> iInstalledFiles, Dictionary<string, object> iFilesCache)
        {
            Object[,] lclsMethodParameters = { { "iStatistics", iStatistics }, { "iContentMainFile", iContentMainFile }, { "iLocalFiles", iLocalFiles }, { "iInstalledFiles", iInstalledFiles }, { "iFilesCache", iFilesCache } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            SLesson lclsResult = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Static, null, typeof(CContentDataLogic), "ExamDataLoad(GarviViaCommonLogicDecl1.SApplicationStatistics, PGContentDataDecl1.SFilesGroupData, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, System.Object>)", out lclsTraceException);

                // The exam is looked up with no lesson ID, so its file must carry null in LessonID
                // as well as DictionaryID.
                lclsResult = ContentFileLoad<SLesson>(iStatistics, iContentMainFile, FileLogicalTypesEnum.LessonsContentExam, null, null, null, iLocalFiles, iInstalledFiles, iFilesCache);
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Static, null, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
            return lclsResult;
        }

        /// <summary>
        /// Loads the translations of one lesson, matched by lesson ID like LessonDataLoad but with
        /// the translations type.
        /// </summary>
        public static SLessonTranslations LessonTranslationsDataLoad(SApplicationStatistics iStatistics, SFilesGroupData iContentMainFile, Guid iLessonID, Dictionary<string, SFileInfo> iLocalFiles, Dictionary<string, SFileInfo> iInstalledFiles, Dictionary<string, object> iFilesCache)
        {
            Object[,] lclsMethodParameters = { { "iStatistics", iStatistics }, { "iContentMainFile", iContentMainFile }, { "iLessonID", iLessonID }, { "iLocalFiles", iLocalFiles }, { "iInstalledFiles", iInstalledFiles }, { "iFilesCache", iFilesCache } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            SLessonTranslations lclsResult = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Static, null, typeof(CContentDataLogic), "LessonTranslationsDataLoad(GarviViaCommonLogicDecl1.SApplicationStatistics, PGContentDataDecl1.SFilesGroupData, System.Guid, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, System.Object>)", out lclsTraceException);

                // The translations type keeps these files apart from the lesson's own file, which
                // has the same lesson ID.
                lclsResult = ContentFileLoad<SLessonTranslations>(iStatistics, iContentMainFile, FileLogicalTypesEnum.LessonsContentTranslations, null, iLessonID, null, iLocalFiles, iInstalledFiles, iFilesCache);
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Static, null, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
            return lclsResult;
        }

        /// <summary>
        /// Loads the exam's translations. With no lesson or dictionary ID, the file must carry null
        /// in both.
        /// </summary>
        public static SLessonTranslations ExamTranslationsDataLoad(SApplicationStatistics iStatistics, SFilesGroupData iContentMainFile, Dictionary<string, SFileInfo> iLocalFiles, Dictionary<string, SFileInfo> iInstalledFiles, Dictionary<string, object> iFilesCache)
        {
            Object[,] lclsMethodParameters = { { "iStatistics", iStatistics }, { "iContentMainFile", iContentMainFile }, { "iLocalFiles", iLocalFiles }, { "iInstalledFiles", iInstalledFiles }, { "iFilesCache", iFilesCache } }; Exception lclsInternalException = null; CException lclsTraceException = null;
            SLessonTranslations lclsResult = null;
            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Static, null, typeof(CContentDataLogic), "ExamTranslationsDataLoad(GarviViaCommonLogicDecl1.SApplicationStatistics, PGContentDataDecl1.SFilesGroupData, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, GarviViaCommonLogicDecl1.SFileInfo>, System.Collections.Generic.Dictionary<System.String, System.Object>)", out lclsTraceException);

                lclsResult = ContentFileLoad<SLessonTranslations>(iStatistics, iContentMainFile, FileLogicalTypesEnum.LessonsContentExamTranslations, null, null, null, iLocalFiles, iInstalledFiles, iFilesCache);
            }
            catch (Exception lobjException)
            {
                lclsInternalException = lobjException;
            }
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Static, null, lclsInternalException, lclsTraceException, lclsMethodParameters, null);
            return lclsResult;
        }

        /// <summary>
        /// Of the files of one logical type (and content, when given), the one with the highest
        /// version; local storage is looked at first, so it wins at equal versions.
        /// </summary>
        private static SFileInfo LastVersionFileInfoGet(Dictionary<string, SFileInfo> iLocalFiles, Dictionary<string, SFileInfo> iInstalledFiles, FileLogicalTypesEnum iFileLogicalType, string iContentShortID)
        {
            SFileInfo lclsResult = null;
            // Both storages are scanned even after a match is found, because a later file may have
            // a higher version.
            foreach (Dictionary<string, SFileInfo> lclsFiles in new Dictionary<string, SFileInfo>[] { iLocalFiles, iInstalledFiles })
            {
                lock (lclsFiles)
                {
                    foreach (SFileInfo lclsFileInfo in lclsFiles.Values)
                    {
                        // A null iContentShortID drops the content filter;
                        // ApplicationVersionDataLoad uses this. With no match in either storage,
                        // the method returns null.
                        if (lclsFileInfo.FileLogicalType == iFileLogicalType && (iContentShortID == null || lclsFileInfo.ContentShortID == iContentShortID) &&
                            (lclsResult == null || lclsFileInfo.Version > lclsResult.Version))
                        {
                            lclsResult = lclsFileInfo;
                        }
                    }
                }
            }
            return lclsResult;
        }

        /// <summary>
        /// Finds the file of the given kind among those the content's main file names and loads it,
        /// through the files cache; null when the main file names no such file.
        /// </summary>
        private static T ContentFileLoad<T>(SApplicationStatistics iStatistics, SFilesGroupData iContentMainFile, FileLogicalTypesEnum iFileLogicalType, string iContentShortID, Guid? iLessonID, Guid? iDictionaryID,
            Dictionary<string, SFileInfo> iLocalFiles, Dictionary<string, SFileInfo> iInstalledFiles, Dictionary<string, object> iFilesCache) where T : class
        {
            T lclsResult = null;
            // Files is read without a lock. The first matching name in Files.Values order is the
            // one used.
            foreach (SFileData lclsFileData in iContentMainFile.Files.Values)
            {
                // The info is derived from the name alone; names for which FileInfoGet returns
                // null are skipped.
                SFileInfo lclsFileInfo = CFileNameLogic.FileInfoGet(lclsFileData.Name, null);
                // Guid? equality treats two nulls as equal. So a null iLessonID requires a file
                // whose LessonID is null, and a given ID must match exactly.
                if (lclsFileInfo != null && lclsFileInfo.FileLogicalType == iFileLogicalType && (iContentShortID == null || lclsFileInfo.ContentShortID == iContentShortID) &&
                    lclsFileInfo.LessonID == iLessonID && lclsFileInfo.DictionaryID == iDictionaryID)
                {
                    object lobjCachedFile;
                    lock (iFilesCache)
                    {
                        // The cache is keyed by the full file name, version included, so a newer
                        // version of a file never reuses the cached object of an older one.
                        iFilesCache.TryGetValue(lclsFileInfo.Name, out lobjCachedFile);
                    }
                    // A cached null, or a cached object of another type, counts as a miss.
                    lclsResult = lobjCachedFile as T;
                    if (lclsResult == null)
                    {
                        // The lock is released during the read, so two callers may both read the
                        // same file. The later store replaces the earlier one.
                        lclsResult = StorageFileLoad<T>(iStatistics, lclsFileInfo.Name, lclsFileInfo.SerializationMode, iLocalFiles, iInstalledFiles);
                        lock (iFilesCache)
                        {
                            // A failed read stores null under the name, and the next call reads
                            // the file again.
                            iFilesCache[lclsFileInfo.Name] = lclsResult;
                        }
                    }
                    // The loop stops after the first matching name even when reading it gave null.
                    // Any later entry that also matches is never tried.
                    break;
                }
            }
            return lclsResult;
        }

        /// <summary>
        /// Reads a file from local storage when it is there, otherwise from the installed one.
        /// </summary>
        private static T StorageFileLoad<T>(SApplicationStatistics iStatistics, string iFileName, SerializationModesEnum iSerializationMode, Dictionary<string, SFileInfo> iLocalFiles, Dictionary<string, SFileInfo> iInstalledFiles)
        {
            bool lblnLocal;
            lock (iLocalFiles)
            {
                // The lock covers only this check. The read below runs without it.
                lblnLocal = iLocalFiles.ContainsKey(iFileName);
            }
            // Local presence decides the storage alone: when the local file fails to read, the
            // installed copy is not tried.
            if (lblnLocal)
            {
                // Each storage is read together with its own file dictionary, so the name and the
                // dictionary always come from the same storage.
                return CFileLogic.FileLoad<T>(iStatistics, StorageTypesEnum.Local, iFileName, null, iSerializationMode, iLocalFiles, true);
            }
            return CFileLogic.FileLoad<T>(iStatistics, StorageTypesEnum.Installed, iFileName, null, iSerializationMode, iInstalledFiles, true);
        }
    }
}
