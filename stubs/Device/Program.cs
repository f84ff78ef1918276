// Stands in for the phone: starts the activity marked MainLauncher = true as the launcher would, then
// reads one command a line and, after each, prints the screen. All that it shows comes from the app.
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;

// Loads the app and starts its MainLauncher activity, then runs each input line as a command on
// the top activity, naming views by Resource.Id fields; a failing command prints its message and
// the loop goes on, and after every line Show prints the screen and any new toasts and browser
// addresses.
Assembly app = Assembly.Load("Daldalin.Bespeak");
FieldInfo[] ids = app.GetTypes().First(t => t.Name == "Id" && t.DeclaringType?.Name == "Resource").GetFields();
Application phone = Application.Context;
int toastsShown = 0, browsed = 0;

phone.StartActivity(app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));
Show();
for (string line; (line = Console.ReadLine()) != null;)
{
	string[] words = line.Trim().Split(' ', 2);
	string rest = words.Length > 1 ? words[1] : string.Empty;
	Activity top = phone.Activities.LastOrDefault();
	try
	{
		switch (words[0])
		{
			case "tap": Find<View>(top, rest).PerformClick(); break;
			case "type": string[] field = rest.Split(' ', 2); Find<TextView>(top, field[0]).Text = field.Length > 1 ? field[1] : string.Empty; break;
			case "back": if (!top.OnKeyDown(Keycode.Back, new KeyEvent(KeyEventActions.Down, Keycode.Back))) top.Finish(); break;
			case "js": Page(top).RunPageCall(rest); break;
			case "link": Page(top).FollowLink(rest); break;
			case "start": phone.StartActivity(WithExtras(new Intent(phone, app.GetTypes().First(t => t.Name == rest.Split(' ')[0])), rest)); break;
			case "broadcast": phone.SendBroadcast(WithExtras(new Intent(rest.Split(' ')[0]), rest)); break;
			case "quit": return;
			case "": break;
			default: Console.WriteLine("commands: tap ID | type ID TEXT | back | js NAME.METHOD(args) | link URL | start ACTIVITY [key=value ...] | broadcast ACTION [key=value ...] | quit"); break;
		}
	}
	catch (Exception e)
	{
		Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
	}
	Show();
}

T Find<T>(Activity top, string name) where T : View =>
	top.FindViewById<T>((int)(ids.FirstOrDefault(f => f.Name == name)?.GetValue(null) ?? 0)) ?? throw new ArgumentException("no " + name + " on this screen");

WebView Page(Activity top) => ids.Select(f => top.FindViewById<WebView>((int)f.GetValue(null))).First(v => v != null);

Intent WithExtras(Intent intent, string words)
{
	foreach (string pair in words.Split(' ').Skip(1).Where(w => w.Contains('=')))
		intent.PutExtra(pair.Substring(0, pair.IndexOf('=')), pair.Substring(pair.IndexOf('=') + 1));
	return intent;
}

void Show()
{
	Activity top = phone.Activities.LastOrDefault();
	if (top == null)
		Console.WriteLine("== (no activity: the app is closed)");
	else
	{
		Console.WriteLine($"== {top.GetType().GetCustomAttribute<ActivityAttribute>()?.Label} ({top.GetType().Name})");
		foreach (FieldInfo id in ids)
		{
			View view = top.FindViewById<View>((int)id.GetValue(null));
			if (view != null)
				Console.WriteLine($"  {id.Name} {view.GetType().Name} {(view is TextView text ? "\"" + text.Text + "\" " : "")}{view.Visibility}{(view is WebView web ? " " + web.Url + string.Concat(web.ScriptsRun.Select(s => " ran " + s)) : "")}");
		}
	}
	foreach (string toast in phone.Toasts.Skip(toastsShown))
		Console.WriteLine("  toast: " + toast);
	toastsShown = phone.Toasts.Count;
	foreach (string address in phone.Browsed.Skip(browsed))
		Console.WriteLine("  browser: " + address);
	browsed = phone.Browsed.Count;
}
