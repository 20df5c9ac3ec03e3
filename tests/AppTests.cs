using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Android;
using Android.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using BRATAVEL;
using BRATAVEL.Util;
using PCLServiceLib;
using Server;
using Xunit;
using Resource = BRATAVEL.Resource;

public class AppTests
{
	const string Portal = "https://alpha.conference.example/WebApp";

	static WebView Web {
		// This is looked up again on each read, so after a relaunch it is the new front activity's
		// view.
		get { return Device.Front.FindViewById<WebView>(Resource.Id.webView); }
	}

	static string Text(int id)
	{
		// This reads from the topmost dialog when one is showing, so the front activity's views
		// can't be read through it then; a missing id throws on .Text.
		return (Device.Showing.LastOrDefault()?.Content ?? Device.Front.Content).FindViewById<TextView>(id).Text;
	}

	static ViewStates Shown(int id)
	{
		// This is the view's own visibility only; a hidden parent is not taken into account.
		return Device.Front.FindViewById<View>(id).Visibility;
	}

	static string Pref(string key)
	{
		return Utility.GetUserPreference(key);
	}

	static int Asked(string call)
	{
		// This matches by substring, so "SyncUsers" counts every sync whatever its query.
		lock (ApiServer.Requests)
			return ApiServer.Requests.Count(r => r.Contains(call));
	}

	/// <summary>Launches the app online and waits for its startup user sync.</summary>
	static void Launch()
	{
		Phone.Start();
		// Pref answers "" until the first sync stores its time; asserting RunUntil makes a sync
		// that never finishes fail here.
		Assert.True(Device.RunUntil(() => Pref("LastUserSyncDtTime") != ""));
	}

	static void Relaunch()
	{
		// This skips Phone.Start, so Device.Created and the preferences set before it stay in
		// effect.
		Device.Launch();
		Device.RunQueue();
	}

	static void SyncedMinutesAgo(int minutes)
	{
		// For example, 6 stores now minus six minutes in DateFormat, old enough for the sync tests
		// to expect a new sync; 5 sits on the five-minute edge.
		Utility.SetUserPreferences("LastUserSyncDtTime", DateTime.Now.AddMinutes(-minutes).ToString(ApiServer.DateFormat, CultureInfo.InvariantCulture));
	}

	/// <summary>Runs body with the API's data file holding one more user, changed now.</summary>
	static void WithNewUser(string json, Action body)
	{
		string file = Path.GetTempFileName(), data = ApiServer.DataFile;
		string now = DateTime.Now.ToString(ApiServer.DateFormat, CultureInfo.InvariantCulture);
		// The closing bracket is cut off and the entry appended with a Changed time. '{ "Id": 4 }'
		// becomes '{ "Id": 4 , "Changed": "…" }'. Every "}" is replaced, so json must be one flat
		// object.
		File.WriteAllText(file, File.ReadAllText(data).TrimEnd().TrimEnd(']') + ", " + json.Replace("}", ", \"Changed\": \"" + now + "\" }") + "]");
		ApiServer.DataFile = file;
		try {
			body();
		} finally {
			// ApiServer reads DataFile on each request, so restoring it in finally keeps later
			// tests on the original users.
			ApiServer.DataFile = data;
			File.Delete(file);
		}
	}

	[Fact]
	public void LaunchShowsHomeWithThePortalAndFinishesMainActivity()
	{
		Launch();
		Assert.IsType<HomeActivity>(Device.Front);
		Assert.True(Device.Activities.OfType<MainActivity>().Single().IsFinishing);
		Assert.Equal(Portal, Web.Url);
		Assert.Equal(ViewStates.Gone, Shown(Resource.Id.networkLayout));
		Assert.Empty(Device.Showing);
		Assert.Equal(ApiServer.BaseUrl, LibraryConstants.PROJECTSHARPBASEURL);
	}

	[Fact]
	public void OfflineShowsNoConnectionAndRetryLoadsOnceTheNetworkIsBack()
	{
		Phone.Start(online: false);
		Assert.Equal(ViewStates.Visible, Shown(Resource.Id.networkLayout));
		Assert.Equal(ViewStates.Gone, Shown(Resource.Id.ViewLayout));
		Assert.Equal("No Connection", Text(Resource.Id.txtScreenTitle));
		// A null Url shows that no load was tried while offline, rather than a load that failed.
		Assert.Null(Web.Url);

		// This only sets Device.Online; nothing reloads until the retry button is tapped.
		Phone.Do("network on");
		Assert.Equal("", Phone.Do("tap btnRetryConnection"));
		Assert.Equal(Portal, Web.Url);
		Assert.Equal(ViewStates.Gone, Shown(Resource.Id.networkLayout));
	}

