/*
 * Shows the server's new-password page in the larger WebView, with no tab bar and no username.
 * Page scripts can call showtoast on the AndroidFunction bridge to return to IndexActivity,
 * followed links go through Common.LoadUrl, and Back also opens IndexActivity.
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
	[Activity (Label = "Password")]			
	public class Password : Activity
	{
		private WebView webview;
		protected override void OnCreate (Bundle bundle)
		{
			RequestWindowFeature(WindowFeatures.NoTitle); 
			base.OnCreate (bundle);
			SetContentView(Resource.Layout.Password);

			webview = FindViewById<WebView> (Resource.Id.webBig);

			webview.Settings.JavaScriptEnabled=true;    // 启用JS脚本
			webview.Settings.DomStorageEnabled=true;
			// The bridge keeps this activity as its context; showtoast casts it back to Activity
			// to finish this screen after opening IndexActivity.
			webview.AddJavascriptInterface(new BmapInterface (this, webview), "AndroidFunction");
			webview.SetWebViewClient(new CustWebViewClient());
			webview.LoadUrl("http://app.orderdesk.example/Order/Newpassword");
		}
			

		private class CustWebViewClient : WebViewClient{

			public override bool ShouldOverrideUrlLoading (WebView view, string url)
			{
				Common.LoadUrl(view, url);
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
