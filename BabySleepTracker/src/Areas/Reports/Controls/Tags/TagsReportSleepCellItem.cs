/*
 * Wraps a SleepDto as a list cell for the tags report, exposing start and end as formatted text, a
 * duration label and grouping keys. The start date, month label and night flag are fixed at
 * construction, while the formatted strings are rebuilt from the wrapped DTO on every get. Each
 * time line pairs a bold secondary HH:mm span with a smaller day-and-month span coloured
 * separately for light and dark themes.
 */
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Infrastructure.Factories;
using System;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Resources;
using BabySleepTracker.Data.Infrastructure.Extensions;
using Xamarin.Forms;
using BabySleepTracker.Data.Models.Dto.Sleep;
using System.Collections.Generic;

namespace BabySleepTracker.Areas.Reports.Controls.Tags
{
    public sealed class TagsReportSleepCellItem : CellItemBase
    {
        private readonly SleepDto _innerItem;

        public TagsReportSleepCellItem(SleepDto dto)
        {
            _innerItem = dto;
            // Only the date part is kept, so sleeps starting on the same calendar day share this
            // value.
            StartDate = dto.StartTime.Date;
            // The month name is formatted with the current culture.
            MonthAndYear = dto.StartTime.ToString("MMMM yyyy");
            IsNight = dto.IsNight;
        }

        public DateTime StartDate { get; }

        public FormattedString StartString => new FormattedString { Spans = { SpanBuilderFacade.CreateBoldSecondarySpan(_innerItem.StartTime.ToString("HH:mm")), new Span { Text = $", {_innerItem.StartTime.ToString(DateFormats.dd_MMMM)}" }.Font(size: FontHelper.SmallestTextFontSize).TextColor(Colors.SecondaryTextLight, Colors.SecondaryTextDark) } };

        public FormattedString EndString
        {
            get
            {
                var result = new FormattedString();
                // A sleep with no end time shows a bold "--:--" placeholder with no date part.
                if (_innerItem.EndTime.HasValue)
                {
                    var end = _innerItem.EndTime.Value;
                    result.Spans.Add(SpanBuilderFacade.CreateBoldSecondarySpan(end.ToString("HH:mm")));
                    result.Spans.Add(new Span { Text = $", {end.ToString(DateFormats.dd_MMMM)}" }.Font(size: FontHelper.SmallestTextFontSize).TextColor(Colors.SecondaryTextLight, Colors.SecondaryTextDark));
                }
                else
                {
                    result.Spans.Add(SpanBuilderFacade.CreateBoldSecondarySpan("--:--"));
                }
                return result;
            }
        }

        public bool IsNight { get; }

        public FormattedString DurationFormattedText
        {
            get
            {
                var result = new FormattedString();
                // The leading label is chosen by IsNight and is followed by a colon.
                result.Spans.Add(SpanBuilderFacade.CreateSecondarySpan($"{StringManager.GetSleepTimeString(IsNight)}: ", false));
                Color lightColor = Colors.PrimaryTextLight;
                Color darkColor = Colors.PrimaryTextDark;
                // When the duration fails the greater-than-zero check, the less-than-a-minute text
                // is shown instead of hours and minutes.
                if (_innerItem.GetDuration().IsGreatThanZero())
                {
                    var spans = StringManager.GetHoursAndMinutesFormattedString(_innerItem.GetDuration(), FontHelper.PrimaryTextFontSize, FontHelper.SecondaryTextFontSize);
                    foreach (var span in spans)
                    {
                        // Each span from the helper is recoloured with the primary text colours
                        // for light and dark themes.
                        span.SetAppThemeColor(Span.TextColorProperty, lightColor, darkColor);
                    }

                    result.Spans.AddRange(spans);
                }
                else
                {
                    result.Spans.Add(new Span { Text = LocalizedResources.Common_Duration_LessMinute }.Font(size: FontHelper.SecondaryTextFontSize).TextColor(lightColor, darkColor));
                }
                return result;
            }
        }

        public string MonthAndYear { get; }

        /// <summary>
        /// Set by the caller that builds the list. Nothing in this class sets it, so it stays false
        /// unless assigned.
        /// </summary>
        public bool IsFirstInGroup { get; set; }
    }
}
