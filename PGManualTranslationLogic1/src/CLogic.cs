using System;
using System.Collections.Generic;
using System.Linq;
using GarviViaCommonLogicDecl1;
using GarviViaCommonLogic1;
using PGContentDataDecl1;
using PGSettingsLogic1;
using AIPortableService2;
using GalroRio;
using static GalroRio.CExceptionService;

namespace PGManualTranslationLogic1
{
    /// <summary>
    /// Supplies translations and transcriptions for lesson tasks, exam tasks, dictionary comment
    /// words and word forms. Lesson and exam translation data are cached per instance after the
    /// first load.
    /// </summary>
    public class CLogic : ATranslationLogic
    {
        private STranslationLogicSettings mclsSettings;
        private Dictionary<SGuid, SLessonTranslations> mdicTranslations;
        private SLessonTranslations mclsExamTranslations;
        private Random mclsRandom;

        #region Init

        /// <summary>
        /// Init must run before any other member. It creates the cache and the random source that
        /// every lookup uses.
        /// </summary>
        public override void Init(STranslationLogicSettings iSettings)
        {
            ICE((MethodErrorHandleTypesEnum.Value), new object[,] { { "iSettings", iSettings } });

            mclsSettings = iSettings;

            // Calling Init again clears the lesson cache but keeps any exam translations already
            // loaded.
            mdicTranslations = new Dictionary<SGuid, SLessonTranslations>();
            mclsRandom = new Random();
        }

        #endregion

        #region ATranslationLogic Overridden methods

        /// <summary>
        /// Метод, который возвращает перевод слова-комментария целиком из словаря. Когда вызывается этот метод, переводится все слово-комментарий, но не словоформа.
        /// </summary>
        /// <param name="iTask">Задание, в подсказке к которому необходимо  определить перевод слова.</param>
        /// <param name="iWordFormType">Тип словоформы, если передан null, значит тип словоформы не важен.</param>
        /// <param name="iLessonID">ID урока.</param>
        /// <param name="iUserAnswer">Данные ответа пользователя(для сообщений об ошибках). Если перевод слова не обязательно определять на основе ответа пользователя, то можно не передавать.</param>
        /// <returns>Строка с переводом запрошенного слова.</returns>
        public override String DictionaryTaskTranslationGet(STask iTask, WordFormTypesEnum? iWordFormType, Guid iLessonID, SUserAnswerData iUserAnswer)
        {
            ICE((MethodErrorHandleTypesEnum.Value), new object[,] { { "iTask", iTask }, { "iWordFormType",  iWordFormType}, { "iLessonID", iLessonID }, { "iUserAnswer", iUserAnswer } });

            SLessonTranslations lclsSettings = SettingsGet(iLessonID);

            SWordForm lclsWord = DictionaryWordFormGet (iTask, iWordFormType, iUserAnswer);

            // The key is built from the resolved form's text and form type, the same way
            // WordFormTranslationGet builds it. Both paths therefore read the same entries.
            String lstrKey = CPolyglotCommonLogic.TaskTranslationKeyGet(lclsWord.Value, lclsWord.FormType);
            String iResult = TranslationGet(lclsSettings, lstrKey);

            RE((MethodErrorHandleTypesEnum.Value), iResult);
            return iResult;
        }

        /// <summary>
        /// Метод, который возвращает перевод словоформы из словаря. Когда вызывается этот метод, переводится конкретная словоформа, встречающаяся в тексте.
        /// </summary>
        /// <param name="iLessonID">ID урока.</param>
        /// <param name="iWordForm">Словоформа, встречающаяяся в тексте, перевод которой нужно определить.</param>
        /// <returns>Строка с переводом запрошенного слова.</returns>
        public override String WordFormTranslationGet(Guid iLessonID, SWordForm iWordForm)
        {
            ICE((MethodErrorHandleTypesEnum.Value), new object[,] {{ "iLessonID", iLessonID }, { "iWordForm", iWordForm}});

            SLessonTranslations lclsSettings = SettingsGet(iLessonID);

            String lstrKey = CPolyglotCommonLogic.TaskTranslationKeyGet(iWordForm.Value, iWordForm.FormType);
            String iResult = TranslationGet(lclsSettings, lstrKey);

            RE((MethodErrorHandleTypesEnum.Value), iResult);
            return iResult;
        }


