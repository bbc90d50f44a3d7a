/*
 * Every time the page appears, it reports its screen name and runtime class name to the analytics
 * logger. Nothing is sent when no logger is registered. The constructor sets a light/dark
 * background and hides the Shell nav-bar shadow and the tab bar.
 */
using BabySleepTracker.Infrastructure.PlatformServices;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Pages;

public abstract class SleepTrackerPage : ShellContentPage
{
    protected override void OnAppearing()
    {
        DependencyService.Get<IFirebaseLogger>()?.TrackScreen(ScreenName, ScreenClass);

        base.OnAppearing();
    }

    /// <summary>
    /// Subclasses may override the reported name. The class part always stays the runtime type
    /// name.
    /// </summary>
    protected virtual string ScreenName => GetType().Name;
        
    private string ScreenClass => GetType().Name;
        
    protected SleepTrackerPage()
    {
        this.SetAppThemeColor(BackgroundColorProperty, Colors.PageLight, Colors.PageDark);
        Shell.SetNavBarHasShadow(this, false);
        Shell.SetTabBarIsVisible(this, false);
    }
}