	[Fact]
	public void PageErrorsShowTheirPanelAndRefreshLoadsThePortal()
	{
		Launch();
		Phone.Do("open " + Portal + "/agenda");
		Phone.Do("error net::ERR_INTERNET_DISCONNECTED");
		Assert.Equal(ViewStates.Visible, Shown(Resource.Id.networkLayout));
		Assert.Equal("No Connection", Text(Resource.Id.txtScreenTitle));
		Assert.Equal(ViewStates.Gone, Shown(Resource.Id.btnRefresh));

		// A disconnected error shows "No Connection" without the refresh button; other
		// descriptions show the server-error title.
		Phone.Do("error net::ERR_CONNECTION_REFUSED");
		Assert.Equal("Internal Server Error", Text(Resource.Id.txtScreenTitle));
		Assert.Equal("", Phone.Do("tap btnRefresh"));
		Assert.Equal(Portal, Web.Url);

		Phone.Do("push Elsewhere{:PUSH:}https://other.example.org/page");
		Phone.Do("notification");
		// Once a notification has loaded a page off the portal, a page error leaves the panel
		// hidden.
		Phone.Do("error net::ERR_CONNECTION_REFUSED");
		Assert.Equal(ViewStates.Gone, Shown(Resource.Id.networkLayout));
	}

	[Fact]
	public void HomeLoadsTheReadArticleOnceThenTheLoginUrlForSavedCredentials()
	{
		Launch();
		Utility.SetUserPreferences("Email", "ann@example.com");
		Utility.SetUserPreferences("Password", "p w");
		Utility.SetUserPreferences("ReadArticleUrl", Portal + "/article/5");
		Relaunch();
		Assert.Equal(Portal + "/article/5", Web.Url);
		// The saved article is loaded once, and its preference is cleared.
		Assert.Equal("", Pref("ReadArticleUrl"));

		Relaunch();
		Assert.Equal("https://alpha.conference.example/WebApplogin", Web.Url);
		// In the posted form body, "@" becomes %40 and the space %20.
		Assert.Equal("email=ann%40example.com&password=p%20w", System.Text.Encoding.UTF8.GetString(Web.PostData));
	}

	[Fact]
	public void PortalUrlsCarryTheAccessTokenHeader()
	{
		Launch();
		Utility.SetUserPreferences("AccessToken", "abc%3D");
		Relaunch();
		// The token is stored encoded and reaches the header decoded; the off-portal page below
		// gets no headers at all.
		Assert.Equal("abc=", Web.Headers["AccessToken"]);

		Phone.Do("push Elsewhere{:PUSH:}https://other.example.org/page");
		Phone.Do("notification");
		Assert.Equal("https://other.example.org/page", Web.Url);
		Assert.Null(Web.Headers);
	}

	[Fact]
	public void StartupSyncCachesUsersAtMostEveryFiveMinutesAndReplacesChangedUsersById()
	{
		Launch();
		// This splits the cached JSON at "\"Id\":" and reads one digit after each piece; Skip(1)
		// drops the text before the first id, so it only works for single-digit ids.
		Assert.Equal(new[] { 1, 2, 3 }, Utility.GetUserPreference("AllUsersDataList").Split("\"Id\":").Skip(1).Select(s => (int)char.GetNumericValue(s[0])));
		int asked = Asked("SyncUsers");
		Relaunch();
		// A relaunch within five minutes of the last sync asks for no sync.
		Assert.Equal(asked, Asked("SyncUsers"));

		WithNewUser("{ \"Id\": 2, \"BarCode\": \"PDC1002\", \"FirstName\": \"Bruna\" }", () => {
			SyncedMinutesAgo(6);
			Relaunch();
			Assert.True(Device.RunUntil(() => Pref("AllUsersDataList").Contains("Bruna")));
		});
		var users = Newtonsoft.Json.JsonConvert.DeserializeObject<PCLServiceLib.Misc.User[]>(Pref("AllUsersDataList"));
		// User 2, changed now, is expected to be removed from its place and appended, giving 1, 3,
		// 2.
		Assert.Equal(new[] { 1, 3, 2 }, users.Select(u => u.Id));
		Assert.Equal("Bruna", users[2].FirstName);

		// A result with no user list keeps the cache, or starts an empty one.
		string now = DateTime.Now.ToString(ApiServer.DateFormat, CultureInfo.InvariantCulture);
		var listener = ServiceLibTests.Serve("NoUserList", "{\"AllUsers\":null,\"LastSyncedDateTime\":\"" + now + "\"}");
		// This replaces Phone's hook so the app points at a listener answering a null user list;
		// Phone.Start sets the hook again for later tests.
		Device.Created = activity => {
			if (activity is MainActivity)
				LibraryConstants.PROJECTSHARPBASEURL = listener.Prefixes.Single();
		};
		SyncedMinutesAgo(6);
		Relaunch();
		// The stored time equals the one the fake result returned, which shows that the result was
		// taken.
		Assert.True(Device.RunUntil(() => Pref("LastUserSyncDtTime") == now));
		Assert.Equal(users.Select(u => u.Id), Newtonsoft.Json.JsonConvert.DeserializeObject<PCLServiceLib.Misc.User[]>(Pref("AllUsersDataList")).Select(u => u.Id));

		Utility.SetUserPreferences("AllUsersDataList", "");
		Utility.SetUserPreferences("LastUserSyncDtTime", "");
		// With both preferences cleared, the sync runs whatever the time, and it stores an empty
		// list.
		Relaunch();
		Assert.True(Device.RunUntil(() => Pref("LastUserSyncDtTime") == now));
		Assert.Equal("[]", Pref("AllUsersDataList"));
		listener.Stop();
	}

