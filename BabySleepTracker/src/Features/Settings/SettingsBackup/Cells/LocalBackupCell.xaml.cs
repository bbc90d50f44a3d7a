/*
 * Code-behind for a backup list row whose labels, bindings and tap handling are all defined in its
 * XAML markup.
 */
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Settings.SettingsBackup.Cells
{
    public partial class LocalBackupCell : Xamarin.Forms.ContentView
    {
        public LocalBackupCell()
        {
            // Builds the markup's view tree; without it the row renders empty.
            InitializeComponent();
        }
    }
}
