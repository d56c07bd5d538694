/*
 * Collects the message-box button captions and the relative paths of the HTML message pages for
 * one language and application type. The constructor first runs a language branch that sets the
 * button captions and picks MESSAGE_FOLDER. In the Russian branch the folder also depends on the
 * application type. After the branch, a fixed list of file names is prefixed with MESSAGE_FOLDER
 * to build every page path, so the folder must be chosen before that block runs. Three tag fields
 * are bare identifiers that do not depend on language.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{
    /// <summary>
    /// One instance describes one language and one application type. Its fields are public strings
    /// that callers read directly.
    /// </summary>
    public class SMessageboxConst
    {
        /// <summary>
        /// Button captions are set per language inside the branches, unlike the page paths, which
        /// are all built in one block after the branches.
        /// </summary>
        public string BUTTON_OK_CAPTION;
        public string BUTTON_CANCEL_CAPTION;
        public string BUTTON_BUY_CAPTION;
        public string BUTTON_UPDATE_CAPTION;
        public string BUTTON_DONOTASKME_CAPTION;
        public string BUTTON_WRITEREVIEW_CAPTION;
        public string BUTTON_REMEMBERLATER_CAPTION;
        public string BUTTON_DELETE_CAPTION;
        public string BUTTON_LESSON_CAPTION;
        public string BUTTON_PREMIUM_CAPTION;
        /// <summary>
        /// Relative folder that every *_MAIN_PAGE path starts with. It ends in a slash so that file
        /// names can be appended directly.
        /// </summary>
        public string MESSAGE_FOLDER;
        public string PRIVACY_POLICY_MAIN_PAGE;
        /// <summary>
        /// The 1_1 to 2_3 suffixes map to file names dictionary_passed_1.1.html to
        /// dictionary_passed_2.3.html. The exam and practice groups follow the same pattern, and
        /// each group also has a _worse page.
        /// </summary>
        public string DICTIONARY_PASSED_1_1_MESSAGE_MAIN_PAGE;
        public string DICTIONARY_PASSED_1_2_MESSAGE_MAIN_PAGE;
        public string DICTIONARY_PASSED_1_3_MESSAGE_MAIN_PAGE;
        public string DICTIONARY_PASSED_2_1_MESSAGE_MAIN_PAGE;
        public string DICTIONARY_PASSED_2_2_MESSAGE_MAIN_PAGE;
        public string DICTIONARY_PASSED_2_3_MESSAGE_MAIN_PAGE;
        public string DICTIONARY_PASSED_WORSE_MESSAGE_MAIN_PAGE;
        public string EXAM_NOT_AVAILABLE_MESSAGE_MAIN_PAGE;
        public string EXAM_PASSED_1_1_MESSAGE_MAIN_PAGE;
        public string EXAM_PASSED_1_2_MESSAGE_MAIN_PAGE;
        public string EXAM_PASSED_1_3_MESSAGE_MAIN_PAGE;
        public string EXAM_PASSED_2_1_MESSAGE_MAIN_PAGE;
        public string EXAM_PASSED_2_2_MESSAGE_MAIN_PAGE;
        public string EXAM_PASSED_2_3_MESSAGE_MAIN_PAGE;
        public string EXAM_PASSED_WORSE_MESSAGE_MAIN_PAGE;
        /// <summary>
        /// The first, second and third star pages map to 1st_star.html, 2nd_star.html and
        /// 3rd_star.html in the message folder.
        /// </summary>
        public string FIRST_STAR_MESSAGE_MAIN_PAGE;
        public string SECOND_STAR_MESSAGE_MAIN_PAGE;
        public string THIRD_STAR_MESSAGE_MAIN_PAGE;
        public string KNOW_MANUAL_MESSAGE_MAIN_PAGE;
        /// <summary>
        /// The two KNOW_MANUAL tags and REWARD_VIDEO_MESSAGE_BUTTON_TAGID hold bare identifiers
        /// rather than paths, and they get the same value for every language.
        /// </summary>
        public string KNOW_MANUAL_MESSAGE_FREE_TAG;
        public string KNOW_MANUAL_MESSAGE_RATING_TAG;
        public string PRACTICE_PASSED_1_1_MESSAGE_MAIN_PAGE;
        public string PRACTICE_PASSED_1_2_MESSAGE_MAIN_PAGE;
        public string PRACTICE_PASSED_1_3_MESSAGE_MAIN_PAGE;
        public string PRACTICE_PASSED_2_1_MESSAGE_MAIN_PAGE;
        public string PRACTICE_PASSED_2_2_MESSAGE_MAIN_PAGE;
        public string PRACTICE_PASSED_2_3_MESSAGE_MAIN_PAGE;
        public string PRACTICE_PASSED_WORSE_MESSAGE_MAIN_PAGE;
        /// <summary>
        /// Reward-video pages come as numbered steps 0 to 3, plus n-1, n, enough and not-enough
        /// variants. Each is a separate HTML file in the message folder.
        /// </summary>
        public string REWARD_VIDEO_0_MESSAGE_MAIN_PAGE;
        public string REWARD_VIDEO_1_MESSAGE_MAIN_PAGE;
        public string REWARD_VIDEO_2_MESSAGE_MAIN_PAGE;
        public string REWARD_VIDEO_3_MESSAGE_MAIN_PAGE;
        public string REWARD_VIDEO_MESSAGE_BUTTON_TAGID;
        public string REWARD_VIDEO_N_MINUS_1_MESSAGE_MAIN_PAGE;
        public string REWARD_VIDEO_N_MESSAGE_MAIN_PAGE;
        public string REWARD_VIDEO_ENOUGH_MESSAGE_MAIN_PAGE;
        public string REWARD_VIDEO_NOT_ENOUGH_MESSAGE_MAIN_PAGE;

        /// <summary>
        /// Only the first matching language branch runs. Fields that the chosen branch does not
        /// assign keep their default null.
        /// </summary>
        public SMessageboxConst(LanguagesEnum iLanguage, LocalizationConstApplicationTypesEnum iApplicationType)
        {
            if (iLanguage == LanguagesEnum.Russian)
            {
                BUTTON_OK_CAPTION = "ок";
                BUTTON_CANCEL_CAPTION = "отмена";
                BUTTON_BUY_CAPTION = "купить";
                BUTTON_UPDATE_CAPTION = "обновить";
                BUTTON_DONOTASKME_CAPTION = "больше не спрашивать";
                BUTTON_WRITEREVIEW_CAPTION = "написать отзыв";
                BUTTON_REMEMBERLATER_CAPTION = "напомнить позже";
                BUTTON_DELETE_CAPTION = "удалить";
                BUTTON_LESSON_CAPTION = "урок";
                BUTTON_PREMIUM_CAPTION = "премиум";

                // Russian is the only language whose folder depends on the application type:
                // En16ru and En32ru select different folders.
                if (iApplicationType == LocalizationConstApplicationTypesEnum.En16ru)
                {
                    MESSAGE_FOLDER = "russian/common/messages/";
                }
                else if (iApplicationType == LocalizationConstApplicationTypesEnum.En32ru)
                {
                    // With En32ru the same file names are looked up under russian32 instead of
                    // russian, so the two application types share file names but not folders.
                    MESSAGE_FOLDER = "russian32/common/messages/";
                }
            }
            else if (iLanguage == LanguagesEnum.Ukrainian)
            {
                BUTTON_OK_CAPTION = "ок";
                BUTTON_CANCEL_CAPTION = "відміна";
                BUTTON_BUY_CAPTION = "купити";
                BUTTON_UPDATE_CAPTION = "оновити";
                BUTTON_DONOTASKME_CAPTION = "більше не питати";
                BUTTON_WRITEREVIEW_CAPTION = "написати відгук";
                BUTTON_REMEMBERLATER_CAPTION = "нагадати пізніше";
                BUTTON_DELETE_CAPTION = "видалити";
                BUTTON_LESSON_CAPTION = "урок";
                BUTTON_PREMIUM_CAPTION = "премиум";

                // Ukrainian, Spanish and Italian each use a single folder whatever the application
                // type.
                MESSAGE_FOLDER = "ukrainian/common/messages/";
            }
            else if (iLanguage == LanguagesEnum.Spanish)
            {
                BUTTON_OK_CAPTION = "ok";
                BUTTON_CANCEL_CAPTION = "cancelación";
                BUTTON_BUY_CAPTION = "comprar";
                BUTTON_UPDATE_CAPTION = "actualizar";
                BUTTON_DONOTASKME_CAPTION = "no preguntes más";
                BUTTON_WRITEREVIEW_CAPTION = "escribir una opinión";
                BUTTON_REMEMBERLATER_CAPTION = "recordar más tarde";
                BUTTON_DELETE_CAPTION = "eliminar";
                BUTTON_LESSON_CAPTION = "lección";
                BUTTON_PREMIUM_CAPTION = "premium";

                MESSAGE_FOLDER = "spanish/common/messages/";
            }
            else if (iLanguage == LanguagesEnum.Italian)
            {
                BUTTON_OK_CAPTION = "ok";
                BUTTON_CANCEL_CAPTION = "annulla";
                BUTTON_BUY_CAPTION = "comprare";
                BUTTON_UPDATE_CAPTION = "?????";
                BUTTON_DONOTASKME_CAPTION = "?????";
                BUTTON_WRITEREVIEW_CAPTION = "?????";
                BUTTON_REMEMBERLATER_CAPTION = "?????";
                BUTTON_DELETE_CAPTION = "?????";

                MESSAGE_FOLDER = "italian/common/messages/";
            }
            else
            {
                // An unsupported language sets no captions and no folder. If control returns, the
                // path block below still runs with MESSAGE_FOLDER unset.
                CExceptionService.SystemExceptionThrow("Язык не поддерживается", "Язык", iLanguage);
            }

            // This runs after every branch, so it relies on MESSAGE_FOLDER already being set. For
            // example, Spanish gives spanish/common/messages/pp_message.html, and Russian with
            // En32ru gives russian32/common/messages/pp_message.html. If no folder was chosen,
            // such as Russian with any other application type, MESSAGE_FOLDER is null. C#
            // concatenation treats null as empty, which leaves bare names like pp_message.html.
            PRIVACY_POLICY_MAIN_PAGE = MESSAGE_FOLDER + "pp_message.html";
            // Example: Russian with En16ru gives
            // russian/common/messages/dictionary_passed_1.1.html.
            DICTIONARY_PASSED_1_1_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "dictionary_passed_1.1.html";
            DICTIONARY_PASSED_1_2_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "dictionary_passed_1.2.html";
            DICTIONARY_PASSED_1_3_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "dictionary_passed_1.3.html";
            DICTIONARY_PASSED_2_1_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "dictionary_passed_2.1.html";
            DICTIONARY_PASSED_2_2_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "dictionary_passed_2.2.html";
            DICTIONARY_PASSED_2_3_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "dictionary_passed_2.3.html";
            DICTIONARY_PASSED_WORSE_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "dictionary_passed_worse.html";
            EXAM_NOT_AVAILABLE_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "exam_not_available.html";
            EXAM_PASSED_1_1_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "exam_passed_1.1.html";
            EXAM_PASSED_1_2_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "exam_passed_1.2.html";
            EXAM_PASSED_1_3_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "exam_passed_1.3.html";
            EXAM_PASSED_2_1_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "exam_passed_2.1.html";
            EXAM_PASSED_2_2_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "exam_passed_2.2.html";
            EXAM_PASSED_2_3_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "exam_passed_2.3.html";
            EXAM_PASSED_WORSE_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "exam_passed_worse.html";
            FIRST_STAR_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "1st_star.html";
            SECOND_STAR_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "2nd_star.html";
            THIRD_STAR_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "3rd_star.html";
            KNOW_MANUAL_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "know_manual.html";
            // Not prefixed with the folder, so it is the same word in every language and for every
            // application type.
            KNOW_MANUAL_MESSAGE_FREE_TAG = "free";
            KNOW_MANUAL_MESSAGE_RATING_TAG = "rating";
            PRACTICE_PASSED_1_1_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "practice_passed_1.1.html";
            PRACTICE_PASSED_1_2_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "practice_passed_1.2.html";
            PRACTICE_PASSED_1_3_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "practice_passed_1.3.html";
            PRACTICE_PASSED_2_1_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "practice_passed_2.1.html";
            PRACTICE_PASSED_2_2_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "practice_passed_2.2.html";
            PRACTICE_PASSED_2_3_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "practice_passed_2.3.html";
            PRACTICE_PASSED_WORSE_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "practice_passed_worse.html";
            REWARD_VIDEO_0_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "reward_video_0.html";
            REWARD_VIDEO_1_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "reward_video_1.html";
            REWARD_VIDEO_2_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "reward_video_2.html";
            REWARD_VIDEO_3_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "reward_video_3.html";
            // Another bare identifier rather than a path, set outside the language branches like
            // the two KNOW_MANUAL tags.
            REWARD_VIDEO_MESSAGE_BUTTON_TAGID = "reward_video";
            // The n-1 and n file names contain a hyphen and a literal letter n; no number is
            // substituted into them here.
            REWARD_VIDEO_N_MINUS_1_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "reward_video_n-1.html";
            REWARD_VIDEO_N_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "reward_video_n.html";
            REWARD_VIDEO_ENOUGH_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "reward_video_enough.html";
            REWARD_VIDEO_NOT_ENOUGH_MESSAGE_MAIN_PAGE = MESSAGE_FOLDER + "reward_video_not_enough.html";
        }
    }
}
