/*
 * Stand-in for the rest of Mono.Android that the app calls: Android.OS, Android.Net (network state
 * as the device reports it), Android.Graphics, Android.Util.Log (to standard error),
 * Android.Provider, Android.Media, Android.Runtime and Android.Resource.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Content;

namespace Android.OS
{
	public class Bundle
	{
		internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

		public ICollection<string> KeySet()
		{
			return Values.Keys;
		}

		public Java.Lang.Object Get(string key)
		{
			object value;
			return Values.TryGetValue(key, out value) ? new Java.Lang.Object(value) : null;
		}
	}

	public enum BuildVersionCodes
	{
		JellyBean = 16,
		Kitkat = 19,
		Lollipop = 21
	}

	public static class Build
	{
		public static class VERSION
		{
			/// <summary>
			/// Fixed at Lollipop, API level 21, whatever device runs the app.
			/// </summary>
			public static BuildVersionCodes SdkInt {
				get { return BuildVersionCodes.Lollipop; }
			}
		}
	}

	public abstract class AsyncTask : Java.Lang.Object
	{
		protected abstract Java.Lang.Object DoInBackground(params Java.Lang.Object[] native_parms);
	}
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object
	{
		readonly string uri;

		Uri(string uri)
		{
			this.uri = uri;
		}

		public static Uri Parse(string uriString)
		{
			return new Uri(uriString);
		}

		public override string ToString()
		{
			return uri;
		}
	}

	public class ConnectivityManager : Java.Lang.Object
	{
		/// <summary>The device's network, or null when it is off.</summary>
		public NetworkInfo ActiveNetworkInfo {
			get { return Device.Online ? new NetworkInfo() : null; }
		}
	}

	public class NetworkInfo : Java.Lang.Object
	{
		public enum State
		{
			Connected,
			Disconnected
		}

		/// <summary>
		/// Always Connected; an offline device shows only as a null ActiveNetworkInfo, unlike
		/// Android, which reports the network's real state.
		/// </summary>
		public State GetState()
		{
			return State.Connected;
		}
	}
}

namespace Android.Graphics
{
	public class Bitmap : Java.Lang.Object
	{
		public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
		{
			return new Bitmap();
		}
	}

	public static class BitmapFactory
	{
		/// <summary>
		/// Returns an empty Bitmap whatever the bytes, where Android returns null for data it
		/// cannot decode.
		/// </summary>
		public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
		{
			return new Bitmap();
		}
	}

	public struct Color
	{
		/// <summary>
		/// Black and Transparent are the same default value here, where Android's Black is opaque
		/// and Transparent is fully clear.
		/// </summary>
		public static Color Black { get; } = new Color();
		public static Color Transparent { get; } = new Color();
	}

	public enum TypefaceStyle
	{
		Normal = 0
	}

	public class Typeface
	{
		/// <summary>
		/// The path is ignored and no asset is read, where Android fails when the font asset is
		/// missing.
		/// </summary>
		public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path)
		{
			return new Typeface();
		}
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable
	{
	}

	public class ColorDrawable : Drawable
	{
		public ColorDrawable(Color color)
		{
		}
	}
}

namespace Android.Util
{
	public static class Log
	{
		static void Write(string tag, string msg)
		{
			Console.Error.WriteLine(tag + ": " + msg);
		}

		public static void Verbose(string tag, string msg) { Write(tag, msg); }
		public static void Debug(string tag, string msg) { Write(tag, msg); }
		public static void Info(string tag, string msg) { Write(tag, msg); }
		public static void Warn(string tag, string msg) { Write(tag, msg); }
		public static void Error(string tag, string msg) { Write(tag, msg); }
	}
}

namespace Android.Provider
{
	public static class Settings
	{
		public const string ActionWifiSettings = "android.settings.WIFI_SETTINGS";

		public static class Secure
		{
			public const string AndroidId = "android_id";

			public static string GetString(ContentResolver resolver, string name)
			{
				return name == AndroidId ? Device.AndroidId : null;
			}
		}
	}

	public static class Contacts
	{
		public static class Intents
		{
			public static class Insert
			{
				public const string Name = "name";
				public const string Email = "email";
			}
		}
	}

	public static class MediaStore
	{
		public static class Images
		{
			public static class Media
			{
				public static Android.Net.Uri ExternalContentUri { get; } = Android.Net.Uri.Parse("content://media/external/images/media");
			}
		}
	}
}

namespace Android.Media
{
	public class MediaPlayer
	{
		/// <summary>A player for a raw resource; the resource must be there.</summary>
		public static MediaPlayer Create(Context context, int resid)
		{
			Device.Open(resid).Dispose();
			return new MediaPlayer();
		}

		public event EventHandler Completion;

		/// <summary>Plays the sound, which completes from the device's queue.</summary>
		public void Start()
		{
			Device.Post(() => Completion?.Invoke(this, EventArgs.Empty));
		}

		public void Release()
		{
		}
	}

	public enum RingtoneType
	{
		Notification = 2
	}

	public static class RingtoneManager
	{
		public static Android.Net.Uri GetDefaultUri(RingtoneType type)
		{
			return Android.Net.Uri.Parse("content://settings/system/notification_sound");
		}
	}
}

namespace Android.Runtime
{
	[AttributeUsage(AttributeTargets.Assembly)]
	public class ResourceDesignerAttribute : Attribute
	{
		public ResourceDesignerAttribute(string fullName)
		{
			FullName = fullName;
		}

		public string FullName { get; private set; }
		public bool IsApplication { get; set; }
	}

	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public class GeneratedEnumAttribute : Attribute
	{
	}

	public static class ResourceIdManager
	{
		static bool updated;

		/// <summary>Runs the app's Resource.UpdateIdValues, once.</summary>
		public static void UpdateIdValues()
		{
			if (updated || Device.Designer == null)
				return;
			updated = true;
			Device.Designer.GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.Static).Invoke(null, null);
		}
	}
}

namespace Android
{
	public class Resource
	{
		public class Id
		{
			public const int Home = 16908332;
		}
	}
}
