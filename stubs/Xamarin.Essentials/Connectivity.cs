// Stand-in for Xamarin.Essentials.Connectivity: the machine is taken as online; the host may set
// NetworkAccess, which raises ConnectivityChanged as the phone would.
namespace Xamarin.Essentials;

public enum NetworkAccess
{
    None,
    Internet
}

public sealed class ConnectivityChangedEventArgs : EventArgs
{
    public ConnectivityChangedEventArgs(NetworkAccess access) => NetworkAccess = access;

    public NetworkAccess NetworkAccess { get; }
}

public static class Connectivity
{
    private static NetworkAccess _networkAccess = NetworkAccess.Internet;

    public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

    public static NetworkAccess NetworkAccess
    {
        get => _networkAccess;
        set
        {
            if (_networkAccess == value)
                return;
            _networkAccess = value;
            ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(value));
        }
    }
}
