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
			bool flag = JPushInterface.ActionRegistrationId.Equals(intent.Action);
			if (flag)
			{
				string text = bundle.GetString(JPushInterface.ExtraRegistrationId);
				return;
			}
			bool flag2 = JPushInterface.ActionMessageReceived.Equals(intent.Action);
			if (flag2)
			{
				string text2 = bundle.GetString(JPushInterface.ExtraExtra);
				return;
			}
			bool flag3 = JPushInterface.ActionNotificationReceived.Equals(intent.Action);
			if (flag3)
			{
				int num = bundle.GetInt(JPushInterface.ExtraNotificationId);
				return;
			}
			bool flag4 = JPushInterface.ActionNotificationOpened.Equals(intent.Action);
			if (flag4)
			{
				JPushInterface.ReportNotificationOpened(context, bundle.GetString(JPushInterface.ExtraMsgId));
				Intent intent2 = new Intent(context, typeof(IndexActivity));
				intent2.PutExtras(bundle);
				intent2.SetFlags(ActivityFlags.NewTask);
				context.StartActivity(intent2);
			}
			else
			{
				bool flag5 = JPushInterface.ActionRichpushCallback.Equals(intent.Action);
				if (!flag5)
				{
					bool flag6 = JPushInterface.ActionConnectionChange.Equals(intent.Action);
					if (flag6)
					{
						bool flag7 = intent.GetBooleanExtra(JPushInterface.ExtraConnectionChange, false);
					}
				}
			}
		}
	}
}
