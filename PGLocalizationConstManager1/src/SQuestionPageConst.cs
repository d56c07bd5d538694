/*
 * Holds the question page's message-box texts for one interface language. They cover exam and
 * lesson completion, a finished round, too many word errors, a license that could not be checked,
 * and an empty hint. The constructor compares the LanguagesEnum argument with Russian, Ukrainian,
 * Spanish and Italian in that order and assigns all eight fields in the matching branch. Any other
 * value goes to CExceptionService.SystemExceptionThrow. The Italian branch reads a field it set a
 * few lines earlier, so the order of assignments inside that branch matters.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{
    public class SQuestionPageConst
    {
        //MessageBox Descriptions
        public string MESSAGEBOX_DESCRIPTION_EXAM_FINISH;
        /// <summary>
        /// Says the last available lesson is done and the full version must be bought to go on. In
        /// the Russian, Ukrainian and Spanish branches,
        /// LESSON_FINISH_BUT_INVALID_CHECK_LICENSE_INFO begins with the same idea and then adds
        /// that the license could not be checked.
        /// </summary>
        public string MESSAGEBOX_DESCRIPTION_LESSON_FINISH_NEED_PAY;
        /// <summary>
        /// Unlike LESSON_FINISH_NEED_PAY, this text says the last lesson overall is done and points
        /// to the exam, with no purchase mentioned.
        /// </summary>
        public string MESSAGEBOX_DESCRIPTION_LAST_LESSON_FINISH;
        public string MESSAGEBOX_DESCRIPTION_LESSON_FINISH;
        /// <summary>
        /// Reports one finished attempt at the lesson. In the Russian, Ukrainian and Spanish
        /// branches, LESSON_FINISH instead reports the lesson as completed.
        /// </summary>
        public string MESSAGEBOX_DESCRIPTION_LESSON_ROUND_FINISH;
        /// <summary>
        /// Tells the learner they made too many lexical errors and must go through the dictionary
        /// again.
        /// </summary>
        public string MESSAGEBOX_DESCRIPTION_MANY_WORD_ERRORS;
        public string MESSAGEBOX_DESCRIPTION_LESSON_FINISH_BUT_INVALID_CHECK_LICENSE_INFO;
        public string MESSAGEBOX_DESCRIPTION_HELP_EMPTY;

        /// <summary>
        /// Each branch assigns all eight fields. If SystemExceptionThrow returns for an unlisted
        /// language, every field stays null.
        /// </summary>
        public SQuestionPageConst(LanguagesEnum iLanguage)
        {
            if (iLanguage == LanguagesEnum.Russian)
            {
                //MessageBox Descriptions
                MESSAGEBOX_DESCRIPTION_EXAM_FINISH = "Вы завершили прохождение экзамена.";
                MESSAGEBOX_DESCRIPTION_LESSON_FINISH_NEED_PAY = "Вы прошли последний доступный урок. Для перехода к следующему уроку необходимо купить полную версию.";
                MESSAGEBOX_DESCRIPTION_LAST_LESSON_FINISH = "Вы прошли последний урок. Можете пройти экзамен.";
                MESSAGEBOX_DESCRIPTION_LESSON_FINISH = "Вы завершили прохождение урока.";
                MESSAGEBOX_DESCRIPTION_LESSON_ROUND_FINISH = "Вы завершили очередную попытку прохождения урока.";
                MESSAGEBOX_DESCRIPTION_MANY_WORD_ERRORS = "Вы допустили слишком много лексических ошибок. Вам необходимо пройти заново словарь.";
                // This is the longest text. Its final sentences ask the user to check the device's
                // internet connection, because the license information could not be checked.
                MESSAGEBOX_DESCRIPTION_LESSON_FINISH_BUT_INVALID_CHECK_LICENSE_INFO = "Вы прошли последний доступный урок. Для перехода к следующему уроку нужна лицензия на полную версию. Не удалось проверить информацию о лицензии. Проверьте, что ваше устройство подключено к интернету.";
                MESSAGEBOX_DESCRIPTION_HELP_EMPTY = "Подсказка отсутствует.";

            }
            else if (iLanguage == LanguagesEnum.Ukrainian)
            {
                //MessageBox Descriptions
                MESSAGEBOX_DESCRIPTION_EXAM_FINISH = "Ви завершили проходження іспиту.";
                MESSAGEBOX_DESCRIPTION_LESSON_FINISH_NEED_PAY = "Ви пройшли останній доступний урок. Для переходу до наступного уроку необхідно купити повну версію.";
                MESSAGEBOX_DESCRIPTION_LAST_LESSON_FINISH = "Ви пройшли останній урок. Можете пройти іспит.";
                MESSAGEBOX_DESCRIPTION_LESSON_FINISH = "Ви завершили проходження уроку.";
                MESSAGEBOX_DESCRIPTION_LESSON_ROUND_FINISH = "Ви завершили чергову спробу проходження уроку.";
                MESSAGEBOX_DESCRIPTION_MANY_WORD_ERRORS = "Ви допустили занадто багато лексичних помилок. Вам необхідно пройти заново словник.";
                MESSAGEBOX_DESCRIPTION_LESSON_FINISH_BUT_INVALID_CHECK_LICENSE_INFO = "Ви пройшли останній доступний урок. Для переходу до наступного уроку потрібна ліцензія на повну версію. Не вдалося перевірити інформацію про ліцензію. Перевірте, що ваш пристрій підключено до інтернету.";
                MESSAGEBOX_DESCRIPTION_HELP_EMPTY = "Підказка відсутня.";
            }

            else if (iLanguage == LanguagesEnum.Spanish)
            {
                //MessageBox Descriptions
                MESSAGEBOX_DESCRIPTION_EXAM_FINISH = "Has completado el examen.";
                MESSAGEBOX_DESCRIPTION_LESSON_FINISH_NEED_PAY = "Has completado tu última lección. Para pasar a la siguiente lección, debe comprar la versión completa.";
                MESSAGEBOX_DESCRIPTION_LAST_LESSON_FINISH = "Has completado tu última lección. Puede aprobar el examen.";
                MESSAGEBOX_DESCRIPTION_LESSON_FINISH = "Has completado la lección.";
                MESSAGEBOX_DESCRIPTION_LESSON_ROUND_FINISH = "Has completado el siguiente intento para pasar la lección.";
                MESSAGEBOX_DESCRIPTION_MANY_WORD_ERRORS = "Usted ha hecho demasiados errores léxicos. Necesita aprobar el diccionario de nuevo.";
                MESSAGEBOX_DESCRIPTION_LESSON_FINISH_BUT_INVALID_CHECK_LICENSE_INFO = "Has completado tu última lección. Para continuar con la siguiente lección, necesita una licencia para la versión completa. La información de la licencia no se pudo verificar. Verifique que su dispositivo esté conectado a Internet.";
                MESSAGEBOX_DESCRIPTION_HELP_EMPTY = "No hay herramientas.";
            }

            else if (iLanguage == LanguagesEnum.Italian)
            {
                //MessageBox Descriptions
                MESSAGEBOX_DESCRIPTION_EXAM_FINISH = "Hai completato l’esame.";
                MESSAGEBOX_DESCRIPTION_LESSON_FINISH_NEED_PAY = "Hai completato l’ultima lezione disponibile. Per passare alla prossima lezione acquista la versione completa";
                MESSAGEBOX_DESCRIPTION_LAST_LESSON_FINISH = "Hai completato l’ultima lezione. Ora puoi passare all’esame";
                MESSAGEBOX_DESCRIPTION_LESSON_FINISH = "La prossima lezione è ora disponibile";
                MESSAGEBOX_DESCRIPTION_LESSON_ROUND_FINISH = "Hai completato un altro tentativo per passare la lezione.";
                MESSAGEBOX_DESCRIPTION_MANY_WORD_ERRORS = "Hai fatto troppi errori lessicali. Devi ripassare il dizionario!";
                // Copies the value assigned to LESSON_FINISH_NEED_PAY above, so this line must
                // stay after that assignment; moved earlier, it would copy null. Strings are
                // immutable, so a later change to NEED_PAY leaves this field unchanged.
                MESSAGEBOX_DESCRIPTION_LESSON_FINISH_BUT_INVALID_CHECK_LICENSE_INFO = MESSAGEBOX_DESCRIPTION_LESSON_FINISH_NEED_PAY;
                MESSAGEBOX_DESCRIPTION_HELP_EMPTY = "???";
            }
            else
                CExceptionService.SystemExceptionThrow("Язык не поддерживается", "Язык", iLanguage);

        }

    }
}
