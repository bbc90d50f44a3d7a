/*
 * Stand-in for the Android platform layer of Xamarin.Forms (what Forms.Init does on a phone):
 * the platform services Forms calls, the screen's device info, the system styles and the ticker
 * that drives animations. Everything runs on the host's main-thread dispatcher.
 */
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace BabySleepTracker.Host;

public static class FormsPlatform
{
    /// <summary>Sets up Forms for the host; call once per process before any page is created.</summary>
    public static void Init(MainThreadDispatcher dispatcher, string storageFolder)
    {
        Device.PlatformServices = new PlatformServices(dispatcher, storageFolder);
        Device.Info = new PhoneDeviceInfo();
        Device.SetIdiom(TargetIdiom.Phone);
        Device.SetFlags(Array.Empty<string>());
        Device.SetFlowDirection(FlowDirection.LeftToRight);
        Ticker.SetDefault(null);
        DependencyService.Register<ISystemResourcesProvider, SystemResources>();
    }

    /// <summary>The web addresses the app asked the phone to open, in order.</summary>
    public static List<Uri> OpenedUris { get; } = new();

    /// <summary>Set when the app asks to quit.</summary>
    public static bool QuitRequested { get; set; }

    private sealed class PlatformServices : IPlatformServices
    {
        private static readonly HttpClient Http = new();
        private readonly MainThreadDispatcher _dispatcher;
        private readonly string _storageFolder;

        public PlatformServices(MainThreadDispatcher dispatcher, string storageFolder)
        {
            _dispatcher = dispatcher;
            _storageFolder = storageFolder;
        }

        public bool IsInvokeRequired => !_dispatcher.IsMainThread;

        /// <summary>
        /// Always Light in this stub; on Android, Forms reports the system's dark or light mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => _dispatcher.Post(action);

        public Ticker CreateTicker() => new DispatcherTicker(_dispatcher);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) =>
            Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

        // Android's sizes in scaled pixels.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small => 14,
            NamedSize.Medium => 17,
            NamedSize.Large => 22,
            NamedSize.Body => 16,
            NamedSize.Caption => 12,
            NamedSize.Header => 96,
            NamedSize.Title => 24,
            NamedSize.Subtitle => 16,
            _ => 14
        };

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
            Http.GetStreamAsync(uri, cancellationToken);

        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStorage(_storageFolder);

        /// <summary>
        /// Only records the address here; the Android platform starts an activity to open it.
        /// </summary>
        public void OpenUriAction(Uri uri) => OpenedUris.Add(uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback) => _dispatcher.StartTimer(interval, callback);

        public void QuitApplication() => QuitRequested = true;

        /// <summary>A rough text measure: nothing is drawn, but layouts get plausible sizes.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Estimates size from text length alone (0.55 of the font size per character, 1.3 of
            // it per line, 8 of padding, 24 minimum width), where the Android platform measures
            // the native view; a 10-character label at size 14 gets width 85 and height 26.2.
            var text = view switch { Label l => l.Text, Button b => b.Text, InputView i => i.Text, _ => null } ?? string.Empty;
            var fontSize = view is IFontElement font && font.FontSize > 0 ? font.FontSize : 14;
            var width = Math.Min(text.Length * fontSize * 0.55 + 8, double.IsInfinity(widthConstraint) ? double.MaxValue : widthConstraint);
            var lines = width > 0 ? Math.Max(1, Math.Ceiling(text.Length * fontSize * 0.55 / width)) : 1;
            return new SizeRequest(new Size(Math.Max(width, 24), lines * fontSize * 1.3 + 8));
        }
    }

    /// <summary>A 360x780 phone at three pixels per point.</summary>
    private sealed class PhoneDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// Fixed sizes here; the Android platform reads them from the device's display.
        /// </summary>
        public override Size PixelScreenSize => new(1080, 2340);
        public override Size ScaledScreenSize => new(360, 780);
        public override double ScalingFactor => 3;
    }

    /// <summary>Drives Forms animations from the dispatcher; with nothing to draw they end at once.</summary>
    private sealed class DispatcherTicker : Ticker
    {
        private readonly MainThreadDispatcher _dispatcher;
        private bool _enabled;

        public DispatcherTicker(MainThreadDispatcher dispatcher) => _dispatcher = dispatcher;

        public override bool SystemEnabled => false;

        protected override void EnableTimer()
        {
            if (_enabled)
            {
                return;
            }

            _enabled = true;
            _dispatcher.StartTimer(TimeSpan.FromMilliseconds(16), () =>
            {
                if (_enabled)
                {
                    SendSignals();
                }

                return _enabled;
            });
        }

        protected override void DisableTimer() => _enabled = false;
    }

    /// <summary>The styles that Device.Styles names, at Android's sizes.</summary>
    private sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary
        {
            [Device.Styles.TitleStyleKey] = LabelStyle(24),
            [Device.Styles.SubtitleStyleKey] = LabelStyle(16),
            [Device.Styles.BodyStyleKey] = LabelStyle(14),
            [Device.Styles.ListItemTextStyleKey] = LabelStyle(16),
            [Device.Styles.ListItemDetailTextStyleKey] = LabelStyle(14),
            [Device.Styles.CaptionStyleKey] = LabelStyle(12)
        };

        private static Style LabelStyle(double fontSize) => new(typeof(Label))
        {
            Setters = { new Setter { Property = Label.FontSizeProperty, Value = fontSize } }
        };
    }

    /// <summary>Application storage (Forms keeps Application.Properties there) in one folder.</summary>
    private sealed class FolderStorage : IIsolatedStorageFile
    {
        private readonly string _root;

        public FolderStorage(string root) => _root = root;

        private string Full(string path) => Path.Combine(_root, path);

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Full(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) =>
            Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) =>
            OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            Directory.CreateDirectory(_root);
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }
}
