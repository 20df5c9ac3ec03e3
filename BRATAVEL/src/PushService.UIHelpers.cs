/*
 * Builds and posts the status bar notification for an incoming push message. CreateNotification
 * uses a custom RemoteViews layout on API 16 and later, or a plain title, text and icon on older
 * versions. It then downloads the optional image for the large icon and big picture, and posts the
 * notification with the default sound and the shared counter from Constants.
 * GetComplexNotificationView fills that layout with the description and either the downloaded
 * image or the app icon. GeneratePictureStyleNotification holds a context, title, message and
 * image URL, and fetches the bitmap in the background.
 */
using Android.App;
using Android.Content;
using Newtonsoft.Json;
using System;
using Android.OS;
using PCLServiceLib.Engines;
using Android.Media;
using Android.Support.V4.App;
using Android.Util;
using BRATAVEL;
using BRATAVEL.Util;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace BRATAVEL
{
    #region PushService - UI Helper Methods

    public partial class PushService
    {
        public class GeneratePictureStyleNotification : AsyncTask
        {
            private Context mContext;
            private String title, message, imageUrl;
            public GeneratePictureStyleNotification(Context context,
                    String title, String message, String imageUrl)
            {
                mContext = context;
                this.title = title;
                this.message = message;
                this.imageUrl = imageUrl;
            }

            protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] parameter)
            {
                try
                {
                    return Utility.GetImageBitmapFromUrl(imageUrl);
                }
                catch (Exception)
                {
                    
                    // A bare throw rethrows with the original stack trace, so a download failure
                    // leaves DoInBackground unchanged.
                    throw;
                }
            }
        }

        /*
         * Creates notification based on title and body received
         */
        private void CreateNotification(string title, string imageUrl, string desc, Intent uiIntent)
        {
            try
            {
                RemoteViews contentView = null;

                NotificationManager notificationManager = Android.App.Application.Context.GetSystemService(Android.Content.Context.NotificationService) as NotificationManager;

                NotificationCompat.BigTextStyle bigText = new NotificationCompat.BigTextStyle();
                bigText.BigText(title);
                NotificationCompat.Builder builder = new NotificationCompat.Builder(Android.App.Application.Context);

                // Check if the Android Version is Jelly Bean(4.1) or later
                if (Build.VERSION.SdkInt >= BuildVersionCodes.JellyBean)
                {
                    // The desc argument goes into the layout's title text view, and the image url
                    // decides which picture the layout shows.
                    contentView = GetComplexNotificationView(desc, imageUrl);
                    builder = builder.SetContent(contentView);
                }
                else
                {
                    builder = builder.SetContentTitle(title)
                    .SetContentText(desc)
                    .SetSmallIcon(Resource.Drawable.Icon);
                }

                // The image is downloaded on the calling thread. An empty url leaves the bitmap
                // null, and that null is what the large icon and big picture receive.
                Bitmap bitmap = !string.IsNullOrEmpty(imageUrl) ? Utility.GetImageBitmapFromUrl(imageUrl) : null;
                // The pending intent's request code is the counter value before this call's
                // increment. UpdateCurrent replaces the extras of a matching pending intent, so
                // the newest message text is what MainActivity receives.
                Notification notification = builder
                    .SetContentIntent(PendingIntent.GetActivity(Android.App.Application.Context, Constants.NOTIFICATION_COUNTER, uiIntent, PendingIntentFlags.UpdateCurrent))// Set the intent that will fire when the user taps the notification.
                    .SetContentTitle(title)// Set the first line of text in the platform notification template.
                    .SetNumber(Constants.NOTIFICATION_COUNTER)
                    .SetContent(contentView)
                    .SetSmallIcon(Resource.Drawable.Icon)
                    .SetLargeIcon(bitmap)
                    .SetStyle(
                        new NotificationCompat.BigPictureStyle().BigPicture(bitmap)
                    )
                    .Build();

                // This is assigned after Build so that the expanded form shows the custom layout
                // as well.
                notification.BigContentView = contentView;
                notification.Sound = RingtoneManager.GetDefaultUri(RingtoneType.Notification);
                // The counter is pre-incremented. With a counter of 3, the pending intent used
                // request code 3, while the badge number and the notification id both become 4,
                // and the next call starts from 4.
                notification.Number = ++Constants.NOTIFICATION_COUNTER;
                notificationManager.Notify(Constants.NOTIFICATION_COUNTER, notification);
            }
            catch (Exception ex)
            {
                // Any failure here is logged at debug level, and no notification is posted.
                Android.Util.Log.Debug("10th PDC", ex.Message);
            }
        }

        /*
         * Gets a reference to custom push notification popup.
         */
        private static RemoteViews GetComplexNotificationView(string title, string imgUrl)
        {
            RemoteViews notificationView = null;
            try
            {
                //Using RemoteViews to bind custom layouts into Notification
                notificationView = new RemoteViews(Android.App.Application.Context.PackageName, Resource.Layout.activity_custom_notification);

                // The app icon is used both when no url is given and when the download returns
                // null.
                if (!string.IsNullOrEmpty(imgUrl))
                {
                    Bitmap image = Utility.GetImageBitmapFromUrl(imgUrl);
                    if (image != null)
                        notificationView.SetImageViewBitmap(Resource.Id.imagenotileft, image);
                    else
                        notificationView.SetImageViewResource(Resource.Id.imagenotileft, Resource.Drawable.Icon);
                }
                else
                    notificationView.SetImageViewResource(Resource.Id.imagenotileft, Resource.Drawable.Icon);

                notificationView.SetTextViewText(Resource.Id.title, title);
                
            }
            catch (Exception ex)
            {
                // The error is handed on without an activity, so no toast appears. The method then
                // returns whatever view was built so far, which may be null.
                ExceptionHandler.Instance.HandleException(ex, null);
            }
            return notificationView;
        }
    }

    #endregion
}
