/*
 * Holds two strings shared by the application logic for one interface language: the word used for
 * a lesson, and the message text saying that the English (United States) language components must
 * be installed for speech. The constructor picks one of four language branches from the
 * LanguagesEnum argument, and each branch assigns both fields. Any other value goes to
 * CExceptionService.SystemExceptionThrow.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{
    public class SPolyglotCommonLogicConst
    {
        /// <summary>
        /// Constants
        /// </summary>
        public string LESSON_NAME;
        /// <summary>
        /// MessageBox Descriptions
        /// </summary>
        public string MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_LANGUAGE_NOT_FOUND;

        /// <summary>
        /// Each recognised language sets both fields, and every LESSON_NAME value is a lowercase
        /// word. If SystemExceptionThrow returns for an unlisted language, both fields stay null.
        /// </summary>
        public SPolyglotCommonLogicConst(LanguagesEnum iLanguage)
        {
            if (iLanguage == LanguagesEnum.Russian)
            {
                //Constants
                LESSON_NAME = "урок";

                //MessageBox Descriptions
                MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_LANGUAGE_NOT_FOUND = "Для озвучивания необходимо установить компоненты английского языка English (United States).";
            }
            else if (iLanguage == LanguagesEnum.Ukrainian)
            {
                //Constants
                LESSON_NAME = "урок";

                //MessageBox Descriptions
                MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_LANGUAGE_NOT_FOUND = "Для озвучування необхідно встановити компоненти англійської мови English (United States).";
            }
            else if (iLanguage == LanguagesEnum.Spanish)
            {
                //Constants
                LESSON_NAME = "lección";

                //MessageBox Descriptions
                MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_LANGUAGE_NOT_FOUND = "Debe instalar los componentes del idioma inglés (Estados Unidos) para el sonido.";
            }
            else if (iLanguage == LanguagesEnum.Italian)
            {
                //Constants
                LESSON_NAME = "lezione";

                //MessageBox Descriptions
                MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_LANGUAGE_NOT_FOUND = "Per attivare il sonoro è necessario installare i componenti software in English (United States).";
            }
            else
                CExceptionService.SystemExceptionThrow("Язык не поддерживается", "Язык", iLanguage);

        }

    }
}
