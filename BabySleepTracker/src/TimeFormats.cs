/*
 * Supplies interned format strings for clock times and for TimeSpans with an escaped colon.
 */
namespace BabySleepTracker;

public static class TimeFormats
{
	public static string HH_mm => string.Intern("HH:mm");

	public static string HHmmTimeSpan => string.Intern("hh\\:mm");
}
