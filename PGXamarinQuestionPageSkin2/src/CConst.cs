using System;

//-----------------------------------------------------------------------------------------

namespace PGXamarinQuestionPageSkin2
  {
  /// <summary>
  /// Constants.
  /// </summary>
  static class CConst
  {
    //
    // PUBLIC
    //

    /// <summary>
    /// Debug mode (show debug messages, etc.).
    /// </summary>
    public const bool DEBUG = false;

    /// <summary>
    /// Количество повторов анимации выделения кнопки.
    /// </summary>
    public const long BUTTON_HIGHLIGHT_ANIMATION_REPEAT_COUNT = 3;

    /// <summary>
    /// Длительность анимации проявления рамки.
    /// </summary>
    public static TimeSpan BORDER_FADE_ANIMATION_DURATION = TimeSpan.FromMilliseconds (200);

    /// <summary>
    /// Длительность анимации выделения кнопки.
    /// </summary>
    public static TimeSpan BUTTON_HIGHLIGHT_ANIMATION_DURATION = TimeSpan.FromMilliseconds (500);

    /// <summary>
    /// Длительность анимации смены кнопок.
    /// </summary>
    public static TimeSpan ANSWER_BUTTONS_CHANGE_ANIMATION_DURATION = TimeSpan.FromMilliseconds (200);
    }
  }
