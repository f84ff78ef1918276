using Android.Content;
namespace Daldalin.Bespeak
{
	internal class Common
	{
		public static bool JudgeUserState(Context context)
		{
			ISharedPreferences settings = context.GetSharedPreferences("Daldalin.Bespeak", FileCreationMode.Private);
			string userName = settings.GetString("username", string.Empty);
			string loginDate = settings.GetString("logindate", string.Empty);
			if (!(string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(loginDate)))
			{
				Java.Text.SimpleDateFormat dateFormat = new Java.Text.SimpleDateFormat("yyyy-MM-dd HH:mm:ss");
				Java.Util.Date loginDates = dateFormat.Parse(loginDate);
				Java.Util.Date currentDate = dateFormat.Parse(dateFormat.Format(new Java.Util.Date()));
				long diff = currentDate.Time - loginDates.Time;
				long hours = diff / 3600000L;
				bool flag = hours < 48L;
				bool result;
				if (flag)
				{
					result = true;
					return result;
				}
				result = false;
				return result;
			}
			return false;
		}
		public static string getUserName(Context context)
		{
			ISharedPreferences settings = context.GetSharedPreferences("Daldalin.Bespeak", FileCreationMode.Private);
			string userName = settings.GetString("username", string.Empty);
			return userName;
		}
		public Common()
		{
		}
	}
}
