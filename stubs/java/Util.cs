// Stand-in for the Java-compatibility library's java.util.Locale: reads the current .NET culture.
using System.Globalization;

namespace java.util
{
	public class JLocale
	{
		private CultureInfo culture_;

		public static JLocale GetDefault() { return new JLocale() { culture_ = CultureInfo.CurrentCulture }; }

		/// <summary>Two-letter country code, empty for the invariant culture.</summary>
		public string GetCountry()
		{
			if (culture_.Name.Length == 0) return string.Empty;
			try { return new RegionInfo(culture_.Name).TwoLetterISORegionName; }
			catch (System.ArgumentException) { return string.Empty; }
		}
	}
}
