/*
 * Decides which locally stored notifications to post on a background run, and keeps the per-item
 * display history that steers later runs. Execute loads SNotificationData through CSettingsLogic,
 * handles simple notifications before special-offer ones, then saves the same data object back.
 * Both passes change the history lists in place instead of returning results. Both pick items not
 * yet in a notification's history and pass them to NotificationShow, which posts through
 * CUserNotificationService and appends a record stamped with the current time. Every method wraps
 * its body in CExceptionService.BeforeBodyProcess and AfterBodyProcess, catching any exception and
 * handing it to AfterBodyProcess along with the method's parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using PGSettingsLogic1;
using GalroRio;
using AIPortableService2;
using GarviViaCommonLogicDecl1;
using PGLocalizationConstManager1;
using PGUserDataDecl1;


namespace PGNotificationCommonLogic1
{
  /// <summary>
  /// CNotificationApp.SettingsApply casts its argument to this type and applies its three values.
  /// IsReference keeps object identity when the type is serialized through the data contract.
  /// </summary>
  [DataContract(IsReference = true)]
  public class SNotificationApplicationSettings
  {
    [DataMember]
    public ApplicationTypesEnum PolyglotApplicationType;
    [DataMember]
    public LanguagesEnum Language;
    [DataMember]
    public RuntimeModesEnum RuntimeMode;
  }

  public class CNotificationLogic : INotificationHandler, IExceptionHandle, IDisposable
  {
    /// <summary>
    /// Nothing in this class sets the flag, so Dispose only calls DisposeProcess after outside code
    /// has set it to true.
    /// </summary>
    private Boolean mblnIsInitialized;
    public Boolean IsInitialized
    {
      get { return mblnIsInitialized; }
      set { mblnIsInitialized = value; }
    }

    /// <summary>
    /// Int32.MaxValue, which is above any Byte ID that simple notifications use, so the two kinds
    /// never share an ID; every special-offer display uses this same ID.
    /// </summary>
    const Int32 SPECIAL_OFFER_NOTIFICATION_ID = 2147483647;


    /// <summary>
    /// The constructor has no body of its own; it only runs the Before/After pair with the
    /// Constructor handle type and no parameters.
    /// </summary>
    public CNotificationLogic()
    {
      IExceptionHandle clsExceptionHandle = this;

      Object[,] clsParameters = null;

      CException clsCommonException = null;

      CException clsInnerException = null;

      System.Type clsType = typeof(CNotificationLogic);

      Exception clsFinallyException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, clsExceptionHandle, clsType, "CNotificationLogic()", ref clsCommonException);
      }
      catch (Exception clsException)
      {
        clsFinallyException = clsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, clsExceptionHandle, clsFinallyException, clsCommonException, clsParameters, clsInnerException);
    }


    /// <summary>
    /// The order matters: both show passes add records to clsNotificationData before the save. If
    /// an exception escapes any step, the later steps, including the save, are skipped for this
    /// run.
    /// </summary>
    void INotificationHandler.Execute()
    {
      IExceptionHandle clsExceptionHandle = this;

      Object[,] clsParameters = null;

      CException clsCommonException = null;

      CException clsInnerException = null;

      System.Type clsType = typeof(CNotificationLogic);

      Exception clsFinallyException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.GeneralStandardMethod, clsExceptionHandle, clsType, "INotificationHandler.Execute()", ref clsCommonException);

        SNotificationData clsNotificationData = CSettingsLogic.NotificationsGet(this);

        SimpleNotificationsShow(clsNotificationData.SimpleNotifications, clsNotificationData.SimpleNotificationShows);

        SpecialOfferNotificationsShow(clsNotificationData);

        CSettingsLogic.NotificationShowsSave(this, clsNotificationData);
      }
      catch (Exception clsException)
      {
        clsFinallyException = clsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.GeneralStandardMethod, clsExceptionHandle, clsFinallyException, clsCommonException, clsParameters, clsInnerException);
    }

    /// <summary>
    /// For each special-offer notification, shows at most one item per run. The offer's date window
    /// and the time left until it ends decide which item that is. Without a matching offer, the
    /// item shown is the last unrecorded one.
    /// </summary>
    private void SpecialOfferNotificationsShow(SNotificationData iNotificationData)
    {
      IExceptionHandle clsExceptionHandle = this;

      Object[,] clsParameters = new Object[,] { { "iNotificationData", iNotificationData } };

      CException clsCommonException = null;

      CException clsInnerException = null;

      System.Type clsType = typeof(CNotificationLogic);

      Exception clsFinallyException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, clsExceptionHandle, clsType, "SpecialOfferNotificationsShow(PGSettingsLogic1.SNotificationData)", ref clsCommonException);

        if (iNotificationData.SpecialOfferNotifications != null && iNotificationData.SpecialOfferNotifications.Count > 0)
        {
          foreach (SSpecialOfferNotification clsNotification in iNotificationData.SpecialOfferNotifications)
          {
            // Null when no offer has this ID; a null offer switches to the no-offer rules below.
            SSpecialOfferInfo clsSpecialOffer = iNotificationData.SpecialOffers.Find((x) => x.SpecialOfferData.ID == clsNotification.SpecialOfferID);

            // Finds this notification's history, or creates an empty one and adds it to the list
            // that Execute saves.
            var clsItemShow = iNotificationData.SpecialOfferNotificationShows.Find((x) => x.NotificationID == clsNotification.ID);

            if (clsItemShow == null)
            {
              clsItemShow = new SNotificationShow();
              clsItemShow.NotificationID = clsNotification.ID;
              clsItemShow.Items = new List<SNotificationItemShow>();

              iNotificationData.SpecialOfferNotificationShows.Add(clsItemShow);
            }

            // Items whose ID has no record in the history, kept in the order of
            // clsNotification.Items.
            List<SSpecialOfferNotificationItem> clsUniqueItemList = clsNotification.Items.Where((x) => clsItemShow.Items.Find((y) => y.NotificationItemID == x.ID) == null).ToList();

            DateTime clsCurrentTime = DateTime.Now;

            Boolean blnShowNeeded = clsUniqueItemList.Count > 0;

            if (clsSpecialOffer == null)
            {
              // Without an offer, a show happens only when at least one item is already recorded
              // and at least one is not. Example: 3 items with 1 recorded gives 2 < 3, so it
              // shows; with none recorded, 3 < 3 fails.
              blnShowNeeded &= clsUniqueItemList.Count < clsNotification.Items.Count;
            }
            else
            {
              // With an offer, the current time must fall within [BeginDate, EndDate): the start
              // is inclusive and the end is exclusive.
              blnShowNeeded &= clsSpecialOffer.BeginDate <= clsCurrentTime && clsSpecialOffer.EndDate > clsCurrentTime;
            }

            if (blnShowNeeded)
            {
              SSpecialOfferNotificationItem clsNotificationItem = null;

              if (clsSpecialOffer == null)
              {
                clsNotificationItem = clsUniqueItemList[clsUniqueItemList.Count - 1];
              }
              else
              {
                // Picks the first unrecorded item whose window (BeforeFinishMinTime,
                // BeforeFinishMaxTime] holds the time left, and a missing bound leaves that side
                // open. Example: EndDate is 30 hours away, and an item with Min 24h and Max 48h
                // qualifies.
                TimeSpan dtTimeToEnd = clsSpecialOffer.EndDate - clsCurrentTime;

                clsNotificationItem = clsUniqueItemList.Find((x) => x.BeforeFinishMaxTime.GetValueOrDefault(TimeSpan.MaxValue) >= dtTimeToEnd
                  && x.BeforeFinishMinTime.GetValueOrDefault(TimeSpan.MinValue) < dtTimeToEnd);
              }

              // When no item's window matches, nothing is shown or recorded on this run.
              if (clsNotificationItem != null)
              {
                String sContentShortID = null;

                if (clsSpecialOffer != null)
                {
                  sContentShortID = clsSpecialOffer.ContentShortID;
                }

                NotificationShow(NotificationTypeEnum.SpecialOffer, clsNotificationItem.ID, sContentShortID, clsNotificationItem.Caption,
                  clsNotificationItem.Messages.OrderBy((clsMessage) => clsMessage.Position).Select((clsMessage) => clsMessage.Text).ToList(),
                  clsItemShow.Items);

                // After a no-offer show, every item still unrecorded is recorded now. The next run
                // then finds no unique items and shows nothing more for this notification.
                if (clsSpecialOffer == null && clsNotification.Items.Count > clsItemShow.Items.Count)
                {
                  foreach (SSpecialOfferNotificationItem clsNotShownItem in clsNotification.Items)
                  {
                    if (clsItemShow.Items.Find((x) => x.NotificationItemID == clsNotShownItem.ID) == null)
                    {
                      SNotificationItemShow clsShowItem = new SNotificationItemShow();

                      clsShowItem.NotificationItemID = clsNotShownItem.ID;
                      clsShowItem.Date = DateTime.Now;

                      clsItemShow.Items.Add(clsShowItem);
                    }
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception clsException)
      {
        clsFinallyException = clsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, clsExceptionHandle, clsFinallyException, clsCommonException, clsParameters, clsInnerException);
    }

    /// <summary>
    /// Shows at most one randomly chosen unrecorded item per notification, once its day and time
    /// checks pass. It then trims that notification's history to LastShowUniqueItemsCount entries.
    /// </summary>
    private void SimpleNotificationsShow(List<SSimpleNotification> iNotifications, List<SNotificationShow> iNotificationShows)
    {
      IExceptionHandle clsExceptionHandle = this;

      Object[,] clsParameters = new Object[,] { { "iNotifications", iNotifications }, { "iNotificationShows", iNotificationShows } };

      CException clsCommonException = null;

      CException clsInnerException = null;

      System.Type clsType = typeof(CNotificationLogic);

      Exception clsFinallyException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, clsExceptionHandle, clsType, "SimpleNotificationsShow(System.Collections.Generic.List<PGUserDataDecl1.SSimpleNotification>, System.Collections.Generic.List<PGUserDataDecl1.SNotificationShow>)", ref clsCommonException);

        if (iNotifications != null && iNotifications.Count > 0)
        {
          // A single Random serves every notification in this call.
          Random clsRandom = new Random();

          foreach (SSimpleNotification clsNotification in iNotifications)
          {
            var clsItemShow = iNotificationShows.Find((x) => x.NotificationID == clsNotification.ID);

            if (clsItemShow == null)
            {
              clsItemShow = new SNotificationShow();
              clsItemShow.NotificationID = clsNotification.ID;
              clsItemShow.Items = new List<SNotificationItemShow>();

              iNotificationShows.Add(clsItemShow);
            }

            DateTime? clsLastShown = null;

            if (clsItemShow.Items.Count > 0)
            {
              // The latest record date; the time check uses it to allow one display per calendar
              // day.
              clsLastShown = clsItemShow.Items.Max((x) => x.Date);
            }

            if (SimpleNotificationTimeToShowCheck(clsLastShown, clsNotification.BeginDate, clsNotification.EndDate, clsNotification.BeginTime, clsNotification.EndTime))
            {
              List<SSimpleNotificationItem> clsUniqueItemList = clsNotification.Items.Where((x) => clsItemShow.Items.Find((y) => y.NotificationItemID == x.ID) == null).ToList();

              // The time check only passes when the latest display is before today; if all items
              // appear in the history, this list is empty and the notification is skipped on this
              // run.
              if (clsUniqueItemList.Count == 0)
              {
                continue;
              }

              // Each unrecorded item has the same chance of being chosen.
              int iUniqueIndex = clsRandom.Next(clsUniqueItemList.Count);

              SSimpleNotificationItem clsNotificationItem = clsUniqueItemList[iUniqueIndex];

              NotificationShow(NotificationTypeEnum.Simple, clsNotificationItem.ID, null, clsNotificationItem.Caption,
                clsNotificationItem.Messages.OrderBy((clsMessage) => clsMessage.Position).Select((clsMessage) => clsMessage.Text).ToList(),
                clsItemShow.Items);

              // NotificationShow appends at the end, so the oldest records come first and are the
              // ones removed. Example: a limit of 3 and 4 records removes 1, and the dropped item
              // can be chosen again.
              if (clsItemShow.Items.Count > clsNotification.LastShowUniqueItemsCount)
              {
                clsItemShow.Items.RemoveRange(0, clsItemShow.Items.Count - (int)clsNotification.LastShowUniqueItemsCount);
              }
            }
          }
        }

      }
      catch (Exception clsException)
      {
        clsFinallyException = clsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, clsExceptionHandle, clsFinallyException, clsCommonException, clsParameters, clsInnerException);
    }

    /// <summary>
    /// Returns true only when today is inside the date range and nothing was shown today. It also
    /// needs the current time of day to reach a random moment between BeginTime and EndTime.
    /// </summary>
    private Boolean SimpleNotificationTimeToShowCheck(DateTime? iLastShown, DateTime? iBeginDate, DateTime? iEndDate, TimeSpan iBeginTime, TimeSpan iEndTime)
    {
      IExceptionHandle clsExceptionHandle = this;

      Object[,] clsParameters = new Object[,] { { "iLastShown", iLastShown }, { "iBeginDate", iBeginDate }, { "iEndDate", iEndDate }, { "iBeginTime", iBeginTime }, { "iEndTime", iEndTime } };

      CException clsCommonException = null;

      CException clsInnerException = null;

      System.Type clsType = typeof(CNotificationLogic);

      Exception clsFinallyException = null;

      Boolean blnResult = false;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, clsExceptionHandle, clsType, "SimpleNotificationTimeToShowCheck(System.Nullable<System.DateTime>, System.Nullable<System.DateTime>, System.Nullable<System.DateTime>, System.TimeSpan, System.TimeSpan)", ref clsCommonException);

        DateTime clsCurrentTime = DateTime.Now;

        // Only the date part of now is compared, and both ends are inclusive. A null begin or end
        // date leaves that side open.
        if (iBeginDate.GetValueOrDefault(DateTime.MinValue) <= clsCurrentTime.Date && iEndDate.GetValueOrDefault(DateTime.MaxValue) >= clsCurrentTime.Date)
        {
          // A notification last shown on an earlier day, or never shown, passes this check.
          if (iLastShown == null || iLastShown.Value.Date < clsCurrentTime.Date)
          {
            if (iBeginTime <= clsCurrentTime.TimeOfDay)
            {
              Random clsRandom = new Random();

              // The threshold falls uniformly in [BeginTime, EndTime). Example: Begin 9:00, End
              // 11:00 and now 10:00 gives about a one-in-two chance, and each run draws again. At
              // or after EndTime the check always passes, because the threshold is below EndTime.
              blnResult = TimeSpan.FromSeconds(iBeginTime.TotalSeconds + clsRandom.NextDouble() * (iEndTime.TotalSeconds - iBeginTime.TotalSeconds)) <= clsCurrentTime.TimeOfDay;
            }
          }
        }
      }
      catch (Exception clsException)
      {
        clsFinallyException = clsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, clsExceptionHandle, clsFinallyException, clsCommonException, clsParameters, clsInnerException);

      return blnResult;
    }

    /// <summary>
    /// Builds the notification settings and posts them. When iItemShowList is given, it also
    /// records iNotificationID with the current time in that list.
    /// </summary>
    private void NotificationShow(NotificationTypeEnum iNotificationType, Byte iNotificationID, String iContentID, String iCaption, List<String> MessageParts, List<SNotificationItemShow> iItemShowList)
    {
      IExceptionHandle clsExceptionHandle = this;

      Object[,] clsParameters = new Object[,] { { "iNotificationType", iNotificationType }, { "iNotificationID", iNotificationID }, { "iContentID", iContentID }, { "iCaption", iCaption }, { "MessageParts", MessageParts }, { "iItemShowList", iItemShowList } };

      CException clsCommonException = null;

      CException clsInnerException = null;

      System.Type clsType = typeof(CNotificationLogic);

      Exception clsFinallyException = null;

      try
      {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, clsExceptionHandle, clsType, "NotificationShow(AIPortableService2.NotificationTypeEnum, System.Byte, System.String, System.String, System.Collections.Generic.List<System.String>, System.Collections.Generic.List<PGUserDataDecl1.SNotificationItemShow>)", ref clsCommonException);

        SNotificationSettings clsNotificationSettings = new SNotificationSettings();
        clsNotificationSettings.Caption = iCaption;
        clsNotificationSettings.MessageParts = MessageParts;
        clsNotificationSettings.NotificationType = iNotificationType;
        clsNotificationSettings.ContentId = iContentID;

        // Simple notifications use the item ID and the simple channel; special offers use the
        // shared constant ID and the promo channel. The channel names come from CConstManager,
        // which CNotificationApp.SettingsApply initializes.
        switch (iNotificationType)
        {
          case NotificationTypeEnum.Simple:
            clsNotificationSettings.NotificationId = iNotificationID;
            clsNotificationSettings.NotificationChannel = CConstManager.NotificationConst.NOTIFICATION_CHANNEL_SIMPLE_NAME;
            break;
          case NotificationTypeEnum.SpecialOffer:
            clsNotificationSettings.NotificationId = SPECIAL_OFFER_NOTIFICATION_ID;
            clsNotificationSettings.NotificationChannel = CConstManager.NotificationConst.NOTIFICATION_CHANNEL_PROMO_NAME;
            break;
          default:
            // Any other type value raises a system exception that carries the value, so nothing is
            // shown or recorded.
            CExceptionService.SystemExceptionThrow("Нераспознанное значение типа нотификации", "Значение", iNotificationType);
            break;
        }

        CUserNotificationService.Show(clsNotificationSettings);

        // The record is added only after Show returns, so an exception from Show leaves the
        // history unchanged.
        if (iItemShowList != null)
        {
          SNotificationItemShow clsShowItem = new SNotificationItemShow();

          clsShowItem.NotificationItemID = iNotificationID;
          clsShowItem.Date = DateTime.Now;

          iItemShowList.Add(clsShowItem);
        }

      }
      catch (Exception clsException)
      {
        clsFinallyException = clsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethod, clsExceptionHandle, clsFinallyException, clsCommonException, clsParameters, clsInnerException);
    }




    #region IExceptionHandle Members

    /// <summary>
    /// CExceptionService reaches this event through the explicit IExceptionHandle methods below.
    /// </summary>
    public event OnErrorOccurredDelegate OnErrorOccurred;

    /// <summary>
    /// Raises the event with this instance as the sender.
    /// </summary>
    void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
    {
      OnErrorOccurred(this, iException);
    }

    OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
    {
      return OnErrorOccurred;
    }

    void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
    {
      OnErrorOccurred += iOnErrorOccurredHandler;
    }

    void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
    {
      OnErrorOccurred -= iOnErrorOccurredHandler;
    }

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Calls DisposeProcess only when IsInitialized is true.
    /// </summary>
    public void Dispose()
    {
      if (mblnIsInitialized)
      {
        CExceptionService.DisposeProcess(this, null);
      }
    }

    /// <summary>
    /// Runs DestructorProcess when the instance is finalized, whether or not Dispose was called.
    /// </summary>
    ~CNotificationLogic()
    {
      CExceptionService.DestructorProcess(this);
    }

    #endregion
  }
}
