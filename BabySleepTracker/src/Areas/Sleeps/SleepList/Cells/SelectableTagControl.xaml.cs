/*
 * A tag control whose layout comes from XAML compiled at build time; it adds no behavior beyond
 * InputBorderWithTap.
 */
using BabySleepTracker.Areas.Sleeps.SleepList.ViewModels.Items;
using BabySleepTracker.Infrastructure.Controls.Borders;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Sleeps.SleepList.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectableTagControl : InputBorderWithTap
    {
        public SelectableTagControl()
        {
            // Without this call, the elements declared in the XAML are never built.
            InitializeComponent();
        }
    }
}
