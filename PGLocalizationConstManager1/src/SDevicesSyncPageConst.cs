/*
 * Builds the caption and message-box texts for the device synchronization page in one language,
 * which is chosen when the object is constructed. The constructor compares the language against
 * four supported values in turn, and the first match fills all six public string fields. Any other
 * value is passed to CExceptionService.SystemExceptionThrow and no field is assigned. Callers read
 * the fields directly after construction.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{
    /// <summary>
    /// The six fields are plain public strings with no initializers, so each stays null until the
    /// constructor assigns it.
    /// </summary>
    public class SDevicesSyncPageConst
    {
        /// <summary>
        /// Short page title; every branch writes it in lower case.
        /// </summary>
        public string PAGE_CAPTION;
        /// <summary>
        /// Text shown while a sync code is being obtained; each language gives a short "wait"
        /// message.
        /// </summary>
        public string OTHERCODEGET_PROCESS_CAPTION;
        /// <summary>
        /// Used when the sync code could not be fetched from the server. The Russian and Ukrainian
        /// texts ask the user to check the internet connection.
        /// </summary>
        public string MESSAGEBOX_DESCRIPTION_INVALIDRECEIVE_SYNCCODE;
        /// <summary>
        /// Counterpart of the previous field, used when the code could not be sent to the server.
        /// </summary>
        public string MESSAGEBOX_DESCRIPTION_INVALIDSEND_SYNCCODE;
        /// <summary>
        /// Used when the code is rejected as wrong or expired. This is a separate case from the two
        /// network failures above.
        /// </summary>
        public string MESSAGEBOX_DESCRIPTION_INVALIDSYNCCODE;
        /// <summary>
        /// Success text shown after the devices have been synchronized.
        /// </summary>
        public string MESSAGEBOX_DESCRIPTION_ACCESSSYNC;

        /// <summary>
        /// Only one branch runs. The language is tested against Russian, Ukrainian, Spanish and
        /// Italian in that order, and the matching branch assigns every field.
        /// </summary>
        public SDevicesSyncPageConst(LanguagesEnum iLanguage)
        {
            if (iLanguage == LanguagesEnum.Russian)
            {
                PAGE_CAPTION = "синхронизация";
                OTHERCODEGET_PROCESS_CAPTION = "Ждите...";
                MESSAGEBOX_DESCRIPTION_INVALIDRECEIVE_SYNCCODE = "Не удалось получить код синхронизации с сервера. Проверьте подключение к интернету.";
                MESSAGEBOX_DESCRIPTION_INVALIDSEND_SYNCCODE = "Не удалось отправить код синхронизации на сервер. Проверьте подключение к интернету.";
                MESSAGEBOX_DESCRIPTION_INVALIDSYNCCODE = "Код синхронизации неправильный или срок его действия истек.";
                MESSAGEBOX_DESCRIPTION_ACCESSSYNC = "Синхронизация устройств успешно выполнена.";
            }
            else if (iLanguage == LanguagesEnum.Ukrainian)
            {
                PAGE_CAPTION = "синхронізація";
                OTHERCODEGET_PROCESS_CAPTION = "Чекайте...";
                MESSAGEBOX_DESCRIPTION_INVALIDRECEIVE_SYNCCODE = "Не вдалося отримати код синхронізації з серверу. Перевірте підключення до інтернету.";
                MESSAGEBOX_DESCRIPTION_INVALIDSEND_SYNCCODE = "Не вдалося відправити код синхронізації на сервер. Перевірте підключення до інтернету.";
                MESSAGEBOX_DESCRIPTION_INVALIDSYNCCODE = "Код синхронізації неправильний чи термін його дії вийшов.";
                MESSAGEBOX_DESCRIPTION_ACCESSSYNC = "Синхронізація пристроїв успішно виконана.";
            }
            else if (iLanguage == LanguagesEnum.Spanish)
            {
                PAGE_CAPTION = "sincronización";
                OTHERCODEGET_PROCESS_CAPTION = "Espera...";
                MESSAGEBOX_DESCRIPTION_INVALIDRECEIVE_SYNCCODE = "No se pudo obtener el código de sincronización del servidor. Verifica tu conexión a internet."; 
                MESSAGEBOX_DESCRIPTION_INVALIDSEND_SYNCCODE = "No se pudo enviar el código de sincronización al servidor. Verifica tu conexión a internet.";
                MESSAGEBOX_DESCRIPTION_INVALIDSYNCCODE = "El código de sincronización no es válido o ha caducado.";
                MESSAGEBOX_DESCRIPTION_ACCESSSYNC = "La sincronización del dispositivo fue exitosa.";
            }
            else if (iLanguage == LanguagesEnum.Italian)
            {
                PAGE_CAPTION = "sincronización";
                OTHERCODEGET_PROCESS_CAPTION = "Espera...";
                MESSAGEBOX_DESCRIPTION_INVALIDRECEIVE_SYNCCODE = "No se pudo obtener el código de sincronización del servidor. Verifica tu conexión a internet.";
                MESSAGEBOX_DESCRIPTION_INVALIDSEND_SYNCCODE = "No se pudo enviar el código de sincronización al servidor. Verifica tu conexión a internet.";
                MESSAGEBOX_DESCRIPTION_INVALIDSYNCCODE = "El código de sincronización no es válido o ha caducado.";
                MESSAGEBOX_DESCRIPTION_ACCESSSYNC = "La sincronización del dispositivo fue exitosa.";
            }
            else
            {
                // A language outside the four branches assigns nothing, so if control returns from
                // this call all six fields are still null.
                CExceptionService.SystemExceptionThrow("Язык не поддерживается", "Язык", iLanguage);
            }

        }
    }
}
