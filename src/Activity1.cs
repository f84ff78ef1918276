/*
 * Hosts a local HTML page in a WebView and wires calls in both directions between page script and
 * C#. At startup it enables JavaScript and DOM storage, registers a bridge object under the name
 * AndroidFunction, and loads the asset page. Two buttons push script calls into the page by
 * loading javascript: URLs. The bridge's exported methods show toasts through the activity context
 * passed to it, and the nested client keeps link navigation inside the same WebView.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Java.Interop;

namespace Daldalin.Bespeak

{
    [Activity(Label = "JS Call Native", Icon = "@drawable/icon")]
    public class Activity1 : Activity
    {
        WebView webviewMain;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Main);

            //regist javasctip
            webviewMain = FindViewById<WebView>(Resource.Id.webviewMain);
            // Script must be enabled before the page loads, or none of the page's script runs,
            // including its calls into the bridge.
            webviewMain.Settings.JavaScriptEnabled = true;
            webviewMain.Settings.DomStorageEnabled = true;
            var javascriptInterface = new DemoJavascriptInterface1(this);
            // The page reaches the bridge through this global name, e.g.
            // window.AndroidFunction.ShowToast1('x'), so renaming it breaks those calls.
            webviewMain.AddJavascriptInterface(javascriptInterface, "AndroidFunction");
            webviewMain.SetWebViewClient(new CustWebViewClient());
            webviewMain.LoadUrl("file:///android_asset/demo.html");

            //invoke wave()
            Button btnHeart = FindViewById<Button>(Resource.Id.btn_heart);
            btnHeart.Click += (s, e) => {
                // A javascript: URL runs its snippet in the current page rather than navigating
                // away, so wave must already be defined by the loaded page.
                webviewMain.LoadUrl("javascript:wave()");

            };

            //invoke parsfun()
            Button btnParams = FindViewById<Button>(Resource.Id.btn_params);
            btnParams.Click += (s, e) =>{

                webviewMain.LoadUrl("javascript:parsfun('111')");

            };
        }
        #region 打开网页
        private class CustWebViewClient : WebViewClient
        {
            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                // Loading the URL here and returning true keeps clicked links inside this WebView.
                view.LoadUrl(url);
                return true;
            }
        #endregion 打开网页

        }



        /// <summary>
        /// 定义工具类：加入到WebView当作桥梁
        /// </summary>
        public class DemoJavascriptInterface1 : Java.Lang.Object
        {
            #region 名字必须和JavaScript中使用的相同：AndroidFunction
            Context _Context;

            public DemoJavascriptInterface1(Context context)
            {
                // Kept so the exported methods have a context for creating toasts.
                _Context = context;
            }

            /// <summary>
            /// 无参数的js函数。必须要增加特性[Export, JavascriptInterface]
            /// 在JavaSdcript中调用方法如：window.AndroidFunction.ShowToast()
            /// 注意：AndroidFunction名字必须和JavaSdcript中使用的相同
            /// </summary>
            [Export, JavascriptInterface]
            public void ShowToast()
            {
                Toast.MakeText(_Context, "JS调用了无参的C#方法", ToastLength.Long).Show();
            }
            #endregion 名字必须和JavaScript中使用的相同：AndroidFunction

            #region 带参数的JS方法
            /// <summary>
            /// 有参数的js函数
            /// 在JavaSdcript中调用方法如：window.AndroidFunction.ShowToast1('调用了有参方法')
            /// 注意：AndroidFunction名字必须和JavaSdcript中使用的相同
            /// </summary>
            /// <param name="toastString">传递的参数</param>
            [JavascriptInterface, Export]
            public void ShowToast1(string toastString)
            {
                // The text is shown exactly as the page script passes it.
                Toast.MakeText(_Context, toastString, ToastLength.Long).Show();
            }
        }
        #endregion 带参数的JS方法
    }
}