        /// <summary>
        /// Метод, который возвращает транскрипцию слова-комментария целиком из словаря. Когда вызывается этот метод, переводится все слово-комментарий, но не словоформа.
        /// </summary>
        /// <param name="iTask">Задание, в подсказке к которому необходимо  определить транскрипцию слова.</param>
        /// <param name="iWordFormType">Тип словоформы.</param>
        /// <param name="iLessonID">ID урока.</param>
        /// <param name="iUserAnswer">Данные ответа пользователя(для сообщений об ошибках). Если перевод слова не обязательно определять на основе ответа пользователя, то можно не передавать.</param>
        /// <returns>Строка с транскрипцией запрошенного слова.</returns>
        public override String DictionaryTaskTranscriptionGet(STask iTask, WordFormTypesEnum? iWordFormType, Guid iLessonID, SUserAnswerData iUserAnswer)
        {
            ICE((MethodErrorHandleTypesEnum.Value), new object[,] { { "iTask", iTask }, { "iWordFormType",  iWordFormType}, { "iLessonID", iLessonID }, { "iUserAnswer", iUserAnswer } });

            SLessonTranslations lclsSettings = SettingsGet(iLessonID);

            SWordForm lclsWord = DictionaryWordFormGet(iTask, iWordFormType, iUserAnswer);

            String lstrKey = CPolyglotCommonLogic.TaskTranslationKeyGet(lclsWord.Value, lclsWord.FormType);
            String iResult = TranscriptionGet(lclsSettings, lstrKey);

            RE((MethodErrorHandleTypesEnum.Value), iResult);
            return iResult;
        }

        /// <summary>
        /// Метод, который возвращает транскрипцию словоформы из словаря. Когда вызывается этот метод, переводится конкретная словоформа, встречающаяся в тексте.
        /// </summary>
        /// <param name="iLessonID">ID урока.</param>
        /// <param name="iWordForm">Словоформа, встречающаяяся в тексте, транскрипцию которой нужно определить.</param>
        /// <returns>Строка с транскрипцией запрошенного слова.</returns>
        public override String WordFormTranscriptionGet(Guid iLessonID, SWordForm iWordForm)
        {
            ICE((MethodErrorHandleTypesEnum.Value), new object[,] { { "iLessonID", iLessonID }, { "iWordForm", iWordForm } });

            SLessonTranslations lclsSettings = SettingsGet(iLessonID);

            String lstrKey = CPolyglotCommonLogic.TaskTranslationKeyGet(iWordForm.Value, iWordForm.FormType);
            String iResult = TranscriptionGet(lclsSettings, lstrKey);

            RE((MethodErrorHandleTypesEnum.Value), iResult);
            return iResult;
        }

        /// <summary>
        /// Получить словоформу слова-комментария
        /// </summary>
        /// <param name="iTask">Задание</param>
        /// <param name="iWordFormType">Тип словоформы. Если null, любая словоформа</param>
        /// <param name="iUserAnswer">Данные ответа</param>
        /// <returns>Словоформа</returns>
        private SWordForm DictionaryWordFormGet(STask iTask, WordFormTypesEnum? iWordFormType, SUserAnswerData iUserAnswer)
        {
            ICE((MethodErrorHandleTypesEnum.Function), new object[,] { { "iTask", iTask }, { "iWordFormType", iWordFormType }, { "iUserAnswer", iUserAnswer } });

            SWordForm lclsWord = null;

            // Only the first task element identifies the commented word. Its fixed WordFormID is
            // preferred, and only when that is null is the form taken from the learner's answer
            // for that element.
            Guid lSourceWordFormID = iTask.TaskElements[0].WordFormID == null ? iUserAnswer.TaskElements[iTask.TaskElements[0].ID].WordFormID : iTask.TaskElements[0].WordFormID.Value;

            // With a requested form type, the first form of the same dictionary word matching that
            // type is returned. If none matches, lclsWord stays null and the callers' access to
            // lclsWord.Value fails.
            if (iWordFormType != null)
            {
                foreach (SWordForm lSearchForm in mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.WordsByWordFormID[new SGuid(lSourceWordFormID)].WordForms)
                {
                    if (lSearchForm.FormType == iWordFormType)
                    {
                        lclsWord = lSearchForm;
                        break;
                    }
                }
            }
            else
            {
                // With no form type requested, the source word form itself is returned unchanged.
                lclsWord = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.WordForms[new SGuid(lSourceWordFormID)];
            }

            return lclsWord;
        }

