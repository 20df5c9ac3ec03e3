/*
 * The start: a console program that plays the phone (stubs/Android's Device) with the app on it.
 * It boots the device, starts the API stand-in (stubs/Server), launches the MainLauncher activity
 * as Android would, points the API base at the stand-in as the phone's name lookup would, and
 * prints the screen; then it reads one action a line and prints the screen after each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using BRATAVEL;
using PCLServiceLib;
using Server;

public static class Phone
{
	static int toastsShown;
	static readonly HashSet<Intent> intentsShown = new HashSet<Intent>();

	public const string Help = "actions: tap ID | open URL | cookie URL NAME=VALUE | error DESCRIPTION | choose | pick URI | pick cancel"
		+ " | scan TEXT | push MESSAGE | notification | network on|off | back | quit";

	static void Main()
	{
		Start();
		Console.WriteLine(Help);
		Console.Write(Screen() + "> ");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			string answer = Do(line);
			if (answer.Length > 0)
				Console.WriteLine(answer);
			Console.Write(Screen() + "> ");
		}
	}

	/// <summary>Boots the phone on this thread, launches the app and runs what it posted.</summary>
	public static void Start(bool online = true)
	{
		Device.Boot(typeof(MainActivity).Assembly);
		Device.Online = online;
		string api = ApiServer.Start();
		Device.Created = activity => {
			if (activity is MainActivity && LibraryConstants.PROJECTSHARPBASEURL != null)
				PointAt(api);
		};
		toastsShown = 0;
		intentsShown.Clear();
		Device.Launch();
		Device.RunQueue();
	}

	/// <summary>The app's API base with the stand-in's scheme, host and port; the app's path stays.</summary>
	static void PointAt(string api)
	{
		var server = new Uri(api);
		var app = new UriBuilder(LibraryConstants.PROJECTSHARPBASEURL) { Scheme = server.Scheme, Host = server.Host, Port = server.Port };
		LibraryConstants.PROJECTSHARPBASEURL = app.Uri.ToString();
	}

	/// <summary>Does one action of the user or the world around the phone, then runs the queue; answers what went amiss.</summary>
	public static string Do(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string argument = words.Length > 1 ? words[1] : string.Empty;
		var web = Find<WebView>(Device.Front?.Content);
		var chooser = Device.Started.LastOrDefault(i => i.Action == Intent.ActionChooser);
		var camera = Device.Camera;
		if (new[] { "open", "cookie", "error", "choose" }.Contains(words[0]) && web == null)
			return "no page in front";
		switch (words[0]) {
		case "tap":
			var root = Device.Showing.LastOrDefault()?.Content ?? Device.Front?.Content;
			int id = Device.IdOf(argument);
			var view = id == 0 ? null : root?.FindViewById<View>(id);
			if (view == null || !Shown(root, view))
				return "no view " + argument + " on the screen";
			(view as Button)?.PerformClick();
			break;
		case "open":
			web.FollowLink(argument);
			break;
		case "cookie":
			string[] cookie = argument.Split(new[] { ' ' }, 2);
			if (cookie.Length < 2)
				return "cookie URL NAME=VALUE";
			CookieManager.Instance.SetCookie(cookie[0], cookie[1]);
			break;
		case "error":
			web.Fail(argument);
			break;
		case "choose":
			web.TapFileInput();
			break;
		case "pick":
			if (chooser == null)
				return "no chooser open";
			if (argument == "cancel")
				Device.Answer(chooser, Result.Canceled, null);
			else
				Device.Answer(chooser, Result.Ok, new Intent().SetData(Android.Net.Uri.Parse(argument)));
			break;
		case "scan":
			if (camera == null)
				return "the camera is not open";
			Device.Camera = null;
			camera.SetResult(new ZXing.Result(argument, null, null, ZXing.BarcodeFormat.QR_CODE));
			break;
		case "push":
			Device.Application.SendBroadcast(new Intent(PushClient.Receive).PutExtra("message", argument));
			break;
		case "notification":
			if (Device.Notifications.Count == 0)
				return "no notification";
			Device.Notifications.Last().ContentIntent.Send();
			break;
		case "network":
			Device.Online = argument == "on";
			break;
		case "back":
			var dialog = Device.Showing.LastOrDefault();
			Device.Camera = null;
			if (camera != null)
				camera.SetResult(null);
			else if (dialog != null && dialog.Cancelable)
				dialog.Dismiss();
			else if (dialog == null && Device.Front != null)
				Device.Front.OnBackPressed();
			break;
		default:
			return Help;
		}
		Device.RunQueue();
		return string.Empty;
	}

	static bool Shown(View view, View target)
	{
		return view.Visibility == ViewStates.Visible
			&& (view == target || (view as ViewGroup)?.Children.Any(c => Shown(c, target)) == true);
	}

	static T Find<T>(View view) where T : View
	{
		return view as T ?? (view as ViewGroup)?.Children.Select(Find<T>).FirstOrDefault(v => v != null);
	}

	/// <summary>The activity in front and its views, the dialogs showing, new toasts, notifications, new intents for other apps.</summary>
	public static string Screen()
	{
		var screen = new StringBuilder();
		var front = Device.Front;
		screen.AppendLine("== " + (front == null ? "(home screen)" : front.GetType().Name));
		Views(screen, front?.Content, "  ");
		foreach (var dialog in Device.Showing) {
			screen.AppendLine("dialog:");
			Views(screen, dialog.Content, "  ");
		}
		lock (Device.Toasts) {
			foreach (var toast in Device.Toasts.Skip(toastsShown))
				screen.AppendLine("toast: " + toast);
			toastsShown = Device.Toasts.Count;
		}
		foreach (var notification in Device.Notifications) {
			screen.AppendLine("notification " + notification.Id + ": " + notification.ContentTitle);
			Views(screen, notification.ContentView?.Content, "  ");
		}
		foreach (var intent in Device.Started.Where(intentsShown.Add))
			screen.AppendLine("started: " + intent);
		if (Device.Camera != null)
			screen.AppendLine("camera: open");
		return screen.ToString();
	}

	static void Views(StringBuilder screen, View view, string indent)
	{
		if (view == null)
			return;
		if (view.Id != 0) {
			string line = indent + Device.Resolve(view.Id)[1] + " " + view.GetType().Name + " " + view.Visibility.ToString().ToLower();
			if (view is TextView)
				line += " \"" + ((TextView)view).Text + "\"";
			var web = view as WebView;
			if (web != null)
				line += " " + web.Url + (web.FileInput == null ? "" : " file input: "
					+ (web.FileInput.Answered ? "got " + (web.FileInput.Value?.ToString() ?? "nothing") : "waiting"));
			screen.AppendLine(line);
		}
		foreach (var child in (view as ViewGroup)?.Children ?? new List<View>())
			Views(screen, child, view.Id != 0 ? indent + "  " : indent);
	}
}
