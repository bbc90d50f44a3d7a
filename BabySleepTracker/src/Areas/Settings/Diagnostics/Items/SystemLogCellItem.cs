/*
 * Turns one log entry into a themed FormattedString for a list cell. The line is split on spaces:
 * token 1 becomes an italic time, token 3 picks the level flag, and tokens 4 onward form the
 * message. The level sets the text colour for the light and dark themes.
 */
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Controls;
using Xamarin.Forms;
using BabySleepTracker.Resources;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Areas.Settings.Diagnostics.Items
{
    public sealed class SystemLogCellItem : CellItemBase
    {
        public SystemLogCellItem(string textLine)
        {
            InnerItem = textLine;

            List<Span> spans = new List<Span>();

            // Example: "A 10:15:30.123 B [WRN] Disk low" splits into six tokens. This gives an
            // italic "10:15:30", sets IsWarning, and shows "Disk low" on the next line.
            string[] parts = textLine.Split(" ", System.StringSplitOptions.RemoveEmptyEntries);

            if (parts.Any())
            {
                string st1 = parts.ElementAtOrDefault(1);

                // A time span is added only when the token is longer than eight characters. An
                // exactly eight-character token is skipped.
                if (!string.IsNullOrEmpty(st1) && st1.Length > 8)
                {
                    spans.Add(new Span().Font(size: FontHelper.SecondaryTextFontSize, attributes: FontAttributes.Italic)
                        .Text(st1[..8]));
                }

                string st2 = parts.ElementAtOrDefault(3);

                if (!string.IsNullOrEmpty(st2))
                {
                    switch (st2)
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
                    // With fewer than four tokens there is no level tag, so the row counts as
                    // default.
                    IsDefault = true;
                }

                if (parts.Length > 4)
                {
                    // Joining with single spaces collapses runs of spaces in the original message.
                    string st3 = string.Join(" ", parts.Skip(4));

                    if (spans.Any())
                    {
                        // The line break appears only after a time span, so a message without a
                        // time starts on the first line.
                        spans.Add(new LineBreak());
                    }

                    spans.Add(new Span().Text(st3));
                }
            }

            if (!spans.Any())
            {
                // When nothing else was parsed, the raw line is shown whole so the row is never
                // empty.
                spans.Add(new Span().Text(textLine));
            }

            Color lightThemeColor = Colors.PrimaryTextLight;
            Color darkThemeColor = Colors.PrimaryTextDark;

            // Info and default rows keep the primary text colour; only errors and warnings change
            // it.
            if (IsError)
            {
                lightThemeColor = Colors.ErrorLight;
                darkThemeColor = Colors.ErrorDark;
            }
            else if (IsWarning)
            {
                lightThemeColor = Colors.WarningLight;
                darkThemeColor = Colors.WarningDark;
            }

            foreach (Span span in spans)
            {
                // Each span follows the app theme, switching between the two colours when the
                // theme changes.
                span.SetAppThemeColor(Span.TextColorProperty, lightThemeColor, darkThemeColor);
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
