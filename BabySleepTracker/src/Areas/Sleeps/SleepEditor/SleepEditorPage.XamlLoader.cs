/*
 * Builds the page from its XAML markup at runtime, then fetches the root grid and save button by
 * name into fields.
 */
using BabySleepTracker.Infrastructure.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Sleeps.SleepEditor
{
    public partial class SleepEditorPage
    {
        private void __InitComponentRuntime()
        {
            Extensions.LoadFromXaml(this, typeof(SleepEditorPage));
            // Lookups must follow LoadFromXaml, because the named elements exist only after the
            // markup has been loaded.
            grdRoot = this.FindByName<Grid>("grdRoot");
            btnSave = this.FindByName<BottomButtonControl>("btnSave");
        }
    }
}
