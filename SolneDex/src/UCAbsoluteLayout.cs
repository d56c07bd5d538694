/*
 * An AbsoluteLayout whose own measure and layout work is switched off. Every overridden hook only
 * increments a static call counter and none calls its base. The size it reports comes solely from
 * the value set through IXamarinControl.SizeRequest, so this class's own layout passes never
 * position its children.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace SolneDex
{
    class UCAbsoluteLayout : AbsoluteLayout, IXamarinControl
    {
        #region Измерения

        /// <summary>
        /// Static call counters, one per overridden hook; because they are static, they sum calls
        /// across all instances.
        /// </summary>
        private static long mlngOnSizeRequest = 0;

        private static long mlngShouldInvalidateOnChildAdded = 0;

        private static long mlngShouldInvalidateOnChildRemoved = 0;

        private static long mlngOnChildMeasureInvalidated = 0;

        private static long mlngInvalidateMeasure = 0;

        private static long mlngInvalidateLayout = 0;

        private static long mlngLayoutChildren = 0;

        private static long mlngOnSizeAllocated = 0;

        #endregion


        #region События, перекрываемые методы

        /// <summary>
        /// Ignores both constraints: with SizeRequest set to 100x40 the Request is 100x40,
        /// otherwise the default SizeRequest with a zero request is returned. Minimum is never set.
        /// </summary>
        protected override SizeRequest OnSizeRequest(double widthConstraint, double heightConstraint)
        {
            mlngOnSizeRequest++;
            SizeRequest xResult = new SizeRequest();
            if (mclsSizeRequest.HasValue)
            {
                xResult.Request = mclsSizeRequest.Value;
            }

            return xResult;
        }

        /// <summary>
        /// Returning false here and in ShouldInvalidateOnChildRemoved keeps adding or removing a
        /// child from invalidating this layout.
        /// </summary>
        protected override bool ShouldInvalidateOnChildAdded(View child)
        {
            mlngShouldInvalidateOnChildAdded++;
            return false;
        }

        protected override bool ShouldInvalidateOnChildRemoved(View child)
        {
            mlngShouldInvalidateOnChildRemoved++;
            return false;
        }

        protected override void OnChildMeasureInvalidated()
        {
            mlngOnChildMeasureInvalidated++;
        }

        protected override void InvalidateMeasure()
        {
            mlngInvalidateMeasure++;
        }

        protected override void InvalidateLayout()
        {
            mlngInvalidateLayout++;
        }

        /// <summary>
        /// Does not call the base, so AbsoluteLayout's positioning of children never runs here.
        /// </summary>
        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            mlngLayoutChildren++;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            mlngOnSizeAllocated++;
        }

        #endregion


        #region Члены IXamarinControl

        private Nullable<Size> mclsSizeRequest;

        bool IXamarinControl.Disposing { get; set; }

        object IXamarinControl.Owner { get; set; }

        Nullable<Size> IXamarinControl.SizeRequest
        {
            get
            {
                return mclsSizeRequest;
            }
            set
            {
                mclsSizeRequest = value;
            }
        }

        IList<View> IXamarinControl.ChildrenGet()
        {
            return Children;
        }

        bool IXamarinControl.OverrideChildSize
        {
            get
            {
                return false;
            }
        }

        #endregion
    }
}
