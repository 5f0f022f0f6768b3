/*
 * Process-wide static settings for a measurement tolerance, a report title and footer, and a
 * title. Fields stay at 0 or null until assigned, and every caller shares the same values.
 */
namespace Support
{
	internal static class Measurements
	{
		public static double Tolerance;
	}

	internal static class ReportSettings
	{
		public static string ReportTitle;
		public static string ReportFooter;
	}

	internal static class TitleSettings
	{
		internal static string Title;
	}
}
