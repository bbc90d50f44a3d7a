/*
 * Builds a popup listing a set of sleep or wake periods under a header made from the passed label
 * and date text. The constructor turns each period into an interval-and-duration text pair through
 * GetInterval. GetDurationControl renders each pair as a two-span label, and the labels are
 * stacked in input order. When there are two or more periods, a Total line is appended; its
 * duration is computed by NewStatsCalculator over the whole collection, not read from the row
 * strings. The popup is centred vertically.
 */
using BabySleepTracker.Infrastructure.Controls.Popups;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Helpers.Statistics;
using BabySleepTracker.Models;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Popups
{
    public partial class SleepMonthDiagramSleepInfoPopup : PopupBase
    {
        public SleepMonthDiagramSleepInfoPopup(string dateString, string sleepOrWakeText, IReadOnlyCollection<ISleepOrWakeDto> sleepOrWakes)
        {
            InitializeComponent();
            // Must run after InitializeComponent, because that call loads the XAML and creates
            // ctrlContent, ctrlHeader and stkDurations.
            SetContentAppearance(ctrlContent);

            ctrlHeader.Text = sleepOrWakeText;
            ctrlHeader.Detail = dateString;

            // Kept as a list so that Count below can be read without enumerating sleepOrWakes a
            // second time.
            var intervals = GetInterval(sleepOrWakes);
            stkDurations.Children.AddRange(intervals.Select(x => GetDurationControl(x.Item1, x.Item2)));

            // A single period gets only its own row. For example, two naps produce two rows
            // followed by one Total label.
            if(intervals.Count > 1)
            {
                var ctrlTotalLabel = new Label
                {
                    LineBreakMode = LineBreakMode.NoWrap,
                    Margin = new Thickness(0d, 8d, 0d, 0d),
                    FormattedText = new FormattedString
                    {
                        Spans =
                        {
                            new Span().Text($"{LocalizedResources.Total}: ").Font(fontSize: FontHelper.SecondaryTextFontSize, fontAttributes: FontAttributes.None),
                            new Span().Text(StringManager.GetHoursAndMinutesNominativeString(NewStatsCalculator.GetDuration(sleepOrWakes)))
                                .Font(fontSize: FontHelper.SecondaryTextFontSize, fontAttributes: FontAttributes.None),
                        }
                    }
                };
                // Colours the whole label with the primary text colour, because these spans set no
                // colour of their own, unlike the row spans.
                ctrlTotalLabel.PrimaryTextColor();

                stkDurations.Children.Add(ctrlTotalLabel);
            }
        }

        /// <summary>
        /// Overrides PopupBase's vertical placement so the popup sits in the centre.
        /// </summary>
        protected override LayoutOptions GetVerticalOptions()
            => LayoutOptions.Center;

        /// <summary>
        /// The interval is shown in bold primary text and the duration follows after a space in
        /// secondary text. Each span is given both a light and a dark colour.
        /// </summary>
        private static View GetDurationControl(string interval, string duration)
        {
            var result = new Label
            {
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span().Text(interval)
                            .Font(fontSize: FontHelper.SecondaryTextFontSize, fontAttributes: FontAttributes.Bold)
                            .TextColor(Colors.PrimaryTextLight, Colors.PrimaryTextDark),
                        new Span().Text($" {duration}")
                            .Font(fontSize: FontHelper.SecondaryTextFontSize, fontAttributes: FontAttributes.None)
                            .TextColor(Colors.SecondaryTextLight, Colors.SecondaryTextDark),
                    }
                }
            };

            return result;
        }

        /// <summary>
        /// Returns one (interval, duration) pair per period, in input order. For example, a sleep
        /// from 13:05 to 14:35 yields "13:05 - 14:35" together with its Duration as an
        /// hours-and-minutes string in parentheses.
        /// </summary>
        private static IReadOnlyCollection<(string, string)> GetInterval(IEnumerable<ISleepOrWakeDto> sleepOrWakes)
        {
            var result = new List<(string, string)>();

            foreach(var item in sleepOrWakes)
            {
                // Uses the corrected start time, formatted on a 24-hour clock.
                var interval = item.StartWithCorrection.ToString("HH:mm");
                if(!item.WithoutEnd)
                {
                    interval += $" - {item.EndWithCorrection:HH:mm}";
                }
                else
                {
                    // A period with no end shows an asterisk in place of the end time, while its
                    // duration still comes from item.Duration.
                    interval += $" - *";
                }
                result.Add((interval, $"({StringManager.GetHoursAndMinutesNominativeString(item.Duration)})"));
            }

            return result;
        }
    }
}
