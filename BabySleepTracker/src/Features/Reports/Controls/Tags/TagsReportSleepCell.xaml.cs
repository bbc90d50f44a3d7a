/*
 * Builds the cell's XAML-declared views, whose bindings read from a TagsReportSleepCellItem.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Features.Reports.Controls.Tags;

public partial class TagsReportSleepCell : StackLayout
{
	public TagsReportSleepCell()
	{
		InitializeComponent();
	}
}
