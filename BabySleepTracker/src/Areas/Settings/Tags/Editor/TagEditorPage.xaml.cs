/*
 * Builds the tag editor page from compiled XAML, then adds an iOS back button, places the banner
 * in the root grid and spaces the save button from the bottom.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Settings.Tags.Editor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TagEditorPage : PageWithBanner
    {
        public TagEditorPage()
        {
            // Must run first, because grdRoot and btnSave are used below and exist only after it.
            InitializeComponent();

            if (DeviceHelper.IsIos)
                this.CreateBackButton();

            LocateBanner(grdRoot, 2);
            btnSave.Margin = PageHelper.GetBottomButtonMargin(this);
        }

        /// <summary>
        /// nameof makes this evaluate to the text "TagKey".
        /// </summary>
        public static string TagKey => nameof(TagKey);
    }
}
