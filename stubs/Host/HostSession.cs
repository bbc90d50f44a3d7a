/*
 * Stand-in for the phone running the app: starts the app on the host's main thread, sends
 * Appearing and Disappearing as pages come and go (as the page renderers do when a page is
 * attached to or removed from the screen), and acts for the user: tap, type, back. The console
 * front (Program) and the tests drive the app through this class.
 */
using System.Globalization;
using BabySleepTracker.Features.AppStartup.Loader;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Data.Repositories.DayNotes;
using BabySleepTracker.Infrastructure.Data.Repositories.Events;
using BabySleepTracker.Infrastructure.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Helpers;
using Plugin.LocalNotification.Platforms.Shared;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BabySleepTracker.Host;

public sealed class HostSession
{
    private readonly Func<Application> _createApp;
    private static bool _launchedBefore;
    private static HostSession _lastSession;
    private TimeSpan _skippedBeforeStart;
    private bool _restartAsked;
    private List<Page> _shown = new();

    public HostSession(Func<Application> createApp)
    {
        _createApp = createApp;
        Dispatcher = MainThreadDispatcher.Main;
    }

    public MainThreadDispatcher Dispatcher { get; }
    public Application App { get; private set; }
    public string DataDir { get; private set; }

    /// <summary>Exceptions that escaped the app's work on the main thread (a crash on a phone).</summary>
    public List<Exception> Errors { get; } = new();

    /// <summary>The local notifications that came while the app ran, oldest first.</summary>
    public List<NotificationRequest> Notifications { get; } = new();

    /// <summary>The longest a command waits for the app to settle.</summary>
    public TimeSpan Budget { get; set; } = TimeSpan.FromSeconds(30);

    /// <summary>The longest tap and type wait for their target to come on screen.</summary>
    public TimeSpan WaitBudget { get; set; } = TimeSpan.FromSeconds(10);

    /// <summary>How long nothing must happen for the app to count as settled.</summary>
    public TimeSpan Quiet { get; set; } = TimeSpan.FromMilliseconds(300);

    /// <summary>The texts the next prompts (DisplayPromptAsync) get, as if typed; with none queued a prompt is cancelled.</summary>
    public static Queue<string> PromptAnswers { get; } = new();

    private static IReadOnlyList<Page> Popups => PopupNavigation.Instance.PopupStack;

    /// <summary>The page in front: the top popup, else the innermost page shown.</summary>
    public Page CurrentPage => Popups.LastOrDefault() ?? (Root == null ? null : ScreenReader.PageChain(Root).Last());

    private Page Root => App?.MainPage?.Navigation.ModalStack.LastOrDefault() ?? App?.MainPage;

    /// <summary>Starts the app on a data folder (a new folder is a first launch) and waits until it settles.</summary>
    public void Start(string dataDir)
    {
        DataDir = Path.GetFullPath(dataDir);
        Directory.CreateDirectory(DataDir);
        Environment.SetEnvironmentVariable("BST_DATA_DIR", DataDir);
        Platform.DataDirectory = DataDir;
        if (_launchedBefore)
        {
            // The earlier launch's loader would otherwise finish into this launch.
            _lastSession?.WaitUntil(() => _lastSession.CurrentPage is not LoaderPage);
            ForgetLastLaunch();
        }

        _lastSession = this;

        _launchedBefore = true;
        _skippedBeforeStart = Dispatcher.Skipped;
        MainThread.Dispatcher = action =>
        {
            if (Dispatcher.IsMainThread)
            {
                action();
            }
            else
            {
                Dispatcher.Post(action);
            }
        };
        Dispatcher.OnError = exception =>
        {
            Errors.Add(exception);
            Console.Error.WriteLine($"error: {exception}");
        };
        Dispatcher.OnQueueDrained = SyncPages;
        OnMain(() =>
        {
            MessagingCenter.Unsubscribe<Page, Xamarin.Forms.Internals.PromptArguments>(PromptAnswers, "Xamarin.SendPrompt");
            MessagingCenter.Subscribe<Page, Xamarin.Forms.Internals.PromptArguments>(PromptAnswers, "Xamarin.SendPrompt",
                (_, prompt) => prompt.SetResult(PromptAnswers.TryDequeue(out var answer) ? answer : null));
            FormsPlatform.Init(Dispatcher, DataDir);
            // On the phone the activity restarts the app when asked (e.g. after a language change).
            EventAggregator.Subscribe<BabySleepTracker.Models.Common.EventAggregator.RestartAppMessage>(this, () => _restartAsked = true);
            App = _createApp();
            App.SendStart();
        });
        RunUntilIdle();
    }

    /// <summary>
    /// A phone starts each launch in a new process; here the process stays, so what the app keeps
    /// for the whole process is let go the way a restored backup lets it go: the database connection
    /// closes and the static caches empty, and the next use reads the new data folder.
    /// </summary>
    private static readonly List<DbContextBase> EarlierContexts = new();

