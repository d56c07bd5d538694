/*
 * Builds and posts Android notifications, and moves notification parameters into and out of
 * Android Bundles. Notify turns an SNotificationParameters into three things: an Intent for an
 * activity loaded by reflection, a PendingIntent keyed by notification id, and HTML text chosen by
 * notification type, with a channel registered on Android 8 and later. ParametersSet serializes
 * the parameters to a UTF-8 string and stores it with the assembly and short class name of the
 * settings type. BareParametersGet reverses this by reloading that type as a known type. Both
 * directions use the CNotificationDecl keys, so any change to the stored layout has to be made on
 * both sides.
 */
using System;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using GalroRio;
using AIPortableService2;
using Xamarin.Forms.Platform.Android;

namespace AIAndroidApplicationService1
{
    /// <summary>
    /// Holds no state; every input arrives through SNotificationParameters or a Bundle.
    /// </summary>
    internal static class CAndroidUserNotificationHelper
    {
        /// <summary>
        /// Идентификатор канала нотификаций для простых текстовых сообщений (версии Android 26+)
        /// </summary>
        const string NOTIFICATION_CHANNEL_SIMPLE_ID = "Partner Simple Notifications";

        /// <summary>
        /// Идентификатор канала нотификаций для промо-акций (версии Android 26+)
        /// </summary>
        const string NOTIFICATION_CHANNEL_PROMO_ID = "Partner Promo Notifications";

        /// <summary>
        /// Шаблон текста обычной нотификации
        /// </summary>
        const string NOTIFICATION_SIMPLE_TEMPLATE = "{0}<br /><i>{1}</i>";

        /// <summary>
        /// Шаблон текста нотификации о промо-акции
        /// </summary>
        const string NOTIFICATION_PROMO_TEMPLATE = "<font color='#FF0000'><b>{0}</b></font> {1}";

