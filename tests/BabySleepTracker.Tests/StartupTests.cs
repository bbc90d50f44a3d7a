/*
 * The startup flow as a user walks it from a first launch: loader, onboarding, billing offer,
 * login (skipped), the day-calculation step and the child entry, then the main shell's tabs.
 */
using BabySleepTracker.Features;
using BabySleepTracker.Features.AppStartup.Onboarding;
using BabySleepTracker.Features.AppStartup.StartupBilling;
using BabySleepTracker.Features.AppStartup.StartupChild;
using BabySleepTracker.Features.AppStartup.StartupDayCalculation;
using BabySleepTracker.Features.AppStartup.StartupLogin;
using BabySleepTracker.Features.Events.EventList;
using BabySleepTracker.Features.Menu;
using BabySleepTracker.Features.Sleeps.SleepList.Pages;
using BabySleepTracker.Features.Stats.Views;
using Xunit;

namespace BabySleepTracker.Tests;

public sealed class StartupTests : HostTestBase
{
    [Fact]
    public void FirstLaunchWalksTheStartupStepsToTheMainShell()
    {
        StartWithChild();
        Assert.Equal(new[]
        {
            typeof(OnboardingPage), typeof(StartupBillingPage), typeof(StartupLoginPage),
            typeof(StartupDayCalculationPage), typeof(StartupChildPage),
        }, StartupSteps);

        Assert.IsType<AppShell>(Session.App.MainPage);
        Assert.IsType<SleepListPage>(Session.CurrentPage);
        Session.Tap("События");
        WaitFor<EventListPage>();
        Session.Tap("Статистика");
        WaitFor<SleepStatsPage>();
        Session.Tap("Навигация");
        WaitFor<MenuPage>();
        Assert.Contains("Аня", Session.Screen());
        Session.Tap("Сны");
        WaitFor<SleepListPage>();
        Assert.Empty(Session.Errors);
    }
}
