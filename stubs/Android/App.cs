/*
 * Stand-in for Mono.Android's Android.App: activities, the application, dialogs, notifications and
 * pending intents, as the device runs and keeps them.
 */
using System;
using System.Threading;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	public class Application : Android.Content.Context
	{
		public static Android.Content.Context Context {
			get { return Device.Application; }
		}
	}

	public class Activity : Android.Content.Context
	{
		public Intent Intent { get; set; }
		public bool IsFinishing { get; private set; }
		public View Content { get; private set; }
		public Window Window { get; } = new Window();
		public ActionBar ActionBar { get; } = new ActionBar();
		public AssetManager Assets { get; } = new AssetManager();

		public Application Application {
			get { return Device.Application; }
		}

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		protected virtual void OnDestroy()
		{
		}

		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
		}

		public virtual void OnBackPressed()
		{
			Finish();
		}

		public virtual bool OnOptionsItemSelected(IMenuItem item)
		{
			return false;
		}

		public void SetContentView(int layoutResID)
		{
			Content = Device.Inflate(layoutResID);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return Content?.FindViewById<T>(id);
		}

		/// <summary>
		/// Only OnDestroy runs, from the device's queue; Android calls OnPause and OnStop before
		/// it.
		/// </summary>
		public void Finish()
		{
			if (IsFinishing)
				return;
			IsFinishing = true;
			Device.Post(OnDestroy);
		}

		public void RunOnUiThread(Action action)
		{
			if (Thread.CurrentThread == Device.MainThread)
				action();
			else
				Device.Post(action);
		}

		public void StartActivityForResult(Intent intent, int requestCode)
		{
			intent.Asker = this;
			intent.RequestCode = requestCode;
			StartActivity(intent);
		}

		internal void Create()
		{
			OnCreate(null);
		}

		internal void Answer(int requestCode, Result resultCode, Intent data)
		{
			OnActivityResult(requestCode, resultCode, data);
		}
	}

	public enum Result
	{
		Canceled = 0,
		Ok = -1
	}

	public class ActionBar
	{
		public bool IsShowing { get; private set; } = true;

		public void Hide()
		{
			IsShowing = false;
		}
	}

	public class Dialog
	{
		public Dialog(Android.Content.Context context)
		{
			Owner = context;
		}

		public Android.Content.Context Owner { get; private set; }
		public View Content { get; private set; }
		public Window Window { get; } = new Window();
		public bool Cancelable { get; private set; } = true;

		public bool IsShowing {
			get { return Device.Dialogs.Contains(this); }
		}

		/// <summary>
		/// Always true, where Android asks the window and can answer false.
		/// </summary>
		public bool RequestWindowFeature(int featureId)
		{
			return true;
		}

		public void SetContentView(int layoutResID)
		{
			Content = Device.Inflate(layoutResID);
		}

		public void SetCancelable(bool flag)
		{
			Cancelable = flag;
		}

		/// <summary>
		/// Ignored, where Android keeps the flag to cancel on a touch outside the window.
		/// </summary>
		public void SetCanceledOnTouchOutside(bool cancel)
		{
		}

		public T FindViewById<T>(int id) where T : View
		{
			return Content?.FindViewById<T>(id);
		}

		public void Show()
		{
			if (!IsShowing)
				Device.Dialogs.Add(this);
		}

		public void Dismiss()
		{
			Device.Dialogs.Remove(this);
		}
	}

	public class Notification
	{
		public string ContentTitle;
		public string ContentText;
		public PendingIntent ContentIntent;
		public RemoteViews ContentView;
		public RemoteViews BigContentView;
		public int SmallIcon;
		public Bitmap LargeIcon;
		public Android.Net.Uri Sound;
		public int Number;
		public int Id;
	}

	public class NotificationManager : Java.Lang.Object
	{
		public void Notify(int id, Notification notification)
		{
			notification.Id = id;
			Device.Notifications.RemoveAll(n => n.Id == id);
			Device.Notifications.Add(notification);
		}
	}

	[Flags]
	public enum PendingIntentFlags
	{
		UpdateCurrent = 0x8000000
	}

	public class PendingIntent
	{
		readonly Android.Content.Context context;
		readonly Intent intent;

		PendingIntent(Android.Content.Context context, Intent intent)
		{
			this.context = context;
			this.intent = intent;
		}

		/// <summary>
		/// requestCode and flags are ignored and each call makes a new PendingIntent, where Android
		/// hands back an existing matching one and, with UpdateCurrent, replaces its extras.
		/// </summary>
		public static PendingIntent GetActivity(Android.Content.Context context, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			return new PendingIntent(context, intent);
		}

		public void Send()
		{
			context.StartActivity(intent);
		}
	}

	public class Service : Android.Content.Context
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
		public bool MainLauncher { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ServiceAttribute : Attribute
	{
		public bool Exported { get; set; }
	}
}
