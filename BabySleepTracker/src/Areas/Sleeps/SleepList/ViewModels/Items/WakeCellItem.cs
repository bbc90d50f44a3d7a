/*
 * Represents an awake period in the sleep list, built from explicit dates or from a wake DTO that
 * also supplies the night flag. Its duration text is rebuilt as coloured spans on every read and
 * greyed when the period is past or future. Its top and bottom spacing depend on the device type
 * and on whether the row is first or last.
 */
using System;
using BabySleepTracker.Areas.Sleeps.SleepList.Models;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Resources;
using BabySleepTracker.Resources.Fonts;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Sleeps.SleepList.ViewModels.Items
{
    [System.Diagnostics.DebuggerDisplay("{Start} - {End} - {IsNight}")]
    public sealed class WakeCellItem : SleepOrWakeCellItemBase, IWake, ISleepOrWake
    {
        /// <summary>
        /// IsNight stays false here unless it is set later through its public setter.
        /// </summary>
        public WakeCellItem(DateTime startDate, DateTime? endDate)
        {
            Start = startDate;
            End = endDate;
        }

        public WakeCellItem(IWakeDto dto)
        {
            Start = dto.Start;
            End = dto.End;

            IsNight = dto.IsNight;
        }

        public override FormattedString DurationFormattedText
        {
            get
            {
                var formattedText = new FormattedString();

                // Light and dark variants are picked together so each span can follow the app
                // theme; rows that are neither past nor future use primary colours.
                var primaryTextColor = IsPast || IsFuture ? Resources.Colors.SecondaryTextLight : Resources.Colors.PrimaryTextLight;
                var primaryTextColorDark =  IsPast || IsFuture ? Resources.Colors.SecondaryTextDark : Resources.Colors.PrimaryTextDark;

                // Any positive duration, even thirty seconds (0.5 minutes), takes the
                // hours-and-minutes path; zero or negative shows the less-than-a-minute label.
                if (Duration.TotalMinutes > 0)
                {
                    var hoursMinutes = StringManager
                       .GetHoursAndMinutesFormattedString(Duration, FontHelper.SecondaryTextFontSize, FontHelper.SecondaryTextFontSize);

                    foreach (var span in hoursMinutes)
                    {
                        span.SetAppThemeColor(Span.TextColorProperty, primaryTextColor, primaryTextColorDark);
                    }

                    formattedText.Spans.AddRange(hoursMinutes);
                }
                else
                {
                    formattedText.Spans.Add(new Span().Text(LocalizedResources.Common_Duration_LessMinute)
                                                      .Font(size: FontHelper.SecondaryTextFontSize)
                                                      .TextColor(primaryTextColor, primaryTextColorDark));
                }

                return formattedText;
            }
        }

        protected override int Top
        {
            get
            {
                // Phone rows get 6 above when first and 3 otherwise; tablet rows use 10 and 5.
                var top = DeviceHelper.IsPhone ?
                          (IsFirst ? 6 : 3) :
                          (IsFirst ? 10 : 5);
                return top;
            }
        }

        protected override int Bottom
        {
            get
            {
                // Mirrors Top but is keyed on IsLast, so the last row gets the larger gap.
                var bottom = DeviceHelper.IsPhone
                    ? (IsLast ? 6 : 3)
                    : (IsLast ? 10 : 5);

                return bottom;
            }
        }
    }
}
