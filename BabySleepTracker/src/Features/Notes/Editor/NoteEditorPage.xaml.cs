/*
 * Builds the note editor page by loading its XAML layout, adding a back button on iOS only,
 * placing the banner in the root grid and setting the confirm button's bottom margin through a
 * page helper.
 */
using BabySleepTracker.Infrastructure.Controls.Buttons;
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Notes.Editor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoteEditorPage : PageWithBanner
    {
        public NoteEditorPage()
        {
            // This must run first, because grdRoot and btnConfirm are created by the XAML load
            // that the later lines use.
            InitializeComponent();

            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }

            LocateBanner(grdRoot, 1);

            btnConfirm.Margin = PageHelper.GetBottomButtonMargin(this);
        }

        /// <summary>
        /// Each read returns the same constant text.
        /// </summary>
        public static string NoteKey => "NoteKey";
    }
}
