using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Settings
{
    public static class RatioDiagramSettings
    {
        public static bool RatioDiagramRemoveEmptyDays
        {
            get => Preferences.Get(nameof(RatioDiagramRemoveEmptyDays), false);
            set => Preferences.Set(nameof(RatioDiagramRemoveEmptyDays), value);
        }
    }
}
