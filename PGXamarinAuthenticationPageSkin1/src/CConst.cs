namespace PGXamarinAuthenticationPageSkin1
{
    using System;

    /// <summary>
    /// Constants shared by the skins in this assembly.
    /// </summary>
    static class CConst
    {
        /// <summary>
        /// How long the row highlight takes to fade after a tap.
        /// </summary>
        public static TimeSpan HIGHLIGHT_FADE_ANIMATION_DURATION = TimeSpan.FromMilliseconds(200);
    }
}
