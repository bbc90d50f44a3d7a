/*
 * Theme choice, numbered from zero with Light first and Auto last.
 */
namespace BabySleepTracker.Models.Enums
{
    public enum ThemeEnum
    {
        Light = 0,
        Dark,
        Manual,
        Auto
    }
}
