/*
 * Declares an empty internal class, visible only within this assembly.
 */
namespace PGQuestionPage1
{
  internal class SLessonFinishMessageBox
  {
  }
}
