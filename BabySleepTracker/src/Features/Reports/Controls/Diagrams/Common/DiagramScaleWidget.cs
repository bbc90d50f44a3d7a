/*
 * Draws a vertical hour scale: a day header with no date on top, sized for DayCount, followed by
 * 24 rows labelled 00 to 23. Changing DayCount rebuilds the whole grid, since the header's size
 * depends on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Reports.Controls.Diagrams.Common
{
    public sealed class DiagramScaleWidget : Grid
    {
        private int _dayCount = 7;

        public DiagramScaleWidget()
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
                // Rebuilds only on a real change, so setting the same count leaves the children in
                // place.
                if (_dayCount != value)
                {
                    _dayCount = value;

                    Build();
                }
            }
        }

        private void Build()
        {
            // Clearing first keeps a rebuild from stacking a second set of rows and labels onto
            // the old ones.
            RowDefinitions.Clear();
            Children.Clear();

            var daysR = new List<int>
            {
                0
            };

            var hoursR = new List<int>();
            hoursR.AddRange(Enumerable.Range(1, 24));

            var rows = daysR.Count + hoursR.Count;

            for (var row = 0; row < rows; row++)
            {
                if (daysR.Contains(row))
                {
                    // No Date is set, so this header's label shows a single space.
                    var w = new DiagramDayHeaderWidget
                    {
                        DayCount = DayCount
                    };

                    w.Build();

                    RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                    SetRow(w, row);
                    Children.Add(w);
                }
                else if (hoursR.Contains(row))
                {
                    // The label text is the position in hoursR, not the row: row 1 shows 00 and
                    // row 24 shows 23.
                    var index = hoursR.IndexOf(row);

                    var timeR = new Label
                    {
                        Text = index.ToString("D2"),
                        LineBreakMode = LineBreakMode.NoWrap
                    }
                    .Margins(0, DeviceHelper.OnIdiom(1, 2), 0, 0);

                    timeR.TextCenter();
                    timeR.FontSize(FontSizes.Smallest);

                    ThemeColorsHelper.SecondaryTextColor(timeR);
                    // A default row takes Star height, so the 24 hour rows split the height left
                    // after the Auto header equally.
                    RowDefinitions.Add(new RowDefinition());

                    SetRow(timeR, row);
                    Children.Add(timeR);
                }
            }
        }
    }
}
