/*
 * Contract for a highlight visual: report fixed height and minimum width, lay out with
 * first/last-element flags, and switch highlighting on or off.
 */
using System;
using AIPortableService2;

namespace XAListView1
{
    public abstract class AHighlightSkin : CContainer
    {
        public abstract double FixedHeightGet();
        public abstract double MinWidthGet();

        public abstract void Resize(Double iLeft, Double iTop, Double iWidth, Double iHeight, Boolean iFirstElement, Boolean iLastElement);

        public abstract void HighlightSet(Boolean iIsSet, Boolean iWithAnimation);
    }
}
