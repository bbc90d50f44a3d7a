/*
 * Builds a popup for picking one item, filling its title, item template and reset area from the
 * config, then hands the same config to the view model that the markup creates.
 */
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Interfaces;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Popups.Common;

public partial class SingleSelectionPopup : Infrastructure.Controls.Popups.PopupBaseWithResult<ISelectable>
{
    public SingleSelectionPopup(SingleSelectionPopupConfig config)
    {
        this.InitializeComponent();

        SetContentAppearance(this.ctrlContent);

        this.ctrlTitle.Text = config.Title;

        BindableLayout.SetItemTemplate(ctrlList, config.CellTemplate);

        // The reset area is shown only when a null result is allowed.
        this.cnvReset.IsVisible = config.CanBeNull;

        // Relies on the markup's binding context being this view model type; any other type makes
        // the cast throw.
        SingleSelectionPopupViewModel vm = (SingleSelectionPopupViewModel)BindingContext;
        vm.Parent = this;

        vm.Init(config);
    }
}