	[Fact]
	public void PortalLinksStayOtherSitesAndPdfsOpenInTheViewerAndLogoffAsksToSignOut()
	{
		Launch();
		Phone.Do("open " + Portal + "/agenda");
		Assert.Equal(Portal + "/agenda", Web.Url);

		Phone.Do("open " + Portal + "/files/map.pdf");
		Phone.Do("open https://other.example.org/");
		Assert.Equal(new[] { Portal + "/files/map.pdf", "https://other.example.org/" },
			Device.Started.Where(i => i.Action == "android.intent.action.VIEW").Select(i => i.Data.ToString()));
		// The portal's pdf and the other site leave as VIEW intents, and the page stays on the
		// agenda.
		Assert.Equal(Portal + "/agenda", Web.Url);

		Utility.SetUserPreferences("Email", "ann@example.com");
		Phone.Do("cookie " + Portal + " DSVU=t1");
		Phone.Do("open " + Portal + "/logoff");
		Assert.Equal("Are you sure you want to sign out?", Text(Resource.Id.txtsuccessfullymsg));
		// Answering no keeps the preferences and cookies; yes clears the "10th PDC" preferences
		// and cookies and reloads the portal.
		Phone.Do("tap btnNo");
		Assert.Equal("ann@example.com", Pref("Email"));
		Assert.NotNull(CookieManager.Instance.GetCookie(Portal));

		Phone.Do("open " + Portal + "/logoff");
		Phone.Do("tap btnYes");
		Assert.Empty(Device.Preferences["10th PDC"].Values);
		Assert.Null(CookieManager.Instance.GetCookie(Portal));
		Assert.Equal(Portal, Web.Url);
	}

	[Fact]
	public void LoadingShowsWhileAPageLoads()
	{
		Launch();
		// FollowLink calls OnPageStarted at once, but OnPageFinished waits for the queue, so the
		// loading dialog shows until RunQueue.
		Web.FollowLink(Portal + "/agenda");
		Assert.Equal("Loading...", Text(Resource.Id.txtMessage));
		Device.RunQueue();
		Assert.Empty(Device.Showing);
	}

	[Fact]
	public void TheSessionCookieBecomesTheAccessToken()
	{
		Launch();
		Phone.Do("cookie " + Portal + " DSVU=tok123");
		// A cookie whose name only starts with DSVU does not replace the token.
		Phone.Do("cookie " + Portal + " DSVUMOBILE=no");
		Phone.Do("open " + Portal + "/agenda");
		Assert.Equal("tok123", Pref("AccessToken"));
	}

	[Fact]
	public void TheFileChooserHandsThePickedFileToThePageOrNothing()
	{
		Launch();
		Phone.Do("choose");
		Assert.Equal("", Phone.Do("pick content://media/external/images/media/7"));
		Assert.Equal("content://media/external/images/media/7", Web.FileInput.Value.ToString());
		Assert.Null(((HomeActivity)Device.Front).mUploadMessage);

		// A second choose works only because the first callback was answered; TapFileInput waits
		// while one is unanswered.
		Phone.Do("choose");
		Assert.False(Web.FileInput.Answered);
		Phone.Do("pick cancel");
		Assert.True(Web.FileInput.Answered);
		Assert.Null(Web.FileInput.Value);
	}

	[Fact]
	public void CloseAppAsksAndOnlyOkFinishes()
	{
		Launch();
		var home = Device.Front;
		Utility.CloseApp(home);
		Assert.Equal("Are you sure you want to close the app?", Text(Resource.Id.txtsuccessfullymsg));
		Phone.Do("tap btnNo");
		Assert.Same(home, Device.Front);
		Utility.CloseApp(home);
		Phone.Do("tap btnYes");
		Assert.True(home.IsFinishing);
	}

