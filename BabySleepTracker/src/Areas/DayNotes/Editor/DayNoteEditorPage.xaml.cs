/*
 * Sets up the day-note editor page, adding an iOS-only back button, placing the banner and setting
 * the confirm button's bottom margin.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Pages;
using XamarinForms.Core.Helpers;

namespace BabySleepTracker.Areas.DayNotes.Editor;

public partial class DayNoteEditorPage : PageWithBanner
{
    public DayNoteEditorPage()
    {
        // Must run first, since it creates grdRoot and btnConfirm, which are used below.
        InitializeComponent();

        if (DeviceHelper.IsIos)
            this.CreateBackButton();

        LocateBanner(grdRoot, 1);
        btnConfirm.Margin = PageHelper.GetBottomButtonMargin(this);
    }

    public static string DayNoteKey => nameof(DayNoteKey);
}
