/*
 * Bundles what a skin needs to draw one navigator item, such as its caption, state, grade and
 * progress; nullable members may be left unset.
 */
using System;
using GarviViaCommonLogicDecl1;

namespace PGMainPage1
{
    public class SLessonSkinData
    {
        public NavigatorItemTypesEnum Type;

        public Int64? Number;

        public String Caption;

        public NavigatorItemStatesEnum LessonState;

        public GradesEnum? Grade;

        public Boolean IsLast;

        public String IndicatorCaption;

        public Double Percent;

        public NavigatorItemStatesEnum? State;
    }
}
