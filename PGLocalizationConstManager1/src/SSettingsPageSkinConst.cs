/*
 * Supplies the three captions for the settings page in one of four languages, chosen by a chain of
 * language checks in the constructor. Any other language is passed to
 * CExceptionService.SystemExceptionThrow.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{
    /// <summary>
    ///  Константы окна "Настройки"
    /// </summary>
    public class SSettingsPageSkinConst
    {
        /// <summary>
        /// The first two captions repeat the matching settings entries in SNavigatorSkinConst word
        /// for word in every language. The two classes hold separate copies.
        /// </summary>
        public string SETTINGS_AUTO_GOTO_NEXT_TASK_CAPTION;
        public string SETTINGS_SAY_ANSWER_CAPTION;
        /// <summary>
        /// Prompt asking the user to rate the app so that other users can find it.
        /// </summary>
        public string SETTINGS_LEAVE_REVIEW_CAPTION;

        /// <summary>
        /// Only the first matching branch runs, and it assigns all three captions.
        /// </summary>
        public SSettingsPageSkinConst(LanguagesEnum iLanguage)
        {
            if (iLanguage == LanguagesEnum.Russian)
            {
                SETTINGS_AUTO_GOTO_NEXT_TASK_CAPTION = "Автопереход";
                SETTINGS_SAY_ANSWER_CAPTION = "Озвучить ответ";
                SETTINGS_LEAVE_REVIEW_CAPTION = "Поставьте оценку и помогите другим пользователям найти приложение";
            }
            else if (iLanguage == LanguagesEnum.Ukrainian)
            {
                SETTINGS_AUTO_GOTO_NEXT_TASK_CAPTION = "Автоперехід";
                SETTINGS_SAY_ANSWER_CAPTION = "Озвучити відповідь";
                SETTINGS_LEAVE_REVIEW_CAPTION = "Поставте оцінку і допоможіть іншим користувачам знайти додаток";
            }
            else if (iLanguage == LanguagesEnum.Spanish)
            {
                SETTINGS_AUTO_GOTO_NEXT_TASK_CAPTION = "Transiciones automáticas";
                SETTINGS_SAY_ANSWER_CAPTION = "Respuesta de voz";
                SETTINGS_LEAVE_REVIEW_CAPTION = "Valore y ayude a otros usuarios a encontrar la aplicación";
            }
            else if (iLanguage == LanguagesEnum.Italian)
            {
                SETTINGS_AUTO_GOTO_NEXT_TASK_CAPTION = "Auto traduzione";
                SETTINGS_SAY_ANSWER_CAPTION = "Risposta vocale";
                SETTINGS_LEAVE_REVIEW_CAPTION = "???";
            }
            else
            {
                // For an unsupported language no caption is assigned, so all three stay null if
                // this call returns.
                CExceptionService.SystemExceptionThrow("Язык не поддерживается", "Язык", iLanguage);
            }

        }

    }
}
