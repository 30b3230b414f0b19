// Stand-in for the Java-compatibility library's java.lang helpers: working replacements over the .NET base library.
using System;
using System.Threading;

namespace java.lang
{
	public static class JString
	{
		public static string ValueOf(int value) { return value.ToString(); }
	}

	public static class JInteger
	{
		/// <summary>
		/// Trims the text first, unlike Java's Integer.parseInt, which rejects leading or trailing
		/// spaces.
		/// </summary>
		public static int ParseInt(string s) { return int.Parse(s.Trim()); }
		public static string ToString(int value) { return value.ToString(); }
	}

	public static class JSystem
	{
		public static long CurrentTimeMillis() { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
	}

	public class JThread
	{
		private Thread thread_;

		public JThread(ThreadStart runnable)
		{
			thread_ = new Thread(runnable);
			thread_.IsBackground = true;
		}

		public void Start() { thread_.Start(); }
		public static void Sleep(long millis) { Thread.Sleep((int)millis); }
	}

	/// <summary>Java string operations on .NET strings.</summary>
	public static class StringEx
	{
		public static int Length(string s) { return s.Length; }
		public static string SubstringJ(string s, int begin) { return s.Substring(begin); }
	}
}
