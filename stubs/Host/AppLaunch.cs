/*
 * Stand-in for a new process: on a phone each launch starts with the app's static state empty.
 * The host can start the app several times in one process (the tests do), so before each start
 * it drops what an earlier launch left: the open database file and the repositories' static
 * caches, the selected day of the shared cache service and the popups still open.
 */
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Services;
using Rg.Plugins.Popup.Services;

namespace BabySleepTracker.Host;

public static class AppLaunch
{
    /// <summary>Call after the data folder is set and before the app is created.</summary>
    public static void Reset()
    {
        DependencyContainer.Current.Resolve<DbContextBase>()?.CloseConnection();
        ChildrenRepository.Cache = null;
        EventCategoryRepository.Cache = null;
        EventStatsRepository.Cache = null;
        SleepStatsRepository.Cache = null;
        PlaceRepository.Cache = null;
        TagRepository.Cache = null;
        if (DependencyContainer.Current.Resolve<ICacheService>() is { } cache)
        {
            cache.SelectedDate = NodaTimeHelper.Today;
        }

        foreach (var popup in PopupNavigation.Instance.PopupStack)
        {
            PopupNavigation.Instance.RemovePageAsync(popup, false);
        }
    }
}
