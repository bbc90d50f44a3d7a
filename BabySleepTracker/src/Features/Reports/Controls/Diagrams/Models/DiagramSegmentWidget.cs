/*
 * Colours a tappable segment of the sleep diagram by its type for light and dark themes, and on
 * tap opens SleepDiagramInfoPopup for the segment's Parent.
 */
using BabySleepTracker.Features.Popups;
using BabySleepTracker.Features.Reports.ViewModels.Diagram;
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Resources;
using Rg.Plugins.Popup.Services;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Reports.Controls.Diagrams.Models
{
    public sealed class DiagramSegmentWidget : BorderWithTap
    {
        private DiagramSegmentData _segmentData;

        public DiagramSegmentWidget(DiagramSegmentData segmentData)
        {
            _segmentData = segmentData;

            // Segment types other than night sleep, day sleep and wake, such as None, are drawn
            // transparent.
            var (light, dark) = segmentData.SegmentType switch
            {
                DiagramSegmentTypeEnum.NightSleep => (Colors.NightLight, Colors.NightDark),
                DiagramSegmentTypeEnum.DaySleep => (Colors.DayLight, Colors.DayDark),
                DiagramSegmentTypeEnum.Wake => (Colors.InputLight, Colors.InputDark),
                _ => (Color.Transparent, Color.Transparent)
            };

            this.SetAppThemeColor(NormalColorProperty, light, dark);
            Command = CommandHelper.Create(OnTapCommand);
        }

        private async Task OnTapCommand()
        {
            if (_segmentData is null)
            {
                return;
            }

            // Events go to the popup only when the sleep-events preference is on, the segment is
            // not from the hour diagram and it has events; otherwise the popup receives null.
            IEvent[] segmentEvents = null;
            if (EventPreferences.ShowSleepEvents && !_segmentData.IsHoursDiagram && _segmentData.FullSegmentEvents.Any())
            {
                // OfType keeps only the IEvent items of FullSegmentEvents and drops any other
                // entries.
                segmentEvents = _segmentData.FullSegmentEvents.OfType<IEvent>().ToArray();
            }

            var popup = new SleepDiagramInfoPopup(_segmentData.Parent, segmentEvents);
            // The command awaits the push onto the shared PopupNavigation stack.
            await PopupNavigation.Instance.PushAsync(popup);
        }
    }
}
