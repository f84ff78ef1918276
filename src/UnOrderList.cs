/*
 * Loads the unfinished-orders web page for the current user into the WebView prepared by the
 * parent order-list screen.
 */
using Android.App;
using Android.OS;
using Android.Webkit;

namespace Daldalin.Bespeak
{
	//未完成订单：与订单列表相同（布局、底部菜单、返回键回首页），只是网页不同
	[Activity (Label = "UnOrderList")]
	public class UnOrderList : OrderList
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			string username = Intent.GetStringExtra ("username");
			// A missing or empty extra falls back to Common.getUserName.
			if (string.IsNullOrEmpty (username)) {
				username = Common.getUserName (this);
			}
			FindViewById<WebView> (Resource.Id.webBig).LoadUrl("http://app.orderdesk.example/Order/UnOrderList?accountname=" + username);
		}
	}
}
