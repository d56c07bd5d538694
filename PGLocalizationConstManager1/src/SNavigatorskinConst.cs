/*
 * Provides the navigator menu captions in one of four languages, chosen at construction. The
 * constructor walks a chain of language checks, and the first match assigns that language's
 * captions to the public string fields. An unsupported language is handed to
 * CExceptionService.SystemExceptionThrow. The branches do not all assign the same set of fields,
 * so which captions are null depends on the language. Callers read the fields directly after
 * construction.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{
    /// <summary>
    /// Each field is one menu entry's text. None has an initializer, so an entry stays null unless
    /// the selected branch assigns it.
    /// </summary>
    public class SNavigatorSkinConst
    {
        /// <summary>
        /// The code entries come as a pair: one to obtain a code and one to enter it. Every branch
        /// assigns both.
        /// </summary>
        public string NAVIGATOR_ITEM_CODEGET;
        public string NAVIGATOR_ITEM_INPUTCODE;
        /// <summary>
        /// The SETTINGS_ entries label settings. Their Russian texts read auto-advance, voice the
        /// answer, repeat twice, short forms and vibration feedback.
        /// </summary>
        public string NAVIGATOR_ITEM_SETTINGS_AUTO_GOTO_NEXT_TASK;
        public string NAVIGATOR_ITEM_SETTINGS_SAY_ANSWER;
        public string NAVIGATOR_ITEM_SETTINGS_SAY_ANSWER_COUNT;
        public string NAVIGATOR_ITEM_SETTINGS_USE_CONTRACTION;
        public string NAVIGATOR_ITEM_SETTINGS_HAPTIC_FEEDBACK;
        public string NAVIGATOR_ITEM_DEVICESSYNC;
        public string NAVIGATOR_ITEM_PURCHASERESTORE;
        /// <summary>
        /// SYNOPSIS, DICTIONARY and TASKS each have a second variant below with its own text. In
        /// Russian the two dictionary captions are identical, while the synopsis and tasks pairs
        /// differ.
        /// </summary>
        public string NAVIGATOR_ITEM_SYNOPSIS;
        public string NAVIGATOR_ITEM_DICTIONARY;
        public string NAVIGATOR_ITEM_TASKS;
        public string NAVIGATOR_ITEM_SYNOPSIS_2; // Теория
        public string NAVIGATOR_ITEM_DICTIONARY_2; // Словарь
        public string NAVIGATOR_ITEM_TASKS_2; // Практика
        public string NAVIGATOR_ITEM_VIDEOS; // Видео
        /// <summary>
        /// Assigned in all four branches.
        /// </summary>
        public string NAVIGATOR_ITEM_EXAM_BEGIN;
        public string NAVIGATOR_ITEM_USERREGISTER;
        public string NAVIGATOR_ITEM_SIGNIN;
        public string NAVIGATOR_ITEM_SIGNOUT;
        public string NAVIGATOR_ITEM_EXISTING_EXTERNAL_ACCOUNT;
        public string NAVIGATOR_ITEM_NEW_EXTERNAL_ACCOUNT;
        public string NAVIGATOR_ITEM_NEW_INTERNAL_ACCOUNT;
        public string NAVIGATOR_ITEM_MESSAGES;
        public string NAVIGATOR_ITEM_STATISTICS;
        public string NAVIGATOR_ITEM_WITHSERVERSYNC; // синхронизировать с облаком
        public string NAVIGATOR_ITEM_ABOUT;
        public string NAVIGATOR_ITEM_ADREMOVE;
        public string NAVIGATOR_ITEM_UPDATE_MESSAGE;
        public string NAVIGATOR_ITEM_LINK_USER_TO_EN16;  // Интегрировать в Ен16

        /// <summary>
        /// Exactly one branch runs; the tests go Russian, Ukrainian, Spanish, then Italian.
        /// Statement order inside a branch does not matter, because each line sets an independent
        /// field.
        /// </summary>
        public SNavigatorSkinConst(LanguagesEnum iLanguage)
        {
            if (iLanguage == LanguagesEnum.Russian)
            {
                // The Russian branch assigns 26 captions and does not set NAVIGATOR_ITEM_VIDEOS,
                // so for Russian that field reads as null.
                NAVIGATOR_ITEM_CODEGET = "Получить код";
                NAVIGATOR_ITEM_INPUTCODE = "Ввести код";
                // This text and the say-answer caption match SSettingsPageSkinConst in all four
                // languages. The two classes keep separate copies, so a wording change has to be
                // made in both.
                NAVIGATOR_ITEM_SETTINGS_AUTO_GOTO_NEXT_TASK = "Автопереход";
                NAVIGATOR_ITEM_SETTINGS_SAY_ANSWER = "Озвучить ответ";
                NAVIGATOR_ITEM_DEVICESSYNC = "Синхронизировать устройства";
                NAVIGATOR_ITEM_PURCHASERESTORE = "Восстановить покупки";
                NAVIGATOR_ITEM_SYNOPSIS = "Конспект";
                NAVIGATOR_ITEM_DICTIONARY = "Словарь";
                NAVIGATOR_ITEM_TASKS = "Упражнения";
                NAVIGATOR_ITEM_SYNOPSIS_2 = "Теория";
                NAVIGATOR_ITEM_DICTIONARY_2 = "Словарь";
                NAVIGATOR_ITEM_TASKS_2 = "Практика";
                NAVIGATOR_ITEM_EXAM_BEGIN = "Начать экзамен";
                NAVIGATOR_ITEM_SIGNIN = "Войти";
                NAVIGATOR_ITEM_SIGNOUT = "Выйти";
                NAVIGATOR_ITEM_USERREGISTER = "Регистрация";
                // Written after the sign-in group here, unlike the field order above; the order
                // has no effect.
                NAVIGATOR_ITEM_SETTINGS_SAY_ANSWER_COUNT = "Повторять дважды";
                NAVIGATOR_ITEM_SETTINGS_USE_CONTRACTION = "Краткие формы";
                NAVIGATOR_ITEM_MESSAGES = "Сообщения";
                NAVIGATOR_ITEM_STATISTICS = "Статистика";
                NAVIGATOR_ITEM_WITHSERVERSYNC = "Синхронизировать с облаком";
                NAVIGATOR_ITEM_ABOUT = "О приложении";
                NAVIGATOR_ITEM_ADREMOVE = "Отключить рекламу";
                NAVIGATOR_ITEM_UPDATE_MESSAGE = "Обновление";
                NAVIGATOR_ITEM_SETTINGS_HAPTIC_FEEDBACK = "Виброотклик";
                NAVIGATOR_ITEM_LINK_USER_TO_EN16 = "Интегрировать в En16";
            }
            else if (iLanguage == LanguagesEnum.Ukrainian)
            {
                // The Ukrainian branch assigns the same captions as Russian plus
                // NAVIGATOR_ITEM_VIDEOS, 27 fields in all.
                NAVIGATOR_ITEM_CODEGET = "Отримати код";
                NAVIGATOR_ITEM_INPUTCODE = "Ввести код";
                NAVIGATOR_ITEM_SETTINGS_AUTO_GOTO_NEXT_TASK = "Автоперехід";
                NAVIGATOR_ITEM_SETTINGS_SAY_ANSWER = "Озвучити відповідь";
                NAVIGATOR_ITEM_DEVICESSYNC = "Синхронізувати пристрої";
                NAVIGATOR_ITEM_PURCHASERESTORE = "Відновити покупки";
                NAVIGATOR_ITEM_SYNOPSIS = "Конспект";
                NAVIGATOR_ITEM_DICTIONARY = "Словник";
                NAVIGATOR_ITEM_TASKS = "Вправи";
                NAVIGATOR_ITEM_SYNOPSIS_2 = "Теорія";
                NAVIGATOR_ITEM_DICTIONARY_2 = "Словник";
                NAVIGATOR_ITEM_TASKS_2 = "Практика";
                NAVIGATOR_ITEM_EXAM_BEGIN = "Почати іспит";
                NAVIGATOR_ITEM_SIGNIN = "Ввійти";
                NAVIGATOR_ITEM_SIGNOUT = "Вийти";
                NAVIGATOR_ITEM_USERREGISTER = "Реєстрація";
                NAVIGATOR_ITEM_SETTINGS_SAY_ANSWER_COUNT = "Озвучувати двічі";
                NAVIGATOR_ITEM_SETTINGS_USE_CONTRACTION = "Короткі форми";
                NAVIGATOR_ITEM_MESSAGES = "Повідомлення";
                NAVIGATOR_ITEM_STATISTICS = "Статистика";
                NAVIGATOR_ITEM_WITHSERVERSYNC = "Синхронізувати з хмарою";
                NAVIGATOR_ITEM_ABOUT = "Про програму";
                NAVIGATOR_ITEM_ADREMOVE = "Відключити рекламу";
                NAVIGATOR_ITEM_UPDATE_MESSAGE = "Обновлення";
                NAVIGATOR_ITEM_SETTINGS_HAPTIC_FEEDBACK = "Вібрація";
                // Same field as the En16 entry in the Russian branch; every branch assigns it.
                NAVIGATOR_ITEM_LINK_USER_TO_EN16 = "???";
                NAVIGATOR_ITEM_VIDEOS = "Відео";
            }
            else if (iLanguage == LanguagesEnum.Spanish)
            {
                // The Spanish branch assigns exactly the same 27 fields as the Ukrainian branch,
                // including the video caption.
                NAVIGATOR_ITEM_CODEGET = "Obtener el código";
                NAVIGATOR_ITEM_INPUTCODE = "Ingresar el código";
                NAVIGATOR_ITEM_SETTINGS_AUTO_GOTO_NEXT_TASK = "Transiciones automáticas";
                NAVIGATOR_ITEM_SETTINGS_SAY_ANSWER = "Respuesta de voz";
                NAVIGATOR_ITEM_DEVICESSYNC = "Sincronizar los dispositivos";
                NAVIGATOR_ITEM_PURCHASERESTORE = "Restaurar las compras";
                NAVIGATOR_ITEM_SYNOPSIS = "Resumen";
                NAVIGATOR_ITEM_DICTIONARY = "Diccionario";
                NAVIGATOR_ITEM_TASKS = "Ejercicios";
                NAVIGATOR_ITEM_SYNOPSIS_2 = "Teoría";
                NAVIGATOR_ITEM_DICTIONARY_2 = "Diccionario";
                NAVIGATOR_ITEM_TASKS_2 = "Practica";
                NAVIGATOR_ITEM_EXAM_BEGIN = "Iniciar el examen";
                NAVIGATOR_ITEM_SIGNIN = "Iniciar sesión";
                NAVIGATOR_ITEM_SIGNOUT = "Salir";
                NAVIGATOR_ITEM_USERREGISTER = "Registro";
                NAVIGATOR_ITEM_SETTINGS_SAY_ANSWER_COUNT = "Repetir dos veces";
                NAVIGATOR_ITEM_SETTINGS_USE_CONTRACTION = "Formas cortas";
                NAVIGATOR_ITEM_MESSAGES = "Mensajes";
                NAVIGATOR_ITEM_STATISTICS = "Estadisticas";
                NAVIGATOR_ITEM_WITHSERVERSYNC = "Sincronización con la nube";
                NAVIGATOR_ITEM_ABOUT = "Sobre la aplicación";
                NAVIGATOR_ITEM_ADREMOVE = "Desactivar el anuncio";
                NAVIGATOR_ITEM_UPDATE_MESSAGE = "Actualizar";
                NAVIGATOR_ITEM_SETTINGS_HAPTIC_FEEDBACK = "Reacción háptica";
                NAVIGATOR_ITEM_LINK_USER_TO_EN16 = "???";
                NAVIGATOR_ITEM_VIDEOS = "Video";
            }
            else if (iLanguage == LanguagesEnum.Italian)
            {
                // The Italian branch also assigns the same 27 fields, but sets
                // NAVIGATOR_ITEM_VIDEOS earlier in its sequence, which changes nothing.
                NAVIGATOR_ITEM_CODEGET = "???";
                NAVIGATOR_ITEM_INPUTCODE = "???";
                // Must stay equal to SETTINGS_AUTO_GOTO_NEXT_TASK_CAPTION in the Italian branch of
                // SSettingsPageSkinConst, as it is now.
                NAVIGATOR_ITEM_SETTINGS_AUTO_GOTO_NEXT_TASK = "Auto traduzione";
                NAVIGATOR_ITEM_SETTINGS_SAY_ANSWER = "Risposta vocale";
                NAVIGATOR_ITEM_DEVICESSYNC = "???";
                NAVIGATOR_ITEM_PURCHASERESTORE = "???";
                NAVIGATOR_ITEM_SYNOPSIS = "Sinossi"; // Конспект
                NAVIGATOR_ITEM_DICTIONARY = "Dizionario"; // Словарь
                NAVIGATOR_ITEM_TASKS = "Esercizi"; // Упражнения
                NAVIGATOR_ITEM_SYNOPSIS_2 = "???";
                NAVIGATOR_ITEM_DICTIONARY_2 = "???";
                NAVIGATOR_ITEM_TASKS_2 = "???";
                NAVIGATOR_ITEM_VIDEOS = "Video";
                NAVIGATOR_ITEM_EXAM_BEGIN = "Inzia esame";
                NAVIGATOR_ITEM_SIGNIN = "Accedi";
                NAVIGATOR_ITEM_SIGNOUT = "???";
                NAVIGATOR_ITEM_USERREGISTER = "???";
                NAVIGATOR_ITEM_SETTINGS_SAY_ANSWER_COUNT = "Voce doppia";
                NAVIGATOR_ITEM_SETTINGS_USE_CONTRACTION = "Forme brevi";
                NAVIGATOR_ITEM_MESSAGES = "Messaggio";
                NAVIGATOR_ITEM_STATISTICS = "Statistiche";
                NAVIGATOR_ITEM_WITHSERVERSYNC = "???";
                NAVIGATOR_ITEM_ABOUT = "A proposito di applicazione";
                NAVIGATOR_ITEM_ADREMOVE = "Annuncio disable";
                NAVIGATOR_ITEM_UPDATE_MESSAGE = "Rinfresco";
                NAVIGATOR_ITEM_SETTINGS_HAPTIC_FEEDBACK = "???";
                NAVIGATOR_ITEM_LINK_USER_TO_EN16 = "???";
            }
            else
            {
                // No caption is assigned for other languages, so if control returns from this call
                // every field is still null.
                CExceptionService.SystemExceptionThrow("Язык не поддерживается", "Язык", iLanguage);
            }
        }
    }
}
