/*
 * Sets up the page from its XAML, adds a back button only on iOS, places a banner in the root
 * grid, and passes each finished drag-and-drop reorder to the view model.
 */
using System.CodeDom.Compiler;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using DevExpress.XamarinForms.CollectionView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Settings.SettingsEventsStats
{
    public partial class SettingsEventsStatsPage
    {
        public SettingsEventsStatsPage()
        {
            InitializeComponent();

            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }

            LocateBanner(grdRoot, 1);
        }

        /// <summary>
        /// Runs once a dragged item is dropped; the command gets a null parameter, and the cast
        /// throws if BindingContext is not this view model.
        /// </summary>
        private void DXCollectionView_OnCompleteItemDragDrop(object sender, CompleteItemDragDropEventArgs e)
        {
            ((SettingsEventsStatsViewModel)BindingContext).ChangeOrderCommand.Execute(null);
        }
    }
}
