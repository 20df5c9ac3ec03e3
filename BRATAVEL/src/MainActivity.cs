/*
 * Acts as the launcher activity and sets up the shared library before the real screen opens. It
 * routes library logging to BlackBox and gives the library the app's network check. When online
 * with no saved notification preferences, it registers the device for push messages. It then sets
 * the library base address, forwards any notification message to HomeActivity and finishes itself.
 */
using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.OS;
using Android.Webkit;
using BRATAVEL.Util;
using Android.Content.PM;
using Android.Views;


namespace BRATAVEL
{
    [Activity(Label = "10th PDC", Icon = "@drawable/icon", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait, MainLauncher = true)]
    public class MainActivity : global::Android.App.Activity
    {
        #region Events
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            try
            {
                SetContentView(Resource.Layout.WebView);
                // The logging delegates are set before any other library call, so those calls can
                // already write their comments and errors through BlackBox.
                SyreVik.PCLLoggerHelper.writeCommentLogger = new SyreVik.WriteLogComment(BlackBox.Comment);
                SyreVik.PCLLoggerHelper.writeLogError = new SyreVik.WriteLogError(BlackBox.LogError);
                 // A method group is assigned, not a value, so the library runs a fresh
                 // connectivity check each time.
                 PCLServiceLib.Engines.CommunicationEngine.ISNETWORKAVAILABLE = Utility.IsNetworkAvailable;
                if (Utility.ISNETWORKAVAILABLE)
                {
                    var notificationPrefs = Utility.GetUserPreference("NotificationPreferences");
                    // Push registration is attempted only while this preference is empty; it is
                    // not written here.
                    if (string.IsNullOrEmpty(notificationPrefs))
                    {
                        PushClient.CheckDevice(this.ApplicationContext);
                        PushClient.Register(this.ApplicationContext, PushService.PushHandlerBroadcastReceiver.SENDER_IDS);
                    }
                }
                PCLServiceLib.LibraryConstants.PROJECTSHARPBASEURL = "https://alpha.conference.example/WebApp/";
                var notificationMessage = this.Intent.GetStringExtra("NOTIFICATIONMSG");
                var homeActivity = new Intent(this, typeof(HomeActivity));
                // An empty string is passed when there is no message; HomeActivity treats empty
                // the same as absent.
                homeActivity.PutExtra("NOTIFICATIONMSG", !string.IsNullOrEmpty(notificationMessage) ? notificationMessage : string.Empty);
                StartActivity(homeActivity);
                // Finishing here means Back from HomeActivity does not return to this screen.
                Finish();

            }
            catch (Exception ex)
            {
                ExceptionHandler.Instance.HandleException(ex, this);
            }
           
        }
        #endregion
    }
}
