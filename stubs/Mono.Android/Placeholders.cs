// Stands in for the Android host: namespaces that the app only imports, one empty type each.
namespace Android.Runtime { public class JNIEnv { } }
namespace Android.Net.Http { public class AndroidHttpClient { } }
namespace Android.Text { public class TextUtils { } }
namespace Android.Util { public class Log { } }
