/*
 * Shared Android helpers for a conference app that wraps a web portal in a WebView. Preferences
 * live in one private SharedPreferences store that every helper reads and writes, and a single
 * static progress dialog is shown and dismissed from many places. The user-sync path runs
 * GetDataBasedOnDateTimeAsync, then SyncAllUsersData on a pool thread, then back on the UI thread
 * to merge users into the stored JSON list. The WebView client feeds that path: a "#socialize"
 * page starts a barcode scan, and the scanned code is looked up in the stored list before a
 * contact is created.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Globalization;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Android.Net;
using Android.Provider;
using Android.Views;
using Android.Webkit;

using Java.Util;

using PCLServiceLib.Misc;
using PCLServiceLib;
using PCLServiceLib.Engines;

using Newtonsoft.Json;
using Android.Util;
using System.IO;
using ZXing;
using Android.Media;
using ZXing.Mobile;


namespace BRATAVEL.Util
{

	/// <summary>
	/// Handlers cast the Alert click sender straight to this enum, so the numeric values (OK 0,
	/// CANCEL 1, RETRY 5) must match what Alert sends.
	/// </summary>
	public enum AlertResult
	{
		OK,
		CANCEL,
		RETRY = 5
	}

	public enum AlertType
	{
		ERROR,
		INFO = 2,
		CONFIRMATION = 3
	}


	/// <summary>
	/// Every member is static except the nested WebView clients, so the dialog and typeface fields
	/// are shared by all activities in the process.
	/// </summary>
	public class Utility 
	{
		/// <summary>
		/// One dialog instance for the whole app. A new show call does nothing while it is visible,
		/// and dismiss leaves the reference in place so it can be reused.
		/// </summary>
		private static Dialog progressDialogMsg = null;
		/// <summary>
		/// Loaded from assets on first use and then reused for every later call, whichever activity
		/// asks.
		/// </summary>
		private static Typeface poppinsLight = null;

		/// <summary>
		/// True only when an active network exists and its state is Connected. A missing service,
		/// no active network, a connecting state or any exception all give false.
		/// </summary>
		public static bool ISNETWORKAVAILABLE
		{
			get {
				try {
					ConnectivityManager _cm = (ConnectivityManager) Application.Context.GetSystemService ("connectivity");
					NetworkInfo _ni = _cm.ActiveNetworkInfo;

					if (_ni == null) {
						return false;
					} else if (_ni.GetState () == NetworkInfo.State.Connected) {
						return true;
					} else {
						return false;
					}
				} catch {
					return false;
				}
			}
		}


		public static bool IsNetworkAvailable()
		{
			return ISNETWORKAVAILABLE;
		}
    




		/// <summary>
		/// Commit writes synchronously, so a value is readable as soon as this returns true. Any
		/// exception is swallowed and reported as false.
		/// </summary>
		public static bool SetUserPreferences(string key, string value)
		{
			try {
				ISharedPreferences prefs = Application.Context.GetSharedPreferences ("10th PDC", FileCreationMode.Private);
				prefs.Edit().PutString (key, value).Commit ();
				return true;
			} catch (Exception) {
				return false;
			}
		}


		/// <summary>
		/// A missing key gives String.Empty, while an exception gives null, so callers test with
		/// IsNullOrEmpty to cover both.
		/// </summary>
		public static string GetUserPreference(string key)
		{
			try {
				ISharedPreferences prefs = Application.Context.GetSharedPreferences ("10th PDC", FileCreationMode.Private);
				return prefs.GetString (key, String.Empty);
			} catch (Exception) {
				return null;
			}
		}



		public static void DismissProgressDialogWithOutHeader()
		{
			try {
				if (progressDialogMsg != null) {
					progressDialogMsg.Dismiss ();
				}
			} catch {
				// The reference is cleared only when Dismiss throws, so the next show call builds
				// a fresh dialog.
				progressDialogMsg = null;
			}
		}

		public static void ShowProgressDialogWithOutHeader(Activity activity, string message, string overrideMsg = "")
		{
			try {
				// While the dialog is visible the call returns at once, so the message text stays
				// the earlier one.
				if (progressDialogMsg != null && progressDialogMsg.IsShowing)
					return;
				
				// With the default empty overrideMsg a new dialog is always built for the given
				// activity. Only a non-empty overrideMsg reuses a hidden existing dialog and just
				// swaps its text.
				if (string.IsNullOrEmpty (overrideMsg) || progressDialogMsg == null) {
					if (progressDialogMsg != null)
						progressDialogMsg.Dismiss ();

					progressDialogMsg = new Dialog (activity);
					progressDialogMsg.RequestWindowFeature ((int) WindowFeatures.NoTitle);
					progressDialogMsg.SetContentView (Resource.Layout.progress_dialog);
					progressDialogMsg.SetCancelable (false);
					progressDialogMsg.Window.SetBackgroundDrawable (new Android.Graphics.Drawables.ColorDrawable (Android.Graphics.Color.Transparent));
				}

				var dialogWindow = progressDialogMsg.Window;
				// Full-screen layout on the transparent background set above, so the progress view
				// sits centred over the whole screen.
				dialogWindow.SetLayout (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
				dialogWindow.SetGravity (GravityFlags.CenterVertical | GravityFlags.CenterHorizontal);
                
				TextView txtMessage = progressDialogMsg.FindViewById<TextView> (Resource.Id.txtMessage);
                txtMessage.Text = message;

				ProgressBar progress = progressDialogMsg.FindViewById<ProgressBar> (Resource.Id.progressBar1);
				progressDialogMsg.Show ();
			} catch (Exception) {
				progressDialogMsg.Dismiss ();
			}
		}


		public static void SetTypeFacePoppinsLight(Activity activity, TextView btn, TypefaceStyle style = TypefaceStyle.Normal)
		{
			try {
				if (poppinsLight == null) {
					poppinsLight = Typeface.CreateFromAsset (activity.Assets, "fonts/Poppins-Light.ttf");
				}

				btn.SetTypeface (poppinsLight, style);
			} catch (Exception ex) {
				Log.Error ("10th PDC", ex.Message);
			}
		}


		public static string GetDeviceUniqueId (Context context)
		{
			// Returns the platform ANDROID_ID from secure settings for the given context.
			return Settings.Secure.GetString(context.ContentResolver, Settings.Secure.AndroidId);
		}

     
		/// <summary>
		/// Downloads synchronously, so it blocks the calling thread. The literal text "null" is
		/// skipped, and any failure is logged and gives a null bitmap.
		/// </summary>
		public static Bitmap GetImageBitmapFromUrl(string url)
		{
            Bitmap imageBitmap = null;

			try
			{
				if (url != "null") {
					using (var webClient = new WebClient()) {
                        byte[] imageBytes = webClient.DownloadData(url);

						if (imageBytes != null && imageBytes.Length > 0) {
                            // The decoded full-size bitmap is what the method returns.
                            imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                            Bitmap bitmap = Bitmap.CreateScaledBitmap(imageBitmap, 300, 300, true);
						}
					}
				}
				Console.Out.WriteLine("Return fn");
			}
			catch (Exception ex) {
                Log.Error ("10th PDC", ex.Message);
			}

            return imageBitmap;
		}



		/// <summary>
		/// Layouts accepted by ParseDate, parsed with the invariant culture and read as local time.
		/// GetStringFormatFromDate writes the second layout, "MM/dd/yyyy hh:mm:ss tt".
		/// </summary>
		private static string[] formats = new string[] { "MM/dd/yyyy HH:mm:ss tt", "MM/dd/yyyy hh:mm:ss tt", "MM/dd/yyyy HH:mm:ss", "M/dd/yyyy H:mm:ss tt", 
			"M/dd/yyyy H:mm:ss", "dd/MM/yyyy hh:mm:ss tt", "dd/MM/yyyy hh:mm tt", "dd/MM/yyyy HH:mm", "dd/MM/yyyy HH:mm tt", "dd-MM-yyyy hh:mm tt", "dd-MM-yyyy HH:mm:ss", 
			"MM-dd-yyyy hh:mm:ss tt", "MM-dd-yyyy HH:mm:ss tt", "dd/MM/yyyy", "MM/dd/yyyy" };


		/// <summary>
		/// Throttles user syncs. It needs an activity and a network, then either starts
		/// SyncAllUsersData or falls back to SyncAndRetryDialog.
		/// </summary>
		public static void GetDataBasedOnDateTimeAsync(bool showProgress, bool isOpenContactOverlay, string barCode, Activity activity)
		{
			try {

				if (activity == null) {
					return;
				}

				if (ISNETWORKAVAILABLE == false ) {
					ShowDebugMessage("Check your wifi or cellular data connection and retry ...!", activity);
					return;
				}

				var lastSyncedDateTime = GetUserPreference ("LastUserSyncDtTime");

				var lastTriedDateTime = GetUserPreference ("LastUserTriesDateTime");

				// This groups as (no try stored AND sync stored AND at least 5 minutes since sync)
				// OR (try stored AND at least 1 minute since try). Example: last sync 3 minutes
				// ago with no try stored fails both, is not the first-sync case, and so goes to
				// the retry dialog.
				if (string.IsNullOrEmpty (lastTriedDateTime) && (!string.IsNullOrEmpty(lastSyncedDateTime) && !string.IsNullOrEmpty(lastSyncedDateTime) && (DateTime.Now - ConvertStringToDate(lastSyncedDateTime)).TotalMinutes >= 5) || (!string.IsNullOrEmpty (lastTriedDateTime) && (DateTime.Now - ConvertStringToDate(lastTriedDateTime)).TotalMinutes >= 1)) {
					
					SyncAllUsersData(showProgress, lastSyncedDateTime, activity, barCode, isOpenContactOverlay);

				} else if (string.IsNullOrEmpty(lastSyncedDateTime)) {
					
					SyncAllUsersData(showProgress, lastSyncedDateTime, activity, barCode, isOpenContactOverlay);

				} else {
					SyncAndRetryDialog (isOpenContactOverlay, barCode, activity);
				}
			} catch (Exception ex) {
				ExceptionHandler.Instance.HandleException(ex, activity);
			}
		}

		private static void StoreLastTriedDateTime(Activity activity, bool value = false){
			try
			{
				// Passing true stores an empty string, which clears the try time so the next
				// throttle check uses only the sync time.
				string lastSyncedDateTime = value ? String.Empty : GetStringFormatFromDate();

				Utility.SetUserPreferences("LastUserTriesDateTime", lastSyncedDateTime);

			}
			catch (Exception ex) {
				ExceptionHandler.Instance.HandleException (ex, activity);
			}
		}

		/// <summary>
		/// Network work runs on a pool thread, and the merge and all UI run back on the activity's
		/// UI thread. The progress dialog is dismissed on every path.
		/// </summary>
		public static void SyncAllUsersData(bool showprogress, string lastSyncedDateTime, Activity activity, string barCode = "", bool isOpenContactOverlay = false)
		{
			try {
				if (!IsNetworkAvailable ()) {
					return;
				}

				if (showprogress) {
					ShowProgressDialogWithOutHeader (activity, "Syncing Users...");
				}
				ThreadPool.QueueUserWorkItem (t => {

					try {
						// Passes the stored sync time so only the users changed since then are
						// expected back. An empty value on a first sync is sent as is.
						UserSyncHelper result = CommunicationEngine.GetUsersData (lastSyncedDateTime);

						activity.RunOnUiThread (() => {

							try {
								DismissProgressDialogWithOutHeader ();

								if (result == null)	return ;

								string allUsersList = GetUserPreference ("AllUsersDataList");

								List<User> userslist = null;

								// First sync: the result is stored as the whole list and the
								// method returns before the barcode lookup below, so no contact
								// window opens on this path.
								if (string.IsNullOrEmpty (allUsersList)) {
									SetUserPreferences ("AllUsersDataList", JsonConvert.SerializeObject (result.AllUsers ?? new List<User> ()));
									SetUserPreferences ("LastUserSyncDtTime", result.LastSyncedDateTime);
									StoreLastTriedDateTime (activity, true);

									return;

								}

								userslist = JsonConvert.DeserializeObject<List<User>> (allUsersList);

								if (result.AllUsers != null && result.AllUsers.Count > 0) {

									List<User> sublist;
									// Upsert by Id. Stored users whose Id is in the result are
									// removed, then the result is appended. Example: stored Ids
									// {1,2,3} and result {2,4} give {1,3,2,4}.
									sublist = userslist.Where (x => result.AllUsers.Select (c => c.Id).ToList ().Contains (x.Id)).ToList ();

									userslist.RemoveAll (x => sublist.Select (c => c.Id).Contains (x.Id));

								}

								if (userslist == null) {
									userslist = new List<User> ();
								}
								// A null result list appends nothing, and the stored list is saved
								// back unchanged.
								userslist.AddRange (result.AllUsers ?? new List<User> ());

								SetUserPreferences ("AllUsersDataList", JsonConvert.SerializeObject (userslist));

								SetUserPreferences ("LastUserSyncDtTime", result.LastSyncedDateTime);
								StoreLastTriedDateTime (activity, true);


								if (isOpenContactOverlay && !string.IsNullOrEmpty (barCode)) {
									// Barcode match here ignores case. A null person goes on to
									// OpenAddContactWindow, which shows the "no user" alert.
									User person = userslist.Where (m => !string.IsNullOrEmpty (m.BarCode) && m.BarCode.ToLower().Equals(barCode.ToLower())).FirstOrDefault ();
									OpenAddContactWindow (person, activity);
								}
							} catch (Exception ex) {
								DismissProgressDialogWithOutHeader ();
								ExceptionHandler.Instance.HandleException(ex, activity);
							}

						});
					} catch (NoDataFoundException) {
						DismissProgressDialogWithOutHeader ();
						activity.RunOnUiThread (() => {
							SyncAndRetryDialog (isOpenContactOverlay, barCode, activity);
						});

					} catch (Exception ex) {
						
						activity.RunOnUiThread (() => {
							ExceptionHandler.Instance.HandleException(ex, activity);

							DismissProgressDialogWithOutHeader ();
						});
					}
				});
			} catch (Exception ex) {
				ExceptionHandler.Instance.HandleException(ex, activity);
			}
		}


		/// <summary>
		/// A null user shows an error alert. Otherwise it opens the contacts app to create a
		/// contact keyed by the mobile number, with the full name and email filled in.
		/// </summary>
		public static void OpenAddContactWindow(User persondetails, Activity activity)
		{
			try {

				if (persondetails == null) {

					Alert confirmDialog = new Alert(activity, AlertType.ERROR, string.Empty, "No User Exists with this BarCode. Please try some other BarCode.", "Ok", "", true);

					confirmDialog.Click += delegate(object o, EventArgs e1) {
						try {
							confirmDialog.Dismiss();
							AlertResult result = (AlertResult)o;

						}
						catch(Exception ex){
							ExceptionHandler.Instance.HandleException(ex, activity);
						}
					};

					return;
				}

				// The tel: URI carries the number, and FORCE_CREATE asks the contacts app to go
				// straight to creating a contact.
				Intent intent = new Intent ("com.android.contacts.action.SHOW_OR_CREATE_CONTACT", Android.Net.Uri.Parse ("tel:" + persondetails.MobileNumber));
				intent.PutExtra ("com.android.contacts.action.FORCE_CREATE", true);
				intent.PutExtra (Contacts.Intents.Insert.Name, persondetails.FirstName + " " + persondetails.LastName);
				intent.PutExtra (Contacts.Intents.Insert.Email, persondetails.Email);

				activity.StartActivity(intent);
			} catch (Exception ex) {
				ExceptionHandler.Instance.HandleException(ex, activity);
			}
		}


		/// <summary>
		/// When offline it offers the wifi settings. When online it shows the sync prompt only for
		/// the contact-overlay flow, and otherwise shows nothing.
		/// </summary>
		private static void SyncAndRetryDialog(bool isOpenContactOverlay, string barCode, Activity activity)
		{
			try {

				if (ISNETWORKAVAILABLE == false) {

					Alert confirmDialog = new Alert(activity, AlertType.ERROR, string.Empty, "Check your wifi or cellular data connection and retry ...!", "Settings", "CANCEL", true);

					confirmDialog.Click += delegate(object o, EventArgs e1) {
						try {
							confirmDialog.Dismiss();
							AlertResult result = (AlertResult)o;

							if (result == AlertResult.OK) {
								activity.StartActivity(new Intent(Android.Provider.Settings.ActionWifiSettings));
							}

						}
						catch(Exception ex){
							ExceptionHandler.Instance.HandleException(ex, activity);
						}
					};

					return;
				}

				if (isOpenContactOverlay) {

					Alert confirmDialog = new Alert(activity, AlertType.ERROR, string.Empty, "This User Doesn't exist in local. Please Sync & Retry.", "Sync & Retry", "CANCEL", true);

					confirmDialog.Click += delegate(object o, EventArgs e1) {
						try {
							confirmDialog.Dismiss();
							AlertResult result = (AlertResult)o;

							if (result == AlertResult.OK) {
								// Re-enters the throttled sync with progress and the contact
								// overlay turned on, so after a successful sync the same barcode
								// is looked up again.
								GetDataBasedOnDateTimeAsync(true, true, barCode, activity);
							}

						}
						catch(Exception ex){
							ExceptionHandler.Instance.HandleException(ex, activity);
						}
					};
				}
			}
			catch(Exception ex){
				ExceptionHandler.Instance.HandleException(ex, activity);
			}
		}


        /// <summary>
        /// Answers WebView file inputs with the system image picker.
        /// </summary>
        public class CustomWebChromeClient : WebChromeClient
        {
            private Activity activity;

            public CustomWebChromeClient(Activity activity)
            {
                this.activity = activity;
            }

            public override bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, WebChromeClient.FileChooserParams fileChooserParams)
            {
                try
                {
                    (this.activity as HomeActivity).mUploadMessage = filePathCallback;
                    Intent chooserIntent = new Intent(Intent.ActionPick, MediaStore.Images.Media.ExternalContentUri);
                    chooserIntent.SetType("image/*");
                    // Request code 1 is what the activity's result handling sees for this pick.
                    this.activity.StartActivityForResult(Intent.CreateChooser(chooserIntent, "File Chooser"), 1);
                    return true;
                }
                catch (Exception)
                {
                    throw;
                }
               
            }

           
        }

    

        /// <summary>
        /// Drives the portal WebView. It shows progress while pages load, routes outside and PDF
        /// links to other apps, handles log-off, reads the access token cookie and starts barcode
        /// scans.
        /// </summary>
        public class RazorWebViewClient : WebViewClient
        {

            Activity context;
            string notification;
            private List<string> requestedUrl = new List<string>();
            private List<string> CachedURL = new List<string>();

            public RazorWebViewClient(Activity context, string notification = "")
            {
                this.context = context;
                this.notification = notification;
            }

            public override void OnPageStarted(WebView view, string url, Bitmap favicon)
            {
                try
                {

                    Utility.ShowProgressDialogWithOutHeader(this.context, "Loading...");

                    Log.Info("OnPageStarted Loaded ::", "URL= " + url);
                    base.OnPageStarted(view, url, favicon);
                   
                }
                catch (Exception ex)
                {
                    ExceptionHandler.Instance.HandleException(ex, null);
                }
            }
        
            /// <summary>
            /// Checks run in order: log-off first, then PDF or non-portal URLs open outside the
            /// WebView. Returning true stops the WebView from loading the URL itself.
            /// </summary>
            public override bool ShouldOverrideUrlLoading(WebView webView, string url)
            {
                try
                {
                    if (url.Contains("logoff"))
                    {
                        Utility.LogOff(context, webView);
                        return true;
                    }
                    if (url.ToLower().Contains(".pdf") || !IsPortalUrl(url))
                    {

                        Utility.OpenURL(this.context, url);
                        return true;
                    }

                    if (url.Contains("tel:"))
                    {
                        Intent callIntent = new Intent(Intent.ActionDial);
                        callIntent.SetData(Android.Net.Uri.Parse(url));
                        this.context.StartActivity(callIntent);
                        return true;
                    }

                    return base.ShouldOverrideUrlLoading(webView, url);

                }
                catch (Exception ex)
                {
                    Toast.MakeText(this.context, ex.Message, ToastLength.Long).Show();
                }
                // After an exception the URL is also not loaded; only a toast with the message is
                // shown.
                return true;
            }

            public override void OnPageFinished(WebView view, string url)
            {
                try
                {
					Utility.DismissProgressDialogWithOutHeader ();

					if (ISNETWORKAVAILABLE == false) {
						ShowDebugMessage("Check your wifi or cellular data connection and retry ...!", context);
						return;
					}

					// The "#socialize" fragment starts the camera scanner instead of finishing the
					// normal page steps.
					if (url.Contains("#socialize")) {
						ScanBarCode ();
						return;
					}



					// The access token is read from cookies only while no Email is stored.
					if(string.IsNullOrEmpty(GetUserPreference("Email")))	{
						string cookie = CookieManager.Instance.GetCookie (url);
						if (cookie != null) {
							string[] value = Java.Util.Regex.Pattern.Compile (";").Split (cookie);
							foreach (string cook in value) {
								if (cook.Contains ("DSVU") && !cook.ToUpper().Contains ("MOBILE")) {
									// Split with a limit of 2 keeps any '=' inside the value.
									// Example: "DSVU=abc=def" gives "abc=def". A piece without '='
									// throws and is caught below, and when several cookies match,
									// the last one wins.
									string accessToken = cook.Split (new [] { '=' }, 2) [1];

									SetUserPreferences ("AccessToken", accessToken);
								}
							}
						}
					}


					view.Visibility = ViewStates.Visible;

					Log.Info("Finished URL :", url);
					Utility.DismissProgressDialogWithOutHeader();
                    

                }
                catch(Exception ex)
                {
					base.OnPageFinished(view, url);
					ExceptionHandler.Instance.HandleException(ex, context);
                }
            }

            /// <summary>
            /// Errors from PDFs and non-portal URLs are ignored. Portal errors swap the WebView
            /// layout for the network layout and fill it with the message.
            /// </summary>
            public override void OnReceivedError(WebView view, global::Android.Webkit.ClientError errorCode, string description, string failingUrl)
            {
                try
				{
                    if (failingUrl.ToLower().Contains(".pdf") || !IsPortalUrl(failingUrl))
                    {
                        return;
                    }
                    string err = string.Empty;
                    context.FindViewById<LinearLayout>(Resource.Id.networkLayout).Visibility = ViewStates.Visible;
                    context.FindViewById<LinearLayout>(Resource.Id.ViewLayout).Visibility = ViewStates.Gone;


                    // Only the disconnected texts count as no connection. Every other description
                    // is shown as a server error, and only that case shows the refresh button.
                    if (description == "The Internet connection has been lost." ||
                        description.Contains("net::ERR_INTERNET_DISCONNECTED"))
                    {
                        context.FindViewById<ImageView>(Resource.Id.imgIcon).SetImageResource(Resource.Drawable.no_net);
                        context.FindViewById<TextView>(Resource.Id.txtScreenTitle).Text = "No Connection";
                        context.FindViewById<TextView>(Resource.Id.txtScreenSubTitle).Text = "Please check your internet connectivity and try again";
                        context.FindViewById<Button>(Resource.Id.btnRefresh).Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        context.FindViewById<TextView>(Resource.Id.txtScreenTitle).Text = "Internal Server Error";
                        context.FindViewById<TextView>(Resource.Id.txtScreenSubTitle).Text = "Please try again after some time";
                        context.FindViewById<Button>(Resource.Id.btnRefresh).Visibility = ViewStates.Visible;
                    }
                    Utility.DismissProgressDialogWithOutHeader();
                }
                catch(Exception ex)
                {
                    ExceptionHandler.Instance.HandleException(ex, context);
                }
            }


			/// <summary>
			/// True only for absolute http or https URLs whose host is the portal domain or one of
			/// its subdomains. A host that merely ends in the same letters without the dot fails,
			/// and so do tel:, mailto: and relative URLs.
			/// </summary>
			private static bool IsPortalUrl(string url)
			{
				System.Uri uri;
				if (!System.Uri.TryCreate(url, System.UriKind.Absolute, out uri))
					return false;
				if (uri.Scheme != System.Uri.UriSchemeHttp && uri.Scheme != System.Uri.UriSchemeHttps)
					return false;
				string host = uri.Host.ToLowerInvariant();
				return host == "conference.example" || host.EndsWith(".conference.example");
			}

			/// <summary>
			/// async void, so exceptions after the await reach only the catches here. A null result
			/// (scan cancelled) does nothing.
			/// </summary>
			private async void ScanBarCode()
			{
				try
				{
					MobileBarcodeScanner.Initialize(context.Application);

					var scanner = new MobileBarcodeScanner();

					var result = await scanner.Scan();

					if (result != null)
					{
						try {
							
							if (string.IsNullOrEmpty (result.Text)) {
								Utility.ShowDebugMessage ("BarCodeId is not valid. Please Read BarCode Again.", context);
								return;
							}

							var player = MediaPlayer.Create (this.context, Resource.Raw.scanner_beep);
							// The player frees itself once the beep finishes, so no reference has
							// to be kept.
							player.Completion += (sender, e) => player.Release ();
							player.Start ();

							AddPerson2Contact(result.Text);

						} catch (Exception) {

						}
					}

				} catch (Exception ex) {
					ExceptionHandler.Instance.HandleException (ex, this.context);
				}
			}

			/// <summary>
			/// Looks the code up in the stored user list with a case-sensitive match. No stored
			/// list or no match leads to the sync-and-retry prompt in contact-overlay mode.
			/// </summary>
			private void AddPerson2Contact(string barCode)
			{
				try
				{
					string allUsersList = Utility.GetUserPreference ("AllUsersDataList");

					if(!string.IsNullOrEmpty(allUsersList)){
						List<User> userslist = JsonConvert.DeserializeObject<List<User>> (allUsersList);

						User person = userslist.Where (m => !string.IsNullOrEmpty (m.BarCode) && m.BarCode.Equals(barCode)).FirstOrDefault ();

						if (person != null) {
							Utility.OpenAddContactWindow (person, this.context);
						}else{
							Utility.SyncAndRetryDialog (true, barCode, this.context);
						}
					}else{
						Utility.SyncAndRetryDialog (true, barCode, this.context);
					}

				} catch (Exception ex) {
					ExceptionHandler.Instance.HandleException (ex, this.context);
				}
			}
        }

        /// <summary>
        /// Clear empties the whole preference store, including the user list and sync times, so the
        /// next sync starts as a first sync.
        /// </summary>
        public static void RemoveUserPreferences(Activity activity = null)
        {
            try
            {
                Utility.SetUserPreferences("UserUniqueId", null);
                ISharedPreferences prefs = Application.Context.GetSharedPreferences("10th PDC", FileCreationMode.Private);
                prefs.Edit().Clear().Commit();
            }
            catch(Exception ex)
            {
				ExceptionHandler.Instance.HandleException(ex, activity);
            }
        }
    
        /// <summary>
        /// After confirmation it wipes the credentials and all preferences, removes every cookie
        /// and reloads the portal's web app page in the same WebView.
        /// </summary>
        public static void LogOff(Activity activity, WebView webview)
        {
            try
            {
                var confirmDialog = new Alert(activity, AlertType.ERROR, string.Empty, "Are you sure you want to sign out?", "OK", "CANCEL", true);

                confirmDialog.Click += delegate (object o, EventArgs e1) {

                    try
                    {
                        confirmDialog.Dismiss();
                        AlertResult result = (AlertResult)o;

                        if (result == AlertResult.OK)
                        {
                            SetUserPreferences("Email", string.Empty);
                            SetUserPreferences("Password", string.Empty);

                            RemoveUserPreferences(activity);

                            CookieManager.Instance.RemoveAllCookie();

                            webview.LoadUrl("https://alpha.conference.example/WebApp");
                        }
                    }
                    catch (Exception ex)
                    {
						ExceptionHandler.Instance.HandleException(ex, activity);
                    }
                };
            }
            catch (Exception  ex) {
				ExceptionHandler.Instance.HandleException(ex, activity);
            }
        }

        /// <summary>
        /// Only OK finishes the activity; any other result just closes the alert.
        /// </summary>
        public static void CloseApp(Activity activity)
        {
            try
            {
                var confirmDialog = new Alert(activity, AlertType.ERROR, string.Empty, "Are you sure you want to close the app?", "OK", "CANCEL", true);

                confirmDialog.Click += delegate (object o, EventArgs e1) {

                    try
                    {
                        confirmDialog.Dismiss();
                        AlertResult result = (AlertResult)o;

                        if (result == AlertResult.OK)
                        {
                            activity.Finish();
                        }
                    }
                    catch (Exception ex)
                    {
						ExceptionHandler.Instance.HandleException(ex, activity);
                    }
                };
            }
            catch(Exception ex)
            {
				ExceptionHandler.Instance.HandleException(ex, activity);
            }
        }

		/// <summary>
		/// Empty input gives DateTime.MinValue, and unparseable input gives DateTime.Now. So an
		/// elapsed-time check on a bad stored value sees about 0 minutes.
		/// </summary>
		public static DateTime ConvertStringToDate(string dateString)
		{
			DateTime dateTime = DateTime.MinValue;
			try
			{
				if(string.IsNullOrEmpty(dateString)){
					return dateTime;
				}

				dateTime = ParseDate(dateString);

			}
			catch (Exception)
			{
				dateTime = DateTime.Now;
			}
			return dateTime;
		}
		public static void ShowDebugMessage(string message, Activity context)
		{
			try
			{
				Toast.MakeText(context, message, ToastLength.Long).Show();
			}
			catch (Exception e)
			{
				BlackBox.LogError("Utility", "ShowDebugMessage", e);
				Console.WriteLine("ShowDebugMessage : " + e.Message);
			}
		}


		/// <summary>
		/// MinValue becomes an empty string, the reverse of ConvertStringToDate's empty-input case.
		/// </summary>
		public static string ConvertDateToString(DateTime date)
		{
			String dateString = "";
			try {
				if (DateTime.MinValue == date) {
					return dateString;
				}

				dateString = date.ToString("dd-MM-yyyy hh:mm:ss tt");

			} catch (Exception) {
				
			}
			return dateString;
		}

		private static DateTime ParseDate(string input)
		{
			// ParseExact accepts the input when any layout in formats matches it exactly, and
			// throws when none does.
			return DateTime.ParseExact (input, formats, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);
		}

		public static string GetStringFormatFromDate(DateTime? dateTime = null)
		{	
			if (dateTime == null) {
				dateTime = DateTime.Now;
			}

			// With no argument it formats the current local time, and this text is what the
			// sync-time checks later parse.
			return string.Format ("{0:MM/dd/yyyy hh:mm:ss tt}", dateTime);

		}

        /// <summary>
        /// Empty URLs are ignored. Otherwise the system picks an app for a view intent, and
        /// failures are only logged.
        /// </summary>
        public static void OpenURL(Activity context, string url)
        {
            try
            {
                if (string.IsNullOrEmpty(url))
                {
                    return;
                }

                Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
                context.StartActivity(intent);
            }
            catch (Exception ex)
            {
					BlackBox.LogError("Utility", "OpenChromeCustomTabs", ex);
            }
        }


	}



	/// <summary>
	/// The numeric values start at 1 and are set explicitly, so each value keeps its number if
	/// members are reordered.
	/// </summary>
	public enum DeviceInfo
	{
		IOS = 1,
		WINDOWS = 2,
		ANDROID= 3,
		WINDOWSSTOREAPP = 4
	}
}
