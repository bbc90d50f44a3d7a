/*
 * Builds a popup that returns one ISelectable, configured entirely from a
 * SingleSelectionPopupConfig. The constructor fills the title and list template, wires cancel and
 * confirm to the base popup's commands, and passes the config on to the view model.
 */
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
 
namespace BabySleepTracker.Areas.Popups.Common
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class SingleSelectionPopup : PopupBaseWithResult<ISelectable>
    { 
        public SingleSelectionPopup(SingleSelectionPopupConfig config)
        {
            // This must run first, because the named controls used below are created here.
            InitializeComponent();

            this.SetContentAppearance(ctrlContent);
            
            ctrlTitle.Text = config.Title;
            BindableLayout.SetItemTemplate(ctrlList, config.CellTemplate);
            // The cancel and confirm bar shows only when the config asks for confirmation.
            grdBottom.IsVisible = config.WithConfirmation;

            btnCancel.Command = DismissCommand;
            btnConfirm.Command = ConfirmCommand;
            // The reset option appears only when an empty selection is allowed.
            cnvReset.IsVisible = config.CanBeNull;

            // The popup and config reach the view model only when the binding context has this
            // exact type.
            if (BindingContext is SingleSelectionPopupViewModel viewModel)
            {
                viewModel.Parent = this;
                viewModel.Init(config);
            }
        }
    } 
}
