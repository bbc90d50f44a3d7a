/*
 * Constructs the dates statistics cell, whose layout and bindings come entirely from its markup.
 */
using BabySleepTracker.Areas.Stats.ViewModels.Items;

using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Areas.Stats.Cells.StatsDates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsDates8Cell : StackLayout
    {
        public StatsDates8Cell()
        {
            // Builds the dates widget and separator line declared in the markup.
            InitializeComponent();
        }
    }
}
