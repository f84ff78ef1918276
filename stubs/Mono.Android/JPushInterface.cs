// Stands in for the JPush push service binding: its action and extra names, and calls that print what they were told.
namespace CN.Jpush.Android.Api
{
	public class JPushInterface
	{
		public const string ActionRegistrationId = "cn.jpush.android.intent.REGISTRATION";
		public const string ActionMessageReceived = "cn.jpush.android.intent.MESSAGE_RECEIVED";
		public const string ActionNotificationReceived = "cn.jpush.android.intent.NOTIFICATION_RECEIVED";
		public const string ActionNotificationOpened = "cn.jpush.android.intent.NOTIFICATION_OPENED";
		public const string ActionRichpushCallback = "cn.jpush.android.intent.ACTION_RICHPUSH_CALLBACK";
		public const string ActionConnectionChange = "cn.jpush.android.intent.CONNECTION";
		public const string ExtraRegistrationId = "cn.jpush.android.REGISTRATION_ID";
		public const string ExtraExtra = "cn.jpush.android.EXTRA";
		public const string ExtraNotificationId = "cn.jpush.android.NOTIFICATION_ID";
		public const string ExtraMsgId = "cn.jpush.android.MSG_ID";
		public const string ExtraConnectionChange = "cn.jpush.android.CONNECTION_CHANGE";

		/// <summary>
		/// This stub only prints the alias and never calls the callback, unlike JPush, which sets
		/// the alias on its server and reports back through the callback.
		/// </summary>
		public static void SetAlias(global::Android.Content.Context context, string alias, object callback) => Console.WriteLine("JPush: alias " + alias);
		public static void OnResume(global::Android.Content.Context context) => Console.WriteLine("JPush: resumed");
		public static void OnPause(global::Android.Content.Context context) => Console.WriteLine("JPush: paused");
		public static void ReportNotificationOpened(global::Android.Content.Context context, string msgId) => Console.WriteLine("JPush: notification opened " + msgId);
	}
}
