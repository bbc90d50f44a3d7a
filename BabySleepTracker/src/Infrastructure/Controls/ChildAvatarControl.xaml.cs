/*
 * Shows the selected child's initial in an avatar whose background and text colors follow the
 * light and dark app themes, and lets a tap switch the selected child. The child shown is always
 * read from InMemoryCache.Child. OnChildChanged repaints from it at construction, on either
 * child-selection message, and after a change made through a tap. A change writes the repository,
 * the cache and AppSettings.SelectedChildId, flags three pages for refresh, and then sends
 * messages.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Areas.Popups.Cell;
using BabySleepTracker.Areas.Popups.Common;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Data.Repositories.Children;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Messages.Children;
using BabySleepTracker.Models.Messages.Widget;
using BabySleepTracker.Resources;
using Xamarin.Core.Interfaces;
using Xamarin.Forms;
using XamarinForms.Core.Helpers;
using XamarinForms.Core.Infrastructure.Navigation;
using XamarinForms.Core.ViewModels;

// ReSharper disable InconsistentNaming
namespace BabySleepTracker.Infrastructure.Controls;

public partial class ChildAvatarControl
{
    /// <summary>
    /// Resolved once in the constructor and used by the tap handler to persist a new selection.
    /// </summary>
    private readonly IChildrenRepository _childrenRepository;

    public ChildAvatarControl()
    {
        InitializeComponent();

        _childrenRepository = DependencyContainer.Current.Resolve<IChildrenRepository>();
        // Paints from the cache before any message can arrive; it uses ctrlAvatar, so it must run
        // after InitializeComponent.
        OnChildChanged();

        GestureRecognizers.Add(new TapGestureRecognizer {Command = SelectChildCommand});

        EventAggregator.Subscribe<ChildSelectionFromListMessage>(this, OnChildChanged);
        EventAggregator.Subscribe<ChildSelectionFromAvatarMessage>(this, OnChildChanged);
    }

    /// <summary>
    /// Name must be non-empty because its first character is indexed directly. Each theme's text
    /// color comes from that theme's background: a background that ColorHelper judges dark gets
    /// PrimaryTextDark, otherwise PrimaryTextLight.
    /// </summary>
    private void OnChildChanged()
    {
        var child = InMemoryCache.Child;
        ctrlAvatar.Text = child.Name[0].ToString().ToUpper();

        var lightColor = Color.FromHex(child.Color);
        var darkColor = Color.FromHex(child.DarkColor);

        ctrlAvatar.SetAppThemeColor(Xamarin.CommunityToolkit.UI.Views.AvatarView.ColorProperty, lightColor, darkColor);

        var lightTextColor = ColorHelper.IsDark(lightColor) ? Colors.PrimaryTextDark : Colors.PrimaryTextLight;
        var darkTextColor = ColorHelper.IsDark(darkColor) ? Colors.PrimaryTextDark : Colors.PrimaryTextLight;

        ctrlAvatar.SetAppThemeColor(Xamarin.CommunityToolkit.UI.Views.AvatarView.TextColorProperty, lightTextColor, darkTextColor);
    }

    private ICommand SelectChildCommand => CommandHelper.Create(OnSelectChild);

    private async Task OnSelectChild()
    {
        var repo = DependencyContainer.Current.Resolve<IChildrenRepository>();
        var children = await Task.Run(() => repo.All());

        // With zero or one child there is nothing to choose, so the tap does nothing.
        if (children.Count > 1)
        {
            var popup = await PopupManager.ShowPopupAsync<ISelectable>(new SingleSelectionPopup(new SingleSelectionPopupConfig(LocalizedResources.Common_SelectChild)
                {
                    Items = children.Select(x => new ChildSelectableItem(x)
                        {
                            IsSelected = x.IsSelected
                        })
                        .ToArray(),
                    CellTemplate = new DataTemplate(typeof(ChildSelectableCell)),
                    WithConfirmation = false
                })
            );

            if (popup.IsConfirmed)
            {
                var selection = (ChildSelectableItem) popup.Result;
                // Picking the child that is already selected leaves everything unchanged.
                if (selection.Id != AppSettings.SelectedChildId)
                {
                    var selectedChild = children.First(x => x.DbId == selection.Id);

                    // The three writes run in this order on a background task; the cache must hold
                    // the new child before OnChildChanged below reads it.
                    await Task.Run(() =>
                        {
                            _childrenRepository.SetSelected(selectedChild.DbId);
                            InMemoryCache.Child = selectedChild;
                            AppSettings.SelectedChildId = selectedChild.DbId;
                        }
                    );

                    NavigationHelper.Add("SleepListPage", ViewModelBase.NeedRefreshDataKey);
                    NavigationHelper.Add("EventsListPage", ViewModelBase.NeedRefreshDataKey);
                    NavigationHelper.Add("SleepStatsPage", ViewModelBase.NeedRefreshDataKey);

                    OnChildChanged();

                    // Sent after the local repaint so other subscribers and the sleep widget pick
                    // up the new child.
                    EventAggregator.SendMessage(new ChildSelectionFromAvatarMessage());
                    EventAggregator.SendMessage(new UpdateSleepWidgetMessage());
                }
            }
        }
    }
}
