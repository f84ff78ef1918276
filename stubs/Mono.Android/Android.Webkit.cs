// Stands in for the Android host: Android.Webkit. There is no renderer: a page is its address,
// a javascript: address is recorded as a script run, and a page's call to window.NAME.METHOD(args)
// is made through RunPageCall.
using System.Reflection;
using System.Text.RegularExpressions;
using Android.Views;

namespace Android.Webkit
{
	public class WebView : View
	{
		readonly Dictionary<string, Java.Lang.Object> interfaces = new Dictionary<string, Java.Lang.Object>();
		WebViewClient client;
		public WebSettings Settings { get; } = new WebSettings();
		public string Url { get; private set; }
		public List<string> ScriptsRun { get; } = new List<string>();

		public void SetWebViewClient(WebViewClient client) => this.client = client;

		public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName) => interfaces[interfaceName] = obj;

		public void LoadUrl(string url)
		{
			const string assets = "file:///android_asset/";
			if (url.StartsWith("javascript:"))
			{
				ScriptsRun.Add(url.Substring("javascript:".Length));
				return;
			}
			if (url.StartsWith(assets) && !File.Exists(Path.Combine(AppContext.BaseDirectory, "Assets", url.Substring(assets.Length))))
				throw new FileNotFoundException("the app ships no such asset", url);
			Url = url;
		}

		// A link tapped in the page: the client may take it; with no client it leaves the app.
		public void FollowLink(string url)
		{
			if (client != null && !client.ShouldOverrideUrlLoading(this, url))
				LoadUrl(url);
		}

		// The page runs window.NAME.METHOD('arg', ...): the registered object's method exported under that name.
		public object RunPageCall(string call)
		{
			Match match = Regex.Match(call.Trim(), @"^(?:window\.)?(\w+)\.(\w+)\((.*)\);?$");
			Java.Lang.Object target = interfaces[match.Groups[1].Value];
			MethodInfo method = target.GetType().GetMethods().First(m =>
				m.GetCustomAttribute<Java.Interop.ExportAttribute>() is Java.Interop.ExportAttribute export && (export.Name ?? m.Name) == match.Groups[2].Value);
			string args = match.Groups[3].Value.Trim();
			return method.Invoke(target, args.Length == 0 ? null : args.Split(',').Select(a => (object)a.Trim().Trim('\'', '"')).ToArray());
		}
	}

	public class WebSettings : Java.Lang.Object
	{
		public bool JavaScriptEnabled { get; set; }
		public bool DomStorageEnabled { get; set; }
		public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
	}

	public class WebViewClient : Java.Lang.Object
	{
		public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class JavascriptInterfaceAttribute : Attribute { }
}
