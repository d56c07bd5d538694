/*
 * Holds the exam page captions for one interface language, chosen once when the object is built.
 * The constructor compares the given LanguagesEnum value with Russian, Ukrainian, Spanish and
 * Italian in turn and fills all four public string fields from the matching branch. The fields are
 * plain mutable fields, so a caller can overwrite them afterwards.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{
    public class SExamPageSkinConst
    {
        public string EXAM_BEGIN_CAPTION;

        public string STATISTICS_CAPTION;
        public string STATISTICS_EXAMCOUNT_CAPTION;
        public string STATISTICS_TOTALGRADE_CAPTION;

        /// <summary>
        /// Any value other than the four listed languages goes to
        /// CExceptionService.SystemExceptionThrow along with the value; if that call returns, every
        /// field keeps its default null.
        /// </summary>
        public SExamPageSkinConst(LanguagesEnum iLanguage)
        {
            if (iLanguage == LanguagesEnum.Russian)
            {
                EXAM_BEGIN_CAPTION = "Начать экзамен";

                STATISTICS_CAPTION = "Статистика";
                STATISTICS_EXAMCOUNT_CAPTION = "Количество попыток";
                STATISTICS_TOTALGRADE_CAPTION = "Общая оценка";
            }
            else if (iLanguage == LanguagesEnum.Ukrainian)
            {
                EXAM_BEGIN_CAPTION = "Почати іспит";

                STATISTICS_CAPTION = "Статистика";
                STATISTICS_EXAMCOUNT_CAPTION = "Кількість спроб";
                STATISTICS_TOTALGRADE_CAPTION = "Загальна оцінка";
            }
            else if (iLanguage == LanguagesEnum.Spanish)
            {
                EXAM_BEGIN_CAPTION = "Iniciar el examen";

                STATISTICS_CAPTION = "Estadisticas";
                STATISTICS_EXAMCOUNT_CAPTION = "Numero de intentos";
                STATISTICS_TOTALGRADE_CAPTION = "Evaluación";
            }
            else if (iLanguage == LanguagesEnum.Italian)
            {
                EXAM_BEGIN_CAPTION = "Inzia esame";

                STATISTICS_CAPTION = "Statistiche";
                STATISTICS_EXAMCOUNT_CAPTION = "Numero di tentativi";
                STATISTICS_TOTALGRADE_CAPTION = "?????";
            }

            else
                CExceptionService.SystemExceptionThrow("Язык не поддерживается", "Язык", iLanguage);

        }

    }
}
