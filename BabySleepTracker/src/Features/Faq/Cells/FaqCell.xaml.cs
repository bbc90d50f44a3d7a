/*
 * Builds the cell's XAML-compiled layout, whose bindings read a FaqCellItem context.
 */
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Faq.Cells;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FaqCell
{
	public FaqCell()
	{
		InitializeComponent();
	}
}
