// Stand-in for Plugin.LocalNotification's Android options: kept with the request, shown nowhere.
namespace Plugin.LocalNotification.Platforms.Shared.AndroidOption;

public enum AndroidPriority
{
    Default,
    High
}

public sealed class AndroidIcon
{
    public AndroidIcon(string resourceName) => ResourceName = resourceName;

    public string ResourceName { get; }
}

public sealed class AndroidOptions
{
    public string ChannelId { get; set; }

    public AndroidIcon IconSmallName { get; set; }

    public AndroidPriority Priority { get; set; }
}
