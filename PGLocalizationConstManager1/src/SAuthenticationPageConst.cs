/*
 * Holds the authentication page texts as public string fields, filled once by the constructor for
 * the language passed in. Callers create one instance per language and read the fields directly.
 * Each of the four supported language branches assigns all thirteen fields. Any other language
 * value goes to CExceptionService.SystemExceptionThrow instead of assigning them.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{
    public class SAuthenticationPageConst
    {
        /// <summary>
        /// CAPTION and AUTHENTICATION_CAPTION get identical text in every branch, so changing that
        /// wording means editing both fields in each language.
        /// </summary>
        public string         CAPTION;
        public string         AUTHENTICATION_CAPTION;
        /// <summary>
        /// One label per external sign-in option. The GOOGLE, FACEBOOK, MICROSOFT and APPLE fields
        /// hold the same text in all four branches, while the remaining labels vary by language.
        /// </summary>
        public string         EXTERNAL_AUTHENTICATION_GOOGLE;
        public string         EXTERNAL_AUTHENTICATION_FACEBOOK;
        public string         EXTERNAL_AUTHENTICATION_VK;
        public string         EXTERNAL_AUTHENTICATION_MICROSOFT;
        public string         EXTERNAL_AUTHENTICATION_OK;
        public string         EXTERNAL_AUTHENTICATION_YANDEX;
        public string         EXTERNAL_AUTHENTICATION_MAILRU;
        public string         EXTERNAL_AUTHENTICATION_APPLE;
        /// <summary>
        /// Unlike most provider labels, the label for the application's own sign-in option is
        /// translated in every branch.
        /// </summary>
        public string         INTERNAL_AUTHENTICATION;

        /// <summary>
        /// These two fields are full-sentence messages with no placeholders to fill in, so they can
        /// be shown as they are.
        /// </summary>
        public string         EXTERNAL_AUTHENTICATION_FAILED;
        public string         EXTERNAL_AUTHENTICATION_INACTIVE;

        /// <summary>
        /// Compares iLanguage with each supported LanguagesEnum value in turn; a value matches at
        /// most one test, so exactly one branch assigns the fields.
        /// </summary>
        public SAuthenticationPageConst(LanguagesEnum iLanguage)
        {
            if (iLanguage == LanguagesEnum.Russian)
            {
                CAPTION                         = "авторизация";

                AUTHENTICATION_CAPTION          = "авторизация";

                EXTERNAL_AUTHENTICATION_GOOGLE  = "Google";
                EXTERNAL_AUTHENTICATION_FACEBOOK= "Facebook";
                EXTERNAL_AUTHENTICATION_VK      = "ВКонтакте";
                EXTERNAL_AUTHENTICATION_MICROSOFT="Microsoft";
                EXTERNAL_AUTHENTICATION_OK      = "Одноклассники";
                EXTERNAL_AUTHENTICATION_YANDEX  = "Яндекс";
                EXTERNAL_AUTHENTICATION_MAILRU  = "Mail.ru";
                EXTERNAL_AUTHENTICATION_APPLE  = "Apple";
                INTERNAL_AUTHENTICATION         = "Полиглот";
                EXTERNAL_AUTHENTICATION_FAILED  = "В процессе аутентификации произошла ошибка. Пожалуйста, убедитесь в наличии доступа к интернету и попробуйте снова.";
                EXTERNAL_AUTHENTICATION_INACTIVE= "Аутентификация для данного пользователя заблокирована. Пожалуйста, обратитесь к администрации приложения.";
            }
            else if (iLanguage == LanguagesEnum.Ukrainian)
            {
                CAPTION                         = "авторизація";

                AUTHENTICATION_CAPTION          = "авторизація";

                EXTERNAL_AUTHENTICATION_GOOGLE  = "Google";
                EXTERNAL_AUTHENTICATION_FACEBOOK= "Facebook";
                EXTERNAL_AUTHENTICATION_VK      = "Вконтакті";
                EXTERNAL_AUTHENTICATION_MICROSOFT="Microsoft";
                EXTERNAL_AUTHENTICATION_OK      = "Однокласники";
                EXTERNAL_AUTHENTICATION_YANDEX  = "Яндекс";
                EXTERNAL_AUTHENTICATION_MAILRU  = "Mail.ru";
                EXTERNAL_AUTHENTICATION_APPLE  = "Apple";
                INTERNAL_AUTHENTICATION         = "Поліглот";
                EXTERNAL_AUTHENTICATION_FAILED  = "У процесі аутентифікації сталася помилка. Будь ласка, переконайтеся в наявності доступу до інтернету і спробуйте знову.";
                EXTERNAL_AUTHENTICATION_INACTIVE= "Аутентифікація для даного користувача заблокована. Будь ласка, зверніться до адміністрації додатки.";
            }
            else if (iLanguage == LanguagesEnum.Spanish)
            {
                CAPTION                         = "autorización";

                AUTHENTICATION_CAPTION          = "autorización";

                EXTERNAL_AUTHENTICATION_GOOGLE  = "Google";
                EXTERNAL_AUTHENTICATION_FACEBOOK= "Facebook";
                EXTERNAL_AUTHENTICATION_VK      = "";
                EXTERNAL_AUTHENTICATION_MICROSOFT="Microsoft";
                EXTERNAL_AUTHENTICATION_OK      = "";
                EXTERNAL_AUTHENTICATION_YANDEX  = "";
                EXTERNAL_AUTHENTICATION_MAILRU  = "";
                EXTERNAL_AUTHENTICATION_APPLE  = "Apple";
                INTERNAL_AUTHENTICATION         = "Políglota";
                EXTERNAL_AUTHENTICATION_FAILED  = "E produjo un error al autenticar. Asegúrate de tener acceso a Internet y vuelve a intentarlo.";
                EXTERNAL_AUTHENTICATION_INACTIVE= "La autenticación para este usuario está bloqueada. Por favor, póngase en contacto con la administración de la aplicación.";
            }
            else if (iLanguage == LanguagesEnum.Italian)
            {
                CAPTION                         = "???";

                AUTHENTICATION_CAPTION          = "???";

                EXTERNAL_AUTHENTICATION_GOOGLE  = "Google";
                EXTERNAL_AUTHENTICATION_FACEBOOK= "Facebook";
                EXTERNAL_AUTHENTICATION_VK      = "???";
                EXTERNAL_AUTHENTICATION_MICROSOFT="Microsoft";
                EXTERNAL_AUTHENTICATION_OK      = "???";
                EXTERNAL_AUTHENTICATION_YANDEX  = "Yandex";
                EXTERNAL_AUTHENTICATION_MAILRU  = "Mail.ru";
                EXTERNAL_AUTHENTICATION_APPLE  = "Apple";
                INTERNAL_AUTHENTICATION         = "???";
                EXTERNAL_AUTHENTICATION_FAILED  = "???";
                EXTERNAL_AUTHENTICATION_INACTIVE= "???";
            }
            else
                CExceptionService.SystemExceptionThrow("Язык не поддерживается", "Язык", iLanguage);
        }
    }
}
