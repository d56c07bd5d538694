/*
 * Holds one shared timing value: a 200-millisecond highlight fade duration.
 */
using System;

namespace PGXamarinLessonListPageSkin1
{
	internal static class CConst
	{
		public static TimeSpan HIGHLIGHT_FADE_ANIMATION_DURATION = TimeSpan.FromMilliseconds(200);
	}
}
