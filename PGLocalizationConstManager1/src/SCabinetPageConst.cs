/*
 * Supplies the personal cabinet page caption and three update-prompt texts, set once by the
 * constructor for the chosen language. The three message fields are sentence prefixes that end
 * with a space, so a value appended after them, such as the version the text refers to, reads as
 * part of the sentence. Every supported branch assigns all four fields. An unsupported language is
 * passed to CExceptionService.SystemExceptionThrow.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{
    public class SCabinetPageConst
    {
        public string         PAGE_CAPTION;

        /// <summary>
        /// The three MESSAGEBOX texts rise in urgency: a plain update notice, a strong
        /// recommendation for a very old version, and a warning about a version whose critical
        /// error can lose the user's progress. Which one is shown is decided outside this class.
        /// </summary>
        public string         MESSAGEBOX_DESCRIPTION_UPDATEAVAILABLE;
        public string         MESSAGEBOX_DESCRIPTION_OLDESTVERSION_UPDATEAVAILABLE;
        public string         MESSAGEBOX_DESCRIPTION_CRITICALVERSION_UPDATEAVAILABLE;

        /// <summary>
        /// Picks a branch through a chain of equality tests on iLanguage; their order does not
        /// matter because each value matches at most one branch.
        /// </summary>
        public SCabinetPageConst(LanguagesEnum iLanguage)
        {
            if (iLanguage == LanguagesEnum.Russian)
            {
                // Page captions are stored already in capitals; no case conversion happens here.
                PAGE_CAPTION                                    = "ЛИЧНЫЙ КАБИНЕТ";

                // Keep the trailing space when editing these texts; without it, the value appended
                // by the caller would run straight into the last word.
                MESSAGEBOX_DESCRIPTION_UPDATEAVAILABLE = "Доступно обновление приложения до версии ";
                MESSAGEBOX_DESCRIPTION_OLDESTVERSION_UPDATEAVAILABLE = "У Вас установлена очень старая версия приложения. Мы постоянно работаем над исправлением ошибок и добавляем новую функциональность. Для избежания некорректной работы приложения настоятельно рекомендуем Вам обновить приложение. Последняя версия приложения ";
                MESSAGEBOX_DESCRIPTION_CRITICALVERSION_UPDATEAVAILABLE = "У Вас установлена версия приложения, содержащая критическую ошибку. Эта ошибка может привести к потере ваших достижений. Для избежания проблем Вам нужно обновить приложение в магазине приложений. Приносим извинения за доставленные неудобства. Последняя версия приложения ";
            }
            else if (iLanguage == LanguagesEnum.Ukrainian)
            {
                PAGE_CAPTION                                    = "ОСОБИСТИЙ КАБІНЕТ";

                MESSAGEBOX_DESCRIPTION_UPDATEAVAILABLE = "Доступно оновлення додатка до версії ";
                MESSAGEBOX_DESCRIPTION_OLDESTVERSION_UPDATEAVAILABLE = "У Вас встановлена дуже стара версія програми. Ми постійно працюємо над виправленням помилок і додаємо нову функціональність. Для уникнення некоректної роботи програми настійно рекомендуємо Вам оновити програму. Остання версія програми ";
                MESSAGEBOX_DESCRIPTION_CRITICALVERSION_UPDATEAVAILABLE = "У Вас встановлена версія програми, яка містить критичну помилку. Ця помилка може призвести до втрати ваших досягнень. Для уникнення проблем Вам потрібно оновити додаток в магазині додатків. Приносимо вибачення за доставлені незручності. Остання версія програми ";
            }
            else if (iLanguage == LanguagesEnum.Spanish)
            {
                PAGE_CAPTION                                    = "ÁREA DE USUARIOS";

                MESSAGEBOX_DESCRIPTION_UPDATEAVAILABLE = "Puede actualizar la aplicación a la versión ";
                MESSAGEBOX_DESCRIPTION_OLDESTVERSION_UPDATEAVAILABLE = "Se establece una versión muy antigua de la aplicación. Estamos trabajando constantemente para solucionar errores y agregar nueva funcionalidad. Para evitar el funcionamiento incorrecto de la aplicación, recomendamos encarecidamente que actualice la aplicación. La última versión de la aplicación es ";
                MESSAGEBOX_DESCRIPTION_CRITICALVERSION_UPDATEAVAILABLE = "Se establece una versión de la aplicación que contiene un error crítico. Este error puede llevar a la pérdida de sus logros. Para evitar problemas, es necesario actualizar la tienda de aplicaciones. Nos disculpamos por las molestias. La última versión de la aplicación es ";
            }
            else if (iLanguage == LanguagesEnum.Italian)
            {
                PAGE_CAPTION                                    = "???";

                MESSAGEBOX_DESCRIPTION_UPDATEAVAILABLE = "???";
                MESSAGEBOX_DESCRIPTION_OLDESTVERSION_UPDATEAVAILABLE = "???";
                MESSAGEBOX_DESCRIPTION_CRITICALVERSION_UPDATEAVAILABLE = "???";
            }
            else
                CExceptionService.SystemExceptionThrow("Язык не поддерживается", "Язык", iLanguage);
        }
    }
}
