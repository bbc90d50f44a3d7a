/*
 * Configures a tabbed container and, when the selected tab changes, flags only the current child's
 * view model as active. On Android it also starts that view model's appearing work with parameters
 * looked up by the page's type name. ShellContentPage.OnAppearing returns early for inactive tab
 * view models, so these flags decide which tab runs its appearing logic.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.ViewModels;
using BabySleepTracker.Infrastructure.Navigation;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace BabySleepTracker.Infrastructure.Pages;

public abstract class CustomTabbedPage : Xamarin.Forms.TabbedPage
{
    protected CustomTabbedPage()
    {
        Shell.SetNavBarHasShadow(this, false);

        On<iOS>().SetTranslucencyMode(TranslucencyMode.Opaque);

        On<Android>().SetIsSwipePagingEnabled(false);
        On<Android>().SetToolbarPlacement(ToolbarPlacement.Bottom);

        On<Android>().SetOffscreenPageLimit(1);
    }

    protected override void OnCurrentPageChanged()
    {
        // Works on a copy of Children, and skips any child that is not a ShellContentPage bound to
        // a TabbedViewModelBase.
        foreach (var child in Children.ToArray())
        {
            if ((child as ShellContentPage)?.BindingContext is TabbedViewModelBase viewModelBase)
            {
                viewModelBase.IsActive = child == CurrentPage;

                if (DeviceHelper.IsAndroid && viewModelBase.IsActive)
                {
                    try
                    {
                        var parameters = NavigationHelper.Get(child.GetType().Name);
                        viewModelBase.OnAppearingAsync(parameters).FireAndForget();
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }
        }

        base.OnCurrentPageChanged();
    }
}
