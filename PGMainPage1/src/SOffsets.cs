/*
 * Gathers layout values that a skin manager returns from OffsetsGet: optional maximum content
 * size, scrollbar width, and offsets for the background, caption, three toolbars, navigator and
 * buy control.
 */
using System;
using AIPortableService2;
using GarviViaCommonLogicDecl1;

namespace PGMainPage1
{
    public class SOffsets
    {
        #region public members
        
        public Double? MaxContentWidth;

        public Double? MaxContentHeight;

        public Double ScrollbarWidth;
        
        public SControlOffsets BackgroundOffsets;

        public SControlOffsets PageCaptionOffsets;

        public SControlOffsets LeftToolbarOffsets;

        public SControlOffsets CenterToolbarOffsets;

        public SControlOffsets RightToolbarOffsets;

        public SControlOffsets NavigatorOffsets;

        public SControlOffsets BuyControlOffsets;

        #endregion
    }
}
