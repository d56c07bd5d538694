/*
 * Abstract skin for a lesson description: a container that takes a caption and reports its fixed
 * or minimum size, with height worked out from a given width.
 */
namespace PGLessonPage1
{
    using AIPortableService2;
    using GarviViaCommonLogic1;

    public abstract class ALessonDescriptionSkin : CContainer, IControlSizeLogic
    {
        /// <summary>
        /// Passes the base container an empty argument array.
        /// </summary>
        protected ALessonDescriptionSkin() : base(new object[0])
        {
        }

        public abstract void CaptionSet(string iCaption);
        public abstract double FixedHeightGet(double iWidth);
        public abstract double FixedWidthGet();
        public abstract bool IsFixedHeight();
        public abstract bool IsFixedWidth();
        public abstract double MinHeightGet(double iWidth);
        public abstract double MinWidthGet();
    }
}
