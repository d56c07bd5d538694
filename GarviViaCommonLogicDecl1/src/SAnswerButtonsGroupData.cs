/*
 * One group of answer buttons with its own Position and random-arrangement flag. On a new instance
 * Buttons is an empty list, not null.
 */
using System.Collections.Generic;

namespace GarviViaCommonLogicDecl1
{
    public class SAnswerButtonsGroupData
    {
        public long Position;
        public bool IsRandomArrangeButtons;
        public List<SAnswerButtonData> Buttons;

        public SAnswerButtonsGroupData()
        {
            Buttons = new List<SAnswerButtonData>();
        }
    }
}
