/*
 * Declares the abstract base for a container skin, whose own members are the fixed and minimum
 * size queries of IControlSizeLogic for concrete skins to implement.
 */
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;

namespace XAMessageBox2
{
    public abstract class AContainerSkin : ABaseComponent, IControlSizeLogic
    {
        public abstract double FixedHeightGet(double iWidth);
        public abstract double FixedWidthGet();
        public abstract bool IsFixedHeight();
        public abstract bool IsFixedWidth();
        public abstract double MinHeightGet(double iWidth);
        public abstract double MinWidthGet();
    }
}
