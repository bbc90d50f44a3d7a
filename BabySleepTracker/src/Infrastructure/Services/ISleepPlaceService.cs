/*
 * Removes a sleep place by id with a header string, and returns the default place id or null.
 */
using System.Threading.Tasks;

namespace BabySleepTracker.Infrastructure.Services
{
    public interface ISleepPlaceService
    {
        Task RemovePlaceAsync(int placeId, string header);

        int? GetDefaultSleepPlace();
    }
}
