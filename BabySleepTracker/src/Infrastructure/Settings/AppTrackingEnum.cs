/*
 * App tracking authorization states: NotDetermined is 0, and Restricted, Denied and Authorized
 * follow as 1 to 3.
 */
namespace BabySleepTracker.Infrastructure.Settings;

public enum AppTrackingEnum
{
    NotDetermined = 0,

    Restricted,

    Denied,

    Authorized
}
