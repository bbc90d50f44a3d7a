/*
 * Sets up the notes export page: after loading the XAML, it adds a back button only on iOS, places
 * the banner in grd and gives the action button the shared bottom-button margin.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;

namespace BabySleepTracker.Features.Notes.Export
{
    public partial class NoteExportPage : PageWithBanner
    {
        public NoteExportPage()
        {
            this.InitializeComponent();
            
            if (DeviceHelper.IsIos)
            {
                this.CreateBackButton();
            }
            
            this.LocateBanner(grd, 2);
            
            btnAction.Margin = PageHelper.GetBottomButtonMargin(this);
        }
    }
}
