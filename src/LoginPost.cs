/*
 * Posts form-encoded credentials to the app's login endpoint and returns the response body as
 * text, or an empty string when the request fails with a WebException.
 */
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
            // Both values are trimmed and percent-escaped, so characters such as '&' or '=' cannot
            // split fields.
            string postData = string.Concat(new string[]
				{
					"AccountName=",
					Uri.EscapeDataString(name.Trim()),
					"&AccountPassword=",
					Uri.EscapeDataString(pwd.Trim())
				});
			Uri uri = new Uri("http://app.tallatec.example/Home/CheckBesLog");
			HttpWebRequest request = WebRequest.Create(uri) as HttpWebRequest;
			request.ContentType = "application/x-www-form-urlencoded";
			request.Method = "POST";
			string result;
			try
			{
				byte[] body = Encoding.UTF8.GetBytes(postData);
				using (Stream streamSend = request.GetRequestStream())
				{
					streamSend.Write(body, 0, body.Length);
				}
				using (WebResponse response = request.GetResponse())
				{
					using (Stream streamReceive = response.GetResponseStream())
					{
						StreamReader sr = new StreamReader(streamReceive, Encoding.UTF8);
						result = sr.ReadToEnd();
					}
				}
			}
			catch (WebException)
			{
				// Callers read empty as a failed login.
				result = string.Empty;
			}
			return result;
		}
	}
}
