/*
 * Draws an hour scale with thin separator rows between the labels. Row 0 is a day header with no
 * date, odd rows 1 to 49 are one unit high, and even rows 2 to 48 hold the labels 00 to 23, which
 * makes 50 rows. Setting a different DayCount rebuilds everything so the header is sized to match.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Reports.Controls.Diagrams.Common
{
    public sealed class DiagramScaleWithSeparatorsWidget : Grid
    {
        private int _dayCount = 7;

        public DiagramScaleWithSeparatorsWidget()
        {
            RowSpacing = 0;
            Padding = new Thickness(0, 0, 0, 4);

            Build();
        }

        public int DayCount
        {
            get => _dayCount;
            set
            {
                // Rebuilds only when the count actually changes.
                if (_dayCount != value)
                {
                    _dayCount = value;

                    Build();
                }
            }
        }

        private void Build()
        {
            RowDefinitions.Clear();
            Children.Clear();

            var daysR = new List<int>
            {
                0
            };

            var halfsR = new List<int>
            {
                1, 3, 5, 7, 9, 11,
                13, 15, 17, 19, 21, 23,
                25, 27, 29, 31, 33, 35,
                37, 39, 41, 43, 45, 47, 49
            };

            var hoursR = new List<int>
            {
                2, 4, 6, 8, 10, 12,
                14, 16, 18, 20, 22, 24,
                26, 28, 30, 32, 34, 36,
                38, 40, 42, 44, 46, 48
            };

            // The 25 separator rows, the 24 hour rows and the header make 50 rows. No number may
            // appear in two lists, because the loop uses the first list that contains the row.
            var rows = daysR.Count + halfsR.Count + hoursR.Count;

            for (var row = 0; row < rows; row++)
            {
                if (daysR.Contains(row))
                {
                    var w = new DiagramDayHeaderWidget
                    {
                        DayCount = DayCount
                    };

                    w.Build();

                    RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                    SetRow(w, row);
                    Children.Add(w);
                }
                else if (halfsR.Contains(row))
                {
                    // Every separator row gets its one-unit height, even the ones left without a
                    // divider.
                    RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });

                    // The first (1) and last (49) separator rows get no divider. That leaves 23
                    // dividers, one between each pair of neighbouring labels.
                    if (halfsR[0] != row && row != halfsR[halfsR.Count - 1])
                    {
                        var divider = new DividerWidget(1)
                        {
                            WidthRequest = 10
                        };

                        SetRow(divider, row);
                        Children.Add(divider);
                    }
                }
                else if (hoursR.Contains(row))
                {
                    // Row 2 shows 00 and row 48 shows 23, since the text is the row's index in
                    // hoursR.
                    var index = hoursR.IndexOf(row);

                    var timeR = new Label
                    {
                        Text = index.ToString("D2"),
                        LineBreakMode = LineBreakMode.NoWrap
                    };

                    timeR.TextCenter();
                    timeR.FontSize(FontSizes.Smallest);

                    ThemeColorsHelper.SecondaryTextColor(timeR);
                    // Hour rows take Star height and share equally what remains after the header
                    // and the 25 one-unit rows.
                    RowDefinitions.Add(new RowDefinition());

                    SetRow(timeR, row);
                    Children.Add(timeR);
                }
            }
        }
    }
}
