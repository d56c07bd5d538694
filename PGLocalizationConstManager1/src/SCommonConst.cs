using System;
using GalroRio;

namespace PGLocalizationConstManager1
{
    /// <summary>
    /// Holds one language's shared captions, message texts and time-unit words; the constructor
    /// fills every field for the chosen language, so one instance never mixes languages.
    /// </summary>
    public class SCommonConst
    {
        // общие заголовки сообщений
        public string MESSAGEBOX_CAPTION_ATTENTION;             // внимание
        public string MESSAGEBOX_CAPTION_CONGRATULATION;        // поздравляем
        public string MESSAGEBOX_CAPTION_EVVEVO;        // правильный ответ
        public string MESSAGEBOX_CAPTION_FREE;                  // бесплатно
        public string MESSAGEBOX_CAPTION_AGAIN_FREE;            // снова бесплатно
        public string MESSAGEBOX_CAPTION_NEW_LESSON_ENOUGH;     // Новый урок доступен!
        public string MESSAGEBOX_CAPTION_LESSON_ENOUGH;         // Урок доступен!
        public string MESSAGEBOX_CAPTION_LESSON_NOT_ENOUGH;     // Урок не доступен!
        public string MESSAGEBOX_CAPTION_LESSON_N_MINUS_1;      // Новый урок почти доступен!
        public string MESSAGEBOX_CAPTION_EXAM_UNAVAILABLE;      // "Экзамен не доступен!"
        public string MESSAGEBOX_CAPTION_EXAM;                  // "Экзамен"
        // общие описания сообщений
        public string MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_NOTWORK;              // подсистема озвучивания не работает
        public string MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_NOTWORK_ANDROID;      // озвучка недоступна на Android, рекомендуемый способ
        public string MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_NOTWORK_IOS;          // озвучка недоступна на IOS, рекомендуемый способ
        public string MESSAGEBOX_DESCRIPTION_SERVER_NOT_AVAILABLE;              // сервер не доступен 
        public string MESSAGEBOX_DESCRIPTION_SERVER_SYNC_FAILED;                // ошибка при синхронизации  
        public string MESSAGEBOX_DESCRIPTION_SERVER_SYNC_SUCCESS;               // синхронизация завершилась успешно
        public string MESSAGEBOX_DESCRIPTION_AD_REMOVE;                         // реклама больше не будет
        public string MESSAGEBOX_DESCRIPTION_DISK_FULL;                         // на устройстве недостаточно памяти для сохранения информации
        public string MESSAGEBOX_DESCRIPTION_INTERNAL_CURRENCY_NOT_ENOUGH;      // Для доступа к уроку «{0}» не хватает {1} баллов. Наберите оставшиеся {1} баллов, выполняя задания и просматривая рекламные видео. Или приобретите Премиум доступ ко всем урокам сразу.
        public string MESSAGEBOX_DESCRIPTION_LESSON_BUY;                        // для доступа к уроку нужно накопить достаточно внутренней валюты или купить полную версию. Купить полную?
        public string MESSAGEBOX_DESCRIPTION_LESSON_BUY_BY_INTERNAL_CURRENCY;   // открыть доступ к уроку zzz за xxx баллов?  
        public string MESSAGEBOX_DESCRIPTION_LINK_USER_TO_EN16;                 // привязка достижений En32 к учетной записи En16
        // строка, которая пишется при подсчете дней, часов, минут и секунд
        public string DAYS;
        public string HOURS;
        public string MINUTES;
        public string SECONDS;

