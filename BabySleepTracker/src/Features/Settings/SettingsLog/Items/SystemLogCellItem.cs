/*
 * Turns one raw log entry into a coloured, formatted row. The line is split on spaces into date,
 * time, offset, level tag and message. The time is cut to seconds and bolded, and the message goes
 * on the next line. The level tag sets the flags that choose error or warning colours for every
 * span, while InnerItem keeps the original text for sharing.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Settings.SettingsLog.Items
{
    public sealed class SystemLogCellItem : CellItemBase
    {
        public SystemLogCellItem(string textLine)
        {
            InnerItem = textLine;

            var spans = new List<Span>();

            var parts = textLine.Split(" ", System.StringSplitOptions.RemoveEmptyEntries);

            // 1 part. The date and time is: 2023-04-22 09:42:44.104 +08:00

            if (parts.Any())
            {
                // 2 part. Time
                var partDate = parts.ElementAtOrDefault(1);

                // For a time like 09:42:44.104 the first 8 characters give 09:42:44; a time of 8
                // characters or fewer adds no span.
                if (!string.IsNullOrEmpty(partDate) && partDate.Length > 8)
                {
                    spans.Add(SpanFactory.Default(partDate.Substring(0, 8), FontSizes.Hint, FontAttributes.Bold));
                }

                // Index 3 is the level tag because index 2 holds the UTC offset, such as +08:00.
                var messageType = parts.ElementAtOrDefault(3);

                if (!string.IsNullOrEmpty(messageType))
                {
                    switch (messageType)
                    {
                        case "[ERR]":
                            IsError = true;
                            break;

                        case "[WRN]":
                            IsWarning = true;
                            break;

                        case "[INF]":
                            IsInfo = true;
                            break;

                        default:
                            IsDefault = true;
                            break;
                    }
                }
                else
                {
                    IsDefault = true;
                }

                // Everything after the tag is rejoined with single spaces, so runs of spaces
                // inside the message collapse to one.
                if (parts.Length > 4)
                {
                    // 4 part. Message. Exception for example

                    var message = string.Join(" ", parts.Skip(4));

                    if (spans.Any())
                    {
                        // The break only follows a time span, so a line without a usable time
                        // shows the message alone.
                        spans.Add(new LineBreak());
                    }

                    spans.Add(SpanFactory.Default(message, FontSizes.Hint));
                }
            }

            // A blank line leaves all four flags false, and it falls back, like a line too short
            // to yield a span, to the whole text as one span.
            if (!spans.Any())
            {
                spans.Add(SpanFactory.Default(textLine, FontSizes.Hint));
            }

            var primaryTextLightTheme = Resources.Colors.PrimaryTextLight;
            var primaryTextDarkTheme = Resources.Colors.PrimaryTextDark;

            // Error colours take precedence over warning; info and other lines keep the primary
            // text colours.
            if (IsError)
            {
                primaryTextLightTheme = Resources.Colors.ErrorLight;
                primaryTextDarkTheme = Resources.Colors.ErrorDark;
            }
            else if (IsWarning)
            {
                primaryTextLightTheme = Resources.Colors.WarningLight;
                primaryTextDarkTheme = Resources.Colors.WarningDark;
            }

            foreach (var span in spans)
            {
                span.SetAppThemeColor(Span.TextColorProperty, primaryTextLightTheme, primaryTextDarkTheme);
            }

            Text = new FormattedString();
            Text.Spans.AddRange(spans);
        }

        public string InnerItem { get; }
        public FormattedString Text { get; }
        public bool IsDefault { get; }
        public bool IsInfo { get; }
        private bool IsWarning { get; }
        private bool IsError { get; }

        protected override int Bottom => DeviceHelper.OnIdiom(4, 6);

        protected override int Top => DeviceHelper.OnIdiom(4, 6);
    }
}
