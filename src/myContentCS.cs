/*
 * Bridges page scripts to the app: a WebView that registers an instance lets its JavaScript call
 * the exported methods. Each instance keeps the host context and the username given at
 * construction. LogOff and the login code of TiaoZhuan clear the app's shared preferences and open
 * MainActivity; GiftOff and the other codes open a screen with the username. GiftOff and each
 * matched TiaoZhuan code finish the host, which must be an Activity for the cast to succeed.
 */
using System;
using Android.App;
using Android.Content;
using Android.Webkit;
using Android.Widget;

namespace Daldalin.Bespeak
{
    //网页与安卓交互类
    public class myContentCs : Java.Lang.Object
    {
        private Context _Context;
        private WebView _Webview;
        /// <summary>
        /// Fixed at construction and forwarded to GiftExchange, myContent and IndexActivity.
        /// </summary>
        private string username;
       
        public myContentCs(Context context, WebView webviewMain, string username)
        {
            this._Context = context;
            this._Webview = webviewMain;
            this.username= username;
        }

        /// <summary>
        /// 退出登录，清空本地缓存，页面跳转到登录页面
        /// </summary>
        [Android.Webkit.JavascriptInterface]
        [Java.Interop.Export("LogOff")]
        public void LogOff()
        {
            //跳转到login页面。
            var intent = new Intent(_Context, typeof(MainActivity));
            ISharedPreferences perferences = _Context.GetSharedPreferences("Daldalin.Bespeak",  FileCreationMode.Private);
            ISharedPreferencesEditor editor = perferences.Edit();
            // Clear removes every key in the file, including the stored username that other
            // screens fall back on; Commit writes it synchronously before the next screen opens.
            editor.Clear();
            editor.Commit();

            _Context.StartActivity(intent);
        }

        /// <summary>
        /// 跳转到礼品兑换页面
        /// </summary>
        [Android.Webkit.JavascriptInterface]
        [Java.Interop.Export("GiftOff")]
        public void GiftOff()
        {
            var intent = new Intent(_Context, typeof(GiftExchange));
            intent.PutExtra("username", username);
            _Context.StartActivity(intent);
            Activity Context=(Activity)_Context;
            Context.Finish();
        }

        /// <summary>
        /// 根据代码跳转页面
        /// </summary>
        [Android.Webkit.JavascriptInterface]
        [Java.Interop.Export("TiaoZhuan")]
        public void TiaoZhuan(string Code)
        {
            //跳转到个人中心页面
            if (Code == "myContent")
            {
                // Codes match exactly and case-sensitively; the three checks are independent, and
                // a code matching none, such as Index, does nothing.
                var intent = new Intent(_Context, typeof(myContent));
                intent.PutExtra("username", username);
                _Context.StartActivity(intent);
                Activity Context = (Activity)_Context;
                Context.Finish();
            }
            //跳转首页
            if (Code == "index")
            {
                var intent = new Intent(_Context, typeof(IndexActivity));
                intent.PutExtra("username", username);
                _Context.StartActivity(intent);
                Activity Context = (Activity)_Context;
                Context.Finish();
            }
            //退出登录
            if (Code == "login")
            {
                ISharedPreferences perferences = _Context.GetSharedPreferences("Daldalin.Bespeak", FileCreationMode.Private);
                ISharedPreferencesEditor editor = perferences.Edit();
                editor.Clear();
                editor.Commit();

                //跳转到login页面。
                var intent = new Intent(_Context, typeof(MainActivity));
                // This branch finishes the host before starting MainActivity, the reverse order of
                // the other branches; the launch still uses the finishing context.
                Activity Context = (Activity)_Context;
                Context.Finish();
                _Context.StartActivity(intent);
            }
        }

    }
}
