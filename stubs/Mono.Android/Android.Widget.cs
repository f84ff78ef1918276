// Stands in for the Android host: Android.Widget (the widgets that the layouts hold, and toasts).
using Android.Content;
using Android.Views;

namespace Android.Widget
{
	public class TextView : View
	{
		public string Text { get; set; } = string.Empty;
	}

	public class EditText : TextView { }

	public class Button : TextView { }

	public class ImageView : View { }

	public class LinearLayout : View { }

	public class RelativeLayout : View { }

	public enum ToastLength { Short = 0, Long = 1 }

	public class Toast : Java.Lang.Object
	{
		string text;

		public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };

		public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }

		// Shows the toast: the device records its text.
		public void Show() => Android.App.Application.Context.Toasts.Add(text);
	}
}
