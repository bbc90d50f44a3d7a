// Stand-in for Xamarin.Essentials' DeviceInfo, DeviceDisplay and AppInfo: the host plays the
// Android phone head, so the platform is Android, the idiom phone, the display portrait.
using System.Reflection;

namespace Xamarin.Essentials;

public static class DeviceInfo
{
    public static DevicePlatform Platform { get; set; } = DevicePlatform.Android;

    public static DeviceIdiom Idiom { get; set; } = DeviceIdiom.Phone;

    public static string Manufacturer => "Host";

    public static string Model => Environment.MachineName;

    /// <summary>The Android version the host reports; settable for a test of an older phone.</summary>
    public static Version Version { get; set; } = new(13, 0);

    public static string VersionString => Version.ToString();
}

public sealed class DevicePlatform
{
    public static readonly DevicePlatform Android = new("Android");
    public static readonly DevicePlatform iOS = new("iOS");

    private readonly string _name;

    private DevicePlatform(string name) => _name = name;

    public override string ToString() => _name;
}

public sealed class DeviceIdiom
{
    public static readonly DeviceIdiom Phone = new("Phone");

    private readonly string _name;

    private DeviceIdiom(string name) => _name = name;

    public override string ToString() => _name;
}

public enum DisplayOrientation
{
    Unknown,
    Portrait,
    Landscape
}

public readonly struct DisplayInfo
{
    public DisplayInfo(DisplayOrientation orientation) => Orientation = orientation;

    public DisplayOrientation Orientation { get; }
}

public sealed class DisplayInfoChangedEventArgs : EventArgs
{
    public DisplayInfoChangedEventArgs(DisplayInfo displayInfo) => DisplayInfo = displayInfo;

    public DisplayInfo DisplayInfo { get; }
}

public static class DeviceDisplay
{
    public static DisplayInfo MainDisplayInfo { get; set; } = new(DisplayOrientation.Portrait);
}

public static class AppInfo
{
    /// <summary>The version of the program that the host starts (the entry assembly), unless set.</summary>
    public static string VersionString { get; set; } =
        (Assembly.GetEntryAssembly()?.GetName().Version ?? new Version(1, 0, 0)).ToString(3);

    /// <summary>There is no settings screen of the system here: nothing opens.</summary>
    public static void ShowSettingsUI()
    {
    }
}
