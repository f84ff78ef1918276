// Stands in for the Android host: Android.App (the application context, activities and their attributes).
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
	/// <summary>
	/// One static Application holds the device's state; each Activity keeps a flat list of views
	/// that SetContentView builds from the named layout file.
	/// </summary>
	public class Application : Android.Content.Context
	{
		// The device's one application context: the running activities (top last), the preferences, the toasts shown
		// and the addresses handed to the browser.
		public static Application Context { get; } = new Application();
		public List<Activity> Activities { get; } = new List<Activity>();
		public List<string> Toasts { get; } = new List<string>();
		public List<string> Browsed { get; } = new List<string>();
		internal readonly Dictionary<string, ISharedPreferences> Preferences = new Dictionary<string, ISharedPreferences>();
	}

	public class Activity : Android.Content.Context
	{
		readonly List<View> views = new List<View>();
		public Intent Intent { get; set; }
		public Application Application => Application.Context;
		protected internal virtual void OnCreate(Bundle savedInstanceState) { }
		protected internal virtual void OnResume() { }
		protected internal virtual void OnPause() { }
		public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;
		public bool RequestWindowFeature(WindowFeatures featureId) => true;
		/// <summary>
		/// Unlike Android, finishing only drops the activity from the list: there is no OnPause,
		/// and the one below is not resumed.
		/// </summary>
		public void Finish() => Application.Context.Activities.Remove(this);
		public T FindViewById<T>(int id) where T : View => views.Find(view => view.Id == id) as T;

		// Inflates Resources/layout/<name>.axml, the name being the Resource.Layout constant with this value.
		public void SetContentView(int layoutResId)
		{
			Assembly app = GetType().Assembly;
			Type layout = app.GetTypes().First(t => t.Name == "Layout" && t.DeclaringType?.Name == "Resource");
			Type ids = layout.DeclaringType.GetNestedType("Id");
			string name = layout.GetFields().First(f => (int)f.GetValue(null) == layoutResId).Name;
			Assembly host = typeof(View).Assembly;
			XNamespace android = "http://schemas.android.com/apk/res/android";
			views.Clear();
			foreach (XElement element in XDocument.Load(Path.Combine(Path.GetDirectoryName(app.Location), "Resources", "layout", name + ".axml")).Root.DescendantsAndSelf())
			{
				Type type = host.GetType("Android.Widget." + element.Name.LocalName) ?? host.GetType("Android.Webkit." + element.Name.LocalName);
				View view = (View)Activator.CreateInstance(type);
				view.Context = this;
				string id = (string)element.Attribute(android + "id");
				if (id != null)
					view.Id = (int)ids.GetField(id.Substring("@+id/".Length)).GetValue(null);
				if (view is Android.Widget.TextView text)
					text.Text = (string)element.Attribute(android + "text") ?? string.Empty;
				views.Add(view);
			}
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Icon { get; set; }
		public bool MainLauncher { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] actions) { Actions = actions; }
		public string[] Actions { get; }
		public string[] Categories { get; set; }
	}
}
