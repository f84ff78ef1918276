/*
 * News screen: a script-enabled WebView shows the news list page and exposes a bridge object named
 * AndroidFunction to it. The same four-tab bar as the other screens rechecks the login on each
 * click. The user name comes only from the launching intent.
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
namespace Daldalin.Bespeak
{
	[Activity(Label = "information")]
	public class information : Activity
	{
		private ImageView mHomePagerBtn;
		private ImageView mIndent;
		private ImageView mRecover;
		private ImageView mMy;
		private WebView webviewMain;
		private string username;
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			// Window features must be requested before SetContentView.
			this.RequestWindowFeature(WindowFeatures.NoTitle);
			base.OnCreate(bundle);
			this.SetContentView(Resource.Layout.information);
			// Finish only schedules the close, so the setup below still runs after a failed check.
			if (Common.JudgeUserState(this).Equals(true))
			{
				// There is no preference fallback here, so a launch without the extra leaves this
				// null, and null is passed on to the tabs and the bridge.
				this.username = base.Intent.GetStringExtra("username");
			}
			else
			{
				Finish();
				base.StartActivity(typeof(MainActivity));
			}
			this.webviewMain = base.FindViewById<WebView>(Resource.Id.webSmall);
			this.mHomePagerBtn = base.FindViewById<ImageView>(Resource.Id.imageView3);
			this.mIndent = base.FindViewById<ImageView>(Resource.Id.imageView4);
			this.mRecover = base.FindViewById<ImageView>(Resource.Id.imageView5);
			this.mMy = base.FindViewById<ImageView>(Resource.Id.imageView6);
			this.mHomePagerBtn.Click += delegate(object s, EventArgs e)
			{
				if (Common.JudgeUserState(this).Equals(true))
				{
					Intent intent2 = new Intent(this, typeof(IndexActivity));
					intent2.PutExtra("username", this.username);
					Finish();
					this.StartActivity(intent2);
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
					Intent intent2 = new Intent(this, typeof(OrderList));
					intent2.PutExtra("username", this.username);
					Finish();
					this.StartActivity(intent2);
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
					// The news tab reopens this same screen, reloading the page.
					Intent intent2 = new Intent(this, typeof(information));
					intent2.PutExtra("username", this.username);
					Finish();
					this.StartActivity(intent2);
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
					Intent intent2 = new Intent(this, typeof(myContent));
					intent2.PutExtra("username", this.username);
					Finish();
					this.StartActivity(intent2);
				}
				else
				{
					Finish();
					base.StartActivity(typeof(MainActivity));
				}
			};
			this.webviewMain.Settings.JavaScriptEnabled = true;
			// Lets page script open windows without a user gesture.
			this.webviewMain.Settings.JavaScriptCanOpenWindowsAutomatically = true;
			this.webviewMain.Settings.DomStorageEnabled = true;
			// Injected objects appear only from the next page load on, so this must come before
			// LoadUrl; the bridge receives this activity, the view and the user name.
			this.webviewMain.AddJavascriptInterface(new myContentCs(this, this.webviewMain, this.username), "AndroidFunction");
			// Hands every navigation to Common.LoadUrl and reports it as handled.
			this.webviewMain.SetWebViewClient(new CustWebViewClient());
			this.webviewMain.LoadUrl("http://app.tallatec.example/Order/NewsList");
		}
		public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
		{
			if (keyCode == Keycode.Back && e.Action == KeyEventActions.Down)
			{
				Intent intent = new Intent(this, typeof(IndexActivity));
				intent.PutExtra("username", this.username);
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
				Common.LoadUrl(view, url);
				return true;
			}
		}
	}
}
