/*
 * Builds a popup from a config that shows a title and a list of selectable items, and wires its
 * cancel and confirm buttons to the base class's dismiss and confirm commands.
 */
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure.Controls.Popups;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Popups.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiSelectionPopup : PopupBaseWithResult<SelectableReadonlyCollection>
    {
        public MultiSelectionPopup(MultiSelectionPopupConfig config)
        {
            InitializeComponent();
            
            SetContentAppearance(ctrlContent);

            ctrlTitle.Text = config.Title;
            btnCancel.Command = DismissCommand;
            btnConfirm.Command = ConfirmCommand;

            // Casting throws unless InitializeComponent has left a MultiSelectionPopupViewModel as
            // BindingContext.
            var vm = (MultiSelectionPopupViewModel) BindingContext;
            vm.InitData(config);

            // InitData runs first, so Items is filled before the stack binds to it.
            BindableLayout.SetItemTemplate(stk, config.CellTemplate);
            BindableLayout.SetItemsSource(stk, vm.Items);
        }
    }
}
