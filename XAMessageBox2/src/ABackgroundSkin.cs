/*
 * Declares the abstract base for a background skin, which concrete skins extend by answering the
 * fixed and minimum size queries of IControlSizeLogic.
 */
using GalroRio;

namespace XAMessageBox2
{
    using AIPortableApplicationService1;
    using AIPortableService2;
    public abstract class ABackgroundSkin : ABaseComponent, IControlSizeLogic
    {
        public abstract double FixedHeightGet(double iWidth);
        public abstract double FixedWidthGet();
        public abstract bool IsFixedHeight();
        public abstract bool IsFixedWidth();
        public abstract double MinHeightGet(double iWidth);
        public abstract double MinWidthGet();
    }
}
