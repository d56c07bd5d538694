/*
 * Groups a question's text, its answer's text, the user's answer data and the task.
 */
using GalroRio;
using PGContentDataDecl1;
using GarviViaCommonLogicDecl1;
using PGUserDataDecl1;
using System;


namespace PGStatisticsPage1
{
    // Answer info.
    internal class SAnswerInfo
    {
        public String QuestionText, AnswerText;
        public SUserAnswerData AnswerData;
        public STask TaskData;
    }
}
