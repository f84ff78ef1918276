/*
 * Login screen. On submit it checks that both fields are filled and posts them. On any non-empty
 * reply it stores that reply as the user name together with the current time, which the login
 * check later reads, then opens the home screen. Links lead to the password and registration
 * screens, and Back returns to the home screen.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content;
using System;
using System.Text;
using System.IO.IsolatedStorage;
using System.Security.Cryptography;
using Java.Util;
using Java.Text;
using Daldalin.Bespeak.net.tallatec.app;
namespace Daldalin.Bespeak
{
	[Activity(Label = "青禾回收", Icon = "@drawable/icon")]
	public class MainActivity : Activity
	{
		private TextView textView;
		private EditText userName;
		private EditText password;
		private Button btn_login;
		private string userNameValue;
		private string passwordValue;
		private TextView register;
		private Toast toast;
		private GetGPS CheckLogin;
		protected override void OnCreate(Bundle bundle)
		{
			base.RequestWindowFeature(WindowFeatures.NoTitle);
			base.OnCreate(bundle);
			this.SetContentView(Resource.Layout.Login);
			this.userName = base.FindViewById<EditText>(Resource.Id.userName);
			this.password = base.FindViewById<EditText>(Resource.Id.password);
			this.btn_login = base.FindViewById<Button>(Resource.Id.btn_login);
			this.register = base.FindViewById<TextView>(Resource.Id.register);
			this.textView = base.FindViewById<TextView>(Resource.Id.textView);
			// Finishes this screen, unlike the register link, which leaves it on the back stack.
			this.textView.Click += delegate(object sender, EventArgs e)
			{
				Intent intent = new Intent(this, typeof(Password));
				Finish();
				this.StartActivity(intent);
			};
			this.register.Click += delegate(object sender, EventArgs e)
			{
				Intent intent = new Intent(this, typeof(Register));
				this.StartActivity(intent);
			};
			this.btn_login.Click += delegate(object sender, EventArgs e)
			{
				this.CheckLogin = new GetGPS();
				this.userNameValue = this.userName.Text.ToString();
				this.passwordValue = this.password.Text.ToString();
				// Empty text is caught here before any network call; whitespace-only values pass
				// and are trimmed to empty by the request.
				if (string.IsNullOrEmpty(this.userNameValue) || string.IsNullOrEmpty(this.passwordValue))
				{
					this.toast = Toast.MakeText(this, "用户名或密码不能为空!", ToastLength.Long);
					this.toast.SetGravity(GravityFlags.Center, 0, 0);
					this.toast.Show();
				}
				else
				{
					ISharedPreferences settings = this.GetSharedPreferences("Daldalin.Bespeak", FileCreationMode.Private);
					loginPost login = new loginPost();
					string result = login.login(this.userNameValue, this.passwordValue);
					// Any non-empty body counts as success, and the body itself becomes the stored
					// user name.
					if (!string.IsNullOrEmpty(result))
					{
						SimpleDateFormat dateFormat = new SimpleDateFormat("yyyy-MM-dd HH:mm:ss");
						// Uses the same pattern the login check parses; Commit writes both keys
						// together and synchronously.
						string loginDate = dateFormat.Format(new Java.Util.Date());
						settings.Edit().PutString("username", result).PutString("logindate", loginDate).Commit();
						this.toast = Toast.MakeText(this, "登录成功", ToastLength.Short);
						this.toast.SetGravity(GravityFlags.Center, 0, 0);
						this.toast.Show();
						Intent intent = new Intent(this, typeof(IndexActivity));
						// Reads back the just-committed name, which equals the reply.
						this.userNameValue = settings.GetString("username", string.Empty);
						intent.PutExtra("username", this.userNameValue);
						Finish();
						this.StartActivity(intent);
					}
					else
					{
						this.toast = Toast.MakeText(this, "用户名或密码不正确!", ToastLength.Short);
						this.toast.SetGravity(GravityFlags.Center, 0, 0);
						this.toast.Show();
					}
				}
			};
		}
		public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
		{
			// Back opens the home screen, where an invalid login leaves only the order-placing
			// panel.
			if (keyCode == Keycode.Back && e.Action == KeyEventActions.Down)
			{
				Intent intent = new Intent(this, typeof(IndexActivity));
				Finish();
				this.StartActivity(intent);
				return true;
			}
			else
			{
				return base.OnKeyDown(keyCode, e);
			}
		}
	}
}
