/*
 * Builds the note editor page from its XAML, then adds an iOS-only back button, places the banner
 * and sets the save button's bottom margin.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.DayNotes.Editor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoteEditorPage : PageWithBanner
    {
        public NoteEditorPage()
        {
            InitializeComponent();

            if (DeviceHelper.IsIos)
                this.CreateBackButton();

            // Row 1 is the empty Auto row between the scrolling form and the save button.
            LocateBanner(grdRoot, 1);
            btnConfirm.Margin = PageHelper.GetBottomButtonMargin(this);
        }

        public static string NoteKey => nameof(NoteKey);
    }
}
