/*
 * Plain field bag holding a skin manager, user lesson and lesson-round data, application data, a
 * content ID, lesson data and a random generator; it has no behavior.
 */
using System;
using GarviViaCommonLogicDecl1;
using PGContentDataDecl1;
using AIPortableService2;

namespace PGQuestionPage1
{
  internal class SLessonQuestionsLogicSettings
  {
    public ASkinManager SkinManager;
    public SUserLessonData UserLesson;
    public SUserLessonRoundData UserLessonRound;
    public SApplicationData ApplicationData;

    public string ContentShortID;
    public SLesson LessonData;
    public Random RandomGenerator;
  }
}
