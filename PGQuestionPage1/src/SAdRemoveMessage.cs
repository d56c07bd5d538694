/*
 * Declares an empty public class with no fields, constructor logic or methods.
 */
namespace PGQuestionPage1
{
  public class SAdRemoveMessage
  {
  }
}
