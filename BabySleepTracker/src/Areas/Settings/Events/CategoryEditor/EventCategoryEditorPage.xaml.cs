/*
 * Sets up the category editor page by loading its XAML, adding a back button on iOS only, placing
 * the banner in the root grid and lifting the save button above the bottom bar.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;
using BabySleepTracker.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Settings.Events.CategoryEditor
{
    [XamlFilePath( "Areas/Settings/Events/CategoryEditor/EventCategoryEditorPage.xaml" )]
    public partial class EventCategoryEditorPage : PageWithBanner
    {
        public EventCategoryEditorPage()
        {
            // This must run first, since it creates grdRoot and btnSave, which the later lines
            // use.
            InitializeComponent();

            if ( DeviceHelper.IsIos )
            {
                this.CreateBackButton();
            }

            LocateBanner( grdRoot, 2 );

            // Move the button up so it does not overlap with the bottom bar.
            btnSave.Margin = PageHelper.GetBottomButtonMargin( this );
        }

        /// <summary>
        /// Returns the same fixed string on every access; the string matches the property's own
        /// name.
        /// </summary>
        public static string CategoryKey => "CategoryKey";
    }
}
