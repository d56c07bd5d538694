/*
 * Carries a navigator button's display data in the second form: caption, progress, state and
 * price. The grade is given as a string with a good-grade flag, and the content short ID is
 * included.
 */
namespace GarviViaCommonLogicDecl1
{
    public class SNavigatorSkinItemButtonData2
    {
        public NavigatorItemTypesEnum ID;
        public string Caption;
        public bool LongText;
        public double ProgressValue;
        public ProgressSkinTypesEnum ProgressSkinType;
        public NavigatorItemStatesEnum? State;
        public string Price;
        public string GradeString;
        public bool IsGradeGood;
        public string ContentShortID;
    }
}
