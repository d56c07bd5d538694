/*
 * Groups the answer buttons of one task. The constructor creates an empty group list, so groups
 * can be added without a null check.
 */
using System.Collections.Generic;

namespace GarviViaCommonLogicDecl1
{
    public class SAnswerButtonsData
    {
        public bool IsRandomArrangeGroupButtons;
        public List<SAnswerButtonsGroupData> Groups;

        public SAnswerButtonsData()
        {
            Groups = new List<SAnswerButtonsGroupData>();
        }
    }
}
