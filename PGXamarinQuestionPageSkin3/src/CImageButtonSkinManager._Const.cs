/*
 * Animation timings and flags shared across this assembly; UCAnswerResultSkin.AnimatedShow fades
 * in over ANSWER_BUTTONS_CHANGE_ANIMATION_DURATION, which is 200 ms.
 */
using System;


namespace PGXamarinQuestionPageSkin3
{
    internal static class CConst
    {
    public const bool DEBUG = false;
    public const long BUTTON_HIGHLIGHT_ANIMATION_REPEAT_COUNT = 3;
    public static TimeSpan BORDER_FADE_ANIMATION_DURATION = TimeSpan.FromMilliseconds(200);
    public static TimeSpan BUTTON_HIGHLIGHT_ANIMATION_DURATION = TimeSpan.FromMilliseconds(500);
    public static TimeSpan ANSWER_BUTTONS_CHANGE_ANIMATION_DURATION = TimeSpan.FromMilliseconds(200);
    }
}
