/*
 * Abstract skin for the exam description: a container that also answers sizing queries, including
 * fixed and minimum heights for a given width, and takes a caption.
 */
using System;
using AIPortableService2;
using GarviViaCommonLogic1;

namespace PGExamPage1
{
    public abstract class AExamDescriptionSkin : CContainer, IControlSizeLogic
    {
        public abstract bool IsFixedWidth();
        public abstract bool IsFixedHeight();
        public abstract double FixedWidthGet();
        /// <summary>
        /// The width is passed in, so the height can be worked out separately for each width.
        /// </summary>
        public abstract double FixedHeightGet(double iWidth);
        public abstract double MinWidthGet();
        public abstract double MinHeightGet(double iWidth);
        public abstract void CaptionSet(String iCaption);

        protected AExamDescriptionSkin() : base(new object[0])
        {
        }
    }

}
