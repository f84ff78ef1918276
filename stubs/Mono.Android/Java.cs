// Stands in for the Java runtime that the Android host binds: Java.Lang.Object, Java.Interop.Export,
// and Java.Text.SimpleDateFormat / Java.Util.Date doing real formatting and parsing in local time.
using System.Globalization;

namespace Java.Lang
{
	public class Object { }
}

namespace Java.Interop
{
	[AttributeUsage(AttributeTargets.Method)]
	public class ExportAttribute : System.Attribute
	{
		public ExportAttribute() { }
		public ExportAttribute(string name) { Name = name; }
		public string Name { get; }
	}
}

namespace Java.Util
{
	public class Date : Java.Lang.Object
	{
		// The device's clock, which a test may set.
		public static Func<DateTimeOffset> Clock = () => DateTimeOffset.Now;
		public Date() : this(Clock().ToUnixTimeMilliseconds()) { }
		public Date(long time) { Time = time; }
		// Milliseconds since 1970-01-01 UTC.
		public long Time { get; }
	}
}

namespace Java.Text
{
	// The patterns that the app uses (yyyy MM dd HH hh mm ss) mean the same in Java and .NET.
	public class SimpleDateFormat : Java.Lang.Object
	{
		readonly string pattern;
		public SimpleDateFormat(string pattern) { this.pattern = pattern; }

		public string Format(Java.Util.Date date) =>
			DateTimeOffset.FromUnixTimeMilliseconds(date.Time).ToLocalTime().ToString(pattern, CultureInfo.InvariantCulture);

		/// <summary>
		/// Strict, throwing FormatException; Java parses leniently by default and throws
		/// ParseException.
		/// </summary>
		public Java.Util.Date Parse(string source) =>
			new Java.Util.Date(new DateTimeOffset(DateTime.ParseExact(source, pattern, CultureInfo.InvariantCulture)).ToUnixTimeMilliseconds());
	}
}
