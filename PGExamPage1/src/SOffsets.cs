/*
 * Layout limits and offsets for each control: optional maximum content width and height, then
 * offsets for the background, page caption, three toolbars, exam description, statistics indicator
 * and navigator.
 */
using System;
using AIPortableService2;
using GarviViaCommonLogicDecl1;

namespace PGExamPage1
{
    public class SOffsets
    {
        public Nullable<double> MaxContentWidth;
        public Nullable<double> MaxContentHeight;

        public SControlOffsets BackgroundOffsets;

        public SControlOffsets PageCaptionOffsets;
        public SControlOffsets LeftToolbarOffsets;
        public SControlOffsets CenterToolbarOffsets;
        public SControlOffsets RightToolbarOffsets;

        public SControlOffsets ExamDescriptionOffsets;
        public SControlOffsets StatisticsIndicatorOffsets;
        public SControlOffsets NavigatorOffsets;
    }
}
