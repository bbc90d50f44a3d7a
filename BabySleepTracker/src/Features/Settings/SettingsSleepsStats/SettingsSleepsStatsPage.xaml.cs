/*
 * Code-behind for a settings page: builds the XAML layout, adds a back button on iOS, places the
 * banner, and reports finished drag-and-drop reorders to the view model.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using DevExpress.XamarinForms.CollectionView;

namespace BabySleepTracker.Features.Settings.SettingsSleepsStats
{
    public partial class SettingsSleepsStatsPage : PageWithBanner
    {
        public SettingsSleepsStatsPage()
        {
            InitializeComponent();

            // Back button (on IOS only)
            if (DeviceHelper.IsIos)
                this.CreateBackButton();

            // Runs after InitializeComponent so that grdRoot exists.
            LocateBanner(grdRoot, 1);
        }

        /// <summary>
        /// Runs once a drag-drop completes and executes the view model's ChangeOrderCommand with no
        /// parameter.
        /// </summary>
        private void DXCollectionView_OnCompleteItemDragDrop(object sender, CompleteItemDragDropEventArgs e)
        {
            (BindingContext as SettingsSleepStatsViewModel).ChangeOrderCommand.Execute(null);
        }
    }
}
