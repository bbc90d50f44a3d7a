/*
 * Code-behind for the event list row; its constructor only builds the layout declared in XAML.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Events.EventList.Cells
{
    public partial class EventCell : ContentView
    {
        public EventCell()
        {
            InitializeComponent();
        }
    }
}
