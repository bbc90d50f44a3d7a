/*
 * Grid-based list cell whose layout comes from compiled XAML; its constructor only loads that
 * markup.
 */
using System.Collections.Generic;
using BabySleepTracker.Areas.Events.List.ViewModels.Items;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Events.List.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventWakeCell : Grid
    {
        public EventWakeCell()
        {
            // Loads the XAML-defined children and bindings into this grid.
            InitializeComponent();
        }
    }
}
