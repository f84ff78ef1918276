using System.Reflection;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using CN.Jpush.Android.Api;
using Daldalin.Bespeak;
using Xunit;
using static Phone;

public class AppTests
{
	/// <summary>
	/// Each bottom-bar image paired with the screen it opens.
	/// </summary>
	static readonly (int Id, Type Screen)[] BottomBar =
		{ (Resource.Id.imageView3, typeof(IndexActivity)), (Resource.Id.imageView4, typeof(OrderList)), (Resource.Id.imageView5, typeof(information)), (Resource.Id.imageView6, typeof(myContent)) };

	/// <summary>
	/// Stores a login straight into the preferences, skipping the login screen, so a fact can date
	/// it in the past.
	/// </summary>
	static void LogInAt(DateTime loginDate) =>
		Preferences.Edit().PutString("username", "lihua").PutString("logindate", loginDate.ToString("yyyy-MM-dd HH:mm:ss")).Commit();

	[Fact]
	public void LauncherStartsHome_AndItsBottomBarAsksNobodyToLogIn()
	{
		Reset();
		// Single also fails the fact unless exactly one activity is marked MainLauncher.
		App.StartActivity(typeof(IndexActivity).Assembly.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));
		Assert.IsType<IndexActivity>(Top);
		// With no user stored, home offers placing an order, hides the trace, and its orders
		// button leads to the login screen.
		Assert.Equal(ViewStates.Visible, View<View>(Resource.Id.placeOrder).Visibility);
		Assert.Equal(ViewStates.Gone, View<View>(Resource.Id.orderTrace).Visibility);
		Tap(Resource.Id.imageView4);
		Assert.IsType<MainActivity>(Top);
	}

	[Fact]
	public void LogIn_TellsEmptyAndWrongFields_AndKeepsTheUser()
	{
		// An empty password gives one toast; comparing the whole list shows that no other toast
		// appeared.
		LogIn("lihua", "");
		Assert.Equal(new[] { "用户名或密码不能为空!" }, App.Toasts);
		View<EditText>(Resource.Id.password).Text = "wrong";
		Tap(Resource.Id.btn_login);
		Assert.Equal("用户名或密码不正确!", App.Toasts.Last());
		View<EditText>(Resource.Id.password).Text = "123456";
		// Offline, even the right password gets the wrong-password toast and the login screen
		// stays; Skip(1) compares the second and third toasts.
		Offline(() => Tap(Resource.Id.btn_login));
		Assert.Equal(new[] { "用户名或密码不正确!", "用户名或密码不正确!" }, App.Toasts.Skip(1));
		Assert.IsType<MainActivity>(Top);
		Tap(Resource.Id.btn_login);
		Assert.Equal("登录成功", App.Toasts.Last());
		// A login stores the user and its time, and the login screen leaves the stack, so home is
		// alone.
		Assert.Equal("lihua", Preferences.GetString("username", null));
		Assert.InRange(DateTime.Now - DateTime.Parse(Preferences.GetString("logindate", null)), TimeSpan.Zero, TimeSpan.FromMinutes(1));
		Assert.IsType<IndexActivity>(Top);
		Assert.Single(App.Activities);
	}

	[Fact]
	public void Home_ShowsTheNewestOrder_AndOpensItsDetail()
	{
		LogIn("lihua", "123456");
		// Home shows the newest order's time to the minute, a long resource type cut short, and
		// its state text, then offers the trace instead of a new order.
		Assert.Equal("2026-12-09 09:30", View<TextView>(Resource.Id.BespeakTime).Text);
		Assert.Equal("废旧家用电器及...", View<TextView>(Resource.Id.ResourceType).Text);
		Assert.Equal("待回收", View<TextView>(Resource.Id.orderState).Text);
		Assert.Equal(ViewStates.Visible, View<View>(Resource.Id.orderTrace).Visibility);
		Assert.Equal(ViewStates.Invisible, View<View>(Resource.Id.placeOrder).Visibility);
		Tap(Resource.Id.orderTrace);
		Assert.IsType<OrderDetails>(Top);
		Assert.Equal("http://app.orderdesk.example/Order/OrderDetail1?OrderId=B20261209002", Web.Url);
		// When the order check fails, home falls back to offering a new order.
		Offline(() => Start(typeof(IndexActivity)));
		Assert.Equal(ViewStates.Visible, View<View>(Resource.Id.placeOrder).Visibility);

		LogIn("wangfang", "654321");
		Assert.Equal("旧衣物", View<TextView>(Resource.Id.ResourceType).Text);
		Assert.Equal("待抢单", View<TextView>(Resource.Id.orderState).Text);

		// For this account home looks as it does with nobody logged in.
		LogIn("zhaolei", "111111");
		Assert.Equal(ViewStates.Visible, View<View>(Resource.Id.placeOrder).Visibility);
		Assert.Equal(ViewStates.Gone, View<View>(Resource.Id.orderTrace).Visibility);
	}

	[Fact]
	public void HomeTiles_OpenTheirScreens_OnlyWithin48HoursOfLogin()
	{
		Reset();
		// A login 47 hours old still lets every tile open its screen with the stored user; one 49
		// hours old sends the first tile to the login screen.
		LogInAt(DateTime.Now.AddHours(-47));
		foreach ((int tile, Type screen) in new[] { (Resource.Id.relativeLayout, typeof(Order)), (Resource.Id.relativeLayout2, typeof(GiftExchange)), (Resource.Id.relativeLayout3, typeof(Market)), (Resource.Id.relativeLayout4, typeof(UnOrderList)) })
		{
			Start(typeof(IndexActivity));
			Tap(tile);
			Assert.IsType(screen, Top);
			Assert.Equal("lihua", Top.Intent.GetStringExtra("username"));
		}
		LogInAt(DateTime.Now.AddHours(-49));
		Start(typeof(IndexActivity));
		Tap(Resource.Id.relativeLayout);
		Assert.IsType<MainActivity>(Top);
	}

	[Fact]
	public void BottomBar_OnEveryScreen_OpensItsScreenWithTheUser_OrTheLogin()
	{
		Type[] screens = { typeof(IndexActivity), typeof(Order), typeof(OrderList), typeof(UnOrderList), typeof(OrderDetail), typeof(OrderDetails), typeof(Market), typeof(information), typeof(myContent), typeof(GiftExchange) };
		LogIn("lihua", "123456");
		foreach (Type screen in screens)
			foreach ((int button, Type opens) in BottomBar)
			{
				// Each screen starts with the user as an extra; home is not checked for that
				// extra.
				Start(screen, "username", "lihua");
				Tap(button);
				Assert.IsType(opens, Top);
				if (opens != typeof(IndexActivity))
					Assert.Equal("lihua", Top.Intent.GetStringExtra("username"));
			}

		Reset();
		foreach (Type screen in screens)
		{
			Start(screen);
			// With nobody logged in, a screen either replaces itself with the login screen as it
			// starts or leads there from the orders button.
			if (Top.GetType() == screen)
				Tap(Resource.Id.imageView4);
			Assert.IsType<MainActivity>(Top);
		}
	}

	[Fact]
	public void WebScreens_LoadTheUsersPages_AndOpenLinksInside()
	{
		LogIn("lihua", "123456");
		foreach ((Type screen, string page) in new[] {
			(typeof(Order), "http://app.orderdesk.example/Order/Index?AccountName=lihua"),
			(typeof(OrderList), "http://app.orderdesk.example/Order/orderlist?accountname=lihua"),
			(typeof(UnOrderList), "http://app.orderdesk.example/Order/UnOrderList?accountname=lihua"),
			(typeof(OrderDetail), "http://app.orderdesk.example/Order/OrderDetail1?OrderId=B7"),
			(typeof(OrderDetails), "http://app.orderdesk.example/Order/OrderDetail1?OrderId=B7"),
			(typeof(Market), "http://app.orderdesk.example/Order/Hangqinglist"),
			(typeof(information), "http://app.tallatec.example/Order/NewsList"),
			(typeof(myContent), "http://app.orderdesk.example/Order/MyCenterIndex?AccountName=lihua"),
			(typeof(GiftExchange), "http://app.tallatec.example/Order/Integral_exchange?AccountName=lihua"),
			(typeof(Password), "http://app.orderdesk.example/Order/Newpassword"),
			(typeof(Register), "http://app.orderdesk.example/Order/Register") })
		{
			Start(screen, "username", "lihua", "bill_id", "B7");
			Assert.Equal(page, Web.Url);
			// The address changing shows that each screen sets a WebViewClient letting links on
			// the app's own site load inside, since with no client the stub's FollowLink loads
			// nothing.
			Web.FollowLink("http://app.orderdesk.example/Order/Help");
			Assert.Equal("http://app.orderdesk.example/Order/Help", Web.Url);
		}
	}

	[Fact]
	public void PageCalls_ReachTheApp()
	{
		LogIn("lihua", "123456");
		foreach ((string call, Type opens) in new[] { ("GiftOff()", typeof(GiftExchange)), ("TiaoZhuan('myContent')", typeof(myContent)), ("TiaoZhuan('index')", typeof(IndexActivity)) })
		{
			Start(typeof(myContent), "username", "lihua");
			Web.RunPageCall("AndroidFunction." + call);
			Assert.IsType(opens, Top);
			Assert.Equal("lihua", Top.Intent.GetStringExtra("username"));
		}
		// A link off the app's sites leaves the pages that reach the app for the browser.
		foreach (Type screen in new[] { typeof(Order), typeof(OrderDetails), typeof(information), typeof(myContent), typeof(Password) })
		{
			Start(screen, "username", "lihua");
			string page = Web.Url;
			Web.FollowLink("http://example.org/");
			Assert.Equal(page, Web.Url);
			Assert.Equal("http://example.org/", App.Browsed.Last());
		}
		// Either form of logging off empties the stored user and opens the login screen; each
		// round logs in again first.
		foreach (string call in new[] { "LogOff()", "TiaoZhuan('login')" })
		{
			LogIn("lihua", "123456");
			Start(typeof(myContent), "username", "lihua");
			Web.RunPageCall("window.AndroidFunction." + call);
			Assert.IsType<MainActivity>(Top);
			Assert.Equal("", Preferences.GetString("username", ""));
		}
		// These screens, started without the user extra, answer showtoast by opening home.
		foreach (Type screen in new[] { typeof(Order), typeof(Password) })
		{
			Start(screen);
			Web.RunPageCall("AndroidFunction.showtoast()");
			Assert.IsType<IndexActivity>(Top);
		}
	}

	[Fact]
	public void LoginScreen_OpensForgotPasswordAndRegister()
	{
		Reset();
		Start(typeof(MainActivity));
		Tap(Resource.Id.textView);
		// Only the password screen remains, so the login screen finishes itself.
		Assert.Equal(new[] { typeof(Password) }, App.Activities.Select(a => a.GetType()));
		Start(typeof(MainActivity));
		Tap(Resource.Id.register);
		Assert.IsType<Register>(Top);
	}

	[Fact]
	public void BackKey_LeavesHomeOnTheSecondPress_AndReturnsHomeElsewhere()
	{
		LogIn("lihua", "123456");
		// The first press on home is handled with a toast; the second closes the app.
		Assert.True(Back());
		Assert.Equal("再按一次退出", App.Toasts.Last());
		Assert.IsType<IndexActivity>(Top);
		Assert.True(Back());
		Assert.Empty(App.Activities);

		// A press in the afternoon after one in the morning asks again.
		Func<DateTimeOffset> clock = Java.Util.Date.Clock;
		// The finally restores the clock even when an assertion fails, so later facts see real
		// time.
		try
		{
			Java.Util.Date.Clock = () => new DateTimeOffset(DateTime.Today.AddHours(10));
			LogIn("lihua", "123456");
			Back();
			Java.Util.Date.Clock = () => new DateTimeOffset(DateTime.Today.AddHours(14));
			Assert.True(Back());
			Assert.IsType<IndexActivity>(Top);
		}
		finally { Java.Util.Date.Clock = clock; }

		// Back anywhere else, the login screen included, is handled and puts home on top.
		foreach (Type screen in new[] { typeof(MainActivity), typeof(Order), typeof(OrderList), typeof(UnOrderList), typeof(OrderDetail), typeof(OrderDetails), typeof(Market), typeof(information), typeof(myContent), typeof(GiftExchange), typeof(Password), typeof(Register) })
		{
			Start(screen, "username", "lihua");
			Assert.True(Back());
			Assert.IsType<IndexActivity>(Top);
		}
	}

	[Fact]
	public void Demo_JsAndNativeCallEachOther()
	{
		Reset();
		Start(typeof(Activity1));
		Assert.Equal("file:///android_asset/demo.html", Web.Url);
		// The native buttons run javascript: addresses, which the stub records as scripts; then
		// the page's onclick handlers are replayed as page calls, each showing one toast.
		Tap(Resource.Id.btn_heart);
		Tap(Resource.Id.btn_params);
		Assert.Equal(new[] { "wave()", "parsfun('111')" }, Web.ScriptsRun);
		string page = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Assets", "demo.html"));
		Assert.Contains("function wave()", page);
		Assert.Contains("function parsfun(p)", page);
		foreach (Match button in Regex.Matches(page, "onclick=\"([^\"]+)\""))
			Web.RunPageCall(button.Groups[1].Value);
		Assert.Equal(new[] { "JS调用了无参的C#方法", "调用了有参方法" }, App.Toasts);
	}

	[Fact]
	public void PushNotificationOpened_PutsHomeOnTopWithTheMessage()
	{
		Reset();
		Start(typeof(MainActivity));
		// A plain message leaves the screen alone; an opened notification puts home on top with
		// the message id and the NewTask flag.
		App.SendBroadcast(new Intent(JPushInterface.ActionMessageReceived).PutExtra(JPushInterface.ExtraExtra, "{}"));
		Assert.IsType<MainActivity>(Top);
		App.SendBroadcast(new Intent(JPushInterface.ActionNotificationOpened).PutExtra(JPushInterface.ExtraMsgId, "42"));
		Assert.IsType<IndexActivity>(Top);
		Assert.Equal("42", Top.Intent.GetStringExtra(JPushInterface.ExtraMsgId));
		Assert.Equal(ActivityFlags.NewTask, Top.Intent.Flags);
	}
}
