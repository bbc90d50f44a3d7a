/*
 * StackLayout whose children are built from its XAML by InitializeComponent on construction.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Reports.Controls.Tags
{
    public partial class TagsReportSleepCell : StackLayout
    {
        public TagsReportSleepCell()
        {
            InitializeComponent();
        }
    }
}
