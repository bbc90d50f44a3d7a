/*
 * Keeps events-report options in Xamarin.Essentials Preferences under keys equal to the property
 * names: a period in days defaulting to 7, comment and gap flags defaulting to false and true, and
 * a string of ids.
 */
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Settings
{
    using Preferences = Xamarin.Essentials.Preferences;

    public static class EventsReportSettings
    {
        public static int EventsReportLastPeriodInDays
        {
            get => Preferences.Get(nameof(EventsReportLastPeriodInDays), 7);
            set => Preferences.Set(nameof(EventsReportLastPeriodInDays), value);
        }
        
        public static bool EventsReportWithComments
        {
            get => Preferences.Get(nameof(EventsReportWithComments), false);
            set => Preferences.Set(nameof(EventsReportWithComments), value);
        }
        
        public static bool EventsReportWithGaps
        {
            get => Preferences.Get(nameof(EventsReportWithGaps), true);
            set => Preferences.Set(nameof(EventsReportWithGaps), value);
        }

        /// <summary>
        /// The ids are kept as one unparsed string, so the reader must split and parse it in
        /// whatever format the writer used.
        /// </summary>
        public static string EventsReportEventStatsIds
        {
            get => Preferences.Get(nameof(EventsReportEventStatsIds), string.Empty);
            set => Preferences.Set(nameof(EventsReportEventStatsIds), value);
        }
    }
}
