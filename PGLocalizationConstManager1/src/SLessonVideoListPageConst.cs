/*
 * Supplies the lesson video list page's "video" label and the message shown when video lesson data
 * cannot be obtained. Both are chosen once in the constructor by an if/else chain over the
 * language, and the Russian, Ukrainian and Italian branches assign both fields.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{
  public class SLessonVideoListPageConst
  {

    public string VIDEO_NAME;
    public string MESSAGEBOX_DESCRIPTION_LESSONVIDEOINFO_NOT_GET;

    public SLessonVideoListPageConst( LanguagesEnum iLanguage )
    {

      if( iLanguage == LanguagesEnum.Russian )
      {
        VIDEO_NAME = "видео";
        MESSAGEBOX_DESCRIPTION_LESSONVIDEOINFO_NOT_GET = "Не удалось получить данные о видеоуроках.";
      }
      else if( iLanguage == LanguagesEnum.Ukrainian )
      {
        VIDEO_NAME = "відео";
        MESSAGEBOX_DESCRIPTION_LESSONVIDEOINFO_NOT_GET = "Не вдалося отримати дані про відеоуроки.";
      }
      else if( iLanguage == LanguagesEnum.Spanish )
      {
      }
      else if( iLanguage == LanguagesEnum.Italian )
      {
        VIDEO_NAME = "video";
        MESSAGEBOX_DESCRIPTION_LESSONVIDEOINFO_NOT_GET = "Impossibile ottenere i dati riguardanti il video tutorial";

      }
      else
      {
        // Any language outside the chain is passed with a fixed message and label to
        // CExceptionService.SystemExceptionThrow.
        CExceptionService.SystemExceptionThrow( "Язык не поддерживается"
                                              , "Язык"
                                              , iLanguage
                                              );
      }

    }
  }

}
