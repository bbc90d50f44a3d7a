/*
 * Builds the page for editing a future sleep: once the XAML loads, it adds a back button on iOS,
 * places the banner in the root grid and sets the action button's bottom margin.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Pages;

using XamarinForms.Core.Helpers;

namespace BabySleepTracker.Areas.Sleeps.FutureSleepEditor.Pages
{
    public partial class FutureSleepEditorPage : PageWithBanner
    {
        public FutureSleepEditorPage()
        {
            // Must run first, since it creates grdRoot and btnAction, which the later steps use.
            InitializeComponent();

            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }

            this.LocateBanner(grdRoot, 2);

            btnAction.Margin = PageHelper.GetBottomButtonMargin(this);
        }

        /// <summary>
        /// The key's value is its own name, "SleepToEditKey".
        /// </summary>
        public static string SleepToEditKey => nameof(SleepToEditKey);
    }
}
