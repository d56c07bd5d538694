#region using

using System;
using System.Collections.Generic;

#endregion

namespace PGSettingsLogic1
  {
  /// <summary>
  /// Данные о рекламе
  /// </summary>
  internal class SPolyglotAdInfo
    {
    #region Поля

    /// <summary>
    /// Plain string, no format is enforced here.
    /// </summary>
    public string ID;
    /// <summary>
    /// Показать через указанное время
    /// </summary>
    public TimeSpan? ShowInterval;
    /// <summary>
    /// Данные для показа рекламы
    /// </summary>
    public SAdData AdData;
    /// <summary>
    /// Дата показа рекламы
    /// </summary>
    public List<DateTime> ShowDates;
    #endregion

    /// <summary>
    /// Only the show-date list is created; ShowInterval and AdData stay null until set, and a null
    /// interval means no delay is given.
    /// </summary>
    public SPolyglotAdInfo()
      {
      ShowDates = new List<DateTime>();
      }
    }
  }
