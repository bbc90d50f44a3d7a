/*
 * Removes sleep places and works out which place a new sleep starts with. The default is kept in
 * SleepPlacesPreferences.DefaultSleepPlaceNew as "last", "empty" or a place sync ID.
 */
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Models.Db.Sleeps;

namespace BabySleepTracker.Infrastructure.Services
{
    public sealed class SleepPlaceFacade : ISleepPlaceFacade
    {
        private readonly ISleepRepository _sleepRepository;
        private readonly IPlaceRepository _placeRepository;

        public void RemovePlace(string syncId, string header)
        {
            // Both the place records and the place's use in sleeps are removed, so no sleep keeps
            // the deleted ID.
            _placeRepository.Delete(x => x.SyncId == syncId, true);

            _sleepRepository.ClearSleepPlace(syncId);

            // A default that named the removed place falls back to "empty", so new sleeps then get
            // no place.
            if (SleepPlacesPreferences.DefaultSleepPlaceNew == syncId)
            {
                SleepPlacesPreferences.DefaultSleepPlaceNew = "empty";
            }
        }

        public string GetDefaultSleepPlace()
        {
            var result = string.Empty;

            if (AppFeatures.WithPlaces)
            {
                // "last" reuses the cached child's most recent sleep place, "empty" gives an empty
                // string, and any other stored value is returned as the place ID itself; with
                // places off, the result is always empty.
                result = SleepPlacesPreferences.DefaultSleepPlaceNew switch
                {
                    "last" => _sleepRepository.GetLastSleepPlace(ChildrenRepository.Cache.SyncId),
                    "empty" => string.Empty,
                    _ => SleepPlacesPreferences.DefaultSleepPlaceNew
                };
            }

            return result;
        }

        public SleepPlaceFacade(IPlaceRepository placeRepository, ISleepRepository sleepRepository)
        {
            _placeRepository = placeRepository;
            _sleepRepository = sleepRepository;
        }
    }
}
