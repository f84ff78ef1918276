/*
 * Exposes one JavaScript-callable method, showtoast, which page scripts use to open IndexActivity
 * and then finish the host context; that context must be an Activity, or the cast throws
 * InvalidCastException.
 */
using System;
using System.Web;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Webkit;
using Android.Widget;

namespace Daldalin.Bespeak
{
	public class BmapInterface : Java.Lang.Object
	{
		Context _Context;
		WebView _Webview;
		public BmapInterface (Context context, WebView webviewMain)
		{
			this._Context = context;
			this._Webview = webviewMain;
		}

		[Android.Webkit.JavascriptInterface]
		[Java.Interop.Export("showtoast")]

		public void ShowToast ()
		{
			//跳转到首页。
			var intent = new Intent(_Context, typeof(IndexActivity));
			_Context.StartActivity(intent);
			Activity Context=(Activity)_Context;
			Context.Finish();
		}
        
    }
}
