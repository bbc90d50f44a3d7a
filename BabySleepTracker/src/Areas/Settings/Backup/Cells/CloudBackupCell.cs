/*
 * A Xamarin.Forms view whose layout comes entirely from its paired XAML file; the code-behind only
 * loads that markup.
 */
namespace BabySleepTracker.Areas.Settings.Backup.Cells
{
    using BabySleepTracker.Areas.Settings.Backup.Items;
    using BabySleepTracker.Infrastructure.Build;
    using BabySleepTracker.Infrastructure.Controls;
    using BabySleepTracker.Infrastructure.Controls.Borders;
    using BabySleepTracker.Infrastructure.Helpers;


    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlFilePath("Areas/Settings/Backup/Cells/CloudBackupCell.xaml")]
    public partial class CloudBackupCell : ContentView
    {
        public CloudBackupCell()
        {
            // Builds the children declared in XAML; any named elements stay null until this call
            // runs.
            InitializeComponent();
        }
	}
}