        /// <summary>
        /// Метод, который возвращает перевод задания. Когда вызывается этот метод, переводится все задание, а не отдельные предложения или слова.
        /// </summary>
        /// <param name="iTask">Задание, перевод которого нужно получить.</param>
        /// <param name="iLessonID">ID урока.</param>
        /// <param name="iUserAnswer"> Ответ ученика - нужен, чтобы получить идентификаторы конкретных словоформ, которые он использовал.</param>
        /// <returns>Строка с данными перевода задания.</returns>
        public override String TaskTranslationGet(STask iTask, Guid iLessonID, SUserAnswerData iUserAnswer)
        {
            ICE((MethodErrorHandleTypesEnum.Value), new object[,] {{ "iTask", iTask }, { "iLessonID", iLessonID }, { "iUserAnswer", iUserAnswer}});

            SLessonTranslations lclsSettings = SettingsGet(iLessonID);

            String lstrKey = TranslationKeyGet(iTask, iUserAnswer);
            String iResult = TranslationGet(lclsSettings, lstrKey);

            RE((MethodErrorHandleTypesEnum.Value), iResult);
            return iResult;
        }


        /// <summary>
        /// Метод, который возвращает транскрипцию задания. Когда вызывается этот метод, транскрипция определяется для всего задания, а не отдельных предложений или слов.
        /// </summary>
        /// <param name="iTask">Задание, транскрипция которого нужно получить</param>
        /// <param name="iLessonID">ID урока.</param>
        /// <param name="iUserAnswer"> Ответ ученика - нужен, чтобы получить идентификаторы конкретных словоформ, которые он использовал. </param>
        /// <returns>Строка с данными транскрипции задания.</returns>
        public override String TaskTranscriptionGet(STask iTask, Guid iLessonID, SUserAnswerData iUserAnswer)
        {
            ICE((MethodErrorHandleTypesEnum.Value), new object[,] { { "iTask", iTask }, { "iLessonID", iLessonID }, { "iUserAnswer", iUserAnswer } });

            SLessonTranslations lclsSettings = SettingsGet(iLessonID);

            String lstrKey = TranslationKeyGet(iTask, iUserAnswer);
            String iResult = TranscriptionGet(lclsSettings, lstrKey);

            RE((MethodErrorHandleTypesEnum.Value), iResult);
            return iResult;
        }


        /// <summary>
        /// Метод, который возвращает перевод задания для экзамена.
        /// </summary>
        /// <param name="iTask">Задание, перевод которого нужно получить.</param>
        /// <param name="iUserAnswer"> Ответ ученика - нужен, чтобы получить идентификаторы конкретных словоформ, которые он использовал.</param>
        /// <returns>Строка с данными перевода задания.</returns>
        public override String ExamTaskTranslationGet(STask iTask, SUserAnswerData iUserAnswer)
        {
            ICE((MethodErrorHandleTypesEnum.Value), new object[,] {{ "iTask", iTask }, { "iUserAnswer", iUserAnswer }});

            SLessonTranslations lclsSettings = ExamSettingsGet();

            String lstrKey = TranslationKeyGet(iTask, iUserAnswer);
            String iResult = TranslationGet(lclsSettings, lstrKey);

            RE((MethodErrorHandleTypesEnum.Value), iResult);
            return iResult;
        }


