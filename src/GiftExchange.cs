/*
 * Gift-exchange screen with a four-tab bottom bar and a WebView showing the user's exchange page.
 * Each tab rechecks the login and then opens its screen or the login screen. The user name comes
 * from the launching intent or, failing that, from stored preferences. The tab handlers read it
 * only when clicked.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Java.Lang;
using System;
using System.Text;
namespace Daldalin.Bespeak
{
	[Activity(Label = "GiftExchange")]
	public class GiftExchange : Activity
	{
		/// <summary>
		/// Assigned later in OnCreate; handlers read it at click time, so the late assignment still
		/// reaches them.
		/// </summary>
		private string username = string.Empty;
		private ImageView mHomePagerBtn;
		private ImageView mIndent;
		private ImageView mRecover;
		private ImageView mMy;
		private WebView webviewMain;
		protected override void OnCreate(Bundle bundle)
		{
			// Must run before SetContentView, or Android throws when the feature is requested.
			base.RequestWindowFeature(WindowFeatures.NoTitle);
			base.OnCreate(bundle);
			this.SetContentView(Resource.Layout.GiftExchange);
			mHomePagerBtn = base.FindViewById<ImageView>(Resource.Id.imageView3);
			mIndent = base.FindViewById<ImageView>(Resource.Id.imageView4);
			mRecover = base.FindViewById<ImageView>(Resource.Id.imageView5);
			mMy = base.FindViewById<ImageView>(Resource.Id.imageView6);
			mHomePagerBtn.Click += delegate(object s, EventArgs e)
			{
				if (Common.JudgeUserState(this).Equals(true))
				{
					Intent intent = new Intent(this, typeof(IndexActivity));
					intent.PutExtra("username", username);
					// Finishing first keeps this screen off the back stack, so each tab switch
					// replaces screens rather than stacking them.
					Finish();
					this.StartActivity(intent);
				}
				else
				{
					Finish();
					base.StartActivity(typeof(MainActivity));
				}
			};
			mIndent.Click += delegate(object s, EventArgs e)
			{
				if (Common.JudgeUserState(this).Equals(true))
				{
					Intent intent = new Intent(this, typeof(OrderList));
					intent.PutExtra("username", username);
					Finish();
					this.StartActivity(intent);
				}
				else
				{
					Finish();
					base.StartActivity(typeof(MainActivity));
				}
			};
			mRecover.Click += delegate(object s, EventArgs e)
			{
				if (Common.JudgeUserState(this).Equals(true))
				{
					Intent intent = new Intent(this, typeof(information));
					intent.PutExtra("username", username);
					Finish();
					this.StartActivity(intent);
				}
				else
				{
					Finish();
					base.StartActivity(typeof(MainActivity));
				}
			};
			mMy.Click += delegate(object s, EventArgs e)
			{
				if (Common.JudgeUserState(this).Equals(true))
				{
					Intent intent = new Intent(this, typeof(myContent));
					intent.PutExtra("username", username);
					Finish();
					this.StartActivity(intent);
				}
				else
				{
					Finish();
					base.StartActivity(typeof(MainActivity));
				}
			};
			this.username = base.Intent.GetStringExtra("username");
			if (string.IsNullOrEmpty(this.username))
			{
				this.username = this.GetSharedPreferences("Daldalin.Bespeak", FileCreationMode.Private).GetString("username", string.Empty);
			}
			// Same view as mHomePagerBtn, so a click runs both handlers in the order they were
			// attached.
			ImageView imgback = base.FindViewById<ImageView>(Resource.Id.imageView3);
			this.webviewMain = base.FindViewById<WebView>(Resource.Id.webSmall);
			this.webviewMain.Settings.JavaScriptEnabled = true;
			this.webviewMain.Settings.DomStorageEnabled = true;
			this.webviewMain.SetWebViewClient(new CustWebViewClient());
			// The name is appended to the query string as is, so the page loaded depends on the
			// user.
			this.webviewMain.LoadUrl("http://app.tallatec.example/Order/Integral_exchange?AccountName=" + this.username);
			imgback.Click += delegate(object sender, EventArgs e)
			{
				Finish();
				base.StartActivity(typeof(IndexActivity));
			};
		}
		/// <summary>
		/// Back always goes to the index screen, without the user name extra, instead of returning
		/// through the stack.
		/// </summary>
		public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
		{
			if (keyCode == Keycode.Back && e.Action == KeyEventActions.Down)
			{
				Intent intent = new Intent(this, typeof(IndexActivity));
				Finish();
				this.StartActivity(intent);
				return true;
			}
			else
			{
				return base.OnKeyDown(keyCode, e);
			}
		}
		private class CustWebViewClient : WebViewClient
		{
			public override bool ShouldOverrideUrlLoading(WebView view, string url)
			{
				// Every link, whatever its host, loads in this same view; returning true marks the
				// navigation as handled.
				view.LoadUrl(url);
				return true;
			}
		}
	}
}
