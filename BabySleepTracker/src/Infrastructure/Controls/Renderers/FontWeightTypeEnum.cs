/*
 * Font weights available to renderers: regular, light and medium.
 */
namespace BabySleepTracker.Infrastructure.Controls.Renderers
{
    public enum FontWeightTypeEnum
    {
        Regular,
        Light,
        Medium
    }
}
