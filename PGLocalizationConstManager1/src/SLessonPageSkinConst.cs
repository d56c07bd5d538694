/*
 * Supplies the lesson page's navigator labels and its statistics captions and formats for one
 * interface language. The constructor picks a branch by comparing the LanguagesEnum argument with
 * Russian, Ukrainian, Spanish and Italian, and each of those branches assigns all fourteen public
 * fields. Most fields are plain captions. The two duration formats and the EVVEVOSCOUNT format are
 * composite format strings with numbered placeholders that the caller fills in, so the argument
 * count used at the call site has to match the placeholders in every language.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{
    public class SLessonPageSkinConst
    {
        public string NAVIGATOR_ITEM_SYNOPSIS;
        public string NAVIGATOR_ITEM_DICTIONARY;
        public string NAVIGATOR_ITEM_TASKS;
        public string NAVIGATOR_ITEM_VIDEOS;

        public string STATISTICS_CAPTION;

        public string STATISTICS_ROUNDSCOUNT_CAPTION;

        public string STATISTICS_DURATION_CAPTION;
        /// <summary>
        /// Hours and minutes are formatted separately, with one {0} placeholder each. For example,
        /// String.Format with 2 on the Russian hour value gives "2 час.", and with 15 on the
        /// Russian minute value gives "15 мин.".
        /// </summary>
        public string STATISTICS_DURATION_HOUR_FORMAT;
        public string STATISTICS_DURATION_MINUTE_FORMAT;

        public string STATISTICS_EVVEVOSCOUNT_CAPTION;
        /// <summary>
        /// Takes two arguments, {0} and then {1}. String.Format with 7 and 10 on the Russian value
        /// gives "7 из 10", so the argument order at the call site decides which number comes
        /// first.
        /// </summary>
        public string STATISTICS_EVVEVOSCOUNT_FORMAT;

        public string STATISTICS_WORDERRORSCOUNT_CAPTION;
        public string STATISTICS_GRAMMATICERRORSCOUNT_CAPTION;

        public string STATISTICS_GRADE_CAPTION;

        /// <summary>
        /// The branches are tested in order and only the first match runs. Any other language is
        /// handed to CExceptionService.SystemExceptionThrow together with the value, and if that
        /// call returns, all fields stay null. No field reads another, so the assignment order
        /// inside a branch has no effect.
        /// </summary>
        public SLessonPageSkinConst(LanguagesEnum iLanguage)
        {
            if (iLanguage == LanguagesEnum.Russian)
            {
                NAVIGATOR_ITEM_SYNOPSIS = "Конспект";
                NAVIGATOR_ITEM_DICTIONARY = "Словарь";
                NAVIGATOR_ITEM_TASKS = "Упражнения";
                NAVIGATOR_ITEM_VIDEOS = "Видео";

                STATISTICS_CAPTION = "Статистика";

                STATISTICS_ROUNDSCOUNT_CAPTION = "Количество попыток";

                STATISTICS_DURATION_CAPTION = "Потрачено времени";
                // Keep the {0} placeholder in every language's value. A value without it drops the
                // number from the output, and one that adds {1} makes String.Format throw
                // FormatException when only one argument is passed.
                STATISTICS_DURATION_HOUR_FORMAT = "{0} час.";
                STATISTICS_DURATION_MINUTE_FORMAT = "{0} мин.";

                STATISTICS_EVVEVOSCOUNT_CAPTION = "Правильные ответы";

                STATISTICS_WORDERRORSCOUNT_CAPTION = "Лекс. ошибки";
                STATISTICS_GRAMMATICERRORSCOUNT_CAPTION = "Грам. ошибки";

                // This format sits apart from its caption in each branch; like the caption, it
                // must be assigned in all four branches, or that language gets null.
                STATISTICS_EVVEVOSCOUNT_FORMAT = "{0} из {1}";

                STATISTICS_GRADE_CAPTION = "Общая оценка";
            }
            else if (iLanguage == LanguagesEnum.Ukrainian)
            {
                NAVIGATOR_ITEM_SYNOPSIS = "Конспект";
                NAVIGATOR_ITEM_DICTIONARY = "Словник";
                NAVIGATOR_ITEM_TASKS = "Вправи";
                NAVIGATOR_ITEM_VIDEOS = "Відео";

                STATISTICS_CAPTION = "Статистика";

                STATISTICS_ROUNDSCOUNT_CAPTION = "Кількість спроб";

                STATISTICS_DURATION_CAPTION = "Витрачено часу";
                STATISTICS_DURATION_HOUR_FORMAT = "{0} год.";
                STATISTICS_DURATION_MINUTE_FORMAT = "{0} хв.";

                STATISTICS_EVVEVOSCOUNT_CAPTION = "Правильні відповіді";

                STATISTICS_WORDERRORSCOUNT_CAPTION = "Лекс. помилки";
                STATISTICS_GRAMMATICERRORSCOUNT_CAPTION = "Грам. помилки";

                STATISTICS_EVVEVOSCOUNT_FORMAT = "{0} із {1}";

                STATISTICS_GRADE_CAPTION = "Загальна оцінка";
            }
            else if (iLanguage == LanguagesEnum.Spanish)
            {
                NAVIGATOR_ITEM_SYNOPSIS = "Resumen";
                NAVIGATOR_ITEM_DICTIONARY = "Diccionario";
                NAVIGATOR_ITEM_TASKS = "Ejercicios";
                NAVIGATOR_ITEM_VIDEOS = "Video";

                STATISTICS_CAPTION = "Estadisticas";

                STATISTICS_ROUNDSCOUNT_CAPTION = "Número de intentos";

                STATISTICS_DURATION_CAPTION = "Pasó tiempo";
                STATISTICS_DURATION_HOUR_FORMAT = "{0} hora";
                STATISTICS_DURATION_MINUTE_FORMAT = "{0} min.";

                STATISTICS_EVVEVOSCOUNT_CAPTION = "Respuestas correctas";

                STATISTICS_WORDERRORSCOUNT_CAPTION = "Errores léxicos";
                STATISTICS_GRAMMATICERRORSCOUNT_CAPTION = "Errores gramaticales";

                STATISTICS_EVVEVOSCOUNT_FORMAT = "{0} de {1}";

                STATISTICS_GRADE_CAPTION = "Calificación general";

            }
            else if (iLanguage == LanguagesEnum.Italian)
            {
                NAVIGATOR_ITEM_SYNOPSIS = "Sinossi";
                NAVIGATOR_ITEM_DICTIONARY = "Dizionario";
                NAVIGATOR_ITEM_TASKS = "Esercizi";
                NAVIGATOR_ITEM_VIDEOS = "Video";

                STATISTICS_CAPTION = "Statistiche";

                STATISTICS_ROUNDSCOUNT_CAPTION = "Numero di tentativi";

                STATISTICS_DURATION_CAPTION = "Tempo utilizzato";
                STATISTICS_DURATION_HOUR_FORMAT = "{0} ore";
                STATISTICS_DURATION_MINUTE_FORMAT = "{0} minuti";

                STATISTICS_EVVEVOSCOUNT_CAPTION = "Risposte corrette";

                STATISTICS_WORDERRORSCOUNT_CAPTION = "Errori lessicali";
                STATISTICS_GRAMMATICERRORSCOUNT_CAPTION = "Errori grammaticali";

                STATISTICS_EVVEVOSCOUNT_FORMAT = "{0} o {1}";

                STATISTICS_GRADE_CAPTION = "Punteggio per la lezione";

            }
            else
                CExceptionService.SystemExceptionThrow("Язык не поддерживается", "Язык", iLanguage);

        }

    }
}
