/*
 * Page code-behind that builds its XAML, adds an iOS back button, places the banner and sizes the
 * save button; the view model comes from XAML.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Settings.SettingsCommonEditor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommonEditorPage : PageWithBanner
    {
        public CommonEditorPage()
        {
            InitializeComponent();

            if (DeviceHelper.IsIos)
                this.CreateBackButton();

            // Row 2 is grdRoot's empty third row, below the save button.
            LocateBanner(grdRoot, 2);
            btnSave.Margin = PageHelper.GetBottomButtonMargin(this);
        }

        /// <summary>
        /// Each key's value equals its own name.
        /// </summary>
        public static string InnerItemKey => "InnerItemKey";

        public static string PageTitleKey => "PageTitleKey";

        public static string ItemsKey => "ItemsKey";

        public static string CallbackKey => "CallbackKey";
    }
}
