/*
 * Walks up from the test binaries to the folder that holds PGAndroidApplication1. It points the
 * host's installed storage at the app's real Assets folder and its data at a fresh temporary
 * folder. The single test copies each file of stubs/Server/content byte for byte into local
 * storage and lists both storages. It then loads the application version data, the lessons course
 * and the dictionary course through CContentDataLogic, checking their structure. TasksCheck checks
 * each task of every lesson and of the exam against the course's common data and its translations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
    /// The content the app ships (PGAndroidApplication1/Assets, the installed storage of the
    /// Android stand-in) and the course only the server holds (stubs/Server/content, saved into local
    /// storage as the root page's download saves it), read through CContentDataLogic.
    /// </summary>
    [Collection("HeadlessAndroid")]
    public class ContentFilesTests : IDisposable
    {
        const string SID = "EnStart";
        const string DICTIONARY_SID = "EnWords";
        // CPolyglotConst.DICTIONARY_LEARN_WORDS_COUNT and DICTIONARY_EXAM_MIN_WORDS_COUNT: the words a learn
        // round and an exam round of the word trainer take (CPolyglotConst itself is left alone: its
        // static constructor fixes its values from the application type at first use).
        const int LEARN_WORDS_COUNT = 5;
        const int EXAM_MIN_WORDS_COUNT = 10;

        /// <summary>
        /// The repository root, found from the test binaries' folder.
        /// </summary>
        readonly string mstrRepository;
        readonly string mstrData;
        readonly SApplicationStatistics mclsStatistics = new SApplicationStatistics();

        public ContentFilesTests()
        {
            mstrRepository = AppContext.BaseDirectory;
            // Stops at the first ancestor that has a PGAndroidApplication1 folder. If none has
            // one, GetDirectoryName reaches null at the file-system root and Path.Combine throws,
            // which fails setup.
            while (!Directory.Exists(Path.Combine(mstrRepository, "PGAndroidApplication1")))
            {
                // A trailing separator is trimmed first, because GetDirectoryName of
                // ".../bin/Debug/" returns ".../bin/Debug" itself. Without the trim the loop would
                // not move up.
                mstrRepository = Path.GetDirectoryName(mstrRepository.TrimEnd(Path.DirectorySeparatorChar));
            }
            mstrData = Path.Combine(Path.GetTempPath(), "content-files-tests-" + Guid.NewGuid().ToString("N"));
            // Installed storage is the repository's own Assets folder, so the test reads the
            // shipped files and never writes there.
            Host.Setup("app.test", "1.0", 1, mstrData, Path.Combine(mstrRepository, "PGAndroidApplication1", "Assets"));
            CAndroidExceptionService.Init();
            CAndroidFileSystem.Init();
        }

        public void Dispose()
        {
            // Only the temporary data folder is deleted. The assets folder belongs to the
            // repository.
            Directory.Delete(mstrData, true);
        }

        Dictionary<string, SFileInfo> FilesGet(StorageTypesEnum iStorageType)
        {
            // Same listing as in ContentDataTests: the storage's file list, keyed by AllFilesGet.
            return CNewSettingsLogic.AllFilesGet(mclsStatistics, CFileLogic.FilesGet(mclsStatistics, iStorageType), iStorageType, null, null);
        }

        /// <summary>
        /// Every task's question text (the translation its logic looks up by the sentence), its
        /// translation logic and the word forms of its buttons are there.
        /// </summary>
        static void TasksCheck(SContentLessonsData iCommon, SLesson iLesson, SLessonTranslations iTranslations)
        {
            Assert.NotEmpty(iLesson.Tasks);
            foreach (STask lclsTask in iLesson.Tasks.Values)
            {
                string lstrSentence = string.Join(" ", lclsTask.TaskElements.OrderBy(clsElement => clsElement.Position).Select(clsElement => iCommon.WordForms[clsElement.WordFormID].Value + clsElement.TaskElementSuffix));
                // The translation key comes from that sentence and the task's tags. A missing key
                // throws from the indexer, and an entry without texts fails NotEmpty.
                Assert.NotEmpty(iTranslations.TaskTranslations[CPolyglotCommonLogic.TaskTranslationKeyGet(lstrSentence, lclsTask.Tags)].TranslationTexts);
                Assert.Equal("PGManualTranslationLogic1.CLogic", iCommon.TranslationLogics[lclsTask.TranslationLogicID].LogicClassName);
                Assert.Equal(QuestionAnswerCheckTypesEnum.OnlyComplete, lclsTask.AnswerCheckType);
                // Every choice list of every element is checked.
                foreach (SWordSetForChoiceList lclsChoiceList in lclsTask.TaskElements.SelectMany(clsElement => clsElement.ChoiceLists))
                {
                    // Each word-form ID in the choice list's word set must be a word form of the
                    // course's common data.
                    Assert.All(iLesson.WordSets[lclsChoiceList.WordSetID].Items.Keys, clsWordFormID => Assert.True(iCommon.WordForms.ContainsKey(clsWordFormID)));
                }
            }
        }

        [Fact]
        public void ShippedContentAndServerCourseLoad()
        {
            foreach (string lstrFile in Directory.GetFiles(Path.Combine(mstrRepository, "stubs", "Server", "content")))
            {
                // The server files' raw bytes are stored under their own names, with the remaining
                // arguments left null.
                Assert.True(CFileLogic.FileSave(mclsStatistics, StorageTypesEnum.Local, Path.GetFileName(lstrFile), null, File.ReadAllBytes(lstrFile), null, null));
            }
            Dictionary<string, SFileInfo> ldicLocal = FilesGet(StorageTypesEnum.Local), ldicInstalled = FilesGet(StorageTypesEnum.Installed);
            Dictionary<string, object> ldicCache = new Dictionary<string, object>();
            // Every shipped ".xml" asset appears by its file name among the installed listing's
            // keys.
            Assert.All(Directory.GetFiles(Host.AssetsDir, "*.xml"), strFile => Assert.Contains(Path.GetFileName(strFile), ldicInstalled.Keys));

            // The ApplicationVersion data: the root page's tree, its products and the courses.
            SClientApplicationVersionData lclsVersion = CContentDataLogic.ApplicationVersionDataLoad(mclsStatistics, ldicLocal, ldicInstalled);
            // Nodes are ordered by Position before the checks, so the expected order is lessons,
            // dictionary, settings. The settings node has no content ID.
            List<SClientNavigationTreeNodeData> llstNodes = lclsVersion.NavigationTree.Nodes.OrderBy(clsNode => clsNode.Position).ToList();
            Assert.Equal(new[] { NavigationTreeNodeTypesEnum.Lessons, NavigationTreeNodeTypesEnum.Dictionary, NavigationTreeNodeTypesEnum.Settings }, llstNodes.Select(clsNode => clsNode.Type));
            Assert.Equal(new[] { SID, DICTIONARY_SID, null }, llstNodes.Select(clsNode => clsNode.ContentShortID));
            // Only the lessons and dictionary nodes have products, so only those two nodes are
            // checked.
            foreach (SClientNavigationTreeNodeData lclsNode in llstNodes.Take(2))
            {
                // The node's products list must be the same object as the list of that name in
                // StoreProductsLists, not an equal copy.
                Assert.Same(lclsVersion.StoreProductsLists[lclsNode.StoreProductsList.Name], lclsNode.StoreProductsList);
                // Each list holds exactly one product, and it must also be the shared instance
                // from StoreProducts.
                SClientStoreProductData lclsProduct = Assert.Single(lclsNode.StoreProductsList.Items).ProductData;
                Assert.Same(lclsVersion.StoreProducts[lclsProduct.StoreProductID], lclsProduct);
                Assert.Equal(lclsNode.ContentShortID, lclsProduct.ContentShortID);
                Assert.Contains(lclsVersion.Contents, clsContent => clsContent.ContentShortID == lclsNode.ContentShortID);
            }
            Assert.NotNull(lclsVersion.AdSettings);
            Assert.NotEmpty(lclsVersion.RewardVideoRules.Rules);
            // There must be a weight coefficient for the version data's own internal currency
            // version.
            Assert.Contains(lclsVersion.InternalCurrencyWeightCoefficients, clsCoefficient => clsCoefficient.InternalCurrencyVersion == lclsVersion.InternalCurrencyVersion);

            // The lessons course: three lessons (trial, free, locked for coins), their tasks, notes,
            // dictionaries and translations, and the exam.
            SFilesGroupData lclsMain = CContentDataLogic.ContentMainDataLoad(mclsStatistics, SID, ldicLocal, ldicInstalled);
            SContentLessonsData lclsCommon = CContentDataLogic.LessonsContentCommonDataLoad(mclsStatistics, lclsMain, ldicLocal, ldicInstalled, ldicCache);
            List<SLessonMainPageData> llstLessons = lclsCommon.LessonMainPageData.Values.OrderBy(clsLesson => clsLesson.Position).ToList();
            // Ordered by Position, the first lesson is the only trial.
            Assert.Equal(new bool?[] { true, false, false }, llstLessons.Select(clsLesson => clsLesson.IsTrial));
            // The trial lesson has no price, the second is priced 0 and the third 30.
            Assert.Equal(new long?[] { null, 0, 30 }, llstLessons.Select(clsLesson => clsLesson.InternalCurrencyPrice));
            foreach (SLessonMainPageData lclsLessonData in llstLessons)
            {
                SLesson lclsLesson = CContentDataLogic.LessonDataLoad(mclsStatistics, lclsMain, lclsLessonData.ID.Value, ldicLocal, ldicInstalled, ldicCache);
                Assert.Equal(lclsLessonData.ID, lclsLesson.MainData.ID);
                Assert.NotNull(lclsLesson.MainData.Number);
                // Each lesson's synopsis root document must be among the course's content
                // binaries.
                Assert.Contains(lclsLesson.SynopsisMetadata.RootDocumentName, lclsCommon.ContentBinaries.Keys);
                // A lesson without a dictionary has the older word quiz's tasks instead.
                Assert.True(lclsLesson.DictionaryID == null ? lclsLesson.DictionaryTasks.Count > 0 : CContentDataLogic.DictionaryDataLoad(mclsStatistics, lclsMain, SID, lclsLesson.DictionaryID.Value, ldicLocal, ldicInstalled, ldicCache).WordMeanings.Count >= LEARN_WORDS_COUNT);
                SLessonTranslations lclsTranslations = CContentDataLogic.LessonTranslationsDataLoad(mclsStatistics, lclsMain, lclsLessonData.ID.Value, ldicLocal, ldicInstalled, ldicCache);
                // The translations must belong to the lesson they were loaded for.
                Assert.Equal(lclsLessonData.ID, lclsTranslations.LessonID);
                TasksCheck(lclsCommon, lclsLesson, lclsTranslations);
            }
            SLesson lclsExam = CContentDataLogic.ExamDataLoad(mclsStatistics, lclsMain, ldicLocal, ldicInstalled, ldicCache);
            TasksCheck(lclsCommon, lclsExam, CContentDataLogic.ExamTranslationsDataLoad(mclsStatistics, lclsMain, ldicLocal, ldicInstalled, ldicCache));
            // Each exam task's ExamCode tag holds a lesson ID, which must be a key of the course's
            // lessons.
            Assert.All(lclsExam.Tasks.Values, clsTask => Assert.Contains(new SGuid(clsTask.Tags[TagTypesEnum.ExamCode].Value), lclsCommon.LessonMainPageData.Keys));

            // The hint one task names: the who/what logic, its page, and the Tense tag it and the
            // question skins both read.
            STask lclsHintTask = Assert.Single(CContentDataLogic.LessonDataLoad(mclsStatistics, lclsMain, llstLessons[0].ID.Value, ldicLocal, ldicInstalled, ldicCache).Tasks.Values, clsTask => clsTask.HintID != null);
            // Looking up the hint by the task's HintID throws if the common data has no such hint.
            SHint lclsHint = lclsCommon.Hints[lclsHintTask.HintID];
            Assert.Equal("PGHelpPageUniqueLogic1.CWhoWhatHintLogic", lclsHint.LogicClassName);
            Assert.Contains(lclsHint.Metadata.RootDocumentName, lclsCommon.ContentBinaries.Keys);
            // The whole Tense tag value must convert to Present.
            Assert.Equal(TensesEnum.Present, CConverter.StringValueConvert<TensesEnum>(lclsHintTask.Tags[TagTypesEnum.Tense].Value));
            // The tag's second space-separated word must convert to Present as well. A value with
            // fewer than two words would throw on the index.
            Assert.Equal(TensesEnum.Present, CConverter.StringValueConvert<TensesEnum>(lclsHintTask.Tags[TagTypesEnum.Tense].Value.Split(' ')[1]));

            // The dictionary course the server holds, as the root page's download leaves it.
            SFilesGroupData lclsDictionaryMain = CContentDataLogic.ContentMainDataLoad(mclsStatistics, DICTIONARY_SID, ldicLocal, ldicInstalled);
            SContentDictionaryData lclsDictionaryCommon = CContentDataLogic.DictionaryContentCommonDataLoad(mclsStatistics, lclsDictionaryMain, ldicLocal, ldicInstalled, ldicCache);
            // The dictionary is found through the ID its common data gives.
            SDictionary lclsDictionary = CContentDataLogic.DictionaryDataLoad(mclsStatistics, lclsDictionaryMain, DICTIONARY_SID, lclsDictionaryCommon.DictionaryMainData.ID.Value, ldicLocal, ldicInstalled, ldicCache);
            Assert.True(lclsDictionary.WordMeanings.Count >= EXAM_MIN_WORDS_COUNT);
            // With an empty local listing, the dictionary course has no main file. It exists only
            // as saved from the server content, not among the shipped assets.
            Assert.Null(CContentDataLogic.ContentMainDataLoad(mclsStatistics, DICTIONARY_SID, new Dictionary<string, SFileInfo>(), ldicInstalled));
        }
    }
}
