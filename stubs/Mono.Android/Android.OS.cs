// Stands in for the Android host: Android.OS.Bundle, the extras of an intent.
namespace Android.OS
{
	public class Bundle : Java.Lang.Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public object Get(string key) => values.TryGetValue(key, out object value) ? value : null;
		public void PutString(string key, string value) => values[key] = value;
		public void PutAll(Bundle bundle) { foreach (KeyValuePair<string, object> pair in bundle.values) values[pair.Key] = pair.Value; }
		public string GetString(string key) => Get(key) as string;
		public int GetInt(string key) => Get(key) is int value ? value : 0;
	}
}
