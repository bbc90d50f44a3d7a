/*
 * Platform, idiom and orientation checks built on Xamarin.Essentials device info, plus selectors
 * that pick a value or run an action by platform.
 */
using System;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Helpers;

public static class DeviceHelper
{
    public static bool IsIos => DeviceInfo.Platform == DevicePlatform.iOS;

    public static bool IsAndroid => DeviceInfo.Platform == DevicePlatform.Android;

    public static T OnPlatform<T>(T ios, T android)
    {
        // Every platform other than iOS takes the android branch.
        return IsIos ? ios : android;
    }

    public static void OnPlatform(Action iOs, Action android)
    {
        if (IsIos)
        {
            iOs();
        }
        else
        {
            android();
        }
    }

    public static T OnIdiom<T>(T phone, T tablet)
    {
        // Tablets and every other non-phone idiom get the tablet value.
        return IsPhone ? phone : tablet;
    }

    public static bool IsPhone => DeviceInfo.Idiom == DeviceIdiom.Phone;

    public static bool IsNotPhone => !IsPhone;

    public static bool IsPortrait => DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Portrait;
}
