using AIPortableService2;

namespace PGRootPage1
{
    /// <summary>
    /// Spacing and size limits for the root page; MaxContentWidth and MaxContentHeight left null
    /// mean no limit.
    /// </summary>
    public class SRootPageOffsets
    {
        /// <summary>
        /// The whole stack of non-background child controls is limited by this size, unless this is null.
        /// </summary>
        public double? MaxContentWidth;

        /// <summary>
        /// The whole stack of non-background child controls is limited by this size, unless this is null.
        /// </summary>
        public double? MaxContentHeight;

        /// <summary>
        /// The width of the scroll bar.
        /// </summary>
        public double ScrollbarWidth;

        /// <summary>
        /// Offsets for each part of the page, set independently of the content size limits above.
        /// </summary>
        public SControlOffsets BackgroundOffsets;
        public SControlOffsets PageCaptionOffsets;
        public SControlOffsets LeftToolbarOffsets;
        public SControlOffsets RightToolbarOffsets;
        public SControlOffsets NavigatorOffsets;
    }
}
