/*
 * Describes what the answer result view shows. GradeType is nullable, so "no grade" is distinct
 * from GradeTypesEnum.None. AnswerHistory is not created here and stays null until it is set.
 */
using System.Collections.Generic;

namespace GarviViaCommonLogicDecl1
{
    public class SAnswerResultSkinData
    {
        public bool SayAnswerButtonVisible;
        public bool GoToNextTaskButtonVisible;
        public string TextGrade;
        public GradeTypesEnum? GradeType;
        public long InternalCurrencyReward;

        public List<SUserAnswerData> AnswerHistory;
    }
}
