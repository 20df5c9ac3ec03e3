/*
 * Stand-in for Mono.Android's Android.Webkit. A renderer is not rebuilt and nothing is fetched:
 * LoadUrl keeps the url and headers (PostUrl the url and body) and calls its WebViewClient's
 * OnPageStarted at once and OnPageFinished from the device's queue (after OnReceivedError when the
 * device is offline); the device follows links, fails pages and taps the page's file input
 * through it.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace Android.Webkit
{
	public class WebView : View
	{
		WebViewClient client = new WebViewClient();
		WebChromeClient chromeClient = new WebChromeClient();

		public WebSettings Settings { get; } = new WebSettings();
		public string Url { get; private set; }
		public IDictionary<string, string> Headers { get; private set; }
		/// <summary>The body of a page loaded by PostUrl, else null.</summary>
		public byte[] PostData { get; private set; }
		/// <summary>The callback of the page's file input, once tapped.</summary>
		public FileInput FileInput { get; private set; }

		public void SetWebViewClient(WebViewClient client)
		{
			this.client = client;
		}

		public void SetWebChromeClient(WebChromeClient client)
		{
			chromeClient = client;
		}

		public bool CanGoBack()
		{
			return false;
		}

		/// <summary>No history is kept (CanGoBack answers false), so there is nowhere to go.</summary>
		public void GoBack()
		{
		}

		public void ClearCache(bool includeDiskFiles)
		{
		}

		public void LoadUrl(string url)
		{
			LoadUrl(url, null);
		}

		public void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders)
		{
			Url = url;
			Headers = additionalHttpHeaders;
			PostData = null;
			client.OnPageStarted(this, url, null);
			Device.Post(() => {
				if (!Device.Online)
					client.OnReceivedError(this, ClientError.HostLookup, "net::ERR_INTERNET_DISCONNECTED", url);
				client.OnPageFinished(this, url);
			});
		}

		/// <summary>Loads url as LoadUrl does, its request a POST of postData.</summary>
		public void PostUrl(string url, byte[] postData)
		{
			LoadUrl(url, null);
			PostData = postData;
		}

		/// <summary>The page follows a link: it loads unless the client takes it.</summary>
		public void FollowLink(string url)
		{
			if (!client.ShouldOverrideUrlLoading(this, url))
				LoadUrl(url);
		}

		/// <summary>The page fails to load.</summary>
		public void Fail(string description)
		{
			client.OnReceivedError(this, ClientError.Unknown, description, Url);
		}

		/// <summary>The page's file input is tapped; it stays waiting while an earlier callback has had no answer.</summary>
		public void TapFileInput()
		{
			if (FileInput != null && !FileInput.Answered)
				return;
			FileInput = new FileInput();
			chromeClient.OnShowFileChooser(this, FileInput, new WebChromeClient.FileChooserParams());
		}
	}

	public class WebSettings
	{
		public bool JavaScriptEnabled { get; set; }
		public bool DomStorageEnabled { get; set; }
		public bool DatabaseEnabled { get; set; }
		public CacheModes CacheMode { get; set; }
		public string UserAgentString { get; set; }
		public bool LoadWithOverviewMode { get; set; }
		public bool UseWideViewPort { get; set; }
		public bool AllowFileAccess { get; set; }
		public bool AllowContentAccess { get; set; }

		public void SetAppCacheEnabled(bool flag)
		{
		}

		public void SetGeolocationEnabled(bool flag)
		{
		}
	}

	public enum CacheModes
	{
		Default = -1,
		NoCache = 2
	}

	public enum ClientError
	{
		Unknown = -1,
		HostLookup = -2
	}

	public class WebViewClient
	{
		public virtual void OnPageStarted(WebView view, string url, Bitmap favicon)
		{
		}

		public virtual bool ShouldOverrideUrlLoading(WebView view, string url)
		{
			return false;
		}

		public virtual void OnPageFinished(WebView view, string url)
		{
		}

		public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
		{
		}
	}

	public class WebChromeClient
	{
		public virtual bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, FileChooserParams fileChooserParams)
		{
			return false;
		}

		public class FileChooserParams
		{
			/// <summary>The picked files of a chooser's answer, or null when it was cancelled.</summary>
			public static Android.Net.Uri[] ParseResult(int resultCode, Intent data)
			{
				if (resultCode != (int)Result.Ok || data == null || data.Data == null)
					return null;
				return new[] { data.Data };
			}
		}
	}

	public interface IValueCallback
	{
		void OnReceiveValue(Java.Lang.Object value);
	}

	/// <summary>The page's file input: keeps what it receives.</summary>
	public class FileInput : IValueCallback
	{
		public bool Answered { get; private set; }
		public Java.Lang.Object Value { get; private set; }

		public void OnReceiveValue(Java.Lang.Object value)
		{
			Answered = true;
			Value = value;
		}
	}

	public class CookieManager
	{
		public static CookieManager Instance { get; } = new CookieManager();

		public void SetCookie(string url, string value)
		{
			var pair = value.Split(';')[0].Split(new[] { '=' }, 2);
			string host = new System.Uri(url).Host;
			lock (Device.Cookies) {
				if (!Device.Cookies.ContainsKey(host))
					Device.Cookies[host] = new Dictionary<string, string>();
				Device.Cookies[host][pair[0].Trim()] = pair.Length > 1 ? pair[1] : string.Empty;
			}
		}

		public string GetCookie(string url)
		{
			Dictionary<string, string> cookies;
			lock (Device.Cookies)
				if (Device.Cookies.TryGetValue(new System.Uri(url).Host, out cookies) && cookies.Count > 0)
					return string.Join("; ", cookies.Select(c => c.Key + "=" + c.Value));
			return null;
		}

		public void RemoveAllCookie()
		{
			lock (Device.Cookies)
				Device.Cookies.Clear();
		}
	}
}
