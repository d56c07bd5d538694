/*
 * Provides the labels for the full and short video entries of the lesson video list, plus a rights
 * text, for one interface language. The constructor selects a branch from the LanguagesEnum
 * argument; the Russian, Ukrainian and Italian branches each assign all three public fields.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{
    public class SLessonVideoListPageSkinConst
    {
        public string NAVIGATOR_ITEM_FULL_VIDEO;
        public string NAVIGATOR_ITEM_SHORT_VIDEO;

        public string RIGHTS_DESCRIPTION;

        /// <summary>
        /// Branches are compared in order, Russian first. Languages outside the four compared
        /// values are passed to CExceptionService.SystemExceptionThrow together with the value.
        /// </summary>
        public SLessonVideoListPageSkinConst(LanguagesEnum iLanguage)
        {
            if (iLanguage == LanguagesEnum.Russian)
            {
                NAVIGATOR_ITEM_FULL_VIDEO = "Полный видеоурок";
                NAVIGATOR_ITEM_SHORT_VIDEO = "Краткий видеоурок";

                RIGHTS_DESCRIPTION = "?????";
            }
            else if (iLanguage == LanguagesEnum.Ukrainian)
            {
                NAVIGATOR_ITEM_FULL_VIDEO = "Повний відеоурок";
                NAVIGATOR_ITEM_SHORT_VIDEO = "Короткий відеоурок";

                RIGHTS_DESCRIPTION = "?????";
            }
            else if (iLanguage == LanguagesEnum.Spanish)
            {

            }
            else if (iLanguage == LanguagesEnum.Italian)
            {
                NAVIGATOR_ITEM_FULL_VIDEO = "Video tutorial completo";
                NAVIGATOR_ITEM_SHORT_VIDEO = "Video tutorial breve";

                RIGHTS_DESCRIPTION = "?????";
            }
            else
                CExceptionService.SystemExceptionThrow("Язык не поддерживается", "Язык", iLanguage);

        }

    }
}
