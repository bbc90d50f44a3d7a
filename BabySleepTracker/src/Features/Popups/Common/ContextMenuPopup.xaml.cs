/*
 * Shows a popup with an optional title that returns the chosen IContextMenuItem, passing its
 * config to the view model held in BindingContext.
 */
using BabySleepTracker.Features.Popups.Models;
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Models.Common;

namespace BabySleepTracker.Features.Popups.Common
{
    public partial class ContextMenuPopup : PopupBaseWithResult<IContextMenuItem>
    {
        #region Constructors

        public ContextMenuPopup(ContextMenuPopupConfig config)
        {
            InitializeComponent();
            SetContentAppearance(ctrlContent);

            // A null or empty title hides the title label.
            ctrlTitle.IsVisible = string.IsNullOrEmpty(config.Title) == false;
            ctrlTitle.Text = config.Title;

            // The cast throws unless BindingContext is already a ContextMenuPopupViewModel once
            // InitializeComponent has run.
            var viewModel = (ContextMenuPopupViewModel)BindingContext;
            viewModel.Parent = this;
            viewModel.Init(config);
        }
        #endregion
    }
}
