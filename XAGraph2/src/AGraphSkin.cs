/*
 * Abstract container skin that receives graph items with a maximum value and reports its fixed
 * width and width-dependent height.
 */
using System;
using System.Collections.Generic;

using AIPortableService2;
using GalroRio;

namespace XAGraph2
{
    public abstract class AGraphSkin : CContainer
    {
        public abstract void SettingsApply(List<SGraphItem> iItemData, Int64 iMaxValue);

        public abstract double FixedHeightGet(Double iWidth);
        public abstract double FixedWidthGet();
    }
}
