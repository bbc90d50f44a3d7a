/*
 * Wraps a planned sleep for display. It exposes the planned start, a night flag taken from the
 * start's time of day, and a "Rest:" label showing the time left until that start.
 */
using System;
using BabySleepTracker.Data.Models.Dto.Planning;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Sleeps.SleepList.ViewModels.Items
{
    public sealed class PlanningSleepCellItem : CellItemBase
    {
        /// <summary>
        /// Cache for TimeRest. It is built on first read and reused afterwards.
        /// </summary>
        private FormattedString _timeRest;

        public PlanningSleepCellItem(PlanningSleepDto innerItem)
        {
            InnerItem = innerItem;
        }

        public PlanningSleepDto InnerItem { get; }

        public DateTime Start => InnerItem.Start;

        public bool IsNight => Start.TimeOfDay.IsNightTime();

        public FormattedString TimeRest
        {
            get
            {
                // Because the result is cached, the label keeps the DurationTillStart value read
                // on first access and does not count down on later reads.
                if (_timeRest is null)
                {
                    _timeRest = new FormattedString();
                    _timeRest.Spans.Add(SpanBuilderFacade.CreateSecondarySpan(LocalizedResources.Rest + ": ", false));

                    var sleepDurationTillStartSpans = InnerItem.DurationTillStart.GetHoursAndMinutesFormattedString(FontHelper.PrimaryTextFontSize, FontHelper.SecondaryTextFontSize);
                    foreach (var span in sleepDurationTillStartSpans)
                    {
                        // The duration spans get theme-dependent primary colors, while the "Rest:"
                        // prefix keeps its secondary style.
                        span.SetAppThemeColor(Span.TextColorProperty, Colors.PrimaryTextLight, Colors.PrimaryTextDark);
                        
                        _timeRest.Spans.Add(span);
                    }
                }

                return _timeRest;
            }
        }

        /// <summary>
        /// Bottom spacing is 4 or 6, chosen by device idiom through DeviceHelper.OnIdiom.
        /// </summary>
        protected override int Bottom => DeviceHelper.OnIdiom(4, 6);
    }
}
