// Stands in for the Android host: Android.Net (the address that an intent carries).
namespace Android.Net
{
	public class Uri : Java.Lang.Object
	{
		string text;
		public static Uri Parse(string uriString) => new Uri { text = uriString };
		public override string ToString() => text;
	}
}
