/*
 * Picks the exam page's caption and exam title for one language when the object is constructed. An
 * if/else chain assigns both fields for Russian, Ukrainian, Spanish or Italian, and any other
 * value goes to CExceptionService.SystemExceptionThrow.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{
  public class SExamPageConst
  {

    public string PAGE_CAPTION;
    public string EXAM_NAME;

    public SExamPageConst( LanguagesEnum iLanguage )
    {

      if( iLanguage == LanguagesEnum.Russian )
      {
        PAGE_CAPTION = "экзамен";
        EXAM_NAME = "Экзамен";
      }
      else if( iLanguage == LanguagesEnum.Ukrainian )
      {
        PAGE_CAPTION = "іспит";
        EXAM_NAME = "Іспит";
      }
      else if( iLanguage == LanguagesEnum.Spanish )
      {
        PAGE_CAPTION = "examen";
        EXAM_NAME = "Examen";
      }
      else if( iLanguage == LanguagesEnum.Italian )
      {
        PAGE_CAPTION = "esame";
        EXAM_NAME = "esame";
      }
      else
      {
        // Any other language reaches this call with a fixed message, a label and the rejected
        // value; neither field is assigned anywhere on this path.
        CExceptionService.SystemExceptionThrow( "Язык не поддерживается"
                                              , "Язык"
                                              , iLanguage
                                              );
      }

    }

  }

}
