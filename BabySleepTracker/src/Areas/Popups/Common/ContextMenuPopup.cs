/*
 * Builds a context-menu popup that yields an IContextMenuItem: it loads the XAML, styles the
 * content area, shows the config's title, then links the view model to this popup and passes it
 * the config.
 */
using BabySleepTracker.Areas.Popups.Cell;
using BabySleepTracker.Areas.Popups.Models;
using BabySleepTracker.Infrastructure.Controls.Dialogs.BottomSheets;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Popups.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContextMenuPopup : PopupBaseWithResult<IContextMenuItem>
    {
        #region Constructors

        public ContextMenuPopup(ContextMenuPopupConfig config)
        {
            InitializeComponent();

            SetContentAppearance(ctrlContent);

            ctrlTitle.Text = config.Title;

            // The binding context must already be a ContextMenuPopupViewModel from the XAML, or
            // this cast throws.
            var vm = (ContextMenuPopupViewModel)BindingContext;
            vm.Parent = this;
            vm.Init(config);
        }

        #endregion Constructors
    }
}
