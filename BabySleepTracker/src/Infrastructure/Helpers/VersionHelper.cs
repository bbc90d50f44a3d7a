/*
 * Compares the phone's OS version with a major.minor version, e.g. Android 13 or iOS 14.4.
 */
using System;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Helpers;

public static class VersionHelper
{
    public static bool IsEqualOrGreater(int major, int minor = 0) =>
        DeviceInfo.Version >= new Version(major, minor);
}
