/*
 * Shows the same order-detail URL as OrderDetail, but inside the information layout and with a
 * myContentCs bridge, so page scripts can log off, open gift exchange or switch screens. The
 * username and bill_id extras are read only after a login check, and the username reaches both the
 * tabs and the bridge. Followed links go through Common.LoadUrl, and Back opens IndexActivity with
 * the username.
 */
using System;
using System.Web;
using Android.App;
using Android.Content;
using Android.Net;
using Android.Net.Http;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Daldalin.Bespeak
{
	[Activity (Label = "OrderDetails")]			
	public class OrderDetails : Activity
	{
		private ImageView mHomePagerBtn;
		private ImageView mIndent;
		private ImageView mRecover;
		private ImageView mMy;
		private WebView webviewMain;
		/// <summary>
		/// No empty-string default here, so both fields stay null until the extras are read.
		/// </summary>
		private string username;
		private string bill_id;
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			RequestWindowFeature(WindowFeatures.NoTitle); 
			base.OnCreate (bundle);
			// Reuses the information layout, so webSmall and imageView3 to imageView6 must exist
			// in it.
			SetContentView (Resource.Layout.information);

			// A logged-out user is sent to MainActivity before any extras are read.
			if(Common.JudgeUserState(this).Equals(true)){
				//获得从登陆传过来的username
				Intent Intent = this.Intent;
				username = Intent .GetStringExtra ("username");
				bill_id = Intent.GetStringExtra ("bill_id");
			} else {
				Finish();
				StartActivity(typeof(MainActivity));
			}
			webviewMain = FindViewById<WebView> (Resource.Id.webSmall);
			mHomePagerBtn = FindViewById<ImageView>(Resource.Id.imageView3);
			mIndent = FindViewById<ImageView> (Resource.Id.imageView4);
			mRecover = FindViewById<ImageView> (Resource.Id.imageView5);
			mMy = FindViewById<ImageView> (Resource.Id.imageView6);

			// Tabs re-check login at click time, independently of the check made in OnCreate.
			mHomePagerBtn.Click+= delegate(object s, EventArgs e) {
				if(Common.JudgeUserState(this).Equals(true)){
					Intent intent = new Intent(this,typeof(IndexActivity));
					intent.PutExtra("username",username);
					Finish();
					StartActivity(intent);
				}else{
					Finish();
					StartActivity(typeof(MainActivity));
				}
			};
			mIndent.Click+= delegate(object s, EventArgs e) {
				if(Common.JudgeUserState(this).Equals(true)){
					Intent intent = new Intent(this ,typeof(OrderList));
					intent.PutExtra("username",username);
					Finish();
					StartActivity(intent);
				}else{
					Finish();
					StartActivity(typeof(MainActivity));
				}
			};
			mRecover.Click += delegate(object s, EventArgs e) {
				if(Common.JudgeUserState(this).Equals(true)){
					Intent intent = new Intent(this ,typeof(information));
					intent.PutExtra("username",username);
					Finish();
					StartActivity(intent);
				}else{
					Finish();
					StartActivity(typeof(MainActivity));
				}
			};
			mMy.Click += delegate(object s, EventArgs e) {
				if(Common.JudgeUserState(this).Equals(true)){
					Intent intent = new Intent(this ,typeof(myContent));
					intent.PutExtra("username",username);
					Finish();
					StartActivity(intent);
				}else{
					Finish();
					StartActivity(typeof(MainActivity));
				}
			};

			webviewMain.Settings.JavaScriptEnabled=true;    // 启用JS脚本
			// Allows page scripts to open windows without a user gesture.
			webviewMain.Settings.JavaScriptCanOpenWindowsAutomatically=true;
			webviewMain.Settings.DomStorageEnabled=true;
			// The bridge copies the username reference at construction, so it holds the value read
			// above and no later one.
			webviewMain.AddJavascriptInterface(new myContentCs(this,webviewMain, username), "AndroidFunction");
			webviewMain.SetWebViewClient(new CustWebViewClient());
			webviewMain.LoadUrl("http://app.orderdesk.example/Order/OrderDetail1?OrderId=" + bill_id);
		}


		private class CustWebViewClient : WebViewClient{

			public override bool ShouldOverrideUrlLoading (WebView view, string url)
			{
				// Returning true leaves the link entirely to Common.LoadUrl.
				Common.LoadUrl(view, url);//这个是替换连接用的。改后始终记录活动页面
				return true;
			}
		}

		//重写返回函数,按返回键将返回主界面
		public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
		{
			if ((keyCode == Keycode.Back) && (e.Action == KeyEventActions.Down))
			{
				Intent intent = new Intent(this,typeof(IndexActivity));
				// Unlike Market, Order and OrderList, Back here forwards the username to
				// IndexActivity.
				intent.PutExtra("username",username);
				Finish();
				StartActivity(intent);
				return true;
			}
			else
			{
				return base.OnKeyDown(keyCode, e);
			}
		}

	}
}
