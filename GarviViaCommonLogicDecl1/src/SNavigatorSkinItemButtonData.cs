/*
 * Carries the display state of a navigator button. Counter, State and Grade are nullable, so "no
 * value" is distinct from zero or None.
 */
namespace GarviViaCommonLogicDecl1
{
    public class SNavigatorSkinItemButtonData
    {
        #region Fields

        public NavigatorItemTypesEnum ID;

        public int? Counter;

        public string Caption;

        public NavigatorItemStatesEnum? State;

        public double Percent;

        public string IndicatorCaption;

        public GradesEnum? Grade;

        #endregion
    }
}
