/*
 * Sets up the ratio diagram settings page: after loading its markup, it adds a back button on iOS
 * only, then places a banner in the root grid.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Areas.Settings.Views.Reports;

public partial class RatioDiagramSettingsPage
{
    public RatioDiagramSettingsPage()
    {
        this.InitializeComponent();
        if (DeviceHelper.IsIos)
        {
            this.CreateBackButton();
        }
    
        this.LocateBanner(this.grdRoot, 1);
    }
}