        /// <summary>
        /// Posts one notification immediately, replacing any shown notification that has the same
        /// NotificationId.
        /// </summary>
        public static void Notify(SNotificationParameters iParameters, bool iAutoCancel)
        {
            #region Обработка ошибок

            IExceptionHandle clsObject = null;
            object[,] objInArgs = new object[,] { { "iParameters", iParameters }, { "iAutoCancel", iAutoCancel } };
            Type objType = typeof(CAndroidUserNotificationHelper);
            const string METHOD_NAME = "Notify(AIAndroidApplicationService1.SNotificationParameters, System.Boolean)";

            NotificationCompat.Builder clsNotificationBuilder = null;
            Intent clsIntent = null;
            // Progress marker attached to the error report, showing which step of the Intent and
            // notification setup was reached.
            string strStep = null;
            Exception objException = null;
            CException clsProcessingException = null;
            CException clsApplicationException = null;
            #endregion

            try
            {
                #region Обработка ошибок

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ObjectMethodAction, clsObject, objType, METHOD_NAME, out clsApplicationException);
                #endregion

                Bitmap objApplicationIcon = null;

                // The activity type name is the assembly name joined to the class name with a dot;
                // for example, assembly App.Droid and class MainActivity give
                // App.Droid.MainActivity. The activity must therefore sit in a namespace equal to
                // its assembly name.
                var objActivityType = Assembly.Load(iParameters.ActivityReference.AssemblyName).GetType(iParameters.ActivityReference.AssemblyName + "." + iParameters.ActivityReference.ClassName);

                // A null ContentId becomes an empty string, so the ContentId extra is always
                // present.
                var strContentId = "";
                if (iParameters.NotificationSettings.ContentId != null)
                {
                    strContentId = iParameters.NotificationSettings.ContentId;
                }

                strStep = "step1";
                clsIntent = new Intent(global::Android.App.Application.Context, objActivityType);

                strStep = "step2";
                // ReorderToFront brings an already running instance of the activity to the front
                // instead of starting a second one.
                clsIntent.SetFlags(ActivityFlags.ReorderToFront);

                strStep = "step3";
                clsIntent.SetAction(Intent.ActionView);

                strStep = "step4";
                // These extras let the opened activity tell which notification was tapped and what
                // content and type it refers to.
                clsIntent.PutExtra("NotificationId", iParameters.NotificationSettings.NotificationId);

                strStep = "step5";
                clsIntent.PutExtra("ContentId", strContentId);

                strStep = "step6";
                clsIntent.PutExtra("NotificationType", (int)iParameters.NotificationSettings.NotificationType);

                strStep = "step7";
                // The request code is the notification id, so each id gets its own PendingIntent,
                // and UpdateCurrent refreshes the extras when the same id is posted again.
                // Immutable prevents the receiver from changing them.
                var clsPendingIntent = PendingIntent.GetActivity(Android.App.Application.Context, iParameters.NotificationSettings.NotificationId, clsIntent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);

                strStep = "step8";
                string strNotificationCategory = "";
                Java.Lang.ICharSequence objCharSequence = null;
                string strCompatCategory = "";
                string strTitle = "";
                string strText = "";
                string strCaption = "";

                if (iParameters.NotificationSettings.Caption != null)
                {
                    strCaption = iParameters.NotificationSettings.Caption;
                }

                // The two types read different numbers of MessageParts: Simple needs three and
                // Promo needs one.
                switch (iParameters.NotificationSettings.NotificationType)
                {
                    case NotificationTypeEnum.Simple:
                        strNotificationCategory = NOTIFICATION_CHANNEL_SIMPLE_ID;
                        strCompatCategory = Notification.CategoryReminder;
                        // For parts A, B and C, the text becomes A<br /><i>B</i> and the title
                        // becomes C.
                        strText = String.Format(NOTIFICATION_SIMPLE_TEMPLATE, iParameters.NotificationSettings.MessageParts[0], iParameters.NotificationSettings.MessageParts[1]);
                        strTitle = iParameters.NotificationSettings.MessageParts[2];
                        break;
                    case NotificationTypeEnum.Promo:
                        strNotificationCategory = NOTIFICATION_CHANNEL_PROMO_ID;
                        strCompatCategory = Notification.CategoryPromo;
                        // For caption Sale and part Today, the text becomes the bold coloured Sale
                        // followed by Today, and the title comes from the application-level Title.
                        strText = String.Format(NOTIFICATION_PROMO_TEMPLATE, strCaption, iParameters.NotificationSettings.MessageParts[0]);
                        strTitle = iParameters.Title;
                        break;
                    default:
                        // Any other type aborts before a builder is created.
                        CExceptionService.SystemExceptionThrow("Неизвестный тип нотификации", "Тип нотификации", iParameters.NotificationSettings.NotificationType);
                        break;
                }

                // API 24 and later use the overload that takes options; older versions fall back
                // to the single-argument FromHtml.
                if ((int)Android.OS.Build.VERSION.SdkInt >= (int)Android.OS.BuildVersionCodes.N)
                {
                    strStep = "step9.1";
                    objCharSequence = Android.Text.Html.FromHtml(strText, Android.Text.FromHtmlOptions.ModeCompact);
                    strStep = "step10.1";
                }
                else
                {
                    strStep = "step9.2";
                    objCharSequence = Android.Text.Html.FromHtml(strText);
                    strStep = "step10.2";
                }

                var notificationManager = (NotificationManager)Android.App.Application.Context.GetSystemService(Context.NotificationService);

                // On Android 8 and later a notification needs a channel, so the channel is
                // registered on every call, with an id fixed by the notification type.
                if ((int)Android.OS.Build.VERSION.SdkInt >= (int)Android.OS.BuildVersionCodes.O)
                {
                    clsNotificationBuilder = new NotificationCompat.Builder(Android.App.Application.Context, strNotificationCategory);
                    clsNotificationBuilder.SetChannelId(strNotificationCategory);
                    // The user-visible channel name comes from the settings, while the channel id
                    // is one of the two constants above.
                    var clsNotificationChannel = new NotificationChannel(strNotificationCategory, iParameters.NotificationSettings.NotificationChannel, NotificationImportance.Default);
                    notificationManager.CreateNotificationChannel(clsNotificationChannel);
                }
                else
                {
                    clsNotificationBuilder = new NotificationCompat.Builder(Android.App.Application.Context);
                }

                // BigTextStyle shows the full HTML text when the notification is expanded. The
                // using block disposes the style wrapper once the builder holds it.
                using (var clsBigTextStyle = new NotificationCompat.BigTextStyle())
                {
                    clsBigTextStyle.BigText(objCharSequence);
                    clsBigTextStyle.SetBigContentTitle(strTitle);
                    clsNotificationBuilder.SetStyle(clsBigTextStyle);
                }

                clsNotificationBuilder.SetCategory(strCompatCategory);
                clsNotificationBuilder.SetSmallIcon(iParameters.NotificationIconId);
                // IconColor is read as a packed ARGB value and converted through Xamarin.Forms
                // into an Android colour.
                clsNotificationBuilder.SetColor(Xamarin.Forms.Color.FromUint(iParameters.IconColor).ToAndroid());
                clsNotificationBuilder.SetContentTitle(strTitle);
                clsNotificationBuilder.SetContentText(objCharSequence);
                clsNotificationBuilder.SetAutoCancel(iAutoCancel);
                clsNotificationBuilder.SetContentIntent(clsPendingIntent);

                if (objApplicationIcon != null)
                {
                    clsNotificationBuilder.SetLargeIcon(objApplicationIcon);
                }

                var notification = clsNotificationBuilder.Build();
                // Posting under an existing id replaces that notification instead of adding a new
                // one.
                notificationManager.Notify(iParameters.NotificationSettings.NotificationId, notification);

                #region Обработка ошибок
            }
            catch (Exception objTemplateException)
            {
                clsApplicationException = CExceptionService.MethodExceptionCreate(clsObject, objTemplateException);
            }
            finally
            {
                try
                {
                    clsProcessingException = CExceptionService.CompositeExceptionOpen();

                    if (clsApplicationException != null)
                    {
                        clsApplicationException.ParameterAdd("clsNotificationBuilder", clsNotificationBuilder);
                        clsApplicationException.ParameterAdd("clsIntent", clsIntent);
                        clsApplicationException.ParameterAdd("strStep", strStep);
                    }

                    // The builder and intent wrappers are disposed on both success and failure.
                    CExceptionService.ObjectDispose(clsNotificationBuilder, true);
                    CExceptionService.ObjectDispose(clsIntent, true);
                }
                catch (Exception objTemplateException)
                {
                    objException = objTemplateException;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ObjectMethodAction, clsObject, clsApplicationException, clsProcessingException, objException, objInArgs);
            }
            #endregion
        }

