/*
 * Base of every screen view model. A page forwards its appearing, disappearing and removal here
 * (see ShellContentPage), with the parameters that NavigationHelper holds for it. The busy state is
 * two bindable flags: InputTransparent blocks taps while work runs, IsAnimationVisible shows the
 * loading widget. Navigation goes through the Shell by route name.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using CommunityToolkit.Mvvm.ComponentModel;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.ViewModels;

public abstract class ViewModelBase : ObservableObject
{
    /// <summary>
    /// A page that finds this key among its navigation parameters reloads its data.
    /// </summary>
    public const string NeedRefreshDataKey = "NeedRefreshData";

    private bool _inputTransparent;
    private bool _isAnimationVisible;

    public bool InputTransparent
    {
        get => _inputTransparent;
        set => SetProperty(ref _inputTransparent, value);
    }

    public bool IsAnimationVisible
    {
        get => _isAnimationVisible;
        set => SetProperty(ref _isAnimationVisible, value);
    }

    /// <summary>
    /// Set by a view model once its first load has run.
    /// </summary>
    protected bool IsInitCompleted { get; set; }

    /// <summary>
    /// Side insets of the page content: 16 on phones, 32 on tablets in portrait, 48 in landscape.
    /// </summary>
    public virtual Thickness LeftRightPadding => new Thickness(DeviceHelper.IsPhone ? 16 : DeviceHelper.IsPortrait ? 32 : 48, 0);

    /// <summary>
    /// Bound to the back button that ContentPageExtensions.CreateBackButton makes.
    /// </summary>
    public ICommand CloseCommand => CommandHelper.Create(OnClose);

    public virtual Task OnAppearingAsync(IDictionary<string, object> navParameters) => Task.CompletedTask;

    public virtual void OnDisappearing()
    {
    }

    /// <summary>
    /// Called once when the page is removed from the navigation tree.
    /// </summary>
    public virtual void OnCleanup()
    {
    }

    protected virtual async void OnClose() => await Shell.Current.GoBack();

    protected void ShowAnimation()
    {
        InputTransparent = true;
        IsAnimationVisible = true;
    }

    protected void HideAnimation()
    {
        IsAnimationVisible = false;
        InputTransparent = false;
    }

    protected Task NavigateTo(string route) => Shell.Current.GoToAsync(route);

    /// <summary>
    /// Returns the value under key when it is of type T, otherwise defaultValue.
    /// </summary>
    protected static T ParseNavParameters<T>(IDictionary<string, object> navParameters, string key, T defaultValue = default) =>
        navParameters != null && navParameters.TryGetValue(key, out var value) && value is T result ? result : defaultValue;
}
