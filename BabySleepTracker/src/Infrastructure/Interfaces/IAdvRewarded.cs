/*
 * Shows a rewarded ad for an ad unit id and returns a bool asynchronously.
 */
using System.Threading.Tasks;

namespace BabySleepTracker.Infrastructure.Interfaces;

public interface IAdvRewarded
{
    Task<bool> ShowAsync(string adUnitId);
}
