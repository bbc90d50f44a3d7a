/*
 * Builds the page from its XAML, then on iOS adds a back button, places a banner in the root grid
 * and sets the action button's bottom margin.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Sleeps.FutureSleepEditor
{
    public partial class FutureSleepEditorPage
    {
        public static string SleepToEditKey => "SleepToEditKey";
        
        public FutureSleepEditorPage()
        {
            // This must run first, because it creates grdRoot and btnAction, which the lines below
            // use.
            InitializeComponent();
            
            if (DeviceHelper.IsIos)
                this.CreateBackButton();
                
            LocateBanner(grdRoot, 1);
            btnAction.Margin = PageHelper.GetBottomButtonMargin(this);
        }
    }
}
