/*
 * Provides the default user name, the course titles and a long message-box text for one interface
 * language. The constructor compares the LanguagesEnum argument with Russian, Ukrainian, Spanish
 * and Italian, assigns the fields from the first match and passes any other value to
 * CExceptionService.SystemExceptionThrow. The System namespace is imported only for
 * Environment.NewLine, which separates the lines of the message text.
 */
using System;
using GalroRio;

namespace PGLocalizationConstManager1
{
    public class SPolyglotLogicConst
    {
        /// <summary>
        /// User Constants
        /// </summary>
        public string USER_DEFAULT_NAME;

        /// <summary>
        /// Polyglot Constants
        /// </summary>
        public string APPLICATION_NAME;
        /// <summary>
        /// Every language branch sets this field together with APPLICATION_NAME, and the values of
        /// both are lowercase course titles.
        /// </summary>
        public string EXTENDED_APPLICATION_NAME;
        public string APPLICATION_NAME_GALMEVAN;

        /// <summary>
        /// MessageBox Messages
        /// </summary>
        public string MESSAGEBOX_SWITCH_TO_FULL_MESSAGE;

        /// <summary>
        /// Only the first matching branch runs, because the checks form an else-if chain. No field
        /// is read while the others are being assigned, so the order of assignments inside a branch
        /// does not matter.
        /// </summary>
        public SPolyglotLogicConst(LanguagesEnum iLanguage)
        {
            if (iLanguage == LanguagesEnum.Russian)
            {
                USER_DEFAULT_NAME = "Пользователь";

                APPLICATION_NAME = "базовый курс";
                APPLICATION_NAME_GALMEVAN = "комплексный курс";
                EXTENDED_APPLICATION_NAME = "продвинутый курс";

                // The message is built by concatenating four pieces with Environment.NewLine
                // between them. The line breaks therefore follow the running platform: "\r\n" on
                // Windows and "\n" on Unix-like systems.
                MESSAGEBOX_SWITCH_TO_FULL_MESSAGE = "Благодарим вас за использование ознакомительной версии приложения. Начиная с этого обновления, вам бесплатно предоставлена коммерческая версия учебных материалов. Заходите в нашу группу ВКонтакте" + Environment.NewLine + "http://vk.com/examplegroup" + Environment.NewLine + "Будем общаться. =)" + Environment.NewLine + "Желаем удачи в изучении английского языка.";
            }
            else if (iLanguage == LanguagesEnum.Ukrainian)
            {
                USER_DEFAULT_NAME = "Користувач";

                APPLICATION_NAME = "базовий курс";
                EXTENDED_APPLICATION_NAME = "просунутий курс";

                MESSAGEBOX_SWITCH_TO_FULL_MESSAGE = "Дякуємо вам за використання ознайомлюючої версії додатку. Починаючи з цього відновлення, вам безкоштовно представлена комерційна версія навчальних матеріалів. Заходьте в нашу групу Вконтакті" + Environment.NewLine + "http://vk.com/examplegroup" + Environment.NewLine + "Будемо спілкуватися. =)" + Environment.NewLine + "Бажаємо удачі у вивченні англійської мови.";
            }
            else if (iLanguage == LanguagesEnum.Spanish)
            {
                USER_DEFAULT_NAME = "Usuario";

                APPLICATION_NAME = "curso básico";
                EXTENDED_APPLICATION_NAME = "curso avanzado";

                MESSAGEBOX_SWITCH_TO_FULL_MESSAGE = "Gracias por usar la versión de evaluación de la aplicación. A partir de esta actualización, recibirá una versión comercial gratuita de los materiales de capacitación. Ven a nuestro grupo VKontakte" + Environment.NewLine + "http://vk.com/examplegroup" + Environment.NewLine + "Estamos en contacto. =)" + Environment.NewLine + "Buena suerte en aprender inglés.";
            }
            else if (iLanguage == LanguagesEnum.Italian)
            {
                USER_DEFAULT_NAME = "Utente";

                APPLICATION_NAME = "corso base";
                EXTENDED_APPLICATION_NAME = "???";

                MESSAGEBOX_SWITCH_TO_FULL_MESSAGE = "?????";

            }
            else
                CExceptionService.SystemExceptionThrow("Язык не поддерживается", "Язык", iLanguage);

        }

    }
}
