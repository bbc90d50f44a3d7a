/*
 * Builds the notes list page from its XAML layout, adds a back button only on iOS, places the
 * banner in the root grid and sets the bottom button's margin.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.DayNotes.List
{
    public partial class NotesListPage : PageWithBanner
    {
        public NotesListPage()
        {
            InitializeComponent();

            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }

            // grdRoot and btnAction exist only once InitializeComponent has run.
            LocateBanner(grdRoot, 1);

            btnAction.Margin = PageHelper.GetBottomButtonMargin(this);
        }
    }
}