    private static void ForgetLastLaunch()
    {
        // Every earlier launch's database context closes: a static field of the app may still hold one
        // (the event list strategies do), and it then opens the new data folder when it next reads.
        EarlierContexts.Add(DependencyContainer.Current.Resolve<DbContextBase>());
        EarlierContexts.ForEach(x => x.CloseConnection());
        // The service container and the log are made once per process; they go with it.
        const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
        typeof(DependencyContainer).GetField("_current", flags)!.SetValue(null, null);
        typeof(LogService).GetField("_current", flags)!.SetValue(null, null);
        Serilog.Log.CloseAndFlush();
        PlaceRepository.Cache = null;
        TagRepository.Cache = null;
        EventCategoryRepository.Cache = null;
        SleepStatsRepository.Cache = null;
        EventStatsRepository.Cache = null;
        ChildrenRepository.Cache = null;
        NoteRepository.DayStatusesCache = null;
        // The earlier launch's timer tasks and message recipients went with its process.
        ((System.Collections.IList)typeof(BabySleepTracker.Infrastructure.Helpers.AppTimerQueue)
            .GetField("_tasks", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            ?.GetValue(BabySleepTracker.App.TimerQueue))?.Clear();
        CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Reset();
    }

    /// <summary>The app goes to the background, as when the user leaves it.</summary>
    public void Stop()
    {
        OnMain(() => App?.SendSleep());
        RunUntilIdle();
    }

    /// <summary>
    /// Runs the app's queued work and due timers until it settles, then makes the restart that the
    /// app asked for: a new launch on the same data folder. False if the budget ran out.
    /// </summary>
    public bool RunUntilIdle()
    {
        var settled = Dispatcher.RunUntilIdle(Budget, Quiet);
        if (_restartAsked)
        {
            _restartAsked = false;
            Start(DataDir);
        }

        return settled;
    }

    /// <summary>Lets time pass on the dispatcher's clock (timers fire), then waits until the app settles.</summary>
    public void Advance(TimeSpan time)
    {
        Dispatcher.Advance(time);
        RunUntilIdle();
    }

    /// <summary>The screen as text: the page type and title, then one line per thing shown.</summary>
    public string Screen() => string.Join(Environment.NewLine, OnMain(Read).Lines);

    public void Tap(string text)
    {
        WaitUntil(() => FindTap(Read().Taps.Where(t => t.Tap != null), text) != null);
        OnMain(() =>
        {
            var screen = Read();
            var target = FindTap(screen.Taps.Where(t => t.Tap != null), text);
            if (target == null)
            {
                var what = FindTap(screen.Taps, text) != null ? "can't be tapped now" : "is not on screen";
                throw new InvalidOperationException($"'{text}' {what}:{Environment.NewLine}{string.Join(Environment.NewLine, screen.Lines)}");
            }

            target.Tap();
        });
        RunUntilIdle();
    }

    /// <summary>Types into the entry or editor (or sets the picker) named by its placeholder, title or label.</summary>
    public void Type(string field, string text)
    {
        WaitUntil(() => Find(Read().Fields, f => f.Name, field) != null);
        OnMain(() =>
        {
            var screen = Read();
            var input = Find(screen.Fields, f => f.Name, field)?.Input
                ?? throw new InvalidOperationException($"no field '{field}':{Environment.NewLine}{string.Join(Environment.NewLine, screen.Lines)}");
            Enter(input, text);
        });
        RunUntilIdle();
    }

    /// <summary>Waits, as a user does, up to WaitBudget for the screen to show what is asked (work off the main thread may still run).</summary>
    public bool WaitUntil(Func<bool> shown)
    {
        var until = DateTime.UtcNow + WaitBudget;
        while (!OnMain(shown) && DateTime.UtcNow < until)
        {
            Thread.Sleep(100);
            RunUntilIdle();
        }

        return OnMain(shown);
    }

    /// <summary>The phone's back button: closes the top popup, else the page handles it (navigation and Shell pop).</summary>
    public void Back()
    {
        OnMain(() =>
        {
            if (Popups.Count > 0)
            {
                // None of the app's popups handles the back button itself, so it closes the top one.
                PopupNavigation.Instance.PopAsync();
            }
            else if (App.MainPage.Navigation.ModalStack.LastOrDefault() is { } modal)
            {
                if (!modal.SendBackButtonPressed())
                {
                    App.MainPage.Navigation.PopModalAsync();
                }
            }
            else if (!App.MainPage.SendBackButtonPressed())
            {
                throw new InvalidOperationException("back would leave the app");
            }
        });
        RunUntilIdle();
    }

    /// <summary>Runs one console command and returns the screen after it (or what went wrong).</summary>
    public string Execute(string line)
    {
        var parts = line.Trim().Split(' ', 2);
        var argument = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        try
        {
            switch (parts[0])
            {
                case "tap":
                    Tap(argument);
                    break;
                case "type":
                    var split = argument.Split('=', 2);
                    Type(split[0].Trim(), split.Length > 1 ? split[1].Trim() : string.Empty);
                    break;
                case "back":
                    Back();
                    break;
                case "pick":
                    FilePicker.PendingPaths.Enqueue(Path.GetFullPath(argument));
                    return $"next file pick: {argument}";
                case "answer":
                    PromptAnswers.Enqueue(argument);
                    return $"next prompt answer: {argument}";
                case "wait":
                    Advance(TimeSpan.FromSeconds(double.Parse(argument, CultureInfo.InvariantCulture)));
                    break;
                case "":
                case "screen":
                    break;
                default:
                    return "commands: tap <text> | type <field> = <text> | back | pick <path> | answer <text> | wait <seconds> | screen | quit";
            }
        }
        catch (InvalidOperationException exception)
        {
            return exception.Message;
        }

        return Screen();
    }

    private ScreenReader Read() => ScreenReader.Read(App, Popups);

    private void OnMain(Action action) => OnMain<object>(() =>
    {
        action();
        return null;
    });

    private T OnMain<T>(Func<T> func) => Dispatcher.RunHere(func);

    /// <summary>
    /// Sends Disappearing to the pages that left the screen and Appearing to those that came
    /// (outer pages first), once per change, as the renderers do.
    /// </summary>
    private void SyncPages()
    {
        if (App?.MainPage == null)
        {
            return;
        }

        // The root page is on the platform now, as after the platform sets it: alerts and prompts
        // that it queued go out.
        App.MainPage.IsPlatformEnabled = true;
        var visible = ScreenReader.PageChain(Root).Concat(Popups.SelectMany(ScreenReader.PageChain)).ToList();
        var gone = _shown.Where(p => !visible.Contains(p)).Reverse().ToList();
        var come = visible.Where(p => !_shown.Contains(p)).ToList();
        _shown = visible;
        foreach (var page in gone)
        {
            Safely(page.SendDisappearing);
        }

        foreach (var page in come)
        {
            Safely(page.SendAppearing);
        }

        // The system shows a notification whose time has come while the app runs.
        ShowDueNotifications();
    }

    /// <summary>
    /// Shows the local notifications whose time has come on the phone's clock (the app's time plus
    /// what Advance moved on since this start), as the system does while the app runs.
    /// </summary>
    private void ShowDueNotifications()
    {
        if (LocalNotificationCenter.Current.GetPendingNotificationList().Result.Count == 0)
        {
            return;
        }

        foreach (var request in LocalNotificationCenter.Current.TakeDue(NodaTimeHelper.Now + Dispatcher.Skipped - _skippedBeforeStart))
        {
            Notifications.Add(request);
            Console.WriteLine($"notification: {request.Title}: {request.Description}");
        }
    }

    private void Safely(Action action)
    {
        try
        {
            action();
        }
        catch (Exception exception)
        {
            Dispatcher.OnError(exception);
        }
    }

    private static void Enter(Element input, string text)
    {
        switch (input)
        {
            case InputView view:
                view.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                view.Text = text;
                (view as Entry)?.SendCompleted();
                (view as Editor)?.SendCompleted();
                view.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                break;
            case Picker picker:
                var index = picker.Items.IndexOf(Find(picker.Items, i => i, text));
                picker.SelectedIndex = index >= 0 ? index : throw new InvalidOperationException($"'{text}' is not in the list");
                break;
            case DatePicker datePicker:
                datePicker.Date = DateTime.Parse(text, CultureInfo.InvariantCulture);
                break;
            case TimePicker timePicker:
                timePicker.Time = TimeSpan.Parse(text, CultureInfo.InvariantCulture);
                break;
        }
    }

    /// <summary>"text #n" is the n-th of the targets showing that same text; else as Find.</summary>
    private static TapTarget FindTap(IEnumerable<TapTarget> taps, string text)
    {
        var nth = System.Text.RegularExpressions.Regex.Match(text, @"^(.+) #(\d+)$");
        return nth.Success
            ? taps.Where(t => string.Equals(t.Text?.Trim(), nth.Groups[1].Value, StringComparison.OrdinalIgnoreCase))
                .ElementAtOrDefault(int.Parse(nth.Groups[2].Value, CultureInfo.InvariantCulture) - 1)
            : Find(taps, t => t.Text, text);
    }

    /// <summary>The first whose text is the one asked for (any case), else the first that contains it.</summary>
    private static T Find<T>(IEnumerable<T> items, Func<T, string> textOf, string text) where T : class
    {
        var list = items.Where(i => !string.IsNullOrEmpty(textOf(i))).ToList();
        return list.FirstOrDefault(i => string.Equals(textOf(i).Trim(), text, StringComparison.OrdinalIgnoreCase))
            ?? list.FirstOrDefault(i => textOf(i).Contains(text, StringComparison.OrdinalIgnoreCase));
    }
}
