/*
 * Declares an empty internal class that holds no fields or methods.
 */
namespace PGQuestionPage1
{
  internal class STextToSpeechFinish
  {
  }
}
