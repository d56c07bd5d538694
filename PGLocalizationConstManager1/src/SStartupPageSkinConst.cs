/*
 * Provides the two lines of the loading message for the startup page skin in the chosen language,
 * set in the constructor. CAPTION_LINE1 says loading is in progress and CAPTION_LINE2 asks the
 * user to wait. Each supported branch sets both fields, and other languages go to
 * CExceptionService.SystemExceptionThrow.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{
    public class SStartupPageSkinConst
    {
        public string CAPTION_LINE1;
        public string CAPTION_LINE2;

        public SStartupPageSkinConst(LanguagesEnum iLanguage)
        {
            if (iLanguage == LanguagesEnum.Russian)
            {
                CAPTION_LINE1 = "Идет загрузка.";
                CAPTION_LINE2 = "Пожалуйста, подождите...";
            }
            else if (iLanguage == LanguagesEnum.Ukrainian)
            {
                CAPTION_LINE1 = "Йде завантаження.";
                CAPTION_LINE2 = "Будь ласка, зачекайте...";
            }
            else if (iLanguage == LanguagesEnum.Spanish)
            {
                CAPTION_LINE1 = "Descargar en progreso.";
                CAPTION_LINE2 = "Espere por favor...";
            }
            else if (iLanguage == LanguagesEnum.Italian)
            {
                CAPTION_LINE1 = "Caricamento.";
                CAPTION_LINE2 = "Attendere prego...";
            }
            else
                CExceptionService.SystemExceptionThrow("Язык не поддерживается", "Язык", iLanguage);
        }
    }
}
