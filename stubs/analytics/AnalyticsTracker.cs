// Stand-in for the analytics tracker (analytics.AnalyticsTracker): a plain stand-in that sends
// nothing and counts the page views dispatched.
namespace analytics
{
	public static class AnalyticsTracker
	{
		public static int dispatched_;

		public static void DispatchPageView() { dispatched_++; }
	}
}
