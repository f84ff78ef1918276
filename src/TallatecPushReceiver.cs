/*
 * Receiver for push-library broadcasts in this package's category. Each action is tested in turn.
 * Registration, custom-message and notification-received actions each read a value from the extras
 * and return. Only an opened notification leads to visible work: it reports the open and starts
 * the home screen with the original extras.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using CN.Jpush.Android.Api;
using System;
namespace Daldalin.Bespeak
{
	[BroadcastReceiver]
	[Android.App.IntentFilter(new string[] { JPushInterface.ActionRegistrationId, JPushInterface.ActionMessageReceived, JPushInterface.ActionNotificationReceived, JPushInterface.ActionNotificationOpened, JPushInterface.ActionRichpushCallback, JPushInterface.ActionConnectionChange }, Categories = new string[] { "Daldalin.Bespeak" })]
	public class TallatecPushReceiver : BroadcastReceiver
	{
		public override void OnReceive(Context context, Intent intent)
		{
			Bundle bundle = intent.Extras;
			if (JPushInterface.ActionRegistrationId.Equals(intent.Action))
			{
				string registrationId = bundle.GetString(JPushInterface.ExtraRegistrationId);
				return;
			}
			if (JPushInterface.ActionMessageReceived.Equals(intent.Action))
			{
				string extra = bundle.GetString(JPushInterface.ExtraExtra);
				return;
			}
			if (JPushInterface.ActionNotificationReceived.Equals(intent.Action))
			{
				int notificationId = bundle.GetInt(JPushInterface.ExtraNotificationId);
				return;
			}
			if (JPushInterface.ActionNotificationOpened.Equals(intent.Action))
			{
				JPushInterface.ReportNotificationOpened(context, bundle.GetString(JPushInterface.ExtraMsgId));
				Intent indexIntent = new Intent(context, typeof(IndexActivity));
				indexIntent.PutExtras(bundle);
				// A receiver's context is not an activity, so starting one requires the new-task
				// flag.
				indexIntent.SetFlags(ActivityFlags.NewTask);
				context.StartActivity(indexIntent);
			}
			else
			{
				// Rich-push callbacks end here with no work; connection changes only read the
				// flag.
				if (!JPushInterface.ActionRichpushCallback.Equals(intent.Action))
				{
					if (JPushInterface.ActionConnectionChange.Equals(intent.Action))
					{
						bool connected = intent.GetBooleanExtra(JPushInterface.ExtraConnectionChange, false);
					}
				}
			}
		}
	}
}
