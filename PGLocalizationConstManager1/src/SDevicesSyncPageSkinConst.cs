/*
 * Supplies the on-screen captions for the device synchronization page layout in one of four
 * languages, picked by a chain of language checks in the constructor. Each supported branch fills
 * all four caption fields. An unsupported language goes to CExceptionService.SystemExceptionThrow
 * and leaves the fields unassigned.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{
    public class SDevicesSyncPageSkinConst
    {
        /// <summary>
        /// Explains the two-step flow: obtain a code on one device, then type it on the other.
        /// </summary>
        public string DESCRIPTION_CAPTION;
        /// <summary>
        /// Label next to a code the user must carry over to the other device.
        /// </summary>
        public string OTHERCODE_CAPTION;
        /// <summary>
        /// This instruction quotes the sync button by name, and in every translated branch the
        /// quoted word equals SYNCBUTTON_CAPTION. A wording change to one needs the same change in
        /// the other.
        /// </summary>
        public string MYCODE_CAPTION;
        public string SYNCBUTTON_CAPTION;

        /// <summary>
        /// The first matching language branch assigns all four captions; nothing else in the
        /// constructor touches them.
        /// </summary>
        public SDevicesSyncPageSkinConst(LanguagesEnum iLanguage)
        {
            if (iLanguage == LanguagesEnum.Russian)
            {
                DESCRIPTION_CAPTION = "Для синхронизации устройств нужно на одном устройстве получить код, а на другом устройстве ввести его.";
                OTHERCODE_CAPTION = "Введите этот код на другом устройстве";
                MYCODE_CAPTION = "Введите код, полученный на другом устройстве и нажмите кнопку 'Синхронизировать'";
                SYNCBUTTON_CAPTION = "Синхронизировать";
            }
            else if (iLanguage == LanguagesEnum.Ukrainian)
            {
                DESCRIPTION_CAPTION = "Для синхронізації пристроїв необхідно на одному пристрої отримати код, а на другому пристрої ввести його.";
                OTHERCODE_CAPTION = "Введіть цей код на іншому пристрої";
                MYCODE_CAPTION = "Введіть код, отриманий на іншому пристрої і нажміть кнопку 'Синхронізувати'";
                SYNCBUTTON_CAPTION = "Синхронізувати";
            }
            else if (iLanguage == LanguagesEnum.Spanish)
            {
                DESCRIPTION_CAPTION = "Para sincronizar dispositivos, necesita obtener un código en un dispositivo e ingresarlo en el otro dispositivo.";
                OTHERCODE_CAPTION = "Introduzca este código en otro dispositivo";
                MYCODE_CAPTION = "Introduzca el código recibido en otro dispositivo y haga clic en 'Sincronizar'";
                SYNCBUTTON_CAPTION = "Sincronizar";
            }
            else if (iLanguage == LanguagesEnum.Italian)
            {
                DESCRIPTION_CAPTION = "???";
                OTHERCODE_CAPTION = "???";
                MYCODE_CAPTION = "???";
                SYNCBUTTON_CAPTION = "???";
            }
            else
            {
                // No caption is assigned for other languages, so if this call returns the fields
                // are still null.
                CExceptionService.SystemExceptionThrow("Язык не поддерживается", "Язык", iLanguage);
            }
        }
    }
}