        /// <summary>
        /// Only Russian, Ukrainian, Spanish and Italian are filled here; any other value, including
        /// None and Turkish, goes to the final branch and leaves every field null.
        /// </summary>
        public SCommonConst(LanguagesEnum iLanguage)
        {
            if (iLanguage == LanguagesEnum.Russian)
            {
                // общие заголовки сообщений
                MESSAGEBOX_CAPTION_ATTENTION = "Внимание";
                MESSAGEBOX_CAPTION_CONGRATULATION = "Поздравляем!";
                MESSAGEBOX_CAPTION_EVVEVO = "Правильный ответ!";
                MESSAGEBOX_CAPTION_FREE = "Бесплатно!";
                MESSAGEBOX_CAPTION_AGAIN_FREE = "Снова бесплатно!";
                MESSAGEBOX_CAPTION_NEW_LESSON_ENOUGH = "Новый урок доступен!";
                MESSAGEBOX_CAPTION_LESSON_ENOUGH = "Урок доступен!";
                MESSAGEBOX_CAPTION_LESSON_NOT_ENOUGH = "Урок не доступен!";
                MESSAGEBOX_CAPTION_LESSON_N_MINUS_1 = "Новый урок почти доступен!";
                MESSAGEBOX_CAPTION_EXAM_UNAVAILABLE = "Экзамен не доступен!";
                MESSAGEBOX_CAPTION_EXAM = "Экзамен";
                // общие описания сообщений
                MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_NOTWORK = "Подсистема озвучивания на вашем устройстве не работает.";
                MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_NOTWORK_ANDROID = "Не удалось запустить систему озвучивания. Рекомендуем воспользоваться компонентом Google TTS. Хотите попробовать?";
                MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_NOTWORK_IOS = "Подсистема озвучивания доступна начиная с версии IOS 7.0";
                MESSAGEBOX_DESCRIPTION_SERVER_NOT_AVAILABLE = "Сервер недоступен. Проверьте подключение к интернету и попробуйте еще раз.";
                MESSAGEBOX_DESCRIPTION_SERVER_SYNC_FAILED = "Произошла ошибка при синхронизации. Проверьте подключение к интернету и попробуйте еще раз.";
                MESSAGEBOX_DESCRIPTION_SERVER_SYNC_SUCCESS = "Синхронизация завершилась успешно.";
                MESSAGEBOX_DESCRIPTION_AD_REMOVE = "Реклама вас больше не будет беспокоить, если вы купите полную версию.";
                MESSAGEBOX_DESCRIPTION_DISK_FULL = "На Вашем устройстве недостаточно места для сохранения Ваших достижений. Для избежания потери Ваших достижений освободите место на вашем устройстве.";
                // {0} is the lesson title and {1} is the missing point count, used twice; for
                // lesson "Colors" and 40 points missing, both sentences show 40. The \n puts the
                // second sentence on its own line.
                MESSAGEBOX_DESCRIPTION_INTERNAL_CURRENCY_NOT_ENOUGH = "Для доступа к уроку «{0}» не хватает {1} баллов. \nНаберите оставшиеся {1} баллов, выполняя задания и просматривая рекламные видео. Или приобретите Премиум доступ ко всем урокам сразу.";
                MESSAGEBOX_DESCRIPTION_LESSON_BUY = "Для доступа к уроку нужно накопить достаточное количество внутренней валюты или купить полную версию приложения. Купить полную версию?";
                // Takes the same two arguments as the not-enough text: {0} is the lesson title and
                // {1} the price in points. A translation must keep both placeholders, or
                // string.Format will drop a value or throw.
                MESSAGEBOX_DESCRIPTION_LESSON_BUY_BY_INTERNAL_CURRENCY = "Открыть доступ к уроку «{0}» за {1} баллов?";
                // Built by joining lines with Environment.NewLine, so line breaks follow the
                // running platform; the numbered steps rely on those breaks to show one step per
                // line.
                MESSAGEBOX_DESCRIPTION_LINK_USER_TO_EN16 = "Хорошая новость. Учебный курс En32 теперь интегрирован в приложение En16. В отдельном приложении En32 теперь нет необходимости (далее оно поддерживаться не будет), и мы предлагаем продолжить изучение курса En32 в универсальном приложении En16, в котором будет представлено несколько курсов. Все Ваши покупки и достижения при этом сохранятся! Если у Вас еще нет учетной записи в En16, то создайте ее бесплатно, следуя инструкции. Далее нужно будет привязать ваши достижения в En32 к учетной записи En16." + Environment.NewLine + "Хотите привязать достижения En32 к учетной записи En16 прямо сейчас?" + Environment.NewLine + "Как создать учетную запись En16?" + Environment.NewLine + "1. Установите прилжение En16 на свое устройство." + Environment.NewLine + "2. Авторизуйтесь в приложении En16 через одну из предложенных соцсетей." + Environment.NewLine + "3. Учетная запись создана! Укажите ее для переноса достижений En32 в прилоение En16!";
                // предозначены для сокращенного написания дней, часов, минут и секунд
                DAYS = "дней";
                HOURS = "часов";
                MINUTES = "минут";
                SECONDS = "секунд";
            }
            else if (iLanguage == LanguagesEnum.Ukrainian)
            {
                // общие заголовки сообщений
                MESSAGEBOX_CAPTION_ATTENTION = "Увага";             // внимание
                MESSAGEBOX_CAPTION_CONGRATULATION = "Вітаємо!";        // поздравляем
                MESSAGEBOX_CAPTION_EVVEVO = "Правильна відповідь!";        // правильный ответ
                MESSAGEBOX_CAPTION_FREE = "Безкоштовно!";                  // бесплатно
                MESSAGEBOX_CAPTION_AGAIN_FREE = "Знову безкоштовно!";            // снова бесплатно
                MESSAGEBOX_CAPTION_NEW_LESSON_ENOUGH = "Новий урок доступний!";     // Новый урок доступен!
                MESSAGEBOX_CAPTION_LESSON_ENOUGH = "Урок доступний!";         // Урок доступен!
                MESSAGEBOX_CAPTION_LESSON_NOT_ENOUGH = "Урок не доступний!";     // Урок не доступен!
                MESSAGEBOX_CAPTION_LESSON_N_MINUS_1 = "Новий урок майже доступний!";      // Новый урок почти доступен!
                MESSAGEBOX_CAPTION_EXAM_UNAVAILABLE = "Іспит не доступний!";      // "Экзамен не доступен!"
                MESSAGEBOX_CAPTION_EXAM = "Іспит";                  // "Экзамен"
                // общие описания сообщений
                MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_NOTWORK = "Підсистема озвучування на вашому пристрої не працює.";              // подсистема озвучивания не работает
                MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_NOTWORK_ANDROID = "Не вдалося запустити систему озвучування. Рекомендуємо скористатися компонентом Google TTS. Хочете спробувати?";      // озвучка недоступна на Android, рекомендуемый способ
                MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_NOTWORK_IOS = "Підсистема озвучування доступна починаючи з версії IOS 7.0";          // озвучка недоступна на IOS, рекомендуемый способ
                MESSAGEBOX_DESCRIPTION_SERVER_NOT_AVAILABLE = "Сервер не доступний. Перевірте підключення до інтернету і спробуйте ще раз.";              // сервер не доступен 
                MESSAGEBOX_DESCRIPTION_SERVER_SYNC_FAILED = "Сталася помилка під час синхронізації. Перевірте підключення до інтернету і спробуйте ще раз.";                // ошибка при синхронизации  
                MESSAGEBOX_DESCRIPTION_SERVER_SYNC_SUCCESS = "Синхронізація завершилася успішно.";               // синхронизация завершилась успешно
                MESSAGEBOX_DESCRIPTION_AD_REMOVE = "Реклама вас більше не буде турбувати, якщо ви купите повну версію.";                         // реклама больше не будет
                MESSAGEBOX_DESCRIPTION_DISK_FULL = "На своєму пристрої недостатньо місця для збереження Ваших досягнень. Для уникнення втрати Ваших досягнень звільніть місце на вашому пристрої.";                         // на устройстве недостаточно памяти для сохранения информации
                // Keeps the same placeholders as the Russian text: {0} is the lesson title and {1}
                // the point count, used twice.
                MESSAGEBOX_DESCRIPTION_INTERNAL_CURRENCY_NOT_ENOUGH = "Для доступу до уроку «{0}» не вистачає {1} балів.\nНаберіть залишилися {1} балів, виконуючи завдання і переглядаючи рекламні відео. Або придбайте Преміум доступ до всіх уроків відразу.";      // Для доступа к уроку «{0}» не хватает {1} баллов. Наберите оставшиеся {1} баллов, выполняя задания и просматривая рекламные видео. Или приобретите Премиум доступ ко всем урокам сразу.
                MESSAGEBOX_DESCRIPTION_LESSON_BUY = "Для доступу до уроку потрібно накопичити достатню кількість внутрішньої валюти або купити повну версію програми. Купити повну версію?";                        // для доступа к уроку нужно накопить достаточно внутренней валюты или купить полную версию. Купить полную?
                MESSAGEBOX_DESCRIPTION_LESSON_BUY_BY_INTERNAL_CURRENCY = "Відкрити доступ до уроку «{0}» за {1} балів?";   // открыть доступ к уроку zzz за xxx баллов?   
                MESSAGEBOX_DESCRIPTION_LINK_USER_TO_EN16 = "???";                 // привязка достижений En32 к учетной записи En16
                // предозначены для сокращенного написания дней, часов, минут и секунд
                DAYS = "днів";
                HOURS = "годин";
                MINUTES = "хвилин";
                SECONDS = "секунд";
            }
            else if (iLanguage == LanguagesEnum.Spanish)
            {           
                // общие заголовки сообщений
                MESSAGEBOX_CAPTION_ATTENTION = "¡Atención!";             // внимание
                MESSAGEBOX_CAPTION_CONGRATULATION = "¡Felicitaciones!";        // поздравляем
                MESSAGEBOX_CAPTION_EVVEVO = "¡Respuesta correcta!";        // правильный ответ
                MESSAGEBOX_CAPTION_FREE = "¡Gratis!";                  // бесплатно
                MESSAGEBOX_CAPTION_AGAIN_FREE = "¡Una vez mas, gratis!";            // снова бесплатно
                MESSAGEBOX_CAPTION_NEW_LESSON_ENOUGH = "¡Nueva lección disponible!";     // Новый урок доступен!
                MESSAGEBOX_CAPTION_LESSON_ENOUGH = "¡Lección disponible!";         // Урок доступен!
                MESSAGEBOX_CAPTION_LESSON_NOT_ENOUGH = "¡Lección no disponible!";     // Урок не доступен!
                MESSAGEBOX_CAPTION_LESSON_N_MINUS_1 = "¡Nueva lección casi disponible!";      // Новый урок почти доступен!
                MESSAGEBOX_CAPTION_EXAM_UNAVAILABLE = "¡Exámen no disponible!";      // "Экзамен не доступен!"
                MESSAGEBOX_CAPTION_EXAM = "Examen";                  // "Экзамен"
                // общие описания сообщений
                MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_NOTWORK = "El subsistema de audio en su dispositivo no funciona.";              // подсистема озвучивания не работает
                MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_NOTWORK_ANDROID = "No se pudo iniciar el sistema de sonido. Recomendamos usar el componente Google TTS. ¿Quiere probar?";      // озвучка недоступна на Android, рекомендуемый способ
                MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_NOTWORK_IOS = "El subsistema de voz está disponible a partir de la versión de iOS 7.0";          // озвучка недоступна на IOS, рекомендуемый способ
                MESSAGEBOX_DESCRIPTION_SERVER_NOT_AVAILABLE = "El servidor no está disponible. Comprueba tu conexión a Internet y vuelve a intentarlo.";              // сервер не доступен 
                MESSAGEBOX_DESCRIPTION_SERVER_SYNC_FAILED = "Ha producido un error durante la sincronización. Comprueba tu conexión a Internet y vuelve a intentarlo.";                // ошибка при синхронизации  
                MESSAGEBOX_DESCRIPTION_SERVER_SYNC_SUCCESS = "Sincronización completada con éxito.";               // синхронизация завершилась успешно
                MESSAGEBOX_DESCRIPTION_AD_REMOVE = "La publicidad no te molestará si compras la versión completa.";                         // реклама больше не будет
                MESSAGEBOX_DESCRIPTION_DISK_FULL = "No hay suficiente espacio en su dispositivo para guardar sus logros. Para evitar perder sus logros, libera espacio en tu dispositivo.";                         // на устройстве недостаточно памяти для сохранения информации
                // Keeps the same {0} title and twice-used {1} point count as the Russian text, so
                // all languages format with the same two arguments.
                MESSAGEBOX_DESCRIPTION_INTERNAL_CURRENCY_NOT_ENOUGH = "Para acceder a la lección «{0}» no hay suficiente {1} puntos.\nTiene que obtener {1} puntos restantes completando las tareas y viendo los videos promocionales. O obtenga acceso Premium a todas las lecciones a la vez.";      // Для доступа к уроку «{0}» не хватает {1} баллов. Наберите оставшиеся {1} баллов, выполняя задания и просматривая рекламные видео. Или приобретите Премиум доступ ко всем урокам сразу.
                MESSAGEBOX_DESCRIPTION_LESSON_BUY = "Para acceder a la lección, debe acumular una cantidad suficiente de moneda nacional o comprar la versión completa de la aplicación. ¿Le gustaría comprar la versión completa?";                        // для доступа к уроку нужно накопить достаточно внутренней валюты или купить полную версию. Купить полную?
                // Same arguments as the other languages: {0} is the lesson title and {1} the price
                // in points.
                MESSAGEBOX_DESCRIPTION_LESSON_BUY_BY_INTERNAL_CURRENCY = "¿Le gustaría compartir la lección «{0}» para {1} puntos?";   // открыть доступ к уроку zzz за xxx баллов?   
                MESSAGEBOX_DESCRIPTION_LINK_USER_TO_EN16 = "???";                 // привязка достижений En32 к учетной записи En16
                // предозначены для сокращенного написания дней, часов, минут и секунд
                DAYS = "días";
                HOURS = "horas";
                MINUTES = "minutos";
                SECONDS = "segundos";
            }
            else if (iLanguage == LanguagesEnum.Italian)
            {
                // общие заголовки сообщений
                MESSAGEBOX_CAPTION_ATTENTION = "Attenzione";             // внимание
                MESSAGEBOX_CAPTION_CONGRATULATION = "Congratulazioni!";        // поздравляем
                MESSAGEBOX_CAPTION_EVVEVO = "???";        // правильный ответ
                MESSAGEBOX_CAPTION_FREE = "???";                  // бесплатно
                MESSAGEBOX_CAPTION_AGAIN_FREE = "???";            // снова бесплатно
                MESSAGEBOX_CAPTION_NEW_LESSON_ENOUGH = "???";     // Новый урок доступен!
                MESSAGEBOX_CAPTION_LESSON_ENOUGH = "???";         // Урок доступен!
                MESSAGEBOX_CAPTION_LESSON_NOT_ENOUGH = "???";     // Урок не доступен!
                MESSAGEBOX_CAPTION_LESSON_N_MINUS_1 = "???";      // Новый урок почти доступен!
                MESSAGEBOX_CAPTION_EXAM_UNAVAILABLE = "???";      // "Экзамен не доступен!"
                MESSAGEBOX_CAPTION_EXAM = "Esame";                  // "Экзамен"
                // общие описания сообщений
                MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_NOTWORK = "Il tuo dispositivo audio è disattivato.";              // подсистема озвучивания не работает
                MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_NOTWORK_ANDROID = "Il tuo dispositivo audio è disattivato.";      // озвучка недоступна на Android, рекомендуемый способ
                MESSAGEBOX_DESCRIPTION_TEXTTOSPEECH_NOTWORK_IOS = "?????";          // озвучка недоступна на IOS, рекомендуемый способ
                MESSAGEBOX_DESCRIPTION_SERVER_NOT_AVAILABLE = "?????";              // сервер не доступен 
                MESSAGEBOX_DESCRIPTION_SERVER_SYNC_FAILED = "???";                // ошибка при синхронизации  
                MESSAGEBOX_DESCRIPTION_SERVER_SYNC_SUCCESS = "???";               // синхронизация завершилась успешно
                MESSAGEBOX_DESCRIPTION_AD_REMOVE = "???";                         // реклама больше не будет
                MESSAGEBOX_DESCRIPTION_DISK_FULL = "???";                         // на устройстве недостаточно памяти для сохранения информации
                MESSAGEBOX_DESCRIPTION_INTERNAL_CURRENCY_NOT_ENOUGH = "???";      // Для доступа к уроку «{0}» не хватает {1} баллов. Наберите оставшиеся {1} баллов, выполняя задания и просматривая рекламные видео. Или приобретите Премиум доступ ко всем урокам сразу.
                MESSAGEBOX_DESCRIPTION_LESSON_BUY = "???";                        // для доступа к уроку нужно накопить достаточно внутренней валюты или купить полную версию. Купить полную?
                MESSAGEBOX_DESCRIPTION_LESSON_BUY_BY_INTERNAL_CURRENCY = "???";   // открыть доступ к уроку zzz за xxx баллов?   
                MESSAGEBOX_DESCRIPTION_LINK_USER_TO_EN16 = "???";                 // привязка достижений En32 к учетной записи En16
                // предозначены для сокращенного написания дней, часов, минут и секунд
                DAYS = "giorni";
                HOURS = "ore";
                MINUTES = "minuti";
                SECONDS = "secondi";
            }
            else
            {
                // Reached for any language without a branch, so creating this class with an
                // unsupported language fails here rather than returning an object whose texts are
                // all null.
                CExceptionService.SystemExceptionThrow("Язык не поддерживается", "Язык", iLanguage);
            }
        }
    }
}
