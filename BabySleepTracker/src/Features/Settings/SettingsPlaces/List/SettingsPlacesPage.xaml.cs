/*
 * Sets up the page after its XAML loads, adding a back button only on iOS, and passes each
 * finished drag-and-drop in the collection view to the bound view model's command.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using DevExpress.XamarinForms.CollectionView;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Settings.SettingsPlaces.List
{
    public partial class SettingsPlacesPage : PageWithBanner
    {
        public SettingsPlacesPage()
        {
            InitializeComponent();
            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }

            LocateBanner(grdRoot, 1);

            btnAction.Margin = PageHelper.GetBottomButtonMargin(this);
        }

        /// <summary>
        /// The cast throws unless BindingContext is a SettingsPlacesViewModel. The command runs
        /// with a null parameter, so the drop details in e are not passed on.
        /// </summary>
        private void DXCollectionView_OnCompleteItemDragDrop(object sender, CompleteItemDragDropEventArgs e)
        {
            ((SettingsPlacesViewModel) BindingContext).CompleteDragDropCommand.Execute(null);
        }
    }
}
