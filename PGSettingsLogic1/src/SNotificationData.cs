/*
 * Groups the notification data kept together as lists: special offer info, simple notifications
 * and special offer notifications, with a separate list of show records for each of the two
 * notification kinds.
 */
#region using

using System.Collections.Generic;
using GarviViaCommonLogicDecl1;
using PGUserDataDecl1;

#endregion

namespace PGSettingsLogic1
  {
  /// <summary>
  /// Уведомление
  /// </summary>
  public class SNotificationData
    {
    /// <summary>
    /// Предложения
    /// </summary>
    public List<SSpecialOfferInfo> SpecialOffers;

    /// <summary>
    /// Простые уведомления
    /// </summary>
    public List<SSimpleNotification> SimpleNotifications;

    /// <summary>
    /// Show records for simple notifications; this list has the same element type as
    /// SpecialOfferNotificationShows, so only the field keeps the two kinds apart.
    /// </summary>
    public List<SNotificationShow> SimpleNotificationShows;

    /// <summary>
    /// Предложения
    /// </summary>
    public List<SSpecialOfferNotification> SpecialOfferNotifications;

    public List<SNotificationShow> SpecialOfferNotificationShows;
    #region .ctor

    /// <summary>
    /// ctor
    /// </summary>
    public SNotificationData()
      {
      SpecialOffers = new List<SSpecialOfferInfo>();
      SimpleNotifications = new List<SSimpleNotification>();
      SimpleNotificationShows = new List<SNotificationShow>();
      SpecialOfferNotifications = new List<SSpecialOfferNotification>();
      SpecialOfferNotificationShows = new List<SNotificationShow>();

      }
    #endregion
    }
  }
