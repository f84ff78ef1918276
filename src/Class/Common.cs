/*
 * Helpers shared by the activities: a login-freshness check and a user-name lookup, both reading
 * the app's private preferences, and a link router for WebViews.
 */
using Android.Content;
namespace Daldalin.Bespeak
{
	internal class Common
	{
		/// <summary>
		/// Returns false when either stored value is missing; a stored date that does not match the
		/// pattern makes Parse throw.
		/// </summary>
		public static bool JudgeUserState(Context context)
		{
			ISharedPreferences settings = context.GetSharedPreferences("Daldalin.Bespeak", FileCreationMode.Private);
			string userName = settings.GetString("username", string.Empty);
			string loginDate = settings.GetString("logindate", string.Empty);
			if (!(string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(loginDate)))
			{
				Java.Text.SimpleDateFormat dateFormat = new Java.Text.SimpleDateFormat("yyyy-MM-dd HH:mm:ss");
				Java.Util.Date loginDates = dateFormat.Parse(loginDate);
				// Formatting and then parsing cuts the current time to whole seconds, matching the
				// precision of the stored date.
				Java.Util.Date currentDate = dateFormat.Parse(dateFormat.Format(new Java.Util.Date()));
				long diff = currentDate.Time - loginDates.Time;
				// Whole hours, truncated: 47 h 59 min gives 47 and passes, while exactly 48 h
				// gives 48 and fails.
				long hours = diff / 3600000L;
				return hours < 48L;
			}
			return false;
		}
		public static string getUserName(Context context)
		{
			ISharedPreferences settings = context.GetSharedPreferences("Daldalin.Bespeak", FileCreationMode.Private);
			string userName = settings.GetString("username", string.Empty);
			return userName;
		}
		//本应用网站的网页在网页视图里打开，其他网址交给浏览器，使AndroidFunction接口只对本应用的网页开放
		public static void LoadUrl(Android.Webkit.WebView view, string url)
		{
			string host = new System.Uri(url).Host;
			if (host == "app.orderdesk.example" || host == "app.tallatec.example")
			{
				view.LoadUrl(url);
			}
			else
			{
				view.Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
			}
		}
		public Common()
		{
		}
	}
}
