using System.Collections.Generic;

using Xamarin.Forms;

namespace SolneDex
{
    /// <summary>
    /// UC content view.
    /// </summary>
    public class UCContentView : ContentView, IXamarinControl
    {
        /// <summary>
        /// Counters are static, so they total calls across every instance of this view, and they
        /// are incremented without synchronization.
        /// </summary>
        private static long mlngOnSizeRequest;
        private static long mlngShouldInvalidateOnChildAdded;
        private static long mlngShouldInvalidateOnChildRemoved;
        private static long mlngOnChildMeasureInvalidated;
        private static long mlngInvalidateMeasure;
        private static long mlngInvalidateLayout;
        private static long mlngLayoutChildren;
        private static long mlngOnSizeAllocated;

        /// <summary>
        /// The size request.
        /// </summary>
        private Size? mclsSizeRequest;

        /// <summary>
        /// The owner.
        /// </summary>
        private object mclsOwner;

        /// <summary>
        /// True when disposing.
        /// </summary>
        private bool mblnDisposing;

        /// <summary>
        /// This method is substituted to calculate size requests by using the stored size request.
        /// </summary>
        /// <param name="widthConstraint">The width constraint.</param>
        /// <param name="heightConstraint">The height constraint.</param>
        /// <returns>The reqiest size.</returns>
        protected override SizeRequest OnSizeRequest(
            double widthConstraint,
            double heightConstraint)
        {
            // Ignores both constraints; the result depends only on the size set through
            // IXamarinControl.SizeRequest.
            mlngOnSizeRequest++;

            SizeRequest clsSizeRequest = new SizeRequest();

            // With no stored size the request stays at its default, so the view asks for no space
            // until an owner sets one.
            if (mclsSizeRequest.HasValue == true)
            {
                clsSizeRequest.Request = mclsSizeRequest.Value;
            }

            return clsSizeRequest;
        }

        /// <summary>
        /// Counts the layout invalidation without invalidating the layout.
        /// </summary>
        protected override void InvalidateLayout()
        {
            // Does not call the base, so the framework never schedules a relayout from this view.
            mlngInvalidateLayout++;
        }

        /// <summary>
        /// Counts the measure invalidation without invalidating the measure.
        /// </summary>
        protected override void InvalidateMeasure()
        {
            // Does not call the base, so changes here never make parents re-measure; the owner is
            // expected to drive sizing.
            mlngInvalidateMeasure++;
        }

        /// <summary>
        /// Counts the request to position and size the children without laying them out.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            // Skips the base so the child is never positioned or sized here; the owner must place
            // it, which OverrideChildSize signals.
            mlngLayoutChildren++;

            return;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            // Not calling the base keeps the size-allocated pass from reaching layout of the
            // child.
            mlngOnSizeAllocated++;
        }

        /// <summary>
        /// When overridden, allows applying logic after a child is added.
        /// </summary>
        /// <returns>Always false.</returns>
        /// <param name="child">The child.</param>
        protected override bool ShouldInvalidateOnChildAdded(View child)
        {
            mlngShouldInvalidateOnChildAdded++;

            // Returning false keeps setting Content from invalidating this view's layout.
            return false;
        }

        /// <summary>
        /// When overridden, allows applying logic after a child is removed.
        /// </summary>
        /// <returns>Always false.</returns>
        /// <param name="child">The child.</param>
        protected override bool ShouldInvalidateOnChildRemoved(View child)
        {
            mlngShouldInvalidateOnChildRemoved++;

            // Returning false keeps clearing Content from invalidating this view's layout.
            return false;
        }

        /// <summary>
        /// Called before a layout is invalidated because of a child measure invalidation.
        /// </summary>
        protected override void OnChildMeasureInvalidated()
        {
            // Does not call the base, so a child's measure change never propagates upward through
            // this view.
            mlngOnChildMeasureInvalidated++;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is disposing.
        /// </summary>
        /// <value><c>true</c> if disposing; otherwise, <c>false</c>.</value>
        bool IXamarinControl.Disposing
        {
            get
            {
                return mblnDisposing;
            }
            set
            {
                mblnDisposing = value;
            }
        }

        /// <summary>
        /// Gets or sets the owner of Xamarin control.
        /// </summary>
        /// <value>The owner.</value>
        object IXamarinControl.Owner
        {
            get
            {
                return mclsOwner;
            }
            set
            {
                mclsOwner = value;
            }
        }

        /// <summary>
        /// Gets or sets the size request.
        /// </summary>
        /// <value>The size request.</value>
        Size? IXamarinControl.SizeRequest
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

        /// <summary>
        /// Gets all the childrens.
        /// </summary>
        /// <returns>The childrens.</returns>
        IList<View> IXamarinControl.ChildrenGet()
        {
            // Returns a new list each call, holding at most the one Content view and empty when
            // Content is null; changing it does not change the view.
            List<View> clsList = new List<View>();

            if (Content != null)
            {
                clsList.Add(Content);
            }

            return clsList;
        }

        /// <summary>
        /// Gets a value indicating whether to overrid size of child.
        /// </summary>
        /// <value><c>true</c> if to overrid size of child; otherwise, <c>false</c>.</value>
        bool IXamarinControl.OverrideChildSize
        {
            get
            {
                // Always true, since LayoutChildren never sizes the child itself.
                return true;
            }
        }
    }
}
