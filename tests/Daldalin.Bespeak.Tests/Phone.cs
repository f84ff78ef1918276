using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Daldalin.Bespeak;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Drives the app as the device does, against the web services stand-in started here on a free loopback port.
static class Phone
{
	public static Application App => Application.Context;
	public static Activity Top => App.Activities.Last();
	public static ISharedPreferences Preferences => App.GetSharedPreferences("Daldalin.Bespeak", FileCreationMode.Private);

	static Phone()
	{
		string url = "http://127.0.0.1:" + FreePort();
		MethodInfo server = Assembly.Load("Server").EntryPoint;
		new Thread(() => server.Invoke(null, new object[] { new[] { "--urls", url, "--Logging:LogLevel:Default=Warning" } })) { IsBackground = true }.Start();
		HttpClient.DefaultProxy = new WebProxy(url);
		// Retries every 100 ms; after 100 failed retries the exception escapes and fails the type
		// initializer.
		for (int tries = 0; ; tries++)
			try { new TcpClient("127.0.0.1", new Uri(url).Port).Dispose(); break; }
			catch (SocketException) when (tries < 100) { Thread.Sleep(100); }
	}

	static int FreePort()
	{
		// Port 0 lets the system pick a free port, which is released at once, so it is only known
		// to be free at this moment.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		return port;
	}

	// Runs the action with the web services out of reach, as on a phone without a network.
	public static void Offline(Action action)
	{
		WebProxy proxy = (WebProxy)HttpClient.DefaultProxy;
		Uri server = proxy.Address;
		// Nothing listens on a port just found free, so connections are refused; the finally
		// restores the server even when the action throws.
		proxy.Address = new Uri("http://127.0.0.1:" + FreePort());
		try { action(); }
		finally { proxy.Address = server; }
	}

	public static void Reset()
	{
		// Browsed is not cleared, so facts read only its last entry.
		App.Activities.Clear();
		App.Toasts.Clear();
		Preferences.Edit().Clear().Commit();
	}

	public static void Start(Type activity, params string[] extras)
	{
		Intent intent = new Intent(App, activity);
		// Extras come as key, value pairs.
		for (int i = 0; i < extras.Length; i += 2)
			intent.PutExtra(extras[i], extras[i + 1]);
		App.StartActivity(intent);
	}

	public static T View<T>(int id) where T : View => Top.FindViewById<T>(id);

	public static void Tap(int id) => View<View>(id).PerformClick();

	public static WebView Web => View<WebView>(Resource.Id.webSmall) ?? View<WebView>(Resource.Id.webBig) ?? View<WebView>(Resource.Id.webviewMain);

	public static bool Back() => Top.OnKeyDown(Keycode.Back, new KeyEvent(KeyEventActions.Down, Keycode.Back));

	// Logs in through the login screen as a user does.
	public static void LogIn(string name, string password)
	{
		Reset();
		Start(typeof(MainActivity));
		View<EditText>(Resource.Id.userName).Text = name;
		View<EditText>(Resource.Id.password).Text = password;
		Tap(Resource.Id.btn_login);
	}
}
