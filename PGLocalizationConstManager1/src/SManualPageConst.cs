/*
 * Picks the manual page caption and the relative folder that holds the manual for the given
 * language. For Russian, the folder is further chosen by application type. Both values are set in
 * the constructor and read as public fields.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{
    public class SManualPageConst
    {
        public string         PAGE_CAPTION;
        public string         MANUAL_FOLDER;

        /// <summary>
        /// iApplicationType is consulted only in the Russian branch; the other languages each have
        /// a single folder.
        /// </summary>
        public SManualPageConst(LanguagesEnum iLanguage, LocalizationConstApplicationTypesEnum iApplicationType)
        {
            if (iLanguage == LanguagesEnum.Russian)
            {
                PAGE_CAPTION = "ИНСТРУКЦИЯ";

                // For Russian with an application type other than En16ru or En32ru, neither test
                // matches, so MANUAL_FOLDER stays null.
                if (iApplicationType == LocalizationConstApplicationTypesEnum.En16ru)
                    MANUAL_FOLDER = "russian/common/manual/";
                else if (iApplicationType == LocalizationConstApplicationTypesEnum.En32ru)
                    MANUAL_FOLDER = "russian32/common/manual/";
            }
            else if (iLanguage == LanguagesEnum.Ukrainian)
            {
                PAGE_CAPTION = "ІНСТРУКЦІЯ";

                // Folder paths end with a slash, so a file name can be appended directly.
                MANUAL_FOLDER = "ukrainian/common/manual/";
            }
            else if (iLanguage == LanguagesEnum.Spanish)
            {
                PAGE_CAPTION = "INSTRUCCION";

                MANUAL_FOLDER = "spanish/common/manual/";
            }
            else if (iLanguage == LanguagesEnum.Italian)
            {
                PAGE_CAPTION = "ISTRUZIONI";

                MANUAL_FOLDER = "italian/common/manual/";
            }
            else
                CExceptionService.SystemExceptionThrow("Язык не поддерживается", "Язык", iLanguage);
        }
    }
}
