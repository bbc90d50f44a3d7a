/*
 * Base for tests that use the app as a user would, through the host (the phone stand-in): each
 * test gets a new data folder, so that Start() is a first launch. These tests run one at a time,
 * since Xamarin.Forms keeps the running application and its platform in static state.
 */
using BabySleepTracker.Features.AppStartup.Loader;
using BabySleepTracker.Features.AppStartup.Onboarding;
using BabySleepTracker.Features.AppStartup.StartupBilling;
using BabySleepTracker.Features.AppStartup.StartupChild;
using BabySleepTracker.Features.AppStartup.StartupDayCalculation;
using BabySleepTracker.Features.AppStartup.StartupLogin;
using BabySleepTracker.Host;
using Xamarin.Forms;
using Xunit;

namespace BabySleepTracker.Tests;

[CollectionDefinition(Name, DisableParallelization = true)]
public sealed class HostCollection
{
    public const string Name = "host";
}

[Collection(HostCollection.Name)]
public abstract class HostTestBase : IDisposable
{
    protected HostTestBase()
    {
        DataDir = Path.Combine(Path.GetTempPath(), "bst-tests", Guid.NewGuid().ToString("N"));
        Session = Program.CreateSession();
    }

    protected HostSession Session { get; }

    protected string DataDir { get; }

    /// <summary>Starts the app on this test's data folder and waits until it settles.</summary>
    protected void Start() => Session.Start(DataDir);

    /// <summary>Waits until the page in front is a T (the app may still work off the main thread).</summary>
    protected T WaitFor<T>() where T : Page
    {
        Session.WaitUntil(() => Session.CurrentPage is T);
        return Assert.IsType<T>(Session.CurrentPage);
    }

    /// <summary>The startup pages that StartWithChild walked, in order.</summary>
    protected List<Type> StartupSteps { get; } = new();

    /// <summary>
    /// A first launch walked as a user does: onboarding, billing offer and login skipped, the
    /// day calculation chosen, a child entered and saved; the main shell is then on screen.
    /// </summary>
    protected void StartWithChild(string name = "Аня", string birthday = "2026-06-01")
    {
        Start();
        while (Session.WaitUntil(() => Session.CurrentPage is OnboardingPage or StartupBillingPage or StartupLoginPage
                   or StartupDayCalculationPage or StartupChildPage))
        {
            var page = Session.CurrentPage;
            StartupSteps.Add(page.GetType());
            switch (page)
            {
                case StartupDayCalculationPage:
                    Session.Tap("Выбрать");
                    break;
                case StartupChildPage:
                    Session.Type("Имя", name);
                    Session.Type("Дата рождения", birthday);
                    Session.Tap("Сохранить");
                    Session.WaitUntil(() => Session.App.MainPage is Shell);
                    return;
                default:
                    Session.Tap("Пропустить");
                    break;
            }

            Session.WaitUntil(() => Session.CurrentPage != page);
        }
    }

    public void Dispose()
    {
        if (Session.App != null)
        {
            // A loader still at work would finish into the next test's data folder.
            Session.WaitUntil(() => Session.CurrentPage is not LoaderPage);
            Session.Stop();
        }

        try
        {
            Directory.Delete(DataDir, true);
        }
        catch (IOException)
        {
            // A file the app still holds open stays behind in the temp folder.
        }
    }
}
