/*
 * Code-behind for a cell whose views come from compiled XAML, built on SelectorLayout.
 */
using BabySleepTracker.Infrastructure.Controls.Selectors;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Popups.Cell;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EventCategorySelectableCell : SelectorLayout
{
    public EventCategorySelectableCell()
    {
        // Creates the views declared in the XAML; named elements are null until this runs.
        InitializeComponent();
    }
}
