/*
 * Marks one word form by ID with separate word and grammatical error flags.
 */
using AIPortableService2;

namespace PGQuestionPage1
{
  internal class SWordWithErrorMark
  {
    public SGuid WordFormID;
    public bool WordError;
    public bool GrammaticError;
  }
}
