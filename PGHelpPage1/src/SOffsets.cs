/*
 * Layout data a skin manager returns for UCHelpPage: offsets for each control, plus an optional
 * cap on content width where null means no cap.
 */
using AIPortableService2;
using GarviViaCommonLogicDecl1;

namespace PGHelpPage1
{
    public class SOffsets
    {
        public double? MaxContentWidth;
        public SControlOffsets BackgroundOffsets;
        public SControlOffsets PageCaptionOffsets;
        public SControlOffsets LeftToolbarOffsets;
        public SControlOffsets RightToolbarOffsets;
        public SControlOffsets ContentOffsets;
    }
}
