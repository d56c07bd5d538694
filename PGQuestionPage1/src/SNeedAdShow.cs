/*
 * Declares an empty public class that carries no data or behavior.
 */
namespace PGQuestionPage1
{
  public class SNeedAdShow
  {
  }
}
