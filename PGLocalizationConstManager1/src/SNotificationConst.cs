/*
 * Gives the display names of two notification channels in the chosen language: an ordinary
 * reminder channel and a promotional one. The constructor sets both fields in each supported
 * branch and hands any other language to CExceptionService.SystemExceptionThrow.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{
    public class SNotificationConst
    {
        public string NOTIFICATION_CHANNEL_SIMPLE_NAME;
        public string NOTIFICATION_CHANNEL_PROMO_NAME;

        public SNotificationConst(LanguagesEnum iLanguage)
        {
            if (iLanguage == LanguagesEnum.Russian)
            {
                // Both values are user-facing names only; nothing here ties them to any channel
                // identifier.
                NOTIFICATION_CHANNEL_SIMPLE_NAME = "Напоминания";
                NOTIFICATION_CHANNEL_PROMO_NAME = "Рекламные акции";
            }
            else if (iLanguage == LanguagesEnum.Ukrainian)
            {
                NOTIFICATION_CHANNEL_SIMPLE_NAME = "Нагадування";
                NOTIFICATION_CHANNEL_PROMO_NAME = "Рекламні акції";
            }
            else if (iLanguage == LanguagesEnum.Spanish)
            {
                NOTIFICATION_CHANNEL_SIMPLE_NAME = "Recordatorios";
                NOTIFICATION_CHANNEL_PROMO_NAME = "Promociones";
            }
            else if (iLanguage == LanguagesEnum.Italian)
            {
                NOTIFICATION_CHANNEL_SIMPLE_NAME = "???";
                NOTIFICATION_CHANNEL_PROMO_NAME = "???";
            }
            else
                CExceptionService.SystemExceptionThrow("Язык не поддерживается", "Язык", iLanguage);
        }
    }
}
