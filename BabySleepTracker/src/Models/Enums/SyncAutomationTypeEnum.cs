/*
 * Whether the data sync runs only on demand (zero) or also on its own.
 */
namespace BabySleepTracker.Models.Enums
{
    public enum SyncAutomationTypeEnum
    {
        Manual = 0,
        Auto
    }
}
