/*
 * Builds the header grid from its compiled XAML, whose bindings expect an
 * EventListPhoneStatsHeaderItem as binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Events.EventList.Controls {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventListStatsHeaderCell : Grid {

        public EventListStatsHeaderCell() {
            // Creates the title and mode buttons; nothing from the XAML exists before this call.
            InitializeComponent();
        }
    }
}
