/*
 * Groups tasks and their user answers under one semantic key. The constructor creates both lists
 * empty, so neither starts out null.
 */
using System.Collections.Generic;
using PGContentDataDecl1;
using GarviViaCommonLogicDecl1;

namespace PGQuestionPage1
{
  internal class SSemanticGroupInfo
  {
    public string SemanticKey;
    public List<STask> Tasks;
    public List<SUserAnswerData> Answers;

    public SSemanticGroupInfo()
    {
      Tasks = new List<STask>();
      Answers = new List<SUserAnswerData>();
    }
  }
}
