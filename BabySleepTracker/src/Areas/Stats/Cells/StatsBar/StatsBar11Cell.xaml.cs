/*
 * Code-behind for the bar statistics card, whose layout and bindings come from its compiled XAML
 * markup.
 */
using System.Runtime.CompilerServices;
using BabySleepTracker.Areas.Stats.Cells.Base;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Stats.Cells.StatsBar
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsBar11Cell : StatsCellBase
    {
        /// <summary>
        /// InitializeComponent builds the child views and bindings declared in the markup; without
        /// it the card stays empty.
        /// </summary>
        public StatsBar11Cell() => InitializeComponent();
    }
}
