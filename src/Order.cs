/*
 * Shows the order page for the current user in a WebView with the same four-tab bar as its sibling
 * screens. The username comes from the intent or, when null or empty, from shared preferences, and
 * is sent as the AccountName query parameter. Page scripts can reach a BmapInterface registered as
 * AndroidFunction, and followed links are passed to Common.LoadUrl.
 */
using System;
using System.Web;
using System.Linq;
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
	[Activity (Label = "Order")]			
	public class Order : Activity
	{

		private ImageView mHomePagerBtn;
		private ImageView mIndent;
		private ImageView mRecover;
		private ImageView mMy;
		private WebView webviewMain;
		private string username = string.Empty;

		protected override void OnCreate (Bundle bundle)
		{
			// Must come before SetContentView, since a window feature cannot be requested once
			// content is added.
			RequestWindowFeature(WindowFeatures.NoTitle); 
			base.OnCreate (bundle);
			SetContentView(Resource.Layout.Order);
			mHomePagerBtn = FindViewById<ImageView>(Resource.Id.imageView3);
			mIndent = FindViewById<ImageView> (Resource.Id.imageView4);
			mRecover = FindViewById<ImageView> (Resource.Id.imageView5);
			mMy = FindViewById<ImageView> (Resource.Id.imageView6);

			//获取
			Intent Intent = this.Intent;
			// May be null here; the preference fallback further down fills it before the URL is
			// built, and the tab handlers read the field at click time, so they see the filled
			// value too.
			username = Intent.GetStringExtra ("username");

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

			// Has to stay before LoadUrl, which embeds username; with neither extra nor stored
			// value the query ends in AccountName= with nothing after it.
			if (string.IsNullOrEmpty (username)) {
				ISharedPreferences perferences = GetSharedPreferences ("Daldalin.Bespeak", FileCreationMode.Private);
				username = perferences.GetString ("username", string.Empty);
			}


			webviewMain=FindViewById < WebView>(Resource.Id.webSmall);
			webviewMain.Settings.JavaScriptEnabled=true;    // 启用JS脚本
			webviewMain.Settings.DomStorageEnabled=true;
			// Registered before LoadUrl so the object is injected for the page about to load;
			// scripts call window.AndroidFunction.showtoast() to reach IndexActivity.
			webviewMain.AddJavascriptInterface(new BmapInterface (this, webviewMain), "AndroidFunction");
			webviewMain.SetWebViewClient(new CustWebViewClient());
			webviewMain.LoadUrl("http://app.orderdesk.example/Order/Index?AccountName=" + username);
		}
		private class CustWebViewClient : WebViewClient{

			public override bool ShouldOverrideUrlLoading (WebView view, string url)
			{
				// Returning true stops the WebView from loading the link itself, leaving
				// Common.LoadUrl to handle it.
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