        /// <summary>
        /// Метод, который возвращает транскрипцию задания для экзамена.
        /// </summary>
        /// <param name="iTask">Задание, транскрипциию которого нужно получить.</param>
        /// <param name="iUserAnswer"> Ответ ученика - нужен, чтобы получить идентификаторы конкретных словоформ, которые он использовал.</param>
        /// <returns>Строка с данными транскрипции задания.</returns>
        public override String ExamTaskTranscriptionGet(STask iTask, SUserAnswerData iUserAnswer)
        {
            ICE((MethodErrorHandleTypesEnum.Value), new object[,] { { "iTask", iTask }, { "iUserAnswer", iUserAnswer } });

            SLessonTranslations lclsSettings = ExamSettingsGet();

            String lstrKey = TranslationKeyGet(iTask, iUserAnswer);
            String iResult = TranscriptionGet(lclsSettings, lstrKey);

            RE((MethodErrorHandleTypesEnum.Value), iResult);
            return iResult;
        }

        /// <summary>
        /// Builds the lookup key for a whole task from its elements' word form texts in Position
        /// order, plus the task tags.
        /// </summary>
        private String TranslationKeyGet(STask iTask, SUserAnswerData iUserAnswer)
        {
            ICE((MethodErrorHandleTypesEnum.Function), new object[,] { { "iTask", iTask }, { "iUserAnswer", iUserAnswer } });

            String lstrTaskElementTexts = null;

            // Sorting here reorders the caller's TaskElements list in place, so TaskElements[0]
            // afterwards is the lowest Position. The key text depends on this order, so without
            // the sort, keys built from the same task could differ.
            iTask.TaskElements.Sort((iFirstValue, iSecondValue) => { return iFirstValue.Position.CompareTo(iSecondValue.Position); });

            foreach (STaskElement lTaskElement in iTask.TaskElements)
            {
                // A separator goes before every element except the first, so three elements give
                // "a b c" with no leading space. A suffix is appended directly, so "go" with
                // suffix "," followed by "home" gives "go, home".
                if (lstrTaskElementTexts != null)
                {
                    lstrTaskElementTexts += " ";
                }

                if (lTaskElement.WordFormID != null)
                {
                    lstrTaskElementTexts += mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.WordForms[lTaskElement.WordFormID].Value;
                }
                else
                {
                   // An element with no fixed WordFormID takes the word form the learner actually
                   // chose, so iUserAnswer must hold an entry for every such element ID. Otherwise
                   // the dictionary lookup throws.
                   lstrTaskElementTexts += mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.WordForms[new SGuid(iUserAnswer.TaskElements[lTaskElement.ID].WordFormID)].Value;
                }

                if (lTaskElement.TaskElementSuffix != null)
                {
                    lstrTaskElementTexts += lTaskElement.TaskElementSuffix;
                }
            }

            // The joined element text and the task tags together form the lookup key. A task with
            // the same text but different tags therefore needs its own translation entry.
            String lstrKey = CPolyglotCommonLogic.TaskTranslationKeyGet(lstrTaskElementTexts, iTask.Tags);

            return lstrKey;
        }

        private String TranslationGet(SLessonTranslations iSettings, String iTranslationKey)
        {
            ICE((MethodErrorHandleTypesEnum.Function), new object[,] { { "iSettings", iSettings }, { "iTranslationKey", iTranslationKey } });

            String iResult = null;

            // A missing key is not answered with null or an empty string. SystemExceptionThrow is
            // called with the key, so an absent translation surfaces as an error.
            if (iSettings.TaskTranslations.ContainsKey(iTranslationKey))
            {
                STranslation lSearchTranslation = iSettings.TaskTranslations[iTranslationKey];
                // Random.Next(n) returns a value from 0 to n-1. With three variants, each call
                // returns one of indexes 0, 1 or 2, so repeated calls for the same key may show
                // different texts. An empty TranslationTexts list makes Next(0) return 0, and the
                // index then fails.
                Int32 lIndex = mclsRandom.Next(lSearchTranslation.TranslationTexts.Count);
                iResult = lSearchTranslation.TranslationTexts[lIndex];
            }
            else
            {
                CExceptionService.SystemExceptionThrow("Для текста не найден перевод", "Текст", iTranslationKey);
            }

            RE((MethodErrorHandleTypesEnum.Function), iResult);
            return iResult;
        }

