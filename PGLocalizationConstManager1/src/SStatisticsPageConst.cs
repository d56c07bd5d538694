/*
 * Sets the single statistics page caption from the language through one-line if-else branches.
 * Russian and Ukrainian share the same text. Any unsupported value is handed to
 * CExceptionService.SystemExceptionThrow.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{
    public class SStatisticsPageConst
    {
        public string         PAGE_CAPTION;

        public SStatisticsPageConst(LanguagesEnum iLanguage)
        {
            // These captions are lower case, unlike the upper-case PAGE_CAPTION of the cabinet and
            // manual pages.
            if (iLanguage == LanguagesEnum.Russian)
                PAGE_CAPTION                                   = "статистика";
            else if (iLanguage == LanguagesEnum.Ukrainian)
                PAGE_CAPTION                                   = "статистика";
            else if (iLanguage == LanguagesEnum.Spanish)
                PAGE_CAPTION                                   = "estadística";
            else if (iLanguage == LanguagesEnum.Italian)
                PAGE_CAPTION                                   = "statistica";
            else
                CExceptionService.SystemExceptionThrow("Язык не поддерживается", "Язык", iLanguage);
        }
    }
}
