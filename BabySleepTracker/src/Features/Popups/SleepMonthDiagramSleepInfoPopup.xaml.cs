/*
 * Builds a popup listing sleep or wake entries for one date. The constructor fills the header from
 * the passed texts and turns each entry into a row through GetInterval and GetDurationControl.
 * With more than one row, it appends a total line computed by SleepStatsCalculator over the same
 * entries. GetInterval shifts each entry's start and end by the DayCalculation preference before
 * formatting.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Helpers.Statistics;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Popups
{
    public partial class SleepMonthDiagramSleepInfoPopup
    {
        public SleepMonthDiagramSleepInfoPopup(
            string dateString,
            string sleepOrWakeText,
            IReadOnlyCollection<ISleepOrWake> sleepOrWakes)
        {
            InitializeComponent();

            // This must run after InitializeComponent, since the XAML-named ctrlContent only
            // exists once that call has returned.
            SetContentAppearance(ctrlContent);

            ctrlHeader.Text = sleepOrWakeText;
            ctrlHeader.Detail = dateString;

            // The intervals are gathered into a list so Count below is read without formatting the
            // entries again. Row order follows input order.
            var durations = GetInterval(sleepOrWakes);
            stkDurations.Children.AddRange(durations.Select(x => GetDurationControl(x.interval, x.duration)));

            // A single entry's row already shows its own duration, so the total line appears only
            // for two or more entries. Empty input gives neither rows nor a total.
            if (durations.Count > 1)
            {
                var label = new Label { LineBreakMode = LineBreakMode.NoWrap };
                label.Margin = new Thickness(0, 8, 0, 0);

                label.FormattedText = new FormattedString();
                label.FormattedText.Spans.Add(SpanFactory.Default(
                    LocalizedResources.Total + ": ",
                    FontSizes.Hint,
                    null,
                    null,
                    null));

                // The total is taken from SleepStatsCalculator over all entries, not summed from
                // the per-row DurationForStats values.
                var sleepDurationResult = SleepStatsCalculator.GetDuration(sleepOrWakes);
                label.FormattedText.Spans.Add(SpanFactory.Default(
                    StringManager.GetDurationString(sleepDurationResult, false),
                    FontSizes.Hint,
                    null,
                    null,
                    null));

                label.PrimaryTextColor();

                stkDurations.Children.Add(label);
            }
        }

        protected override LayoutOptions GetVerticalOptions() => LayoutOptions.Center;

        /// <summary>
        /// The interval goes in a bold primary span, and the duration follows in a secondary span
        /// after a space, both at hint size.
        /// </summary>
        static View GetDurationControl(string interval, string duration)
        {
            var label = new Label();
            label.FormattedText = new FormattedString();
            label.FormattedText.Spans.Add(SpanFactory.Primary(interval, FontSizes.Hint, FontAttributes.Bold));
            label.FormattedText.Spans.Add(SpanFactory.Secondary(" " + duration, FontSizes.Hint, null));
            return label;
        }

        static IReadOnlyCollection<(string interval, string duration)> GetInterval(
            IEnumerable<ISleepOrWake> sleepOrWakes)
        {
            var result = new List<(string interval, string duration)>();

            foreach (var sleepOrWake in sleepOrWakes)
            {
                var str = I18nHelper.Time(sleepOrWake.StartWithCorrection(AppPreferences.DayCalculation));
                if (sleepOrWake.End.HasValue)
                {
                    str += " - " + I18nHelper.Time(sleepOrWake.EndWithCorrection(AppPreferences.DayCalculation));
                }
                else
                {
                    // An entry without an End is still open, so its row shows the start time
                    // followed by " - *".
                    str += " - " + "*";
                }

                // The second element is the DurationForStats text wrapped in parentheses, which
                // GetDurationControl places after the interval.
                result.Add(
                    (str,
                        $"({StringManager.GetDurationString(sleepOrWake.DurationForStats(), false)})"));
            }

            return result;
        }
    }
}
