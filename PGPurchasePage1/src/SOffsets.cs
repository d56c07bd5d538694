/*
 * Layout data returned by ASkinManager.OffsetsGet: an optional maximum content size and the
 * offsets of the background, caption, left toolbar and content areas.
 */
using System;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using AIPortableService2;

namespace PGPurchasePage1
{
    public class SOffsets
    {
        /// <summary>
        /// Null leaves the maximum unset.
        /// </summary>
        public Nullable<Double> MaxContentWidth;

        public Nullable<Double> MaxContentHeight;

        public SControlOffsets BackgroundOffsets;

        public SControlOffsets PageCaptionOffsets;

        public SControlOffsets LeftToolbarOffsets;

        public SControlOffsets ContentOffsets;
    }
}
