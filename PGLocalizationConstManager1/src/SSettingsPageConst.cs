/*
 * Holds the settings page name, the labels of its information items and the about-message caption
 * for one interface language. The constructor chooses a branch from the LanguagesEnum argument and
 * assigns all ten public fields there. A language outside Russian, Ukrainian, Spanish and Italian
 * is passed to CExceptionService.SystemExceptionThrow.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{
    public class SSettingsPageConst
    {
        /// <summary>
        /// The value is lowercase in every branch, like the lesson and course names in the other
        /// constant classes.
        /// </summary>
        public string SETTINGS_NAME;

        /// <summary>
        /// Some labels end in a colon and some do not. In the Russian, Ukrainian and Spanish
        /// branches, the version, user ID, IP address and current date labels end with ":", while
        /// the device ID, memory, user and default user labels do not, so any value shown after
        /// them needs its own separator.
        /// </summary>
        public string INFOITEM_VERSION;
        public string INFOITEM_DEVICEID;
        public string INFOITEM_USERID;
        public string INFOITEM_CURRENTIP;
        public string INFOITEM_CURRENTDATE;
        public string INFOITEM_MEMORY;
        public string INFOITEM_USER;
        /// <summary>
        /// This label is for a user who is not authorised, as the values show; for example, the
        /// Spanish value is "Usuario no autorizado".
        /// </summary>
        public string INFOITEM_DEFAULTUSER;

        public string MESSAGE_ABOUT_CAPTION;

        /// <summary>
        /// The branches are tested in order and only the first match runs. If SystemExceptionThrow
        /// returns for another language, every field stays null.
        /// </summary>
        public SSettingsPageConst(LanguagesEnum iLanguage)
        {
            if (iLanguage == LanguagesEnum.Russian)
            {
                SETTINGS_NAME = "настройки";

                INFOITEM_VERSION = "Версия приложения:";
                INFOITEM_DEVICEID = "Идентификатор устройства";
                INFOITEM_USERID = "Идентификатор пользователя:";
                INFOITEM_CURRENTIP = "IP-адрес:";
                INFOITEM_CURRENTDATE = "Текущая дата:";
                INFOITEM_MEMORY = "Использованная память";
                INFOITEM_USER = "Пользователь";
                INFOITEM_DEFAULTUSER = "Неавторизованный пользователь";

                MESSAGE_ABOUT_CAPTION = "О приложении";
            }
            else if (iLanguage == LanguagesEnum.Ukrainian)
            {
                SETTINGS_NAME = "настройки";

                INFOITEM_VERSION = "Версія додатку:";
                INFOITEM_DEVICEID = "Ідентифікатор пристрою";
                INFOITEM_USERID = "Ідентифікатор користувача:";
                INFOITEM_CURRENTIP = "IP-адреса:";
                INFOITEM_CURRENTDATE = "Поточна дата:";
                INFOITEM_MEMORY = "Використана пам'ять";
                INFOITEM_USER = "Користувач";
                INFOITEM_DEFAULTUSER = "Неавторизований користувач";

                MESSAGE_ABOUT_CAPTION = "Про програму";
            }
            else if (iLanguage == LanguagesEnum.Spanish)
            {
                SETTINGS_NAME = "configuraciones";

                INFOITEM_VERSION = "Versión de la aplicación:";
                INFOITEM_DEVICEID = "Identificación del dispositivo";
                INFOITEM_USERID = "ID de usuario:";
                INFOITEM_CURRENTIP = "Dirección IP:";
                INFOITEM_CURRENTDATE = "Fecha actual:";
                INFOITEM_MEMORY = "Memoria utilizada";
                INFOITEM_USER = "Usuario";
                INFOITEM_DEFAULTUSER = "Usuario no autorizado";

                MESSAGE_ABOUT_CAPTION = "Sobre la aplicación";
            }
            else if (iLanguage == LanguagesEnum.Italian)
            {
                SETTINGS_NAME = "impostazioni";

                // The Italian branch assigns the fields in a different order from the other
                // branches. This has no effect, because no field reads another.
                INFOITEM_VERSION = "???";
                INFOITEM_DEVICEID = "???";
                INFOITEM_MEMORY = "???";
                INFOITEM_USER = "???";
                INFOITEM_USERID = "???";
                INFOITEM_CURRENTIP = "???";
                INFOITEM_CURRENTDATE = "???";
                INFOITEM_DEFAULTUSER = "???";
                MESSAGE_ABOUT_CAPTION = "???";
            }
            else
                CExceptionService.SystemExceptionThrow("Язык не поддерживается", "Язык", iLanguage);

        }

    }
}
