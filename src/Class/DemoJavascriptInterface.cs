/*
 * An object for WebView registration whose exported methods page script can call; the toast method
 * shows a fixed message on the context captured at construction.
 */
using Android.Content;
using Android.Runtime;
using Android.Webkit;
using Android.Widget;
using Java.Interop;
using Java.Lang;
using System;

namespace Daldalin.Bespeak
{
	public class DemoJavascriptInterface : Java.Lang.Object
	{
		private Context _Context;
		public DemoJavascriptInterface(Context context)
		{
			this._Context = context;
		}
		[JavascriptInterface, Export]
		public void ShowToast(string toastString)
		{
			toastString = "JS调用了Xamarin-C#函数";
			Toast.MakeText(this._Context, toastString, ToastLength.Long).Show();
		}
		[JavascriptInterface, Export]
		public void startFunction()
		{
		}
	}
}
