/*
 * Describes one task part through four optional fields: element ID, tense, construction type and
 * task type.
 */
using System;
using PGContentDataDecl1;

namespace PGQuestionPage1
{
  public class STaskPartInfo
  {
    public Guid? TaskElementID;
    public TensesEnum? Tense;
    public GrammaticConstructionTypesEnum? GrammaticConstructionType;
    public TaskTypesEnum? TaskType;
  }
}
