/*
 * Declares the abstract base for a caption skin: concrete skins take the caption text through
 * SettingsApply and answer the size queries of IControlSizeLogic.
 */
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;

namespace XAMessageBox2
{
    public abstract class ACaptionSkin : ABaseComponent, IControlSizeLogic
    {
        public abstract void SettingsApply(string iCaption);

        public abstract double FixedHeightGet(double iWidth);
        public abstract double FixedWidthGet();
        public abstract bool IsFixedHeight();
        public abstract bool IsFixedWidth();
        public abstract double MinHeightGet(double iWidth);
        public abstract double MinWidthGet();
    }
}
