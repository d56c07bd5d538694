/*
 * Declares abstract skin contracts for two containers. The info skin reports a minimum width and a
 * fixed height computed from a given width, and redraws from an SInfoData. The review skin has the
 * same sizing queries plus the IControlSizeLogic members, takes a reviewed flag and text, and
 * raises a click event.
 */
using System;

using AIPortableService2;

namespace PGSettingsPage1
{
    public abstract class AInfoSkin : CContainer
    {
        public abstract Double MinWidthGet();
        public abstract Double FixedHeightGet(Double iWidth);

        public abstract void DataRefresh(SInfoData iData);
    }

    public abstract class AReviewSkin : CContainer, IControlSizeLogic
    {
        public delegate void OnReviewClickDelegate(AReviewSkin iSource);

        /// <summary>
        /// Handlers receive the raising skin as the source, so one handler can tell several review
        /// skins apart.
        /// </summary>
        public abstract event OnReviewClickDelegate OnClick;

        public abstract Double MinWidthGet();
        public abstract Double FixedHeightGet(Double iWidth);

        public abstract void DataRefresh(Boolean iIsReviewed, String iText);

        #region metody interface IControlSizeLogic
        public abstract Boolean IsFixedWidth();
        public abstract Boolean IsFixedHeight();

        public abstract Double FixedWidthGet();
        public abstract Double MinHeightGet(Double iWidth);
        #endregion
    }
}
