/*
 * Defines a selectable cell as a SelectorLayout subclass whose visual content comes from compiled
 * XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamarinForms.Core.Controls;
using XamarinForms.Core.Helpers;
using BabySleepTracker.Infrastructure.Controls.Borders;
using XamarinForms.Core.Controls.Layouts;
using BabySleepTracker.Infrastructure.Controls.Selectors;

namespace BabySleepTracker.Areas.Popups.Cell
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SleepTagSelectableCell : SelectorLayout
    {
        public SleepTagSelectableCell() : base()
        {
            // Builds the child elements declared in the XAML; without this call, the cell would
            // have none of its markup content.
            InitializeComponent();
        }
    }
}
