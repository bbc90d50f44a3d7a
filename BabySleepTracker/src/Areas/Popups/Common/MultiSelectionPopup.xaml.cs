/*
 * Builds a selection popup from its config. It sets the title and picks a vertical StackLayout or
 * a WrapLayout. It points the cancel and confirm buttons at the base dismiss and confirm commands,
 * then has the view model load the config and binds its items to the layout.
 */
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Layout = Xamarin.Forms.Layout;

namespace BabySleepTracker.Areas.Popups.Common;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MultiSelectionPopup
{
    public MultiSelectionPopup(MultiSelectionPopupConfig config)
    {
        InitializeComponent();
            
        SetContentAppearance(ctrlContent);
            
        ctrlTitle.Text = config.Title;

        Layout layout;
        if (config.IsVertical)
            layout = new StackLayout
            {
                Spacing = DeviceHelper.OnIdiom(8, 12)
            };
        else
            layout = new WrapLayout
            {
                Spacing = 4
            };
            
        btnCancel.Command = DismissCommand;
        btnConfirm.Command = ConfirmCommand;

        // A BindingContext of another type makes this cast throw.
        var viewModel = (MultiSelectionPopupViewModel) BindingContext;
        viewModel.InitData(config);
            
        BindableLayout.SetItemTemplate(layout, config.CellTemplate);
        ctrlScroll.Content = layout;
        // The item template is set before the items source, so cells are built from
        // config.CellTemplate.
        BindableLayout.SetItemsSource(layout, viewModel.Items);
    }

}
