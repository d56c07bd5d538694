/*
 * Holds the dictionary page's message and button texts for one interface language.
 * CConstManager.Init builds one instance and stores it in CConstManager.DictionaryPage. The
 * constructor fills the public fields from the branch that matches the language, and callers then
 * read the fields directly.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{
    /// <summary>
    /// Шаблон текстов словарных страниц
    /// </summary>
    public class SDictionaryPageConst
    {
        // сообщения
        public string MESSAGEBOX_DESCRIPTION_DICTIONARY_LEARN_FINISH;
        public string MESSAGEBOX_DESCRIPTION_DICTIONARY_EXAM_FINISH;
        // кнопки
        public string NEXT_BUTTON_CAPTION;
        public string SPEAK_BUTTON_CAPTION;
        public string REMEMBER_BUTTON_CAPTION;
        public string NOT_REMEMBER_BUTTON_CAPTION;

        // конструктор
        public SDictionaryPageConst(LanguagesEnum iLanguage)
        {
            // Language aliases resolve before this comparison: Ru and RuRu equal Russian and take
            // this branch. EnUs equals English, which, like None, JaJp and ThTh, matches no branch
            // and ends in the else.
            if (iLanguage == LanguagesEnum.Russian)
            {
                // Both finish messages are plain sentences without format placeholders, so they
                // can be shown without string formatting.
                MESSAGEBOX_DESCRIPTION_DICTIONARY_LEARN_FINISH = "Вы прошли словарь.";
                MESSAGEBOX_DESCRIPTION_DICTIONARY_EXAM_FINISH = "Вы прошли мини-экзамен словаря.";
                NEXT_BUTTON_CAPTION = "ПРОДОЛЖИТЬ";
                SPEAK_BUTTON_CAPTION = "ОЗВУЧИТЬ";
                REMEMBER_BUTTON_CAPTION = "ПОМНЮ";
                NOT_REMEMBER_BUTTON_CAPTION = "НЕ ПОМНЮ";
            }
            else if (iLanguage == LanguagesEnum.Ukrainian)
            {
                MESSAGEBOX_DESCRIPTION_DICTIONARY_LEARN_FINISH = "Ви пройшли словник.";
                MESSAGEBOX_DESCRIPTION_DICTIONARY_EXAM_FINISH = "Ви пройшли міні-іспит словника.";
                NEXT_BUTTON_CAPTION = "ПРОДОВЖИТИ";
                SPEAK_BUTTON_CAPTION = "ОЗВУЧИТИ";
                REMEMBER_BUTTON_CAPTION = "ПАМ'ЯТАЮ";
                NOT_REMEMBER_BUTTON_CAPTION = "НЕ ПАМ'ЯТАЮ";
            }
            else if (iLanguage == LanguagesEnum.Spanish)
            {
                MESSAGEBOX_DESCRIPTION_DICTIONARY_LEARN_FINISH = "Has aprobado el diccionario.";
                MESSAGEBOX_DESCRIPTION_DICTIONARY_EXAM_FINISH = "Has aprobado el mini examen del diccionario.";
                NEXT_BUTTON_CAPTION = "CONTINUAR";
                SPEAK_BUTTON_CAPTION = "SONAR";
                REMEMBER_BUTTON_CAPTION = "RECUERDO";
                NOT_REMEMBER_BUTTON_CAPTION = "NO RECUERDO";
            }
            else if (iLanguage == LanguagesEnum.Italian)
            {
                MESSAGEBOX_DESCRIPTION_DICTIONARY_LEARN_FINISH = "???";
                MESSAGEBOX_DESCRIPTION_DICTIONARY_EXAM_FINISH = "???";
                NEXT_BUTTON_CAPTION = "???";
                SPEAK_BUTTON_CAPTION = "???";
            }
            else
            {
                // The rejected value goes to CExceptionService.SystemExceptionThrow with the
                // language as the named argument, and no field is assigned on this path.
                CExceptionService.SystemExceptionThrow("Язык не поддерживается", "Язык", iLanguage);
            }
        }
    }
}