        /// <summary>
        /// Error-handled wrapper around BareParametersGet that returns null if reading fails.
        /// </summary>
        public static SNotificationParameters ParametersGet(Bundle iBundle)
        {
            #region Обработка ошибок

            IExceptionHandle clsObject = null;
            object[,] objInArgs = new object[,] { { "iBundle", iBundle } };
            Type objType = typeof(CAndroidUserNotificationHelper);
            const string METHOD_NAME = "ParametersGet(Android.OS.Bundle)";
            
            SNotificationParameters clsResult = null;
            Exception objException = null;
            CException clsProcessingException = null;
            CException clsApplicationException = null;
            #endregion

            try
            {
                #region Обработка ошибок

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ObjectMethodAction, clsObject, objType, METHOD_NAME, out clsApplicationException);
                #endregion
                
                clsResult = BareParametersGet(iBundle);
                #region Обработка ошибок
            }
            catch (Exception objTemplateException)
            {
                objException = objTemplateException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ObjectMethodAction, clsObject, objException, clsApplicationException, objInArgs, clsProcessingException);
            #endregion

            return clsResult;
        }

        /// <summary>
        /// Has no error handling of its own, so failures such as a missing key reach the caller
        /// directly.
        /// </summary>
        public static SNotificationParameters BareParametersGet(Bundle iBundle)
        {
            var strParametersValue = iBundle.GetString(CNotificationDecl.KEY_PARAMETERS);
            var parametersData = System.Text.Encoding.UTF8.GetBytes(strParametersValue);
            var strAssemblyName = iBundle.GetString(CNotificationDecl.KEY_KNOWN_CLASS_ASSEMBLY);
            var strKnownClassName = iBundle.GetString(CNotificationDecl.KEY_KNOWN_CLASS_NAME);
            // The type is rebuilt from the stored assembly name and short class name, so it
            // resolves only when the type's namespace equals its assembly name.
            var objKnownClassType = Assembly.Load(strAssemblyName).GetType(strAssemblyName + "." + strKnownClassName);
            var knownTypes = new Type[] { objKnownClassType };
            // The settings type is passed as a known type so the serializer can rebuild the
            // settings instance inside ServiceSettings.
            var clsResult = CSerializer.SerializedObjectGet<SNotificationParameters>(parametersData, false, knownTypes);

            return clsResult;
        }

        /// <summary>
        /// Packs the parameters into a Bundle as three strings under the CNotificationDecl keys,
        /// the same format BareParametersGet reads back.
        /// </summary>
        public static Bundle ParametersSet(SNotificationParameters iParameters)
        {
            #region Обработка ошибок

            IExceptionHandle clsObject = null;
            object[,] objInArgs = new object[,] { { "iParameters", iParameters } };
            Type objType = typeof(CAndroidUserNotificationHelper);
            const string METHOD_NAME = "ParametersSet(AIAndroidApplicationService1.SNotificationParameters)";
            
            Bundle objResult = null;
            Exception objException = null;
            CException clsProcessingException = null;
            CException clsApplicationException = null;
            #endregion

            try
            {
                #region Обработка ошибок

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ObjectMethodAction, clsObject, objType, METHOD_NAME, out clsApplicationException);
                #endregion

                // Throws before anything is serialized when both settings are null.
                if (iParameters.NotificationSettings == null && iParameters.ServiceSettings == null)
                {
                    CExceptionService.SystemExceptionThrow("Должны быть указаны либо настройки, либо обработчик вызова фонового сервиса.");
                }

                objResult = new Bundle();
                // The settings' own type goes with them as a known type, as BareParametersGet reads them.
                var parametersData = CSerializer.ObjectSerialize(iParameters, false, new Type[] { iParameters.ServiceSettings.ApplicationReference.Settings.GetType() });
                // The serialized bytes are turned back into a UTF-8 string because the Bundle
                // stores the value with PutString.
                var strParametersValue = System.Text.Encoding.UTF8.GetString(parametersData, 0, parametersData.Length);
                objResult.PutString(CNotificationDecl.KEY_PARAMETERS, strParametersValue);

                // Only the short type name is stored, without its namespace; BareParametersGet
                // adds the assembly name in front of it.
                var objKnownType = iParameters.ServiceSettings.ApplicationReference.Settings.GetType();
                objResult.PutString(CNotificationDecl.KEY_KNOWN_CLASS_ASSEMBLY, objKnownType.Assembly.GetName().Name);
                objResult.PutString(CNotificationDecl.KEY_KNOWN_CLASS_NAME, objKnownType.Name);
                #region Обработка ошибок
            }
            catch (Exception objTemplateException)
            {
                clsApplicationException = CExceptionService.MethodExceptionCreate(clsObject, objTemplateException);
            }
            finally
            {
                try
                {
                    clsProcessingException = CExceptionService.CompositeExceptionOpen();

                    if (clsApplicationException != null)
                    {
                        // On failure the partly filled Bundle is disposed.
                        CExceptionService.ObjectDispose(objResult, true);
                    }
                }
                catch (Exception objTemplateException)
                {
                    objException = objTemplateException;
                }

                CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.ObjectMethodAction, clsObject, clsApplicationException, clsProcessingException, objException, objInArgs);
            }
            #endregion

            return objResult;
        }
    }
}