        /// <summary>
        /// Looks up the transcription for a key under the current user's contraction preference. It
        /// returns null when the entry has no usable transcription.
        /// </summary>
        private String TranscriptionGet(SLessonTranslations iSettings, String iTranslationKey)
        {
            ICE((MethodErrorHandleTypesEnum.Function), new object[,] { { "iSettings", iSettings }, { "iTranslationKey", iTranslationKey } });

            String iResult = null;

            if (iSettings.TaskTranslations.ContainsKey(iTranslationKey))
            {
                STranslation lSearchTranslation = iSettings.TaskTranslations[iTranslationKey];

                // When the user prefers contractions, the contracted transcription is used only if
                // it has visible text. Otherwise it falls back to the full transcription. Without
                // that preference, the contracted form is never used.
                String lstrTranscription = mclsSettings.ApplicationData.CurrentUser.UseContraction ? (String.IsNullOrWhiteSpace(lSearchTranslation.ContractedTranscription) ? lSearchTranslation.Transcription : lSearchTranslation.ContractedTranscription) : lSearchTranslation.Transcription;

                // A key that exists but has no transcription yields null rather than "[  ]".
                // Callers must be ready for a null result even though the key was found.
                if (!String.IsNullOrWhiteSpace(lstrTranscription))
                {
                    // The result is wrapped in brackets padded by spaces, so "wɜːd" becomes "[
                    // wɜːd ]".
                    iResult = "[ " + lstrTranscription + " ]";
                }
            }
            else
            {
                CExceptionService.SystemExceptionThrow("Для текста не найдена транскрипция", "Текст", iTranslationKey);
            }

            RE((MethodErrorHandleTypesEnum.Function), iResult);
            return iResult;
        }

        private SLessonTranslations SettingsGet(Guid iLessonID)
        {
            ICE((MethodErrorHandleTypesEnum.Function), new object[,] { { "iLessonID", iLessonID } });

            SLessonTranslations lclsResult;

            // Each lesson's translations are loaded once and then served from mdicTranslations for
            // the life of this object. A changed source file is not reread after the first load.
            if (!mdicTranslations.TryGetValue(new SGuid(iLessonID), out lclsResult))
            {
                lclsResult = CSettingsLogic.Current.LessonTranslationsDataLoad(mclsSettings.ApplicationData, mclsSettings.ContentShortID, iLessonID);
                // The entry is stored under the loaded data's own LessonID, not the requested
                // iLessonID. If the two ever differ, the next lookup misses the cache and Add
                // throws on the duplicate key.
                mdicTranslations.Add(lclsResult.LessonID, lclsResult);
            }

            RE((MethodErrorHandleTypesEnum.Function), lclsResult);
            return lclsResult;
        }

        private SLessonTranslations ExamSettingsGet()
        {
            ICE((MethodErrorHandleTypesEnum.Function), null);

            // Exam translations are loaded on first use and kept. They do not depend on a lesson
            // ID, so there is a single cached instance.
            if (mclsExamTranslations == null)
            {
                mclsExamTranslations = CSettingsLogic.Current.ExamTranslationsDataLoad(mclsSettings.ApplicationData, mclsSettings.ContentShortID);
            }

            RE((MethodErrorHandleTypesEnum.Function), mclsExamTranslations);
            return mclsExamTranslations;
        }

        #endregion
    }
}
