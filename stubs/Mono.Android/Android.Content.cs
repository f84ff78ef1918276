// Stands in for the Android host: Android.Content (contexts, intents, shared preferences, broadcast receivers).
using System.Reflection;
using Android.App;
using Android.OS;

namespace Android.Content
{
	/// <summary>
	/// Every store, activity and broadcast goes through the static Application, so all contexts
	/// share one device state, and everything is held in memory.
	/// </summary>
	public class Context : Java.Lang.Object
	{
		public Context ApplicationContext => Application.Context;

		/// <summary>
		/// The mode is ignored and the store lives in memory only, unlike Android, which keeps it
		/// in a file across runs.
		/// </summary>
		public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
		{
			Dictionary<string, ISharedPreferences> stores = Application.Context.Preferences;
			if (!stores.ContainsKey(name))
				stores[name] = new SharedPreferences();
			return stores[name];
		}

		public void StartActivity(Type type) => StartActivity(new Intent(this, type));

		// Creates the activity named by the intent, puts it on top, then OnCreate and OnResume; the one it covers pauses.
		// An address to view, named by no activity, goes to the browser.
		public void StartActivity(Intent intent)
		{
			if (intent.Component == null && intent.Action == Intent.ActionView)
			{
				Application.Context.Browsed.Add(intent.Data.ToString());
				return;
			}
			List<Activity> stack = Application.Context.Activities;
			Activity activity = (Activity)Activator.CreateInstance(intent.Component);
			activity.Intent = intent;
			Activity covered = stack.LastOrDefault();
			stack.Add(activity);
			covered?.OnPause();
			activity.OnCreate(null);
			if (stack.Contains(activity))
				activity.OnResume();
		}

		// Delivers the intent to each receiver whose [IntentFilter] lists its action.
		public void SendBroadcast(Intent intent)
		{
			// Receivers run at once on the caller's thread, where Android delivers a broadcast
			// asynchronously; a filter's Categories are not checked.
			string host = typeof(Context).Assembly.GetName().Name;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetReferencedAssemblies().Any(r => r.Name == host)))
				foreach (Type type in assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(BroadcastReceiver))))
					if (type.GetCustomAttributes<IntentFilterAttribute>().Any(filter => filter.Actions.Contains(intent.Action)))
						((BroadcastReceiver)Activator.CreateInstance(type)).OnReceive(this, intent);
		}
	}

	public enum FileCreationMode { Private = 0 }

	[Flags]
	public enum ActivityFlags { NewTask = 0x10000000 }

	public class Intent : Java.Lang.Object
	{
		public Intent(Context packageContext, Type type) { Component = type; }
		public const string ActionView = "android.intent.action.VIEW";
		public Intent(string action) { Action = action; }
		public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
		public Type Component { get; }
		public string Action { get; set; }
		public Android.Net.Uri Data { get; }
		public ActivityFlags Flags { get; private set; }
		public Bundle Extras { get; } = new Bundle();
		public Intent PutExtra(string name, string value) { Extras.PutString(name, value); return this; }
		public Intent PutExtras(Bundle extras) { Extras.PutAll(extras); return this; }
		public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
		public string GetStringExtra(string name) => Extras.GetString(name);
		public bool GetBooleanExtra(string name, bool defaultValue) => Extras.Get(name) is bool value ? value : defaultValue;
	}

	public interface ISharedPreferences
	{
		string GetString(string key, string defValue);
		ISharedPreferencesEditor Edit();
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutString(string key, string value);
		ISharedPreferencesEditor Clear();
		bool Commit();
	}

	class SharedPreferences : ISharedPreferences
	{
		readonly Dictionary<string, string> values = new Dictionary<string, string>();
		public string GetString(string key, string defValue) => values.TryGetValue(key, out string value) ? value : defValue;
		public ISharedPreferencesEditor Edit() => new Editor(values);

		// Holds the changes until Commit; a Clear applies before the puts, as on Android.
		class Editor : ISharedPreferencesEditor
		{
			readonly Dictionary<string, string> values, puts = new Dictionary<string, string>();
			bool clear;
			public Editor(Dictionary<string, string> values) { this.values = values; }
			public ISharedPreferencesEditor PutString(string key, string value) { puts[key] = value; return this; }
			public ISharedPreferencesEditor Clear() { clear = true; return this; }
			public bool Commit()
			{
				if (clear)
					values.Clear();
				foreach (KeyValuePair<string, string> put in puts)
					values[put.Key] = put.Value;
				return true;
			}
		}
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		public abstract void OnReceive(Context context, Intent intent);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class BroadcastReceiverAttribute : Attribute { }
}
