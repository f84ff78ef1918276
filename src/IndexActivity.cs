/*
 * Launcher home screen. When the stored login is fresh, it registers the user name as a push alias
 * and asks the web service for the newest order. It then shows either a summary of that order or
 * the order-placing panel. Bottom tabs and four feature panels each recheck the login on click and
 * open their screen with the user name, or the login screen. Push tracking follows resume and
 * pause, and leaving with Back takes two presses within two seconds.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CN.Jpush.Android.Api;
using Java.Lang;
using Java.Text;
using Java.Util;
using Daldalin.Bespeak.net.tallatec.app;
using System;
namespace Daldalin.Bespeak
{
	/// <summary>
	/// MainLauncher makes this the entry screen from the launcher.
	/// </summary>
	[Activity(Label = "青禾回收", MainLauncher = true)]
	public class IndexActivity : Activity
	{
		private string username = string.Empty;
		private string result = string.Empty;
		/// <summary>
		/// Time of the last Back press in ms; it starts at zero, so the first press always shows
		/// only the hint.
		/// </summary>
		private long mExitTime;
		private GetGPS getOrderInfo;
		private TextView BespeakTime;
		private TextView ResourceType;
		private ImageView mHomePagerBtn;
		private ImageView mIndent;
		private ImageView mRecover;
		private ImageView mMy;
		private RelativeLayout relativeLayout4;
		protected override void OnCreate(Bundle bundle)
		{
			base.RequestWindowFeature(WindowFeatures.NoTitle);
			base.OnCreate(bundle);
			this.SetContentView(Resource.Layout.Index);
			this.BespeakTime = base.FindViewById<TextView>(Resource.Id.BespeakTime);
			this.ResourceType = base.FindViewById<TextView>(Resource.Id.ResourceType);
			RelativeLayout orderTrace = base.FindViewById<RelativeLayout>(Resource.Id.orderTrace);
			RelativeLayout placeOrder = base.FindViewById<RelativeLayout>(Resource.Id.placeOrder);
			this.relativeLayout4 = base.FindViewById<RelativeLayout>(Resource.Id.relativeLayout4);
			// Default layout, kept when the login check fails or no order comes back.
			placeOrder.Visibility = ViewStates.Visible;
			orderTrace.Visibility = ViewStates.Gone;
			TextView orderState = base.FindViewById<TextView>(Resource.Id.orderState);
			if (Common.JudgeUserState(this).Equals(true))
			{
				this.getOrderInfo = new GetGPS();
				this.username = this.GetSharedPreferences("Daldalin.Bespeak", FileCreationMode.Private).GetString("username", string.Empty);
				// Ties push delivery to this user name so messages can target the account.
				JPushInterface.SetAlias(this.Application, this.username, null);
				try
				{
					// Any reply other than the exact string "false" is treated as an order.
					this.result = this.getOrderInfo.getNewOrder(this.username);
				}
				catch (System.ServiceModel.CommunicationException)
				{
					this.result = "false";
				}
				if (this.result != "false")
				{
					// The reply holds fields split by ';': 0 is the booking time, 1 the bill id
					// passed to the details screen, and 2 the resource type. A reply with fewer
					// than three fields throws.
					string[] results = this.result.Split(new char[]{';'});
					this.BespeakTime.Text = results[0];
					orderTrace.Click += delegate(object Sender, EventArgs e)
					{
						Intent intent = new Intent(this, typeof(OrderDetails));
						intent.PutExtra("username", this.username);
						intent.PutExtra("bill_id", results[1]);
						Finish();
						this.StartActivity(intent);
					};
					// Types longer than seven characters are cut: a ten-character value shows its
					// first seven followed by "...".
					if (results[2].Length > 7)
					{
						this.ResourceType.Text = results[2].Substring(0, 7) + "...";
					}
					else
					{
						this.ResourceType.Text = results[2];
					}
					// A second service call, made only once an order exists.
					string orderstate = this.getOrderInfo.getOrderState(this.username);
					// "1" selects one state label; any other reply, including empty, selects the
					// other.
					if (orderstate == "1")
					{
						orderState.Text = "待回收";
					}
					else
					{
						orderState.Text = "待抢单";
					}
					// Invisible keeps the panel's space in the layout, unlike Gone.
					placeOrder.Visibility = ViewStates.Invisible;
					orderTrace.Visibility = ViewStates.Visible;
				}
				else
				{
					placeOrder.Visibility = ViewStates.Visible;
					orderTrace.Visibility = ViewStates.Gone;
				}
			}
			// Attached whether or not the login was valid; each handler checks again at click
			// time.
			RelativeLayout relativeLayout = base.FindViewById<RelativeLayout>(Resource.Id.relativeLayout);
			RelativeLayout relativeLayout2 = base.FindViewById<RelativeLayout>(Resource.Id.relativeLayout2);
			RelativeLayout relativeLayout3 = base.FindViewById<RelativeLayout>(Resource.Id.relativeLayout3);
			this.mHomePagerBtn = base.FindViewById<ImageView>(Resource.Id.imageView3);
			this.mIndent = base.FindViewById<ImageView>(Resource.Id.imageView4);
			this.mRecover = base.FindViewById<ImageView>(Resource.Id.imageView5);
			this.mMy = base.FindViewById<ImageView>(Resource.Id.imageView6);
			this.mHomePagerBtn.Click += delegate(object s, EventArgs e)
			{
				if (Common.JudgeUserState(this).Equals(true))
				{
					// The home tab restarts this same activity, so the order summary is fetched
					// again.
					Intent intent = new Intent(this, typeof(IndexActivity));
					intent.PutExtra("username", this.username);
					Finish();
					this.StartActivity(intent);
				}
				else
				{
					Finish();
					base.StartActivity(typeof(MainActivity));
				}
			};
			this.mIndent.Click += delegate(object s, EventArgs e)
			{
				if (Common.JudgeUserState(this).Equals(true))
				{
					Intent intent = new Intent(this, typeof(OrderList));
					intent.PutExtra("username", this.username);
					Finish();
					this.StartActivity(intent);
				}
				else
				{
					Finish();
					base.StartActivity(typeof(MainActivity));
				}
			};
			this.mRecover.Click += delegate(object s, EventArgs e)
			{
				if (Common.JudgeUserState(this).Equals(true))
				{
					Intent intent = new Intent(this, typeof(information));
					intent.PutExtra("username", this.username);
					Finish();
					this.StartActivity(intent);
				}
				else
				{
					Finish();
					base.StartActivity(typeof(MainActivity));
				}
			};
			this.mMy.Click += delegate(object s, EventArgs e)
			{
				if (Common.JudgeUserState(this).Equals(true))
				{
					Intent intent = new Intent(this, typeof(myContent));
					intent.PutExtra("username", this.username);
					Finish();
					this.StartActivity(intent);
				}
				else
				{
					Finish();
					base.StartActivity(typeof(MainActivity));
				}
			};
			this.relativeLayout4.Click += delegate(object sender, EventArgs e)
			{
				if (Common.JudgeUserState(this).Equals(true))
				{
					// Rereads the stored name, because the field is only set in OnCreate when the
					// login check passed.
					this.username = this.GetSharedPreferences("Daldalin.Bespeak", FileCreationMode.Private).GetString("username", string.Empty);
					Intent intent = new Intent(this, typeof(UnOrderList));
					intent.PutExtra("username", this.username);
					Finish();
					this.StartActivity(intent);
				}
				else
				{
					Finish();
					base.StartActivity(typeof(MainActivity));
				}
			};
			relativeLayout.Click += delegate(object sender, EventArgs e)
			{
				if (Common.JudgeUserState(this).Equals(true))
				{
					this.username = this.GetSharedPreferences("Daldalin.Bespeak", FileCreationMode.Private).GetString("username", string.Empty);
					Intent intent = new Intent(this, typeof(Order));
					intent.PutExtra("username", this.username);
					Finish();
					this.StartActivity(intent);
				}
				else
				{
					Finish();
					base.StartActivity(typeof(MainActivity));
				}
			};
			relativeLayout2.Click += delegate(object sender, EventArgs e)
			{
				if (Common.JudgeUserState(this).Equals(true))
				{
					this.username = this.GetSharedPreferences("Daldalin.Bespeak", FileCreationMode.Private).GetString("username", string.Empty);
					Intent intent = new Intent(this, typeof(GiftExchange));
					intent.PutExtra("username", this.username);
					Finish();
					this.StartActivity(intent);
				}
				else
				{
					Finish();
					base.StartActivity(typeof(MainActivity));
				}
			};
			relativeLayout3.Click += delegate(object sender, EventArgs e)
			{
				if (Common.JudgeUserState(this).Equals(true))
				{
					this.username = this.GetSharedPreferences("Daldalin.Bespeak", FileCreationMode.Private).GetString("username", string.Empty);
					Intent intent = new Intent(this, typeof(Market));
					intent.PutExtra("username", this.username);
					Finish();
					this.StartActivity(intent);
				}
				else
				{
					Finish();
					base.StartActivity(typeof(MainActivity));
				}
			};
		}
		protected override void OnResume()
		{
			// Push library calls follow the activity lifecycle: resume here, pause below.
			base.OnResume();
			JPushInterface.OnResume(this);
		}
		protected override void OnPause()
		{
			base.OnPause();
			JPushInterface.OnPause(this);
		}
		/// <summary>
		/// Double-press exit: a press more than 2000 ms after the last recorded one shows a hint
		/// and records the time. For example, presses at 10000 and 11500 finish, while presses at
		/// 10000 and 12500 show the hint again.
		/// </summary>
		public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
		{
			SimpleDateFormat dateFormat = new SimpleDateFormat("yyyy-MM-dd HH:mm:ss");
			// Formatting and parsing drop the milliseconds, so times compare in whole seconds.
			Java.Util.Date currentDate = dateFormat.Parse(dateFormat.Format(new Java.Util.Date()));
			if (keyCode == Keycode.Back && e.Action == KeyEventActions.Down)
			{
				if (currentDate.Time - this.mExitTime > 2000L)
				{
					Toast.MakeText(this.ApplicationContext, "再按一次退出", ToastLength.Short).Show();
					this.mExitTime = dateFormat.Parse(dateFormat.Format(new Java.Util.Date())).Time;
				}
				else
				{
					// A second press within the window closes the activity.
					Finish();
				}
				return true;
			}
			else
			{
				return base.OnKeyDown(keyCode, e);
			}
		}
	}
}
