/*
 * Wraps a SleepDto as one row of the tags report. Its grouping keys, the start date and the
 * month-and-year text, are computed once in the constructor. The start, end and duration texts are
 * rebuilt as a new FormattedString on every read, with theme-dependent colors for light and dark
 * mode. IsFirstInGroup is the only settable member and is left for the code that builds the list.
 */
using System;
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Validation;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Db.Sleeps;
using BabySleepTracker.Models.Dto.Sleep;
using BabySleepTracker.Models.Extensions;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Reports.Controls.Tags
{
    public sealed class TagsReportSleepCellItem : CellItemBase
    {
        private readonly SleepDto _innerItem;

        public TagsReportSleepCellItem(SleepDto dto)
        {
            _innerItem = dto;
            // Date drops the time of day, giving a per-day key.
            StartDate = dto.Start.Date;
            // The format gives the full month name and a four-digit year in the current culture.
            MonthAndYear = dto.Start.ToString("MMMM yyyy");
            IsNight = dto.IsNight;
        }

        public DateTime StartDate { get; }

        /// <summary>
        /// The bold time comes first, then a smaller ", day month" span in the secondary colors for
        /// the light and dark themes.
        /// </summary>
        public FormattedString StartString => new FormattedString
        {
            Spans =
            {
                SpanFactory.Secondary(I18nHelper.Time(_innerItem.Start), FontSizes.Hint, FontAttributes.Bold),
                new Span {Text = $", {I18nHelper.DayMonthFull(_innerItem.Start.DateTime)}"}
                    .Font(FontSizes.Smallest)
                    .TextColor(Colors.SecondaryTextLight, Colors.SecondaryTextDark)
            }
        };

        public FormattedString EndString
        {
            get
            {
                var formattedString = new FormattedString();
                // A sleep that is still open has no End and shows the "--:--" placeholder instead.
                if (_innerItem.End.HasValue)
                {
                    var end = _innerItem.End.Value;
                    formattedString.Spans.Add(SpanFactory.Secondary(I18nHelper.Time(end), FontSizes.Hint,
                        FontAttributes.Bold));

                    formattedString.Spans.Add(
                        new Span {Text = $", {I18nHelper.DayMonthFull(end.DateTime)}"}
                            .Font(FontSizes.Smallest)
                            .TextColor(Colors.SecondaryTextLight, Colors.SecondaryTextDark));
                }
                else
                {
                    formattedString.Spans.Add(
                        SpanFactory.Secondary("--:--", FontSizes.Hint, FontAttributes.Bold));
                }

                return formattedString;
            }
        }

        public bool IsNight { get; }

        public FormattedString DurationFormattedText
        {
            get
            {
                var formattedString = new FormattedString();
                formattedString.Spans.Add(
                    SpanFactory.Secondary($"{StringManager.GetSleepTimeString(IsNight)}: ", FontSizes.Hint));

                var textColorLight = Colors.PrimaryTextLight;
                var textColorDark = Colors.PrimaryTextDark;

                // A duration that is not above zero shows the localized less-than-a-minute text
                // instead of duration spans.
                if (_innerItem.Duration().IsGreatThanZero())
                {
                    var spans = StringManager.GetDurationSpans(_innerItem.Duration(), FontSizes.Body,
                        FontSizes.Hint);
                    foreach (var span in spans)
                    {
                        // The duration spans are recolored to the primary text colors, which
                        // follow the app theme.
                        span.SetAppThemeColor(Span.TextColorProperty, textColorLight, textColorDark);
                    }

                    formattedString.Spans.AddRange(spans);
                }
                else
                {
                    formattedString.Spans.Add(new Span {Text = LocalizedResources.Common_Duration_LessMinute}
                        .Font(FontSizes.Hint)
                        .TextColor(textColorLight, textColorDark));
                }
                return formattedString;
            }
        }

        public string MonthAndYear { get; }

        /// <summary>
        /// Never set here, so it stays false unless the code building the list sets it.
        /// </summary>
        public bool IsFirstInGroup { get; set; }
    }
}
