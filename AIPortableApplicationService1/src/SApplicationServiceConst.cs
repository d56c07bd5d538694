/*
 * Supplies the localized texts for an application error page (caption, send and reload buttons,
 * send progress and result, update hint) and for the exit confirmation popup, plus a flag for
 * showing error details. The constructor fills every field from one switch on the chosen language,
 * so each instance holds the set for a single language. No field is changed after construction by
 * this class, and any language outside the four handled cases goes to CExceptionService instead of
 * getting texts.
 */
using GalroRio;
using AIPortableService2;
using System;
namespace AIPortableApplicationService1
{
    /// <summary>
    /// Набор констант для сервиса работы приложения..
    /// </summary>
    public class SApplicationServiceConst
    {
        /// <summary>
        ///Заголовок страницы.
        /// </summary>
        public String PAGE_CAPTION;

        /// <summary>
        ///Кнопка "Отправить".
        /// </summary>
        public String SEND_BUTTON_CAPTION;

        /// <summary>
        ///Процесс отправки.
        /// </summary>
        public String SEND_PROGRESS_CAPTION;

        /// <summary>
        ///Завершение отправки.
        /// </summary>
        public String SEND_FINISH_CAPTION;

        /// <summary>
        ///Ошибка при отправке.
        /// </summary>
        public String SEND_ERROR_CAPTION;

        /// <summary>
        ///Кнопка "Перезагрузить".
        /// </summary>
        public String RELOAD_BUTTON_CAPTION;

        /// <summary>
        ///Рекомендация обновиться.
        /// </summary>
        public String UPDATE_SUGGESTION;

        /// <summary>
        ///Подпись всплывающего окна подтверждения выхода из приложения.
        /// </summary>
        public String EXIT_CONFIRMATION_CAPTION;

        /// <summary>
        ///Текст всплывающего окна подтверждения выхода из приложения.
        /// </summary>
        public String EXIT_CONFIRMATION_MESSAGE;

        /// <summary>
        ///Отображать детали ошибки.
        /// </summary>
        public Boolean EXCEPTION_DETAILS_ENABLED;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="iLanguage">Выбранный язык.</param>
        public SApplicationServiceConst(LocalizationLanguagesEnum iLanguage)
        {
            // Each handled case assigns all ten fields. A field added to the class must be set in
            // every case, or that language leaves it at its default: null for a String, false for
            // a Boolean.
            switch (iLanguage)
            {
                // The RU case is used when the selected language is Russian; the UK, ES and IT
                // cases below follow the same field order, so the cases can be compared line by
                // line.
                case LocalizationLanguagesEnum.RU:
                    this.PAGE_CAPTION = "В приложении произошла ошибка.";
                    this.SEND_BUTTON_CAPTION = "Отправить разработчику";
                    this.SEND_PROGRESS_CAPTION = "Отправка...";
                    this.SEND_FINISH_CAPTION = "Отправка завершена. Спасибо.";
                    this.SEND_ERROR_CAPTION = "Отправка не удалась.";
                    this.RELOAD_BUTTON_CAPTION = "Перезапустить";
                    // The text ends with a label after Environment.NewLine and a trailing space,
                    // so a caller can append the current version string directly. The line break
                    // is the one of the running platform.
                    this.UPDATE_SUGGESTION = "Пожалуйста, убедитесь, что на вашем устройстве установлена последняя версия программы." + Environment.NewLine + "Текущая версия: ";
                    this.EXIT_CONFIRMATION_CAPTION = "Уже уходите?";
                    this.EXIT_CONFIRMATION_MESSAGE = "Для выхода нажмите кнопку \"назад\" ещё раз...";
                    // Details are enabled for RU and UK and disabled for ES and IT, so the same
                    // error shows different amounts of information depending on the language
                    // alone.
                    this.EXCEPTION_DETAILS_ENABLED = true;
                    break;
                case LocalizationLanguagesEnum.UK:
                    this.PAGE_CAPTION = "В додатку виникла помилка.";
                    this.SEND_BUTTON_CAPTION = "Відправити  розробнику";
                    this.SEND_PROGRESS_CAPTION = "Відправка...";
                    this.SEND_FINISH_CAPTION = "Відправка завершена. Дякуємо.";
                    this.SEND_ERROR_CAPTION = "Відправка не вдалася.";
                    this.RELOAD_BUTTON_CAPTION = "Перезапустити";
                    this.UPDATE_SUGGESTION = "Будь-ласка, переконайтеся, що на вашому пристрої встановлена остання версія програми." + Environment.NewLine + "Поточна версія: ";
                    this.EXIT_CONFIRMATION_CAPTION = "Вже йдете?";
                    this.EXIT_CONFIRMATION_MESSAGE = "Для виходу натисніть кнопку \"назад\" ще раз...";
                    this.EXCEPTION_DETAILS_ENABLED = true;
                    break;
                case LocalizationLanguagesEnum.ES:
                    this.PAGE_CAPTION = "Se ha producido un error en la aplicación.";
                    this.SEND_BUTTON_CAPTION = "Enviar al desarrollador";
                    this.SEND_PROGRESS_CAPTION = "Enviando ...";
                    this.SEND_FINISH_CAPTION = "El envío está completo. Gracias.";
                    this.SEND_ERROR_CAPTION = "El envío falló.";
                    this.RELOAD_BUTTON_CAPTION = "Reiniciar";
                    this.UPDATE_SUGGESTION = "Por favor asegúrese de que su dispositivo tiene la versión más reciente." + Environment.NewLine + "Versión actual: ";
                    this.EXIT_CONFIRMATION_CAPTION = "¿Ya te vas?";
                    this.EXIT_CONFIRMATION_MESSAGE = "Para salir, haz clic en el botón \"atras\" de nuevo ";
                    this.EXCEPTION_DETAILS_ENABLED = false;
                    break;
                case LocalizationLanguagesEnum.IT:
                    this.PAGE_CAPTION = "Errore nell’applicazione";
                    this.SEND_BUTTON_CAPTION = "Inviare allo sviluppatore";
                    this.SEND_PROGRESS_CAPTION = "Invio...";
                    this.SEND_FINISH_CAPTION = "Invio completato. Grazie";
                    this.SEND_ERROR_CAPTION = "Invio fallito.";
                    this.RELOAD_BUTTON_CAPTION = "Riavvia";
                    this.UPDATE_SUGGESTION = "Per favore assicurati che il tuo dispositivo stia utilizzando l’ultima versione del programma." + Environment.NewLine + "Versione corrente: ";
                    this.EXIT_CONFIRMATION_CAPTION = "Già lasciando?";
                    this.EXIT_CONFIRMATION_MESSAGE = "Premere nuovamente il pulsante \"Indietro\" per uscire...";
                    this.EXCEPTION_DETAILS_ENABLED = false;
                    break;
                default:
                    // Any value other than RU, UK, ES or IT lands here. The call receives the
                    // message, a parameter label and the rejected language value, and it runs
                    // before any field has been assigned.
                    CExceptionService.SystemExceptionThrow("Язык не поддерживается", "Язык", iLanguage);
                    break;
            }
        }
    }
}
