/*
 * Hosts a WebView that shows the conference web app and picks its first page from a notification
 * link, a saved article link, a login form post with stored credentials, or the portal start
 * address. OnCreate configures the view, its clients and buttons, then calls PopulateData, which
 * either shows the offline panel or loads the chosen page on the UI thread. The retry button runs
 * PopulateData again, and OnCreate also starts a background user sync. OnActivityResult passes a
 * file-chooser result to the pending upload callback once, then clears it.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Webkit;
using BRATAVEL.Util;
using System;
using System.Net;
using Newtonsoft.Json;
using System.Collections.Generic;
using PCLServiceLib.Engines;
using Android.Net;

namespace BRATAVEL
{
    [Activity(Label = "10th PDC", ScreenOrientation = ScreenOrientation.Portrait, Icon = "@drawable/icon")]
    public class HomeActivity : Activity
    {
        #region Instance variables
        /// <summary>
        /// Assigned in OnCreate and null before that, which is why OnDestroy and
        /// OnOptionsItemSelected check it.
        /// </summary>
        WebView webView;
        /// <summary>
        /// Read from the launching intent in PopulateData and blanked there unless it is an
        /// absolute http or https address; the UI-thread lambda reads it later to decide whether to
        /// post the login form.
        /// </summary>
        private string notificationUrl;
        /// <summary>
        /// Pending file-chooser callback; OnActivityResult delivers one result and then resets it
        /// to null, so a second result is ignored.
        /// </summary>
        public IValueCallback mUploadMessage = null;
        #endregion

        #region Events
        public override void OnBackPressed()
        {
            try
            {
                base.OnBackPressed();
            }
            catch (Exception)
            {
            }
        }

        protected override void OnDestroy()
        {
            try
            {
                // Passing true also removes the disk cache files, not only in-memory resources.
                if (webView != null)
                    webView.ClearCache(true);
                base.OnDestroy();
            }
            catch (Exception ex)
            {
                ExceptionHandler.Instance.HandleException(ex, this);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            try
            {
                int id = item.ItemId;
                // The Up button moves back in the page history. When there is no history nothing
                // happens, but true is still returned. Finish runs only when the WebView was never
                // created.
                if (id == Android.Resource.Id.Home)
                {
                    if (webView != null)
                    {
                        if (webView.CanGoBack())
                            webView.GoBack();
                    }
                    else
                        Finish();
                    return true;
                }
                
                return base.OnOptionsItemSelected(item);
            }
            catch (Exception ex)
            {
                ExceptionHandler.Instance.HandleException(ex, this);
            }
            // Reached only after an exception has been handled above.
            return base.OnOptionsItemSelected(item);
        }
        #endregion

        #region Public methods
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            try
            {
                SetContentView(Resource.Layout.WebView);
                this.ActionBar.Hide();
                webView = FindViewById<WebView>(Resource.Id.webView);
                var btnRetryConnection = FindViewById<Button>(Resource.Id.btnRetryConnection);
                btnRetryConnection.Click += RetryConnection_Click;

                // The status bar is coloured only on versions newer than KitKat.
                if (Build.VERSION.SdkInt > BuildVersionCodes.Kitkat)   
                {
                    var window = Window;
                    window.ClearFlags(WindowManagerFlags.TranslucentStatus);
                    window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                    window.SetStatusBarColor(Android.Graphics.Color.Black);
                }
                webView.Settings.JavaScriptEnabled = true;
                webView.SetWebChromeClient(new Utility.CustomWebChromeClient(this));
                webView.SetWebViewClient(new Utility.RazorWebViewClient(this, ""));

                webView.Settings.DomStorageEnabled = true;
                webView.Settings.DatabaseEnabled = true;
                webView.Settings.SetAppCacheEnabled(true);
                // NoCache makes every load go to the network, even though the app cache is enabled
                // above.
                webView.Settings.CacheMode = CacheModes.NoCache;
                webView.Settings.SetGeolocationEnabled(true);
                webView.Settings.UserAgentString = "Mozilla/5.0 (Linux; U; Android 2.2.1; en-us; Nexus One Build/FRG83) AppleWebKit/533.1 (KHTML, like Gecko) Version/4.0 Mobile Safari/533.1 AndroidAPPBaby";
                webView.Settings.LoadWithOverviewMode = true;
                webView.Settings.UseWideViewPort = true;
                webView.Settings.AllowFileAccess = true;
                webView.Settings.AllowContentAccess = true;
                var btnRefresh = FindViewById<Button>(Resource.Id.btnRefresh);
                // Refresh always reloads the portal start page without the access-token header,
                // ignoring any notification or saved article link.
                btnRefresh.Click += (object sender, EventArgs e) =>
                {

                    webView.LoadUrl("https://alpha.conference.example/WebApp");
                };
                // This must run before the typeface calls below, because in the offline case
                // PopulateData first writes the title texts.
                PopulateData();
                Utility.SetTypeFacePoppinsLight(this, FindViewById<TextView>(Resource.Id.txtScreenTitle));
                Utility.SetTypeFacePoppinsLight(this, FindViewById<TextView>(Resource.Id.txtScreenSubTitle));
                
                var lastDateTimeSync = Utility.GetUserPreference("LastUserSyncDtTime");
                GetUsersData(lastDateTimeSync);
            }
            catch (Exception ex)
            {
                ExceptionHandler.Instance.HandleException(ex, this);
            }
        }

        /// <summary>
        /// The result code and returned intent are turned into the value the page's file input
        /// expects.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                // A result that arrives with no pending callback is dropped.
                if (mUploadMessage == null)
                    return;
                mUploadMessage.OnReceiveValue(WebChromeClient.FileChooserParams.ParseResult((int)resultCode, data));
                mUploadMessage = null;
            }
            catch (Exception ex)
            {
                ExceptionHandler.Instance.HandleException(ex, this);
            }
        }

        /// <summary>
        /// Runs the connectivity check again through PopulateData, so the offline panel hides and
        /// the page loads once the network is back.
        /// </summary>
        void RetryConnection_Click(object sender, EventArgs e)
        {
            try
            {
                PopulateData();
            }
            catch (Exception ex)
            {
                ExceptionHandler.Instance.HandleException(ex, this);
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Chooses between the offline panel and the web content. Online, it picks the target
        /// address, builds the token header and loads the page on the UI thread.
        /// </summary>
        private void PopulateData()
        {
            string url = string.Empty;
            try
            {
                // The offline branch hides the content and Refresh button and shows the connection
                // message with the Settings icon.
                if (!Utility.ISNETWORKAVAILABLE)
                {
                    FindViewById<LinearLayout>(Resource.Id.networkLayout).Visibility = ViewStates.Visible;
                    FindViewById<LinearLayout>(Resource.Id.ViewLayout).Visibility = ViewStates.Gone;
                    FindViewById<ImageView>(Resource.Id.imgIcon).SetImageResource(Resource.Drawable.Settings);
                    FindViewById<TextView>(Resource.Id.txtScreenTitle).Text = "No Connection";
                    FindViewById<TextView>(Resource.Id.txtScreenSubTitle).Text = "Please check your internet connectivity and try again";
                    FindViewById<Button>(Resource.Id.btnRefresh).Visibility = ViewStates.Gone;
                }
                else
                {
                    FindViewById<LinearLayout>(Resource.Id.networkLayout).Visibility = ViewStates.Gone;
                    FindViewById<LinearLayout>(Resource.Id.ViewLayout).Visibility = ViewStates.Visible;

                    var readArticleUrl = Utility.GetUserPreference("ReadArticleUrl");
                    notificationUrl = Intent.GetStringExtra("NOTIFICATIONMSG");
                    if (!string.IsNullOrEmpty(notificationUrl) && !IsWebUrl(notificationUrl))
                        notificationUrl = string.Empty;
                    // Priority: a valid notification link, then a saved article link, then the
                    // portal start page.
                    url = !string.IsNullOrEmpty(notificationUrl) ? notificationUrl : (string.IsNullOrEmpty(readArticleUrl) ? "https://alpha.conference.example/WebApp" : readArticleUrl);
                    // The saved article link is cleared at once, so it is opened only on this
                    // load.
                    Utility.SetUserPreferences("ReadArticleUrl", string.Empty);

                    var accessToken = Utility.GetUserPreference("AccessToken");
                    Dictionary<string, string> headers = new Dictionary<string, string>();
                    // The stored token is URL-decoded before it is sent as a header.
                    headers.Add("AccessToken", WebUtility.UrlDecode(accessToken));
                    RunOnUiThread(() =>
                    {
                        var email = Utility.GetUserPreference("Email");
                        var password = Utility.GetUserPreference("Password");
                        // The login form is posted only when neither link was supplied and both
                        // credentials are stored. The early return means url is not loaded in that
                        // case.
                        if (string.IsNullOrEmpty(notificationUrl) && string.IsNullOrEmpty(readArticleUrl) && !string.IsNullOrEmpty(email) && !string.IsNullOrEmpty(password))
                        {
                            // Each value is percent-escaped in the form body. For example, "a+b@x"
                            // becomes "a%2Bb%40x", so '+' is not read as a space.
                            webView.PostUrl("https://alpha.conference.example/WebApplogin", System.Text.Encoding.UTF8.GetBytes("email=" + System.Uri.EscapeDataString(email) + "&password=" + System.Uri.EscapeDataString(password)));
                            return;
                        }

                        // The token header goes only to https addresses on the portal host; any
                        // other address is loaded without it.
                        if (IsPortalUrl(url))
                            webView.LoadUrl(url, headers);
                        else
                            webView.LoadUrl(url);
                    });
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.Instance.HandleException(ex, this);
            }
        }
        /// <summary>
        /// True only for absolute http or https addresses. A relative value such as "WebApp" fails
        /// TryCreate and gives false.
        /// </summary>
        private static bool IsWebUrl(string value)
        {
            System.Uri uri;
            return System.Uri.TryCreate(value, System.UriKind.Absolute, out uri)
                && (uri.Scheme == System.Uri.UriSchemeHttps || uri.Scheme == System.Uri.UriSchemeHttp);
        }

        /// <summary>
        /// Requires https and a host that matches the portal's, ignoring case. For example, an http
        /// address on the same host gives false, so no header is attached.
        /// </summary>
        private static bool IsPortalUrl(string value)
        {
            System.Uri uri;
            var portal = new System.Uri("https://alpha.conference.example/WebApp");
            return System.Uri.TryCreate(value, System.UriKind.Absolute, out uri)
                && uri.Scheme == System.Uri.UriSchemeHttps
                && string.Equals(uri.Host, portal.Host, StringComparison.OrdinalIgnoreCase);
        }

        private void GetUsersData(string lastSyncedDateTime)
        {
            try
            {
                // When offline it returns without syncing; otherwise it starts the async sync and
                // does not wait for it.
                if (!Utility.IsNetworkAvailable())
                    return;
                //SYNC USERS
                Utility.GetDataBasedOnDateTimeAsync(false, false, string.Empty, this);
            }
            catch (Exception ex)
            {
                ExceptionHandler.Instance.HandleException(ex, this);
            }
        }

        private void StoreLastTriedDateTime(bool value = false)
        {
            try
            {
                // True stores an empty string; the default false stores the current time in the
                // format that Utility produces.
                Utility.SetUserPreferences("LastUserTriesDateTime", value ? string.Empty : Utility.GetStringFormatFromDate());
            }
            catch (Exception ex)
            {
                ExceptionHandler.Instance.HandleException(ex, this);
            }
        }
        #endregion
    }
}
