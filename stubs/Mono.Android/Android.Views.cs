// Stands in for the Android host: Android.Views (the view base class, key events and their constants).
namespace Android.Views
{
	public class View : Java.Lang.Object
	{
		public int Id { get; set; }
		public Android.Content.Context Context { get; internal set; }
		public ViewStates Visibility { get; set; } = ViewStates.Visible;
		public event EventHandler Click;

		public bool PerformClick()
		{
			Click?.Invoke(this, EventArgs.Empty);
			return Click != null;
		}
	}

	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

	public enum WindowFeatures { NoTitle = 1 }

	public enum Keycode { Back = 4 }

	public enum KeyEventActions { Down = 0 }

	[Flags]
	public enum GravityFlags { Center = 17 }

	public class KeyEvent : Java.Lang.Object
	{
		/// <summary>
		/// Drops the key code, which Android's KeyEvent keeps.
		/// </summary>
		public KeyEvent(KeyEventActions action, Keycode code) { Action = action; }
		public KeyEventActions Action { get; }
	}
}
