/*
 * Stand-in for the support library's NotificationCompat (Android.Support.V4.App): its builder
 * makes the Notification that NotificationManager posts to the device.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Widget;

namespace Android.Support.V4.App
{
	public class NotificationCompat
	{
		public abstract class Style
		{
		}

		public class BigTextStyle : Style
		{
			public BigTextStyle BigText(string text)
			{
				return this;
			}
		}

		public class BigPictureStyle : Style
		{
			public BigPictureStyle BigPicture(Bitmap bitmap)
			{
				return this;
			}
		}

		public class Builder
		{
			readonly Notification notification = new Notification();

			public Builder(Context context)
			{
			}

			public Builder SetContent(RemoteViews views) { notification.ContentView = views; return this; }
			public Builder SetContentTitle(string title) { notification.ContentTitle = title; return this; }
			public Builder SetContentText(string text) { notification.ContentText = text; return this; }
			public Builder SetContentIntent(PendingIntent intent) { notification.ContentIntent = intent; return this; }
			public Builder SetSmallIcon(int icon) { notification.SmallIcon = icon; return this; }
			public Builder SetLargeIcon(Bitmap icon) { notification.LargeIcon = icon; return this; }
			public Builder SetNumber(int number) { notification.Number = number; return this; }
			/// <summary>
			/// The style is dropped, and BigText and BigPicture keep nothing, so the built
			/// Notification holds no expanded text or picture, unlike Android.
			/// </summary>
			public Builder SetStyle(Style style) { return this; }

			public Notification Build()
			{
				return notification;
			}
		}
	}
}
