namespace PGXamarinNavigatorSkin3
{
   using AIPortableService2;
	using System;

	/// <summary>
	/// Class is used to provide constants to use in the navigator
	/// </summary>
	static class CConst
	{
      /// <summary>
      /// Defines how long need highlight status background (i.e. hide this background) when user makes a tap on any control
      /// </summary>
      public static TimeSpan HIGHLIGHT_FADE_ANIMATION_DURATION = TimeSpan.FromMilliseconds(200);
	}
}
