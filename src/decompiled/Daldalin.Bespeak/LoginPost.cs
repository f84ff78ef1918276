using System;
using System.IO;
using System.Net;
using System.Text;

namespace Daldalin.Bespeak
{
	internal class loginPost
	{
		public static string sessionid;

		public  string login(string name, string pwd)
		{
            string responseString = string.Concat(new string[]
				{
					"http://app.tallatec.example/Home/CheckBesLog?AccountName=",
					Uri.EscapeDataString(name.Trim()),
					"&AccountPassword=",
					Uri.EscapeDataString(pwd.Trim())
				});
			Uri uri = new Uri(responseString);
			HttpWebRequest request = WebRequest.Create(uri) as HttpWebRequest;
			request.ContentType = "application/x-www-form-urlencoded";
			request.Method = "GET";
			string result;
			using (WebResponse response = request.GetResponse())
			{
				using (Stream streamReceive = response.GetResponseStream())
				{
					StreamReader sr = new StreamReader(streamReceive, Encoding.UTF8);
					string text = sr.ReadToEnd();
					result = text;
				}
			}
			return result;
		}
	}
}
