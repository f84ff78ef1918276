/*
 * Opens the registration web page in the WebView of the parent Password screen, once the parent's
 * setup has run.
 */
using Android.App;
using Android.OS;
using Android.Webkit;

namespace Daldalin.Bespeak
{
	//注册页面：与找回密码页面相同（布局、AndroidFunction、返回键回首页），只是网页不同
	[Activity (Label = "Register")]
	public class Register : Password
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			// Runs after base.OnCreate, which must first supply the layout holding webBig.
			FindViewById<WebView> (Resource.Id.webBig).LoadUrl("http://app.orderdesk.example/Order/Register");
		}
	}
}
