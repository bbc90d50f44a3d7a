/*
 * Defines a tappable stack-layout cell whose child views come from its paired XAML markup.
 */
namespace BabySleepTracker.Areas.Stats.Cells
{
    public partial class StatsMedianCell : XamarinForms.Core.Controls.Layouts.StackLayoutWithTap
    {
        public StatsMedianCell()
        {
            InitializeComponent();
        }
    }
}
