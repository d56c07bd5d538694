/*
 * Declares a holder for progress and grade values, plus an empty class with no members.
 */
using System;
using System.Collections.Generic;
using GarviViaCommonLogicDecl1;

namespace PGLessonPage1
{
    // Data for Dictionary
    class SDictionaryData
    {
        public double Progress;
        public string GradeString;
        public GradesEnum Grade;
    }

    class SQuestionBeginNewRoundMessage{}
}
