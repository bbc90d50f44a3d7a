/*
 * Builds one day's column of a sleep diagram from a segments collection. The constructor stores
 * the data, fills the title, background band, sleep and event grids, and then makes a title tap
 * open a summary popup. The popup lists the day's sleeps, ordered by start, together with their
 * events.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BabySleepTracker.Features.Popups;
using BabySleepTracker.Features.Reports.ViewModels.Diagram;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Events;
using BabySleepTracker.Models.Dto.Sleep;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Reports.Controls.Diagrams.DaysDiagram
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DayDiagramDayWidget
    {
        private readonly SleepDayDiagramSegmentsCollection _dataSegments;
        private readonly int _count;

        public DayDiagramDayWidget(SleepDayDiagramSegmentsCollection dataSegments, int count)
        {
            InitializeComponent();
            _dataSegments = dataSegments;
            _count = count;
            // The fields must be set before this call, because drawing reads them.
            DrawDiagram();
            ctrlTitle.Command = CommandHelper.Create(OnShowDayPopup);
        }

        private async Task OnShowDayPopup()
        {
            // Parents that do not implement ISleep are dropped here.
            var sleepDtos = _dataSegments.Segments.OrderBy(x => x.Parent.Start).Select(x => x.Parent).OfType<ISleep>().ToArray();
            var events = _dataSegments.Segments
                .OrderBy(x => x.Parent.Start)
                .SelectMany(x => x.FullSegmentEvents)
                .OfType<IEvent>()
                .ToArray();

            // If the day has no sleeps and no events, a tap does nothing.
            if (sleepDtos.Any() || events.Any())
            {
                var popup = new SleepDiagramTotalInfoPopup(
                    _dataSegments.Date,
                    sleepDtos, events);
                await PopupNavigation.Instance.PushAsync(popup);
            }
        }

        private void DrawDiagram()
        {
            ctrlTitle.DayCount = _count;
            ctrlTitle.Date = _dataSegments.Date;
            ctrlTitle.DayColor = _dataSegments.DayColor;
            ctrlTitle.Build();

            grdLayout.Segments = GetLayoutSegments(_dataSegments.Date);

            grdData.DaySegments = _dataSegments.Segments;
            
            grdEvents.CurrentDate = _dataSegments.Date;
            grdEvents.Events = _dataSegments.Segments.SelectMany(x => x.SegmentEvents).ToArray();
        }

        private static System.Collections.Generic.IEnumerable<DiagramSegmentData> GetLayoutSegments(DateTime date)
        {
            var daySleepStart = date.Add(DayTimeHelper.DayTimeStart);
            var daySleepEnd = date.Add(DayTimeHelper.DayTimeEnd);

            // There are three contiguous bands: night from midnight to DayTimeStart, day up to
            // DayTimeEnd, and night again up to OtherConstant.DayEnd. Each is offset from the
            // given date.
            return new []{
                new DiagramSegmentData(DiagramSegmentTypeEnum.NightSleep, date.Date, daySleepStart),
                new DiagramSegmentData(DiagramSegmentTypeEnum.DaySleep, daySleepStart, daySleepEnd),
                new DiagramSegmentData(DiagramSegmentTypeEnum.NightSleep, daySleepEnd, date.Add(OtherConstant.DayEnd))
            };
        }
    }
}
