/*
 * Handles push registration and message callbacks from PushHandlerServiceBase, turning them into a
 * device subscription and local notifications. OnRegistered compares the new registration id with
 * the one stored under REGISTERID. Only when they differ, or when none is stored, does it save the
 * new id and call Subscribe. OnMessage reads the MESSAGE extra, splits it on the {:PUSH:} marker,
 * and passes the first part to CreateNotification with an intent that opens MainActivity carrying
 * the second part. The nested receiver supplies the sender ids and log tag, and is declared for
 * RECEIVE, REGISTRATION and RETRY broadcasts and typed on this service.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Newtonsoft.Json;
using BRATAVEL.Util;
using BRATAVEL;
using Android.OS;
using PCLServiceLib.Engines;
using Android.Media;
using Android.Support.V4.App;

namespace BRATAVEL
{
    #region PushService

    //you can name your class whatever you want but you have to inherit from PushHandlerServiceBase
    //don't forget to decorate your service with android:exported="false" to ensure that only your app can access it
    [Service(Exported = false)]
    public partial class PushService : PushHandlerServiceBase
    {
        #region Constructor

        /// <summary>
        /// The base constructor gets its sender ids from the nested receiver's SENDER_IDS property.
        /// </summary>
        public PushService() : base(PushHandlerBroadcastReceiver.SENDER_IDS)
        {
        }

        #endregion

        #region Overridden Methods

        protected override void OnRegistered(Context context, string registrationId)
        {
            string OldRegistrationId = Utility.GetUserPreference("REGISTERID");
            Log.Verbose(PushHandlerBroadcastReceiver.TAG, "GCM Registered: New REGID : " + registrationId + " ========= " + " Old REGID : " + OldRegistrationId);
            
            // An unchanged id skips both preference writes and the server call. An empty stored id
            // counts as a change.
            if (string.IsNullOrEmpty(OldRegistrationId) || !OldRegistrationId.Equals(registrationId))
            {
                Utility.SetUserPreferences("REGISTERID", registrationId);
                Utility.SetUserPreferences("NewDeviceToken", registrationId);
                // When the context is not an Activity, the as cast yields null. Subscribe takes
                // the device id from the service itself, not from this argument.
                Subscribe(context as Activity, registrationId);
            }
        }

        protected override void OnUnRegistered(Context context, string registrationId)
        {
            Log.Verbose(PushHandlerBroadcastReceiver.TAG, "GCM Unregistered: " + registrationId);
        }

        protected override void OnMessage(Context context, Intent intent)
        {
            try
            {
                Log.Info(PushHandlerBroadcastReceiver.TAG, "GCM Message Received......!");

                string message = string.Empty;
                if (intent != null && intent.Extras != null)
                {
                    foreach (var key in intent.Extras.KeySet())
                    {
                        // Upper-casing each key lets message or Message match as well. The first
                        // matching key wins.
                        if (key.ToUpper().Equals("MESSAGE"))
                        {
                            message = intent.Extras.Get(key).ToString();
                            break;
                        }
                    }
                }

                // A missing or empty message extra produces no notification.
                if (string.IsNullOrEmpty(message))
                    return;

                // Text before the first {:PUSH:} becomes the notification description, and text
                // after it becomes the extra passed to MainActivity. For example,
                // "Sale{:PUSH:}Details" gives title Sale and msg Details, and any later parts are
                // ignored. A message without the marker makes the [1] index throw, and the catch
                // below logs it.
                string msg = message.Split(new string[] { "{:PUSH:}" }, StringSplitOptions.None)[1];
                string title = message.Split(new string[] { "{:PUSH:}" }, StringSplitOptions.None)[0];
                Intent uiIntent = new Intent(Android.App.Application.Context, typeof(MainActivity));
                uiIntent.PutExtra("NOTIFICATIONMSG", msg);
                uiIntent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.ReorderToFront);
                // The fixed string becomes the notification title and the part before the marker
                // becomes the description. The empty image url makes the custom layout show the
                // app icon.
                CreateNotification("10th PDC", "", title, uiIntent);

            }
            catch (Exception ex)
            {
                Log.Debug("10th PDC", ex.Message);
            }
        }

        protected override bool OnRecoverableError(Context context, string errorId)
        {
            Log.Warn(PushHandlerBroadcastReceiver.TAG, "Recoverable Error: " + errorId);

            // The base class decides the returned value.
            return base.OnRecoverableError(context, errorId);
        }

        protected override void OnError(Context context, string errorId)
        {
            Log.Error(PushHandlerBroadcastReceiver.TAG, "GCM Error: " + errorId);
        }

        #endregion

        [BroadcastReceiver(Permission = "com.google.android.c2dm.permission.SEND")]
        [IntentFilter(new string[] { "com.google.android.c2dm.intent.RECEIVE" }, Categories = new string[] { "@PACKAGE_NAME@" })]
        [IntentFilter(new string[] { "com.google.android.c2dm.intent.REGISTRATION" }, Categories = new string[] { "@PACKAGE_NAME@" })]
        [IntentFilter(new string[] { "com.google.android.gcm.intent.RETRY" }, Categories = new string[] { "@PACKAGE_NAME@" })]
        public class PushHandlerBroadcastReceiver : PushHandlerBroadcastReceiverBase<PushService>
        {
            public const string TAG = "PushSharp-GCM";
            //IMPORTANT: Change this to your own Sender ID!
            //The SENDER_ID is your Google API Console App Project ID.
            public static string[] SENDER_IDS
            {
                get
                {
                    // Each read allocates a new one-element array.
                    return new string[] { "YOUR_GCM_SENDER_ID" };
                }
            }
        }

    }

    #endregion
}
