/*
 * Code-behind for the event categories settings page: it sets up the banner and the bottom button,
 * and hands the end of a drag-and-drop reorder to the view model's command.
 */
using BabySleepTracker.Features.Popups.Cell;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using DevExpress.XamarinForms.CollectionView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Settings.SettingsEventsCategories
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsEventsCategoriesPage : PageWithBanner
    {
        #region Constructors

        public SettingsEventsCategoriesPage()
        {
            InitializeComponent();

            // The back button is created only on iOS.
            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }

            LocateBanner(grdRoot, 1);
            // Bottom button margin is computed from this page.
            btnAction.Margin = PageHelper.GetBottomButtonMargin(this);
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// A BindingContext of another type makes the cast throw; the command gets no parameter.
        /// </summary>
        private void DXCollectionView_OnCompleteItemDragDrop(object sender, CompleteItemDragDropEventArgs e)
        {
            ((SettingsEventsCategoriesViewModel)BindingContext).CompleteDragDropCommand.Execute(null);
        }

        #endregion
    }
}
