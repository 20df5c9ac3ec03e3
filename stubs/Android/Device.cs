/*
 * Stand-in for an Android device: what the phone does for the app, not a part of Android's API.
 * The thread that boots it is its main thread, with a queue that it runs; it keeps the activities,
 * the dialogs showing, the toasts, the notifications and the intents started for other apps;
 * preferences, cookies and the network state; and it finds the app's resources through the
 * Resource class that the app's Android.Runtime.ResourceDesigner attribute names.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Views;
using Android.Widget;

namespace Android
{
	public static class Device
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
		static BlockingCollection<Action> queue;

		public static Assembly App { get; private set; }
		public static Type Designer { get; private set; }
		public static Thread MainThread { get; private set; }
		public static Application Application { get; private set; }
		public static string PackageName { get; private set; }
		public static string AndroidId { get; private set; }
		public static bool Online { get; set; }
		/// <summary>Called right after each activity's OnCreate returns.</summary>
		public static Action<Activity> Created { get; set; }

		public static List<Activity> Activities { get; private set; }
		public static List<Dialog> Dialogs { get; private set; }
		public static List<string> Toasts { get; private set; }
		public static List<Notification> Notifications { get; private set; }
		/// <summary>Intents for other apps: started, and kept.</summary>
		public static List<Intent> Started { get; private set; }
		public static Dictionary<string, SharedPreferences> Preferences { get; private set; }
		/// <summary>Cookies by host, each name to its value.</summary>
		public static Dictionary<string, Dictionary<string, string>> Cookies { get; private set; }
		/// <summary>The open camera, waiting for the code it is shown.</summary>
		public static TaskCompletionSource<ZXing.Result> Camera { get; set; }

		/// <summary>Boots a new device for the app on this thread, which becomes its main thread.</summary>
		public static void Boot(Assembly app)
		{
			App = app;
			var designer = app.GetCustomAttribute<Android.Runtime.ResourceDesignerAttribute>();
			Designer = app.GetType(designer.FullName);
			using (var manifest = app.GetManifestResourceStream("AndroidManifest.xml"))
				PackageName = (string)XElement.Load(manifest).Attribute("package");
			MainThread = Thread.CurrentThread;
			queue = new BlockingCollection<Action>();
			SynchronizationContext.SetSynchronizationContext(new MainThreadContext());
			Application = new Application();
			AndroidId = Guid.NewGuid().ToString("N").Substring(0, 16);
			Online = true;
			Activities = new List<Activity>();
			Dialogs = new List<Dialog>();
			Toasts = new List<string>();
			Notifications = new List<Notification>();
			Started = new List<Intent>();
			Preferences = new Dictionary<string, SharedPreferences>();
			Cookies = new Dictionary<string, Dictionary<string, string>>();
			Camera = null;
		}

		public static void Post(Action action)
		{
			queue.Add(action);
		}

		/// <summary>Runs the queue until nothing more arrives for quietMilliseconds.</summary>
		public static void RunQueue(int quietMilliseconds = 300)
		{
			Action action;
			while (queue.TryTake(out action, quietMilliseconds))
				action();
		}

		/// <summary>Runs the queue until done() holds or the time is up; answers done().</summary>
		public static bool RunUntil(Func<bool> done, int milliseconds = 5000)
		{
			var watch = System.Diagnostics.Stopwatch.StartNew();
			Action action;
			while (!done()) {
				if (watch.ElapsedMilliseconds > milliseconds)
					return false;
				if (queue.TryTake(out action, 20))
					action();
			}
			return true;
		}

		/// <summary>The newest activity not finished.</summary>
		public static Activity Front {
			get { return Activities.LastOrDefault(a => !a.IsFinishing); }
		}

		/// <summary>The dialogs showing over the activity in front.</summary>
		public static List<Dialog> Showing {
			get { return Dialogs.Where(d => d.Owner == Front).ToList(); }
		}

		/// <summary>Launches the activity marked MainLauncher, as the home screen does.</summary>
		public static Activity Launch()
		{
			var launcher = App.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			return Start(new Intent(Application, launcher));
		}

		internal static Activity Start(Intent intent)
		{
			if (intent.Component == null) {
				Started.Add(intent);
				return null;
			}
			var activity = (Activity)Activator.CreateInstance(intent.Component);
			activity.Intent = intent;
			Activities.Add(activity);
			activity.Create();
			Created?.Invoke(activity);
			return activity;
		}

		/// <summary>Answers an intent started for a result, as the other app does when it closes.</summary>
		public static void Answer(Intent asked, Result result, Intent data)
		{
			Started.Remove(asked);
			asked.Asker.Answer(asked.RequestCode, result, data);
		}

		internal static void Broadcast(Intent intent)
		{
			foreach (var receiver in App.GetTypes().Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t)
				&& t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action))))
				((BroadcastReceiver)Activator.CreateInstance(receiver)).OnReceive(Application, intent);
		}

		/// <summary>The resource type ("layout", "id", ...) and name of an id of the app's Resource class.</summary>
		public static string[] Resolve(int id)
		{
			foreach (var type in Designer.GetNestedTypes())
				foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
					if (field.FieldType == typeof(int) && (int)field.GetValue(null) == id)
						return new[] { type.Name.ToLowerInvariant(), field.Name };
			return null;
		}

		/// <summary>The app's Resource.Id value of a view id name, or 0 when it has none.</summary>
		public static int IdOf(string name)
		{
			return (int)(Designer.GetNestedType("Id").GetField(name)?.GetValue(null) ?? 0);
		}

		public static Stream Open(int id)
		{
			var name = Resolve(id);
			string path = name == null ? null : App.GetManifestResourceNames()
				.FirstOrDefault(n => n.StartsWith("Resources/" + name[0] + "/" + name[1] + "."));
			if (path == null)
				throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
			return App.GetManifestResourceStream(path);
		}

		public static View Inflate(int layout)
		{
			using (var stream = Open(layout))
				return Inflate(XElement.Load(stream));
		}

		static View Inflate(XElement element)
		{
			var type = typeof(View).Assembly.GetTypes().First(t => t.Name == element.Name.LocalName && typeof(View).IsAssignableFrom(t));
			var view = (View)Activator.CreateInstance(type);
			var id = (string)element.Attribute(android + "id");
			if (id != null)
				view.Id = IdOf(id.Substring(id.IndexOf('/') + 1));
			if (view is TextView)
				((TextView)view).Text = (string)element.Attribute(android + "text");
			var visibility = (string)element.Attribute(android + "visibility");
			if (visibility != null)
				view.Visibility = (ViewStates)Enum.Parse(typeof(ViewStates), visibility, true);
			foreach (var child in element.Elements())
				((ViewGroup)view).Children.Add(Inflate(child));
			return view;
		}

		class MainThreadContext : SynchronizationContext
		{
			public override void Post(SendOrPostCallback callback, object state)
			{
				Device.Post(() => callback(state));
			}
		}
	}
}
