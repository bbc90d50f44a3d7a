/*
 * Sets up the backup settings page by loading its XAML layout, adding a back button on iOS only,
 * then placing the banner.
 */
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Pages;

namespace BabySleepTracker.Areas.Settings.Backup
{
  public partial class BackupSettingsPage : PageWithBanner
  {
    public BackupSettingsPage()
    {
      InitializeComponent();

      if (DeviceHelper.IsIos)
      {
        this.CreateBackButton();
      }

      // This runs after InitializeComponent, because grdRoot is created there.
      LocateBanner(grdRoot, 1);
    }
  }
}
