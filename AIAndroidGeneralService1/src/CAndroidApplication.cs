/*
 * Holds static state shared across the Android side: a settable reference to the main Forms
 * activity, and a bounded, lock-guarded history of received intents plus the latest one.
 * IntentAppend records each intent and trims the oldest entry, while IntentsGet hands back a
 * snapshot copy so callers can iterate while new intents keep arriving.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Xamarin.Forms.Platform.Android;

namespace AIAndroidGeneralService1
{
    public static class CAndroidApplication
    {
        #region Открытые поля

        public const int INTENT_COUNT_LIMIT = 10;

        public static FormsApplicationActivity MainActivity
        {
            get => mclsMainActivity;
            set => mclsMainActivity = value;
        }

        #endregion Открытые поля

        #region Конструкторы

        static CAndroidApplication()
        {
            mlstIntents = new List<Intent>();
        }

        #endregion Конструкторы

        #region Открытые методы

        public static void IntentAppend(Intent iNewIntent)
        {
            lock (mlstIntents)
            {
                // The size check runs before the add, so the list can hold one more than the
                // limit: at 10 items nothing is removed and the add gives 11; at 11 the first item
                // is removed and the add gives 11 again.
                if (mlstIntents.Count > INTENT_COUNT_LIMIT)
                {
                    mlstIntents.RemoveAt(0);
                }
                mlstIntents.Add(iNewIntent);
                // The latest intent is assigned inside the lock, but RecentIntent reads it without
                // taking the lock.
                mclsRecentIntent = iNewIntent;
            }
        }

        public static Intent RecentIntent => mclsRecentIntent;

        public static List<Intent> IntentsGet()
        {
            // This empty list is always replaced by the copy made under the lock.
            List<Intent> lstResult = new List<Intent>();
            lock (mlstIntents)
            {
                // Важно! копируем, т.к. сюда передавать список, который может изменяться в следующих участках кода, в результате-такие объекты не должны использоваться.
                lstResult = new List<Intent>(mlstIntents);
            }
            return lstResult;
        }

        #endregion Открытые методы

        #region Закрытые поля

        private static FormsApplicationActivity mclsMainActivity;

        private static List<Intent> mlstIntents;
        private static Intent mclsRecentIntent;

        #endregion Закрытые поля
    }
}
