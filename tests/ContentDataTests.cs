using System;
using System.Collections.Generic;
using System.IO;
using AIAndroidGeneralService1;
using AIPortableService2;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using HeadlessAndroid;
using PGContentDataDecl1;
using PGSettingsLogic1;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Course content written with the app's own serializer and file logic into the local storage
    /// of the Android file system (on the Android stand-in), or placed among the installed assets,
    /// and read back through CContentDataLogic.
    /// </summary>
    [Collection("HeadlessAndroid")]
    public class ContentDataTests : IDisposable
    {
        /// <summary>
        /// Content short ID of the lessons course; every CFileNameLogic name for that course is
        /// built from it.
        /// </summary>
        const string SID = "P16ru";
        /// <summary>
        /// Content short ID of a second, dictionary-only content, so the listings hold two main
        /// files.
        /// </summary>
        const string DICTIONARY_SID = "DIC";

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own root folder and the
        /// tests' files never mix.
        /// </summary>
        readonly string mstrRoot;
        /// <summary>
        /// One statistics object, passed to every file-logic and loader call the test makes.
        /// </summary>
        readonly SApplicationStatistics mclsStatistics = new SApplicationStatistics();

        public ContentDataTests()
        {
            mstrRoot = Path.Combine(Path.GetTempPath(), "content-data-tests-" + Guid.NewGuid().ToString("N"));
            // The data folder and the assets folder both sit under this test's root, so local and
            // installed storage are both empty at the start.
            Host.Setup("app.test", "1.0", 1, Path.Combine(mstrRoot, "data"), Path.Combine(mstrRoot, "assets"));
            // InstalledSave writes into this folder directly, so it has to exist before any test
            // writes there.
            Directory.CreateDirectory(Host.AssetsDir);
            // These services are initialized after Host.Setup has pointed the host at this test's
            // folders.
            CAndroidExceptionService.Init();
            CAndroidFileSystem.Init();
        }

        public void Dispose()
        {
            // The delete is recursive, so it removes everything both storages received during the
            // test.
            Directory.Delete(mstrRoot, true);
        }

        // ---- writing, as the app does (local) or as the package ships them (installed) ----

        void LocalSave(string iName, object iData)
        {
            // The save uses local storage, the ProtoBufBinary2 mode and a new Guid on each call.
            // The Assert makes a failed save fail at the write instead of at a later load.
            Assert.True(CFileLogic.FileSave(mclsStatistics, StorageTypesEnum.Local, iName, null, iData, Guid.NewGuid(), SerializationModesEnum.ProtoBufBinary2, null));
        }

        void InstalledSave(string iName, object iData)
        {
            // Names ending in ".xml" are written as DataContractXML and any other name as
            // ProtoBufBinary2. For example, "ApplicationVersion_V_2.xml" is stored as XML.
            SerializationModesEnum lenmMode = iName.EndsWith(".xml") ? SerializationModesEnum.DataContractXML : SerializationModesEnum.ProtoBufBinary2;
            // This path skips CFileLogic and writes the serializer's bytes under the given name,
            // as files appear among shipped assets.
            File.WriteAllBytes(Path.Combine(Host.AssetsDir, iName), CSerializer.ObjectSerialize(iData, lenmMode));
        }

        Dictionary<string, SFileInfo> FilesGet(StorageTypesEnum iStorageType)
        {
            // CFileLogic lists the storage and AllFilesGet turns that list into the keyed
            // SFileInfo map. Every loader takes one such map per storage.
            return CNewSettingsLogic.AllFilesGet(mclsStatistics, CFileLogic.FilesGet(mclsStatistics, iStorageType), iStorageType, null, null);
        }

        static SFilesGroupData GroupGet(long iVersion, params string[] iNames)
        {
            // Builds a main-file group whose version is the one given and which lists exactly the
            // given names.
            SFilesGroupData lclsResult = new SFilesGroupData { Version = iVersion };
            foreach (string lstrName in iNames)
            {
                // Each entry's version is parsed back from its file name by
                // CFileNameLogic.FileInfoGet, so it matches the version used to build the name.
                // The size is fixed at 1. Calling with no names gives an empty group.
                lclsResult.Files.Add(lstrName, new SFileData { Name = lstrName, Version = CFileNameLogic.FileInfoGet(lstrName, null).Version, Size = 1 });
            }
            return lclsResult;
        }

        static SLesson LessonGet(Guid iID, string iName)
        {
            // Builds the smallest lesson the loaders read: an ID, a name, position 1 and the trial
            // flag set.
            return new SLesson { MainData = new SLessonMainPageData { ID = new SGuid(iID), Name = iName, Position = 1, IsTrial = true } };
        }

        // ---- the job: a course written by the app is loaded back ----

        [Fact]
        public void CourseWrittenToLocalStorageLoadsBack()
        {
            Guid lguidLesson = Guid.NewGuid(), lguidDictionary = Guid.NewGuid(), lguidDictionary2 = Guid.NewGuid();
            SContentLessonsData lclsCommon = new SContentLessonsData { ContentShortID = SID, InternalCurrencyVersion = 4 };
            lclsCommon.LessonMainPageData.Add(new SGuid(lguidLesson), LessonGet(lguidLesson, "one").MainData);
            SLessonTranslations lclsTranslations = new SLessonTranslations { LessonID = new SGuid(lguidLesson) };
            lclsTranslations.TaskTranslations.Add("a", new STranslation { TaskText = "a" });

            string[] larrNames =
            {
                CFileNameLogic.LessonsContentCommonFileNameGet(SID, 1),
                CFileNameLogic.LessonsContentLessonFileNameGet(SID, lguidLesson, 1),
                CFileNameLogic.LessonsContentDictionaryFileNameGet(SID, lguidDictionary, 1),
                CFileNameLogic.LessonsContentTranslationsFileNameGet(SID, lguidLesson, 1),
                CFileNameLogic.LessonsContentExamFileNameGet(SID, 1),
                CFileNameLogic.LessonsContentExamTranslationsFileNameGet(SID, 1),
            };
            LocalSave(larrNames[0], lclsCommon);
            LocalSave(larrNames[1], LessonGet(lguidLesson, "one"));
            LocalSave(larrNames[2], new SDictionary { MainData = new SDictionaryMainData { ID = new SGuid(lguidDictionary), ShortID = "d1" } });
            LocalSave(larrNames[3], lclsTranslations);
            // The exam lesson gets a random ID because the exam loader finds it by its file name
            // in the main group, not by ID.
            LocalSave(larrNames[4], LessonGet(Guid.NewGuid(), "exam"));
            LocalSave(larrNames[5], new SLessonTranslations());
            // The lessons main file, version 1, is what ContentMainDataLoad returns for SID.
            LocalSave(CFileNameLogic.LessonsContentMainFileNameGet(SID, 1), GroupGet(1, larrNames));
            string lstrDictionaryCommon = CFileNameLogic.DictionaryContentCommonFileNameGet(DICTIONARY_SID, 2);
            string lstrDictionary = CFileNameLogic.DictionaryContentDictionaryFileNameGet(DICTIONARY_SID, lguidDictionary2, 2);
            LocalSave(lstrDictionaryCommon, new SContentDictionaryData { ContentShortID = DICTIONARY_SID, DictionaryMainData = new SDictionaryMainData { ID = new SGuid(lguidDictionary2) } });
            LocalSave(lstrDictionary, new SDictionary { MainData = new SDictionaryMainData { ID = new SGuid(lguidDictionary2), ShortID = "d2" } });
            LocalSave(CFileNameLogic.DictionaryContentMainFileNameGet(DICTIONARY_SID, 2), GroupGet(2, lstrDictionaryCommon, lstrDictionary));
            LocalSave(CFileNameLogic.ApplicationVersionFileNameGet(1), new SClientApplicationVersionData { Version = "1.0", InternalCurrencyVersion = 4 });

            // Both listings are taken after all writes so that they name every file. Installed
            // storage is empty in this test.
            Dictionary<string, SFileInfo> ldicLocal = FilesGet(StorageTypesEnum.Local), ldicInstalled = FilesGet(StorageTypesEnum.Installed);
            Dictionary<string, object> ldicCache = new Dictionary<string, object>();

            Assert.Equal("1.0", CContentDataLogic.ApplicationVersionDataLoad(mclsStatistics, ldicLocal, ldicInstalled).Version);
            Dictionary<string, SFileInfo> ldicMainFiles = CContentDataLogic.ContentMainFileLastVersionsGet(ldicLocal, ldicInstalled);
            // The main-file map is keyed by content short ID. Its keys go into a SortedSet so the
            // check does not depend on dictionary order.
            Assert.Equal(new[] { DICTIONARY_SID, SID }, new SortedSet<string>(ldicMainFiles.Keys));
            Assert.Equal(2, ldicMainFiles[DICTIONARY_SID].Version);

            SFilesGroupData lclsMain = CContentDataLogic.ContentMainDataLoad(mclsStatistics, SID, ldicLocal, ldicInstalled);
            Assert.Equal(6, lclsMain.Files.Count);
            Assert.Equal(4, CContentDataLogic.LessonsContentCommonDataLoad(mclsStatistics, lclsMain, ldicLocal, ldicInstalled, ldicCache).InternalCurrencyVersion);
            SLesson lclsLesson = CContentDataLogic.LessonDataLoad(mclsStatistics, lclsMain, lguidLesson, ldicLocal, ldicInstalled, ldicCache);
            Assert.Equal("one", lclsLesson.MainData.Name);
            Assert.Same(lclsLesson, CContentDataLogic.LessonDataLoad(mclsStatistics, lclsMain, lguidLesson, ldicLocal, ldicInstalled, ldicCache));
            // A dictionary is looked up by its content short ID together with its ID, here within
            // the lessons course's group.
            Assert.Equal("d1", CContentDataLogic.DictionaryDataLoad(mclsStatistics, lclsMain, SID, lguidDictionary, ldicLocal, ldicInstalled, ldicCache).MainData.ShortID);
            Assert.Equal("exam", CContentDataLogic.ExamDataLoad(mclsStatistics, lclsMain, ldicLocal, ldicInstalled, ldicCache).MainData.Name);
            Assert.Equal("a", CContentDataLogic.LessonTranslationsDataLoad(mclsStatistics, lclsMain, lguidLesson, ldicLocal, ldicInstalled, ldicCache).TaskTranslations["a"].TaskText);
            Assert.NotNull(CContentDataLogic.ExamTranslationsDataLoad(mclsStatistics, lclsMain, ldicLocal, ldicInstalled, ldicCache));

            SFilesGroupData lclsDictionaryMain = CContentDataLogic.ContentMainDataLoad(mclsStatistics, DICTIONARY_SID, ldicLocal, ldicInstalled);
            Assert.Equal(DICTIONARY_SID, CContentDataLogic.DictionaryContentCommonDataLoad(mclsStatistics, lclsDictionaryMain, ldicLocal, ldicInstalled, ldicCache).ContentShortID);
            // The same loader reads the second content's dictionary through that content's own
            // main group.
            Assert.Equal("d2", CContentDataLogic.DictionaryDataLoad(mclsStatistics, lclsDictionaryMain, DICTIONARY_SID, lguidDictionary2, ldicLocal, ldicInstalled, ldicCache).MainData.ShortID);

            // A content short ID with no main file in either storage gives null, not an exception.
            Assert.Null(CContentDataLogic.ContentMainDataLoad(mclsStatistics, "RUG", ldicLocal, ldicInstalled));
        }

        // ---- the loader's rules ----

        [Fact]
        public void LastVersionWinsInEitherStorage()
        {
            // The name is written out with ".xml", so InstalledSave stores it as XML. Its version
            // 2 is above the local version 1 below.
            InstalledSave("ApplicationVersion_V_2.xml", new SClientApplicationVersionData { Version = "installed" });
            LocalSave(CFileNameLogic.ApplicationVersionFileNameGet(1), new SClientApplicationVersionData { Version = "local" });
            InstalledSave(CFileNameLogic.LessonsContentMainFileNameGet(SID, 3), GroupGet(3));
            LocalSave(CFileNameLogic.LessonsContentMainFileNameGet(SID, 2), GroupGet(2));
            LocalSave(CFileNameLogic.DictionaryContentMainFileNameGet(DICTIONARY_SID, 5), GroupGet(5));
            InstalledSave(CFileNameLogic.DictionaryContentMainFileNameGet(DICTIONARY_SID, 4), GroupGet(4));

            Dictionary<string, SFileInfo> ldicLocal = FilesGet(StorageTypesEnum.Local), ldicInstalled = FilesGet(StorageTypesEnum.Installed);

            // The installed application version data wins on its higher version.
            Assert.Equal("installed", CContentDataLogic.ApplicationVersionDataLoad(mclsStatistics, ldicLocal, ldicInstalled).Version);
            Assert.Equal(3, CContentDataLogic.ContentMainDataLoad(mclsStatistics, SID, ldicLocal, ldicInstalled).Version);
            Assert.Equal(5, CContentDataLogic.ContentMainDataLoad(mclsStatistics, DICTIONARY_SID, ldicLocal, ldicInstalled).Version);
            Dictionary<string, SFileInfo> ldicMainFiles = CContentDataLogic.ContentMainFileLastVersionsGet(ldicLocal, ldicInstalled);
            Assert.Equal(StorageTypesEnum.Installed, ldicMainFiles[SID].StorageType);
            Assert.Equal(StorageTypesEnum.Local, ldicMainFiles[DICTIONARY_SID].StorageType);
        }

        [Fact]
        public void LocalStorageComesBeforeInstalled()
        {
            // The second lesson is shipped in the package but never saved locally.
            Guid lguidLesson = Guid.NewGuid(), lguidLesson2 = Guid.NewGuid();
            string lstrLesson = CFileNameLogic.LessonsContentLessonFileNameGet(SID, lguidLesson, 1);
            string lstrLesson2 = CFileNameLogic.LessonsContentLessonFileNameGet(SID, lguidLesson2, 1);
            // The shipped files: a main file naming the first lesson, both lessons, the version data.
            InstalledSave(CFileNameLogic.LessonsContentMainFileNameGet(SID, 1), GroupGet(1, lstrLesson));
            InstalledSave(lstrLesson, LessonGet(lguidLesson, "installed"));
            // Only the installed storage has the second lesson, and the installed main file does
            // not name it.
            InstalledSave(lstrLesson2, LessonGet(lguidLesson2, "installed"));
            InstalledSave("ApplicationVersion_V_1.xml", new SClientApplicationVersionData { Version = "installed" });
            // Saved ones of the same names and versions: a main file naming both lessons, the first
            // lesson, the version data.
            LocalSave(CFileNameLogic.LessonsContentMainFileNameGet(SID, 1), GroupGet(1, lstrLesson, lstrLesson2));
            LocalSave(lstrLesson, LessonGet(lguidLesson, "local"));
            LocalSave(CFileNameLogic.ApplicationVersionFileNameGet(1), new SClientApplicationVersionData { Version = "local" });

            Dictionary<string, SFileInfo> ldicLocal = FilesGet(StorageTypesEnum.Local), ldicInstalled = FilesGet(StorageTypesEnum.Installed);
            Dictionary<string, object> ldicCache = new Dictionary<string, object>();

            Assert.Equal("local", CContentDataLogic.ApplicationVersionDataLoad(mclsStatistics, ldicLocal, ldicInstalled).Version);
            Assert.Equal(StorageTypesEnum.Local, CContentDataLogic.ContentMainFileLastVersionsGet(ldicLocal, ldicInstalled)[SID].StorageType);
            SFilesGroupData lclsMain = CContentDataLogic.ContentMainDataLoad(mclsStatistics, SID, ldicLocal, ldicInstalled);
            // Two files, because the local main file won and it names both lessons.
            Assert.Equal(2, lclsMain.Files.Count);
            // The first lesson exists in both storages at the same version, and the local copy is
            // read.
            Assert.Equal("local", CContentDataLogic.LessonDataLoad(mclsStatistics, lclsMain, lguidLesson, ldicLocal, ldicInstalled, ldicCache).MainData.Name);
            // A file the local main file names but only the package has is read from the package.
            Assert.Equal("installed", CContentDataLogic.LessonDataLoad(mclsStatistics, lclsMain, lguidLesson2, ldicLocal, ldicInstalled, ldicCache).MainData.Name);
        }
    }
}
