/*
 * A base content page that passes page lifecycle events to a ViewModelBase bound as its
 * BindingContext. Appearing starts OnAppearingAsync with parameters stored under the page's type
 * name, disappearing calls OnDisappearing, and detaching from its parent calls OnCleanup. Tab view
 * models that are not active are skipped on appearing, so CustomTabbedPage decides which tab runs.
 */
using System;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using NavigationPage = Xamarin.Forms.NavigationPage;
using BabySleepTracker.Infrastructure.Navigation;

namespace BabySleepTracker.Infrastructure.Pages;

public abstract class ShellContentPage : ContentPage
{
    protected ShellContentPage()
    {
        this.On<iOS>().SetUseSafeArea(true);

        // An empty title hides the back-button text on pages pushed above this one.
        NavigationPage.SetBackButtonTitle(this, "");

        Shell.SetNavBarHasShadow(this, false);
    }

    protected override void OnAppearing()
    {
        if (BindingContext is ViewModelBase viewModelBase)
        {
            if (viewModelBase is TabbedViewModelBase tabbedViewModelBase && !tabbedViewModelBase.IsActive)
                return;

            try
            {
                var parameters = NavigationHelper.Get(GetType().Name);
                viewModelBase.OnAppearingAsync(parameters).FireAndForget();
            }
            catch (Exception)
            {
            }
        }

        base.OnAppearing();
    }

    protected override void OnDisappearing()
    {
        (BindingContext as ViewModelBase)?.OnDisappearing();
        base.OnDisappearing();
    }

    protected override void OnParentSet()
    {
        // A null Parent means the page was removed from the tree.
        if(Parent == null)
            (BindingContext as ViewModelBase)?.OnCleanup();

        base.OnParentSet();
    }
}
