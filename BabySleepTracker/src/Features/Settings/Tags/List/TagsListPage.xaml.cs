/*
 * Code-behind for a tag list page: it places the banner, adds a back button on iOS, sets the
 * bottom button margin, and hands each finished drag-drop to the view model.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using DevExpress.XamarinForms.CollectionView;

using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Settings.Tags.List
{
    public partial class TagsListPage : PageWithBanner
    {
        public TagsListPage()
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
        /// Runs the view model's command with no parameter; the cast throws if BindingContext is
        /// not a TagsListViewModel.
        /// </summary>
        void DXCollectionView_OnCompleteItemDragDrop(object sender, CompleteItemDragDropEventArgs e)
        {
            ((TagsListViewModel)BindingContext).CompleteDragDropCommand.Execute(null);
        }
    }
}
