/*
 * Declares an empty public class that holds no fields or methods.
 */
namespace PGQuestionPage1
{
  public class SLessonFinish
  {
  }
}
