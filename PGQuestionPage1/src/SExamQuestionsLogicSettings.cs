/*
 * Plain field bag grouping a skin manager, user exam data, application data, a random generator,
 * lesson data and a content ID; it has no behavior.
 */
using System;
using GarviViaCommonLogicDecl1;
using PGContentDataDecl1;
using AIPortableService2;

namespace PGQuestionPage1
{
  internal class SExamQuestionsLogicSettings
  {
    public ASkinManager SkinManager;
    public SUserExamData UserExam;
    public SApplicationData ApplicationData;
    public Random RandomGenerator;
    public SLesson ExamData;

    public string ContentShortID;
  }
}
