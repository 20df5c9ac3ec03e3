/*
 * Stand-in for Mono.Android's Android.Content: Context, Intent, shared preferences, broadcast
 * receivers. Starting an activity and sending a broadcast post to the device's queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Net;
using Android.OS;

namespace Android.Content
{
	public class Context : Java.Lang.Object
	{
		public const string ConnectivityService = "connectivity";
		public const string NotificationService = "notification";

		public Context ApplicationContext {
			get { return Device.Application; }
		}

		public string PackageName {
			get { return Device.PackageName; }
		}

		public ContentResolver ContentResolver {
			get { return new ContentResolver(); }
		}

		public Java.Lang.Object GetSystemService(string name)
		{
			if (name == ConnectivityService)
				return new ConnectivityManager();
			return name == NotificationService ? new NotificationManager() : null;
		}

		public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
		{
			lock (Device.Preferences) {
				SharedPreferences preferences;
				if (!Device.Preferences.TryGetValue(name, out preferences))
					Device.Preferences[name] = preferences = new SharedPreferences();
				return preferences;
			}
		}

		public void StartActivity(Intent intent)
		{
			Device.Post(() => Device.Start(intent));
		}

		public void SendBroadcast(Intent intent)
		{
			Device.Post(() => Device.Broadcast(intent));
		}
	}

	public class ContentResolver
	{
	}

	public enum FileCreationMode
	{
		Private = 0
	}

	[Flags]
	public enum ActivityFlags
	{
		ClearTop = 0x4000000,
		ReorderToFront = 0x20000
	}

	public class Intent
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionDial = "android.intent.action.DIAL";
		public const string ActionPick = "android.intent.action.PICK";
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string ExtraIntent = "android.intent.extra.INTENT";

		readonly Bundle extras = new Bundle();
		internal Activity Asker;
		internal int RequestCode;

		public Intent()
		{
		}

		public Intent(string action)
		{
			Action = action;
		}

		public Intent(string action, Android.Net.Uri uri) : this(action)
		{
			Data = uri;
		}

		public Intent(Context packageContext, System.Type type)
		{
			Component = type;
		}

		public string Action { get; set; }
		public Android.Net.Uri Data { get; set; }
		public string Type { get; private set; }
		public System.Type Component { get; private set; }
		public ActivityFlags Flags { get; private set; }

		public Bundle Extras {
			get { return extras.Values.Count == 0 ? null : extras; }
		}

		public Intent PutExtra(string name, string value)
		{
			extras.Values[name] = value;
			return this;
		}

		public Intent PutExtra(string name, bool value)
		{
			extras.Values[name] = value;
			return this;
		}

		public string GetStringExtra(string name)
		{
			object value;
			return extras.Values.TryGetValue(name, out value) ? value as string : null;
		}

		public Intent SetData(Android.Net.Uri data)
		{
			Data = data;
			return this;
		}

		public Intent SetType(string type)
		{
			Type = type;
			return this;
		}

		/// <summary>
		/// Flags are only kept: Device.Start neither clears nor reorders activities for ClearTop or
		/// ReorderToFront, as Android does.
		/// </summary>
		public Intent AddFlags(ActivityFlags flags)
		{
			Flags |= flags;
			return this;
		}

		public static Intent CreateChooser(Intent target, string title)
		{
			var chooser = new Intent(ActionChooser);
			chooser.extras.Values[ExtraIntent] = target;
			chooser.extras.Values["android.intent.extra.TITLE"] = title;
			return chooser;
		}

		public override string ToString()
		{
			var parts = new[] { Action, Data?.ToString(), Type }.Where(p => p != null)
				.Concat(extras.Values.Select(e => e.Key + "=" + e.Value));
			return "{" + string.Join(" ", parts) + "}";
		}
	}

	public interface ISharedPreferences
	{
		string GetString(string key, string defValue);
		ISharedPreferencesEditor Edit();
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutString(string key, string value);
		ISharedPreferencesEditor Clear();
		bool Commit();
	}

	/// <summary>One store of the device's shared preferences, in memory; its own editor.</summary>
	public class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
	{
		public readonly Dictionary<string, string> Values = new Dictionary<string, string>();

		public string GetString(string key, string defValue)
		{
			lock (Values) {
				string value;
				return Values.TryGetValue(key, out value) ? value : defValue;
			}
		}

		/// <summary>
		/// The editor is the store itself, so each PutString or Clear shows at once, where Android
		/// holds edits until Commit or Apply.
		/// </summary>
		public ISharedPreferencesEditor Edit()
		{
			return this;
		}

		public ISharedPreferencesEditor PutString(string key, string value)
		{
			lock (Values) {
				if (value == null)
					Values.Remove(key);
				else
					Values[key] = value;
			}
			return this;
		}

		/// <summary>
		/// Clears what is stored now, so a PutString made before it is lost, where Android's Commit
		/// applies a Clear before all puts of the same editor.
		/// </summary>
		public ISharedPreferencesEditor Clear()
		{
			lock (Values)
				Values.Clear();
			return this;
		}

		/// <summary>
		/// Always true, and nothing is written to a file, unlike Android.
		/// </summary>
		public bool Commit()
		{
			return true;
		}
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		public abstract void OnReceive(Context context, Intent intent);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class BroadcastReceiverAttribute : Attribute
	{
		public string Permission { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] actions)
		{
			Actions = actions;
		}

		public string[] Actions { get; private set; }
		public string[] Categories { get; set; }
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation
	{
		Portrait = 1
	}
}

namespace Android.Content.Res
{
	public class AssetManager
	{
	}

	public class Resources
	{
		public class NotFoundException : Exception
		{
			public NotFoundException(string message) : base(message)
			{
			}
		}
	}
}
