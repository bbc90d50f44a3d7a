/*
 * Code-behind that loads the XAML layout for an empty-day report cell.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Features.Reports.Controls.SleepWakeRelation;

public partial class RelationDiagramEmptyCell : StackLayout
{
	public RelationDiagramEmptyCell()
	{
		InitializeComponent();
	}
}
