/*
 * Data contracts for fetching notifications: a params object carries the client request info, and
 * the result holds a list of simple notifications and a list of special-offer notifications. Each
 * notification has a date range, a daily time window and a list of items, and each item holds a
 * list of text messages. IsReference = true on every contract makes DataContractSerializer write
 * an object that appears more than once in the graph a single time and refer back to it, so shared
 * instances stay shared after deserialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ElvaNix;

namespace PGNotificationDecl1
{
    [DataContract(IsReference = true)]
    public class SNotificationsGet1NotificationItemMessage
    {
        [DataMember]
        public Int64 Position;
        [DataMember]
        public String Text;
    }

    [DataContract(IsReference = true)]
    public class SNotificationsGet1SpecialOfferNotification
    {
        [DataMember]
        public Int16 ID;
        [DataMember]
        public Int64 SpecialOfferID;
        /// <summary>
        /// Dates are nullable so either end can be left unset, whereas BeginTime and EndTime are
        /// plain TimeSpans that stay TimeSpan.Zero when not assigned.
        /// </summary>
        [DataMember]
        public DateTime? BeginDate;
        [DataMember]
        public DateTime? EndDate;
        [DataMember]
        public TimeSpan BeginTime;
        [DataMember]
        public TimeSpan EndTime;
        [DataMember]
        public List<SNotificationsGet1SpecialOfferNotificationItem> Items;

        /// <summary>
        /// The constructor gives an empty Items list for objects built in code;
        /// DataContractSerializer does not run constructors when deserializing, so a payload
        /// lacking Items leaves this field null.
        /// </summary>
        public SNotificationsGet1SpecialOfferNotification ()
        {
            Items = new List<SNotificationsGet1SpecialOfferNotificationItem>();
        }
    }

    [DataContract(IsReference = true)]
    public class SNotificationsGet1SpecialOfferNotificationItem
    {
        [DataMember]
        public Byte ID;
        [DataMember]
        public String Caption;
        /// <summary>
        /// Nullable so that an unset bound stays distinct from a zero-length one.
        /// </summary>
        [DataMember]
        public TimeSpan? BeforeFinishMaxTime;
        [DataMember]
        public TimeSpan? BeforeFinishMinTime;
        [DataMember]
        public List<SNotificationsGet1NotificationItemMessage> Messages;

        public SNotificationsGet1SpecialOfferNotificationItem ()
        {
            Messages = new List<SNotificationsGet1NotificationItemMessage>();
        }
    }

    [DataContract(IsReference = true)]
    public class SNotificationsGet1SimpleNotification
    {
        [DataMember]
        public Int16 ID;
        [DataMember]
        public DateTime? BeginDate;
        [DataMember]
        public DateTime? EndDate;
        [DataMember]
        public TimeSpan BeginTime;
        [DataMember]
        public TimeSpan EndTime;
        [DataMember]
        public Int64 LastShowUniqueItemsCount;
        [DataMember]
        public List<SNotificationsGet1SimpleNotificationItem> Items;

        public SNotificationsGet1SimpleNotification ()
        {
            Items = new List<SNotificationsGet1SimpleNotificationItem>();
        }
    }

    [DataContract(IsReference = true)]
    public class SNotificationsGet1SimpleNotificationItem
    {
        [DataMember]
        public Byte ID;
        [DataMember]
        public String Caption;
        [DataMember]
        public List<SNotificationsGet1NotificationItemMessage> Messages;

        public SNotificationsGet1SimpleNotificationItem ()
        {
            Messages = new List<SNotificationsGet1NotificationItemMessage>();
        }
    }

    [DataContract(IsReference = true)]
    public class SNotificationsGet1Result
    {
        [DataMember]
        public List<SNotificationsGet1SimpleNotification> SimpleNotifications;
        [DataMember]
        public List<SNotificationsGet1SpecialOfferNotification> SpecialOfferNotifications;

        /// <summary>
        /// Both lists start empty, so code filling a result can add to them directly, and an
        /// unfilled result serializes as two empty collections rather than nulls.
        /// </summary>
        public SNotificationsGet1Result ()
        {
            SimpleNotifications = new List<SNotificationsGet1SimpleNotification>();
            SpecialOfferNotifications = new List<SNotificationsGet1SpecialOfferNotification>();
        }
    }

    [DataContract(IsReference = true)]
    public class SNotificationsGet1Params
    {
        /// <summary>
        /// Not initialized here, so it is null until the caller assigns it.
        /// </summary>
        [DataMember]
        public SClientRequestInfo2 RequestInfo;
    }
}
