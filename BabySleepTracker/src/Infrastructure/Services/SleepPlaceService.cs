/*
 * Removes sleep places and picks the default place for new sleeps. Removal asks for confirmation
 * only when some sleep still references the place. It then deletes the place, clears that place
 * from sleeps, drops the cached place list and resets the default. The default resolves from a
 * stored setting and is null when the places feature is off.
 */
using System;
using System.Threading.Tasks;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Services
{
    public class SleepPlaceService : ISleepPlaceService
    {
        private readonly ISleepPlaceRepository _sleepPlaceRepository;
        private readonly ISleepRepository _sleepRepository;

        /// <summary>
        /// The header is put into the warning text. When no sleep uses the place, removal goes
        /// ahead without a popup.
        /// </summary>
        public async Task RemovePlaceAsync(int placeId, string header)
        {
            bool accept;
            var anyPlace = await Task.Run(() => _sleepRepository.Any(x => x.Place == placeId));
            if (anyPlace)
            {
                string text = string.Format(LocalizedResources.RemovePlaceError, header);
                accept = await PopupManager.ShowConfirmationAsync(
                    new ConfirmationPopupConfig(LocalizedResources.Warning, text)
                    {
                        AcceptText = LocalizedResources.Common_Remove,
                        CancelText = LocalizedResources.Cancel
                    });
            }
            else
            {
                accept = true;
            }

            if (accept)
            {
                // The repository work runs off the calling thread. Setting InMemoryCache.Places to
                // null means the list is reloaded without the deleted place.
                await Task.Run(() =>
                {
                    _sleepPlaceRepository.Delete(placeId);
                    _sleepRepository.ClearSleepPlace(placeId);
                    InMemoryCache.Places = null;
                    // Setting the default to -1 makes GetDefaultSleepPlace return null, not a
                    // stale id.
                    if (SleepPlacesSettings.DefaultSleepPlace == placeId)
                        SleepPlacesSettings.DefaultSleepPlace = -1;
                });
            }
        }

        public int? GetDefaultSleepPlace()
        {
            int? placeId = null;
            if (AppFeatureHelper.WithPlaces)
            {
                // A positive setting is a fixed place id. Zero means reuse the selected child's
                // last sleep place. Any negative value gives null.
                placeId = SleepPlacesSettings.DefaultSleepPlace switch
                {
                    > 0 => SleepPlacesSettings.DefaultSleepPlace,
                    0 => _sleepRepository.GetLastSleepPlace(AppSettings.SelectedChildId),
                    _ => null
                };
            }
            return placeId;
        }

        public SleepPlaceService(ISleepPlaceRepository sleepPlaceRepository, ISleepRepository sleepRepository)
        {
            _sleepPlaceRepository = sleepPlaceRepository;
            _sleepRepository = sleepRepository;
        }
    }
}
