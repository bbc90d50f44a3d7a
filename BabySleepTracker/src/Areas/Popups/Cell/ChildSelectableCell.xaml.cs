/*
 * Code-behind for a cell view, defined in XAML and derived from SelectorLayout, whose markup is
 * compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using BabySleepTracker.Infrastructure.Controls.Selectors;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Areas.Popups.Cell
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChildSelectableCell : SelectorLayout
    {
        public ChildSelectableCell()
        {
            // Builds the elements declared in the paired XAML; none of them exist until this runs.
            InitializeComponent();
        }
    }
}
