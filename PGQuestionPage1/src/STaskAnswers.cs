/*
 * Pairs one task with its user answers. The answer list starts out as an empty list rather than
 * null.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PGContentDataDecl1;
using GarviViaCommonLogicDecl1;

namespace PGQuestionPage1
{
  internal class STaskAnswers
  {
    public STask Task;
    public List<SUserAnswerData> Answers;

    public STaskAnswers()
    {
      Answers = new List<SUserAnswerData>();
    }
  }
}
