/*
 * Shows an interstitial ad for the given ad unit and returns nothing.
 */
namespace BabySleepTracker.Infrastructure.Interfaces;

public interface IAdvInterstitial
{
    void Show(string adUnit);
}
