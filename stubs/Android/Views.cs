/*
 * Stand-in for Mono.Android's Android.Views and Android.Widget: the widgets that layouts inflate
 * into (id, text, visibility; a button's click), windows, toasts and a notification's RemoteViews.
 * A renderer is not rebuilt: nothing is drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Views
{
	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8
	}

	public class View : Java.Lang.Object
	{
		public int Id { get; set; }
		public ViewStates Visibility { get; set; }
		public Java.Lang.Object Tag { get; set; }

		public T FindViewById<T>(int id) where T : View
		{
			return (T)Find(id);
		}

		internal virtual View Find(int id)
		{
			return Id == id ? this : null;
		}
	}

	public class ViewGroup : View
	{
		public readonly List<View> Children = new List<View>();

		internal override View Find(int id)
		{
			return base.Find(id) ?? Children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
		}

		public class LayoutParams
		{
			public const int MatchParent = -1;
			public const int WrapContent = -2;
		}
	}

	public interface IMenuItem
	{
		int ItemId { get; }
	}

	public enum WindowFeatures
	{
		NoTitle = 1
	}

	[Flags]
	public enum WindowManagerFlags
	{
		TranslucentStatus = 0x4000000,
		DrawsSystemBarBackgrounds = unchecked((int)0x80000000)
	}

	[Flags]
	public enum GravityFlags
	{
		CenterHorizontal = 1,
		CenterVertical = 16,
		Center = 17
	}

	public class Window
	{
		/// <summary>
		/// This method and the other Window setters have empty bodies here, so unlike Android they
		/// change no flags, colors, background, size or gravity.
		/// </summary>
		public void ClearFlags(WindowManagerFlags flags)
		{
		}

		public void AddFlags(WindowManagerFlags flags)
		{
		}

		public void SetStatusBarColor(Color color)
		{
		}

		public void SetBackgroundDrawable(Drawable drawable)
		{
		}

		public void SetBackgroundDrawableResource(int resId)
		{
			Device.Open(resId).Dispose();
		}

		public void SetLayout(int width, int height)
		{
		}

		public void SetGravity(GravityFlags gravity)
		{
		}
	}
}

namespace Android.Widget
{
	using Android.Views;

	public class LinearLayout : ViewGroup
	{
	}

	public class TextView : View
	{
		public string Text { get; set; }

		public void SetTypeface(Typeface typeface, TypefaceStyle style)
		{
		}
	}

	public class Button : TextView
	{
		public event EventHandler Click;

		public bool PerformClick()
		{
			Click?.Invoke(this, EventArgs.Empty);
			return Click != null;
		}
	}

	public class ImageView : View
	{
		public void SetImageResource(int resId)
		{
			Device.Open(resId).Dispose();
		}

		public void SetImageBitmap(Bitmap bitmap)
		{
		}
	}

	public class ProgressBar : View
	{
	}

	public enum ToastLength
	{
		Short = 0,
		Long = 1
	}

	public class Toast
	{
		readonly string text;

		Toast(string text)
		{
			this.text = text;
		}

		/// <summary>
		/// The context and duration are ignored here; on Android the duration sets how long the
		/// toast stays up.
		/// </summary>
		public static Toast MakeText(Context context, string text, ToastLength duration)
		{
			return new Toast(text);
		}

		public void Show()
		{
			lock (Device.Toasts)
				Device.Toasts.Add(text);
		}
	}

	/// <summary>A layout inflated for a notification, set through its view ids.</summary>
	public class RemoteViews
	{
		public RemoteViews(string packageName, int layoutId)
		{
			Content = Device.Inflate(layoutId);
		}

		public View Content { get; private set; }

		public void SetTextViewText(int viewId, string text)
		{
			Content.FindViewById<TextView>(viewId).Text = text;
		}

		public void SetImageViewResource(int viewId, int srcId)
		{
			Content.FindViewById<ImageView>(viewId).SetImageResource(srcId);
		}

		public void SetImageViewBitmap(int viewId, Bitmap bitmap)
		{
			Content.FindViewById<ImageView>(viewId).SetImageBitmap(bitmap);
		}
	}
}
