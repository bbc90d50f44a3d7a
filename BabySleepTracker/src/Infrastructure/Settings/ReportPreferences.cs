/*
 * Persists report state in Xamarin.Essentials Preferences under each property's own name: four
 * flags for the free chart and diagram kinds, all reading false until set, and the selected report
 * as an int that defaults to 0.
 */
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Settings
{
    using Preferences = Xamarin.Essentials.Preferences;

    public static class ReportPreferences
    {
        /// <summary>
        /// Each flag is independent; setting one does not touch the others, and nothing in this
        /// class resets them.
        /// </summary>
        public static bool Reports_IsFreeChartFired
        {
            get => Preferences.Get(nameof(Reports_IsFreeChartFired), false);
            set => Preferences.Set(nameof(Reports_IsFreeChartFired), value);
        }
        
        public static bool Reports_IsFreeDiagramFired
        {
            get => Preferences.Get(nameof(Reports_IsFreeDiagramFired), false);
            set => Preferences.Set(nameof(Reports_IsFreeDiagramFired), value);
        }

        public static bool Reports_IsFreeEventsDiagramFired
        {
            get => Preferences.Get(nameof(Reports_IsFreeEventsDiagramFired), false);
            set => Preferences.Set(nameof(Reports_IsFreeEventsDiagramFired), value);
        }

        public static bool Reports_IsFreeRelationsDiagramFired
        {
            get => Preferences.Get(nameof(Reports_IsFreeRelationsDiagramFired), false);
            set => Preferences.Set(nameof(Reports_IsFreeRelationsDiagramFired), value);
        }
        
        /// <summary>
        /// Stored as a plain int with no range check here, so an out-of-range value is returned
        /// exactly as written.
        /// </summary>
        public static int Reports_SelectedReport
        {
            get => Preferences.Get(nameof(Reports_SelectedReport), 0);
            set => Preferences.Set(nameof(Reports_SelectedReport), value);
        }
    }
}
