/*
 * Collects the purchase page texts: captions, buttons, discount-code placeholders, product and
 * full-version descriptions, promo-code result messages and the ad-supported option. Unlike the
 * other page classes, the constructor selects the language with a switch. Only Russian, Spanish
 * and Ukrainian have cases; Italian and any other value fall to the default, which calls
 * CExceptionService.SystemExceptionThrow. Each of the three cases assigns all 23 fields, in
 * differing order. The order does not matter because no field is computed from another.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{
    public class SPurchasePageConst
    {
        public string         CAPTION;
        /// <summary>
        /// Fields ending in 4 hold alternate upper-case wordings of their base fields. For example,
        /// BUTTON_PURCHASE is "Купить" while BUTTON_PURCHASE4 is "ОПЛАТИТЬ КУРС". Both sets are
        /// filled in every case.
        /// </summary>
        public string 	      CAPTION4;
        public string         CAPTION_PROMO_ACTION;
        public string         BUTTON_PURCHASE;
        public string         BUTTON_PURCHASE4;
        public string         BUTTON_DISCOUNT_CODE_CHECK;
        public string         BUTTON_DISCOUNT_CODE_CHECK4;
        /// <summary>
        /// For Russian and Ukrainian the two placeholders differ only in letter case; Spanish uses
        /// the same text for both.
        /// </summary>
        public string         INPUT_DISCOUNT_CODE_PLACEHOLDER;
        public string         INPUT_DISCOUNT_CODE_PLACEHOLDER_2;
        public string         FULL_VERSION_CAPTION;
        public string         FULL_VERSION_DESCRIPTION;
        public string         DESCRIPTION_PRICE;
        public string         PRODUCT_NAME_CAPTION;
        public string         PRODUCT_DESCRIPTION_CAPTION;

        /// <summary>
        /// One message per promo-code check outcome: expired, not yet started, not found, paused,
        /// user limit reached, unsupported, and owned by the current user. Matching an outcome to
        /// its field happens outside this class.
        /// </summary>
        public string         MESSAGEBOX_DESCRIPTION_PROMOCODE_GREAT_ENDDATE;
        public string         MESSAGEBOX_DESCRIPTION_PROMOCODE_LESS_BEGINDATE;
        public string         MESSAGEBOX_DESCRIPTION_PROMOCODE_NOTFOUND;
        public string         MESSAGEBOX_DESCRIPTION_PROMOCODE_PAUSE;
        public string         MESSAGEBOX_DESCRIPTION_PROMOCODE_REACH_CONSUMERS_MAXCOUNT;
        public string         MESSAGEBOX_DESCRIPTION_PROMOCODE_NOTSUPPORT;
        public string         MESSAGEBOX_DESCRIPTION_PROMOCODE_YOU_ARE_OWNER;

        /// <summary>
        /// These two fields pair a label with its price text for the ad-supported option, whose
        /// price is given as the word for free rather than a number.
        /// </summary>
        public string         PURCHASE_FOR_VIEWAD;
        public string         PURCHASE_FOR_VIEWAD_PRICE;

        public SPurchasePageConst(LanguagesEnum iLanguage)
        {
            // Each case ends with break, because C# does not let control fall from one non-empty
            // case into the next.
            switch (iLanguage)
            {
            case LanguagesEnum.Russian:
                CAPTION                             = "Покупка";
                CAPTION4 			   	= "СУПЕРПРЕДЛОЖЕНИЕ";
                CAPTION_PROMO_ACTION                = "Акция!";
                BUTTON_PURCHASE                     = "Купить";
                BUTTON_PURCHASE4   			= "ОПЛАТИТЬ КУРС";
                BUTTON_DISCOUNT_CODE_CHECK          = "OK";
                BUTTON_DISCOUNT_CODE_CHECK4         = "ПРИМЕНИТЬ КОД";
                INPUT_DISCOUNT_CODE_PLACEHOLDER     = "КОД НА СКИДКУ";
                INPUT_DISCOUNT_CODE_PLACEHOLDER_2   = "Код на скидку";
                DESCRIPTION_PRICE                   = "Цена";
                PRODUCT_NAME_CAPTION                = "Название продукта";
                PRODUCT_DESCRIPTION_CAPTION         = "Описание продукта";
                FULL_VERSION_CAPTION                = "Полная версия приложения";
                FULL_VERSION_DESCRIPTION            = "В полной версии отключена реклама, доступны все уроки и экзамен.";

                MESSAGEBOX_DESCRIPTION_PROMOCODE_GREAT_ENDDATE = "Время действия промо-кода истекло.";
                MESSAGEBOX_DESCRIPTION_PROMOCODE_LESS_BEGINDATE = "Время действия промо-кода еще не началось.";
                MESSAGEBOX_DESCRIPTION_PROMOCODE_NOTFOUND = "Промо-код не найден.";
                MESSAGEBOX_DESCRIPTION_PROMOCODE_PAUSE = "Действие промо-кода приостановлено.";
                MESSAGEBOX_DESCRIPTION_PROMOCODE_REACH_CONSUMERS_MAXCOUNT = "Количество потребителей промо-кода исчерпано.";
                MESSAGEBOX_DESCRIPTION_PROMOCODE_NOTSUPPORT = "Промо-код не поддерживается.";
                MESSAGEBOX_DESCRIPTION_PROMOCODE_YOU_ARE_OWNER = "Этот промо-код принадлежит вам. Нельзя воспользоваться собственным промо-кодом.";

                PURCHASE_FOR_VIEWAD = "С рекламой";
                PURCHASE_FOR_VIEWAD_PRICE = "Бесплатно";
                break;

            // Spanish sets PRODUCT_DESCRIPTION_CAPTION and the two FULL_VERSION texts last, after
            // the ad-supported texts; all 23 fields are still assigned before break.
            case LanguagesEnum.Spanish:
                CAPTION                             = "Comprar";
                CAPTION4 			   	= "SUPERPRICE";
                CAPTION_PROMO_ACTION                = "¡Promoción!";
                BUTTON_PURCHASE                     = "Comprar ahora";
                BUTTON_PURCHASE4   			= "PAGAR EL CURSO";
                BUTTON_DISCOUNT_CODE_CHECK          = "Aceptar";
                BUTTON_DISCOUNT_CODE_CHECK4         = "APLICA CÓDIGO";
                INPUT_DISCOUNT_CODE_PLACEHOLDER     = "Código de descuento";
                INPUT_DISCOUNT_CODE_PLACEHOLDER_2   = "Código de descuento";
                DESCRIPTION_PRICE                   = "Precio";
                PRODUCT_NAME_CAPTION                = "Nombre del producto";

                MESSAGEBOX_DESCRIPTION_PROMOCODE_GREAT_ENDDATE = "El código promocional ha caducado.";
                MESSAGEBOX_DESCRIPTION_PROMOCODE_LESS_BEGINDATE = "La duración de un código promocional aún no ha comenzado.";
                MESSAGEBOX_DESCRIPTION_PROMOCODE_NOTFOUND = "Código promocional no se encuentra.";
                MESSAGEBOX_DESCRIPTION_PROMOCODE_PAUSE = "El código promocional se suspendió.";
                MESSAGEBOX_DESCRIPTION_PROMOCODE_REACH_CONSUMERS_MAXCOUNT = "El número de usuarios del código de promoción se ha agotado.";
                MESSAGEBOX_DESCRIPTION_PROMOCODE_NOTSUPPORT = "El código promocional no es compatible.";
                MESSAGEBOX_DESCRIPTION_PROMOCODE_YOU_ARE_OWNER = "Este código de promoción le pertenece a usted. No puede utilizar su propio código promocional.";

                PURCHASE_FOR_VIEWAD = "Con publicidad";
                PURCHASE_FOR_VIEWAD_PRICE = "Gratis";
                PRODUCT_DESCRIPTION_CAPTION         = "Descripción del producto";
                FULL_VERSION_DESCRIPTION            = "En la versión completa, los anuncios están deshabilitados, todas las lecciones y el examen están disponibles.";
                FULL_VERSION_CAPTION                = "Versión completa de la aplicación";

                break;

            case LanguagesEnum.Ukrainian:
                CAPTION                             = "Покупка";
                CAPTION4 			   	= "СУПЕРПРОПОЗИЦIЯ";
                CAPTION_PROMO_ACTION                = "Акція!";
                BUTTON_PURCHASE                     = "Купити";
                BUTTON_PURCHASE4   			= "ОПЛАТИТИ КУРС";
                BUTTON_DISCOUNT_CODE_CHECK          = "OK";
                BUTTON_DISCOUNT_CODE_CHECK4         = "ЗАСТОСУВАТИ КОД";
                INPUT_DISCOUNT_CODE_PLACEHOLDER     = "КОД НА ЗНИЖКУ";
                INPUT_DISCOUNT_CODE_PLACEHOLDER_2   = "Код на знижку";
                DESCRIPTION_PRICE                   = "Ціна";
                PRODUCT_NAME_CAPTION                = "Назва продукту";
                PRODUCT_DESCRIPTION_CAPTION         = "Опис продукту";
                FULL_VERSION_DESCRIPTION            = "У повній версії відключена реклама, доступні всі уроки і іспит.";
                FULL_VERSION_CAPTION                = "Повна версія програми";

                MESSAGEBOX_DESCRIPTION_PROMOCODE_GREAT_ENDDATE = "Час дії промо-коду минув.";
                MESSAGEBOX_DESCRIPTION_PROMOCODE_LESS_BEGINDATE = "Час дії промо-коду ще не почалося.";
                MESSAGEBOX_DESCRIPTION_PROMOCODE_NOTFOUND = "Промо-код не знайдений.";
                MESSAGEBOX_DESCRIPTION_PROMOCODE_PAUSE = "Дія промокодом призупинено.";
                MESSAGEBOX_DESCRIPTION_PROMOCODE_REACH_CONSUMERS_MAXCOUNT = "Кількість споживачів промо-коду вичерпано.";
                MESSAGEBOX_DESCRIPTION_PROMOCODE_NOTSUPPORT = "Промо-код не підтримується.";
                MESSAGEBOX_DESCRIPTION_PROMOCODE_YOU_ARE_OWNER = "Цей промо-код належить вам. Не можна скористатися власним промо-кодом.";

                PURCHASE_FOR_VIEWAD = "З рекламою";
                PURCHASE_FOR_VIEWAD_PRICE = "Безкоштовно";
                break;

            // Italian has no case in this switch, so constructing this class for Italian reaches
            // this branch, although the other page classes here accept Italian.
            default:
                CExceptionService.SystemExceptionThrow("Язык не поддерживается", "Язык", iLanguage);
                break;
            }
        }
    }
}
