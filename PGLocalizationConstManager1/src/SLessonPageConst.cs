/*
 * Holds the lesson page's message-box texts for one language, filled once by the constructor. An
 * if/else chain matches the language against Russian, Ukrainian, Spanish and Italian in that
 * order, and each of those branches sets all five fields; any other value is passed to
 * CExceptionService.SystemExceptionThrow.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{
  public class SLessonPageConst
  {

    /// <summary>
    /// These fields are public and writable; they start as null and get their text only inside the
    /// constructor's language branches.
    /// </summary>
    public string MESSAGEBOX_DESCRIPTION_TASKS_ONLY_AFTER_DICTIONARY;
    public string MESSAGEBOX_DESCRIPTION_DICTIONARY_EMPTY;
    public string MESSAGEBOX_DESCRIPTION_SYNOPSIS_EMPTY;
    public string MESSAGEBOX_DESCRIPTION_DICTIONARY_BEGIN_NEW_ROUND;
    public string MESSAGEBOX_DESCRIPTION_QUESTION_BEGIN_NEW_ROUND;

    /// <summary>
    /// A new supported language needs its own branch that assigns all five fields, placed before
    /// the final else, or it will reach the exception service.
    /// </summary>
    public SLessonPageConst( LanguagesEnum iLanguage )
    {

      if( iLanguage == LanguagesEnum.Russian )
      {
        // Says the lesson can be taken only after the dictionary has been completed.
        MESSAGEBOX_DESCRIPTION_TASKS_ONLY_AFTER_DICTIONARY = "Прохождение урока доступно только после прохождения словаря.";
        MESSAGEBOX_DESCRIPTION_DICTIONARY_EMPTY = "Словарь отсутствует.";
        MESSAGEBOX_DESCRIPTION_SYNOPSIS_EMPTY = "Конспект отсутствует.";
        // Both BEGIN_NEW_ROUND texts end in a question asking whether to repeat the dictionary or
        // the practice, so they suit a prompt that offers a yes/no choice rather than a plain
        // notice.
        MESSAGEBOX_DESCRIPTION_DICTIONARY_BEGIN_NEW_ROUND = "Вы уже прошли словарь. Хотите пройти его заново?";
        MESSAGEBOX_DESCRIPTION_QUESTION_BEGIN_NEW_ROUND = "Вы уже прошли практику. Хотите пройти ее заново?";
      }
      else if( iLanguage == LanguagesEnum.Ukrainian )
      {
        MESSAGEBOX_DESCRIPTION_TASKS_ONLY_AFTER_DICTIONARY = "Проходження уроку доступне лише після проходження словника.";
        MESSAGEBOX_DESCRIPTION_DICTIONARY_EMPTY = "Словник відсутній.";
        MESSAGEBOX_DESCRIPTION_SYNOPSIS_EMPTY = "Конспект відсутній.";
        MESSAGEBOX_DESCRIPTION_DICTIONARY_BEGIN_NEW_ROUND = "Ви вже пройшли словник. Хочете пройти його заново?";
        MESSAGEBOX_DESCRIPTION_QUESTION_BEGIN_NEW_ROUND = "Ви вже пройшли практику. Хочете пройти її заново?";
      }
      else if( iLanguage == LanguagesEnum.Spanish )
      {
        MESSAGEBOX_DESCRIPTION_TASKS_ONLY_AFTER_DICTIONARY = "La aprobación de la lección sólo está disponible después de la aprobación del diccionario.";
        MESSAGEBOX_DESCRIPTION_DICTIONARY_EMPTY = "No hay diccionario.";
        MESSAGEBOX_DESCRIPTION_SYNOPSIS_EMPTY = "No hay resumen.";
        MESSAGEBOX_DESCRIPTION_DICTIONARY_BEGIN_NEW_ROUND = "Ya has aprobado el diccionario. ¿Quiere volver a hacerlo?";
        MESSAGEBOX_DESCRIPTION_QUESTION_BEGIN_NEW_ROUND = "Ya has aprobado la práctica. ¿Quiere volver a hacerlo?";
      }
      else if( iLanguage == LanguagesEnum.Italian )
      {
        MESSAGEBOX_DESCRIPTION_TASKS_ONLY_AFTER_DICTIONARY = "Per passare alla lezione bisogna prima completare la sezione dizionario.";
        MESSAGEBOX_DESCRIPTION_DICTIONARY_EMPTY = "???";
        MESSAGEBOX_DESCRIPTION_SYNOPSIS_EMPTY = "???";
        MESSAGEBOX_DESCRIPTION_DICTIONARY_BEGIN_NEW_ROUND = "???";
        MESSAGEBOX_DESCRIPTION_QUESTION_BEGIN_NEW_ROUND = "???";
      }
      else
      {
        CExceptionService.SystemExceptionThrow( "Язык не поддерживается"
                                              , "Язык"
                                              , iLanguage
                                              );
      }

    }
  }

}
