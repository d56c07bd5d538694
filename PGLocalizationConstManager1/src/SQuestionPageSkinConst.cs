/*
 * Supplies the question page's task-type captions and its continue caption for one interface
 * language. Three captions name the sentence form (affirmative, interrogative, negative) and five
 * name the tense aspect (simple, perfect, continuous, perfect continuous, future in the past). The
 * constructor sets all nine public fields from the branch that matches the LanguagesEnum argument,
 * and passes any other value to CExceptionService.SystemExceptionThrow.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{
    public class SQuestionPageSkinConst
    {
        /// <summary>
        /// These are sentence-form captions. The Russian, Ukrainian and Spanish values are
        /// lowercase nouns, such as "вопрос", while the Italian ones are adjectives, such as
        /// "interrogativa".
        /// </summary>
        public string TASKTYPE_AFFIRMATIVE_CAPTION;
        public string TASKTYPE_INTERROGATIVE_CAPTION;
        public string TASKTYPE_NEGATIVE_CAPTION;
        /// <summary>
        /// The aspect captions use descriptive words rather than tense names. In Russian, for
        /// example, simple is "вообще", perfect is "результат", continuous is "процесс" and perfect
        /// continuous is "состояние".
        /// </summary>
        public string TASKTYPE_SIMPLE_CAPTION;
        public string TASKTYPE_PERFECT_CAPTION;
        public string TASKTYPE_CONTINIOUS_CAPTION;
        public string TASKTYPE_PERFECT_CONTINIOUS_CAPTION;
        /// <summary>
        /// Unlike the other aspect captions, this one is a phrase, such as "будущее в прошлом" in
        /// Russian.
        /// </summary>
        public string TASKTYPE_FUTURE_IN_THE_PAST_CAPTION;

        /// <summary>
        /// Unlike the lowercase task-type captions, the value is capitalised in every branch, such
        /// as "Продолжить" in Russian or "Continuar" in Spanish.
        /// </summary>
        public string GOTO_NEXT_TASK_CAPTION;

        /// <summary>
        /// Only the first matching branch runs. If SystemExceptionThrow returns for an unlisted
        /// language, all nine fields stay null.
        /// </summary>
        public SQuestionPageSkinConst(LanguagesEnum iLanguage)
        {
            if (iLanguage == LanguagesEnum.Russian)
            {
                TASKTYPE_AFFIRMATIVE_CAPTION = "утверждение";
                TASKTYPE_INTERROGATIVE_CAPTION = "вопрос";
                TASKTYPE_NEGATIVE_CAPTION = "отрицание";
                TASKTYPE_SIMPLE_CAPTION = "вообще";
                TASKTYPE_PERFECT_CAPTION = "результат";
                TASKTYPE_CONTINIOUS_CAPTION = "процесс";
                TASKTYPE_PERFECT_CONTINIOUS_CAPTION = "состояние";
                TASKTYPE_FUTURE_IN_THE_PAST_CAPTION = "будущее в прошлом";

                GOTO_NEXT_TASK_CAPTION = "Продолжить";
            }
            else if (iLanguage == LanguagesEnum.Ukrainian)
            {
                TASKTYPE_AFFIRMATIVE_CAPTION = "твердження";
                TASKTYPE_INTERROGATIVE_CAPTION = "питання";
                TASKTYPE_NEGATIVE_CAPTION = "заперечення";
                TASKTYPE_SIMPLE_CAPTION = "взагалі";
                TASKTYPE_PERFECT_CAPTION = "результат";
                TASKTYPE_CONTINIOUS_CAPTION = "процес";
                TASKTYPE_PERFECT_CONTINIOUS_CAPTION = "стан";
                TASKTYPE_FUTURE_IN_THE_PAST_CAPTION = "майбутнє в минулому";

                GOTO_NEXT_TASK_CAPTION = "Продовжити";
            }
            else if (iLanguage == LanguagesEnum.Spanish)
            {
                TASKTYPE_AFFIRMATIVE_CAPTION = "aprobación";
                TASKTYPE_INTERROGATIVE_CAPTION = "pregunta";
                TASKTYPE_NEGATIVE_CAPTION = "negación";
                TASKTYPE_SIMPLE_CAPTION = "en general";
                TASKTYPE_PERFECT_CAPTION = "efecto";
                TASKTYPE_CONTINIOUS_CAPTION = "proceso";
                TASKTYPE_PERFECT_CONTINIOUS_CAPTION = "condición";
                TASKTYPE_FUTURE_IN_THE_PAST_CAPTION = "futuro en el pasado";

                GOTO_NEXT_TASK_CAPTION = "Continuar";
            }
            else if (iLanguage == LanguagesEnum.Italian)
            {
                TASKTYPE_AFFIRMATIVE_CAPTION = "affirmativa";
                TASKTYPE_INTERROGATIVE_CAPTION = "interrogativa";
                TASKTYPE_NEGATIVE_CAPTION = "negativa";
                TASKTYPE_SIMPLE_CAPTION = "???";
                TASKTYPE_PERFECT_CAPTION = "???";
                TASKTYPE_CONTINIOUS_CAPTION = "???";
                TASKTYPE_PERFECT_CONTINIOUS_CAPTION = "???";
                TASKTYPE_FUTURE_IN_THE_PAST_CAPTION = "???";

                GOTO_NEXT_TASK_CAPTION = "Procedere";
            }
            else
                CExceptionService.SystemExceptionThrow("Язык не поддерживается", "Язык", iLanguage);

        }

    }
}