	[Fact]
	public void LaunchRegistersTheDeviceForPushOnce()
	{
		Launch();
		Assert.True(Device.RunUntil(() => { lock (ApiServer.Devices) return ApiServer.Devices.ContainsKey(Device.AndroidId); }));
		// The device is registered with the REGISTERID token, type ANDROID and an empty personId,
		// and a relaunch does not register it again.
		Assert.Equal(new[] { Pref("REGISTERID"), "ANDROID", "" }, ApiServer.Devices[Device.AndroidId]);
		Assert.Equal(Pref("REGISTERID"), Pref("NewDeviceToken"));
		int asked = Asked("RegisterOrUpdateDeviceToken");
		Relaunch();
		Assert.Equal(asked, Asked("RegisterOrUpdateDeviceToken"));
	}

	[Fact]
	public void PushMessagesPostNotificationsThatOpenHomeOnTheirUrl()
	{
		Launch();
		Phone.Do("push Session 3{:PUSH:}" + Portal + "/agenda");
		var notification = Device.Notifications.Single();
		Assert.Equal("10th PDC", notification.ContentTitle);
		Assert.Equal("Session 3", notification.ContentView.Content.FindViewById<TextView>(Resource.Id.title).Text);
		Phone.Do("notification");
		Assert.Equal(Portal + "/agenda", Web.Url);

		// A url that does not parse falls back to the portal.
		Phone.Do("push Talk{:PUSH:}not a url");
		Phone.Do("notification");
		Assert.Equal(Portal, Web.Url);

		// A message without the separator posts no notification, and the front activity stays
		// Home.
		Phone.Do("push no separator");
		Assert.Equal(2, Device.Notifications.Count);
		Assert.IsType<HomeActivity>(Device.Front);
	}

	[Fact]
	public void ACachedUsersBadgeOpensTheirNewContact()
	{
		Launch();
		Phone.Do("open " + Portal + "/#socialize");
		// Opening #socialize opens the camera; "" from scan shows it was open, and Single shows
		// only the contact intent was started.
		Assert.Equal("", Phone.Do("scan PDC1002"));
		var contact = Device.Started.Single();
		Assert.Equal("com.android.contacts.action.SHOW_OR_CREATE_CONTACT", contact.Action);
		Assert.Equal("tel:+15550102", contact.Data.ToString());
		Assert.Equal("Bruno Keller", contact.GetStringExtra("name"));
		Assert.Equal("bruno.keller@example.com", contact.GetStringExtra("email"));
	}

	[Fact]
	public void AnUnknownBadgeSyncsAndRetriesOnceTheLastSyncIsFiveMinutesOld()
	{
		Launch();
		WithNewUser("{ \"Id\": 4, \"BarCode\": \"PDC1004\", \"FirstName\": \"Dana\", \"LastName\": \"Ng\", \"MobileNumber\": \"+15550104\" }", () => {
			Phone.Do("open " + Portal + "/#socialize");
			Phone.Do("scan PDC1004");
			Assert.Equal("This User Doesn't exist in local. Please Sync & Retry.", Text(Resource.Id.txtsuccessfullymsg));
			// Just after the startup sync, yes only shows the dialog again.
			Phone.Do("tap btnYes");
			Assert.Equal("This User Doesn't exist in local. Please Sync & Retry.", Text(Resource.Id.txtsuccessfullymsg));

			SyncedMinutesAgo(5);
			// This clicks directly rather than through Phone.Do, which would run the queue, so the
			// syncing message can be read before the sync finishes.
			Device.Showing.Last().FindViewById<Button>(Resource.Id.btnYes).PerformClick();
			Assert.Equal("Syncing Users...", Text(Resource.Id.txtMessage));
			Assert.True(Device.RunUntil(() => Device.Started.Any()));
			Assert.Equal("Dana Ng", Device.Started.Single().GetStringExtra("name"));
		});

		Phone.Do("open " + Portal + "/#socialize");
		Phone.Do("scan PDC9999");
		SyncedMinutesAgo(5);
		Phone.Do("tap btnYes");
		Assert.True(Device.RunUntil(() => Device.Showing.Any(d => d.Content.FindViewById<TextView>(Resource.Id.txtsuccessfullymsg)?.Text.StartsWith("No User Exists") == true)));
	}

	[Fact]
	public void AnEmptyBadgeShowsAToastAndOpensNothing()
	{
		Launch();
		Phone.Do("open " + Portal + "/#socialize");
		// The line "scan " is trimmed to "scan", so the badge text passed on is the empty string.
		Phone.Do("scan ");
		Assert.Contains("BarCodeId is not valid. Please Read BarCode Again.", Device.Toasts);
		Assert.Empty(Device.Started);
		Assert.Empty(Device.Showing);
	}
}
