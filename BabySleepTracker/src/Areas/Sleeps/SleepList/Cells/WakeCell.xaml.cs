/*
 * Backs a XAML-defined content view that adds no behavior beyond building its compiled markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Sleeps.SleepList.Cells
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class WakeCell : ContentView
  {
    public WakeCell()
    {
      InitializeComponent();
    }
  }
}
