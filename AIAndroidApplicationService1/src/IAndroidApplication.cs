/*
 * Declares the callbacks an Android application object implements: a mode change, the back button,
 * a configuration change, and a delegate that handles activity results.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Media;
using Android.Provider;
using Android.Support.V4.Content;
using Android.Util;
using Android.Content;
using Android.Net;
using Android.Content.PM;
using Android.Support.V4.App;


using AIPortableService2;
using AIPortableApplicationService1;
using AIPortableTextToSpeech1;
using AIAndroidTextToSpeechService1;
using GalroRio;
using AIAndroidGeneralService1;
using AIThreadingManager1;
using AIXamarinApplicationService1;

namespace AIAndroidApplicationService1
{
    public interface IAndroidApplication
    {
        void OnApplicationModeChanged(ApplicationModesEnum iNewMode);
        bool OnBackPressed();
        void OnConfigurationChanged();
        /// <summary>
        /// This is a read-only property, so implementers expose the handler as a delegate of a type
        /// declared inside AMainActivity rather than as a method.
        /// </summary>
        AMainActivity.OnActivityResultDelegate OnActivityResult { get;}
    }
}
