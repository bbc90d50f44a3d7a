/*
 * The startup flow as a user walks it from a first launch: loader, onboarding, billing offer,
 * login (skipped), the day-calculation step and the child entry.
 */
using BabySleepTracker.Features.AppStartup.Onboarding;
using BabySleepTracker.Features.AppStartup.StartupChild;
using BabySleepTracker.Features.AppStartup.StartupBilling;
using BabySleepTracker.Features.AppStartup.StartupDayCalculation;
using BabySleepTracker.Features.AppStartup.StartupLogin;
using Xamarin.Forms;
using Xunit;

namespace BabySleepTracker.Tests;

public sealed class StartupTests : HostTestBase
{
    private T WaitFor<T>() where T : Page
    {
        for (var i = 0; i < 100 && Session.CurrentPage is not T; i++)
        {
            Thread.Sleep(100);
            Session.RunUntilIdle();
        }

        return Assert.IsType<T>(Session.CurrentPage);
    }

    [Fact]
    public void FirstLaunchWalksTheStartupSteps()
    {
        Start();
        WaitFor<OnboardingPage>();

        Session.Tap("Пропустить");
        WaitFor<StartupBillingPage>();

        Session.Tap("Пропустить");
        WaitFor<StartupLoginPage>();

        Session.Tap("Пропустить");
        WaitFor<StartupDayCalculationPage>();
        Session.Tap("Выбрать");
        WaitFor<StartupChildPage>();
        Session.Type("Имя", "Аня");
        Assert.Contains("Имя: \"Аня\"", Session.Screen());
    }
}
