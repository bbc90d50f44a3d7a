// Stand-in for XamarinForms.Core.Helpers.DeviceHelper (the maker's framework): picks a value by
// the platform that Xamarin.Forms runs on.
using Xamarin.Forms;

namespace XamarinForms.Core.Helpers;

public static class DeviceHelper
{
    /// <summary>
    /// Every platform other than iOS takes the android value.
    /// </summary>
    public static T OnPlatform<T>(T iOs, T android) => Device.RuntimePlatform == Device.iOS ? iOs : android;
}
