/*
 * Layout spacing for the cabinet page, covering optional caps on content size, the scrollbar width
 * and separate offsets for each page region.
 */
using AIPortableService2;

namespace PGCabinetPage1 {
	public class SOffsets
	{
		public double? MaxContentWidth;

		public double? MaxContentHeight;

		public double ScrollbarWidth;

		public SControlOffsets BackgroundOffsets;

		public SControlOffsets PageCaptionOffsets;

		public SControlOffsets LeftToolbarOffsets;
		public SControlOffsets RightToolbarOffsets;

		public SControlOffsets NavigatorOffsets;

		public SControlOffsets SeparatorOffsets;

		public SControlOffsets UserNameOffsets;
	}
}
