/*
 * Code-behind whose constructor builds the cell's view from its XAML markup.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Features.Norms.NormsList.Cells;

public partial class NormListCell : ContentView
{
    public NormListCell()
    {
        InitializeComponent();
    }
}
