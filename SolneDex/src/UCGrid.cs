/*
 * A Grid that lays out its children only on request. Its measure and invalidation hooks just count
 * calls in static counters, and size requests come from IXamarinControl.SizeRequest.
 * LayoutChildren and OnSizeAllocated pass to Grid only while mblnLayoutUnlocked is set.
 * ChildrenLayoutUpdate sets that flag, runs Grid's measure invalidation and children layout, then
 * clears it, so framework-driven layout passes otherwise do nothing.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace SolneDex
{
    public class UCGrid : Grid, IXamarinControl
    {
        #region Измерения

        /// <summary>
        /// Static per-hook call counters, shared by every UCGrid instance.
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


        #region Private

        /// <summary>
        /// True only inside ChildrenLayoutUpdate; gates the base calls in LayoutChildren and
        /// OnSizeAllocated.
        /// </summary>
        private bool mblnLayoutUnlocked;

        #endregion


        #region События, перекрываемые методы

        /// <summary>
        /// Constraints are ignored: the Request is the stored SizeRequest if one is set, otherwise
        /// the default zero SizeRequest is returned.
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
        /// Child additions and removals never trigger invalidation, here or in
        /// ShouldInvalidateOnChildRemoved.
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

        /// <summary>
        /// Only counts; ChildrenLayoutUpdate reaches Grid's own invalidation through
        /// base.InvalidateMeasure instead.
        /// </summary>
        protected override void InvalidateMeasure()
        {
            mlngInvalidateMeasure++;
        }

        protected override void InvalidateLayout()
        {
            mlngInvalidateLayout++;
        }

        /// <summary>
        /// Outside ChildrenLayoutUpdate the flag is false, so this call is only counted and Grid
        /// places no children.
        /// </summary>
        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            mlngLayoutChildren++;
            if (mblnLayoutUnlocked)
            {
                base.LayoutChildren(x, y, width, height);
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            mlngOnSizeAllocated++;
            if (mblnLayoutUnlocked)
            {
                base.OnSizeAllocated(width, height);
            }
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


        #region Публичные методы

        /// <summary>
        /// The flag must be set first, because UpdateChildrenLayout calls the LayoutChildren
        /// override, which forwards to Grid only while the flag is true. Clearing it afterwards
        /// blocks later framework passes again.
        /// </summary>
        public void ChildrenLayoutUpdate()
        {
            mblnLayoutUnlocked = true;
            base.InvalidateMeasure();
            base.UpdateChildrenLayout();
            mblnLayoutUnlocked = false;
        }

        #endregion
    }
}
