/*
 * Compile-time constants shared by the notification code: two string names, and Int16 identifier
 * values split into a test group numbered 1 to 6 and a versioned group numbered 101 to 107, so
 * values from the two groups never collide.
 */
using System;

namespace PGNotificationDecl1
{
    public static class CNotificationConst
    {
        public const String SERVERLOGIC_ASSEMBLYNAME = "PGNotificationManager1";
        /// <summary>
        /// The class name is qualified with a namespace whose text matches the assembly name above;
        /// renaming one does not update the other.
        /// </summary>
        public const String NOTIFICATIONSGET1_CLASSNAME = "PGNotificationManager1.CNotificationsGet1UniqueRequest";

        public const Int16 TEST_EN16_SIMPLE_NOTIFICATION_ID = 1;
        public const Int16 TEST_EN16_SPECIAL_OFFER_NOTIFICATION_ID = 2;
        public const Int16 TEST_EN32_SPECIAL_OFFER_NOTIFICATION_ID = 3;
        public const Int16 TEST_EN32_SIMPLE_NOTIFICATION_ID = 4;
        public const Int16 TEST_SI16_SIMPLE_NOTIFICATION_ID = 5;
        public const Int16 TEST_SI16_SPECIAL_OFFER_NOTIFICATION_ID = 6;

        public const Int16 EN16_SIMPLE_NOTIFICATION_ID_V_1 = 101;
        public const Int16 EN32_SIMPLE_NOTIFICATION_ID_V_1 = 102;
        public const Int16 SI16_SIMPLE_NOTIFICATION_ID_V_1 = 103;
        public const Int16 EN16_EN16_SPECIAL_OFFER_NOTIFICATION_ID_V_1 = 104;
        public const Int16 EN16_EN32_SPECIAL_OFFER_NOTIFICATION_ID_V_1 = 105;
        public const Int16 EN32_SPECIAL_OFFER_NOTIFICATION_ID_V_1 = 106;
        public const Int16 SI16_SPECIAL_OFFER_NOTIFICATION_ID_V_1 = 107;
    }
}
