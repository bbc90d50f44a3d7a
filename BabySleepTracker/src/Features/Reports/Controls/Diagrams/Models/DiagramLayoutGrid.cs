/*
 * Lays out one hour cell as a vertical stack of rows, one per segment, where each row's star
 * height is the segment's minutes divided by MaxSegmentMinutes, with a tinted BoxView for night or
 * day sleep. Assigning Segments raises the property change that runs Build. Build wipes the
 * previous layout and then either tints the whole grid or builds the rows. Any minutes the
 * segments leave uncovered go to an empty filler row, so the segments keep their share of the
 * hour.
 */
using BabySleepTracker.Features.Reports.ViewModels.Diagram;
using BabySleepTracker.Resources;
using System.Collections.Generic;
using System.Linq;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Reports.Controls.Diagrams.Models
{
    /// <summary>
    /// Background grid for one hour cell that tints night and day sleep. Wake and other segment
    /// types get a row but no colour.
    /// </summary>
    public sealed class DiagramLayoutGrid : Grid
    {
        public static readonly BindableProperty SegmentsProperty = BindableProperty.Create(
            nameof(Segments), typeof(IEnumerable<DiagramSegmentData>), typeof(DiagramLayoutGrid), null, BindingMode.OneWay);

        /// <summary>
        /// Read only inside Build, so changing it alone does not re-lay out the grid until Segments
        /// is assigned again.
        /// </summary>
        public double MaxSegmentMinutes { get; set; } = 60d;

        public DiagramLayoutGrid()
        {
            // Rows touch with no gap, so the star heights alone split the cell between segments.
            RowSpacing = 0d;
        }

        public IEnumerable<DiagramSegmentData> Segments
        {
            get => (IEnumerable<DiagramSegmentData>)GetValue(SegmentsProperty);
            set => SetValue(SegmentsProperty, value);
        }

        /// <summary>
        /// Build runs before the base notification, so listeners already see the rebuilt rows.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == nameof(Segments))
            {
                Build();
            }

            base.OnPropertyChanged(propertyName);
        }

        private void Build()
        {
            // Build can run many times, so the old rows, children, background binding and
            // background value are all removed. Otherwise an earlier whole-hour tint or earlier
            // rows would remain under the new layout.
            RowDefinitions.Clear();
            Children.Clear();
            RemoveBinding(BackgroundColorProperty);
            ClearValue(BackgroundColorProperty);

            if (Segments is null)
            {
                return;
            }

            // Row i takes segment i, so sorting by Start stacks the rows top to bottom in time
            // order.
            var segments = Segments.OrderBy(x => x.Start).ToArray();
            // A single segment that covers the whole hour tints the grid itself and adds no rows.
            // The background is only set in this branch.
            if (segments.Length == 1 && segments[0].DurationInMinutes >= MaxSegmentMinutes)
            {
                // Any other segment type leaves the background unset and adds no rows, so a
                // full-hour segment of that type shows an empty cell.
                switch (segments[0].SegmentType)
                {
                    case DiagramSegmentTypeEnum.NightSleep:
                        this.SetAppThemeColor(
                            BackgroundColorProperty,
                            Colors.NightLight.WithAlpha(24),
                            Colors.NightDark.WithAlpha(48));
                        break;
                    case DiagramSegmentTypeEnum.DaySleep:
                        this.SetAppThemeColor(
                            BackgroundColorProperty,
                            Colors.DayLight.WithAlpha(24),
                            Colors.DayDark.WithAlpha(48));
                        break;
                }

                return;
            }

            double rowFillHeight = 0;
            for (int i = 0; i < segments.Length; i++)
            {
                var item = segments[i];

                var boxView = new BoxView
                {
                    InputTransparent = true
                };

                switch (item.SegmentType)
                {
                    case DiagramSegmentTypeEnum.NightSleep:
                        boxView.SetAppThemeColor(
                            BoxView.ColorProperty,
                            Colors.NightLight.WithAlpha(24),
                            Colors.NightDark.WithAlpha(48));
                        break;
                    case DiagramSegmentTypeEnum.DaySleep:
                        boxView.SetAppThemeColor(
                            BoxView.ColorProperty,
                            Colors.DayLight.WithAlpha(24),
                            Colors.DayDark.WithAlpha(48));
                        break;
                }

                // With MaxSegmentMinutes at 60, a 15-minute segment gets 0.25 star; a negative
                // duration becomes a zero-height row.
                double itemHeight = item.DurationInMinutes / MaxSegmentMinutes;
                if (itemHeight < 0)
                    itemHeight = 0d;

                RowDefinitions.Add(new RowDefinition
                {
                    Height = new GridLength(itemHeight, GridUnitType.Star)
                });

                boxView.Row(i);
                Children.Add(boxView);
                // Raw minutes of every segment, uncoloured ones included, are summed for the
                // filler check.
                rowFillHeight += item.DurationInMinutes;
            }

            // The total is rounded so that floating-point leftovers such as 59.9999 do not add a
            // sliver filler row.
            if (System.Math.Round(rowFillHeight) < MaxSegmentMinutes)
            {
                // Segments of 20 and 25 minutes sum to 45, so the filler gets (60 - 45) / 60 =
                // 0.25 star. When the total reaches 60 or more, no filler is added and the rows
                // share the full height.
                double height = (MaxSegmentMinutes - rowFillHeight) / MaxSegmentMinutes;
                RowDefinitions.Add(new RowDefinition
                {
                    Height = new GridLength(height, GridUnitType.Star)
                });
            }
        }
    }
}
