/*
 * Code-behind of the time-range norm row, adding no logic to its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Norms.NormsEditor.Cells
{
  public partial class NormEditorInputTimeCell : Grid
  {
    public NormEditorInputTimeCell()
    {
      // Builds the markup's views; without it the grid stays empty.
      InitializeComponent();
    }
  }
}
