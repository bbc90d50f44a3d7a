/*
 * Draws a vertical bar of colored rows, one per sleep segment, with each row's height proportional
 * to the segment's minutes out of MaxSegmentMinutes. Every change of the Segments bindable
 * property rebuilds the whole grid in OnSegmentsChanged. A single segment that spans the full
 * period colors the grid background instead of adding rows. When the segments add up to less than
 * the full period, an empty row takes the rest of the height so the colored rows are not
 * stretched.
 */
using BabySleepTracker.Areas.Reports.ViewModels.Diagram;
using BabySleepTracker.Resources;
using System.Collections.Generic;
using System.Linq;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Areas.Reports.Controls
{
    public sealed class DiagramLayoutGrid : Grid
    {
        public static readonly BindableProperty SegmentsProperty = BindableProperty.Create(nameof(Segments),
            typeof(IEnumerable<DiagramDataSegment>), typeof(DiagramLayoutGrid), default(IEnumerable<DiagramDataSegment>),
            propertyChanged: OnSegmentsChanged);

        /// <summary>
        /// Minutes that the full grid height stands for. Only OnSegmentsChanged reads it, so
        /// changing it after Segments is set does not rebuild the layout.
        /// </summary>
        public double MaxSegmentMinutes { get; set; } = 60;

        public DiagramLayoutGrid()
        {
            // With no spacing, the star-sized rows split the whole height between them, and
            // adjacent segments touch.
            RowSpacing = 0;
        }

        public IEnumerable<DiagramDataSegment> Segments
        {
            get => (IEnumerable<DiagramDataSegment>)GetValue(SegmentsProperty);
            set => SetValue(SegmentsProperty, value);
        }

        private static void OnSegmentsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var diagramLayout = (DiagramLayoutGrid)bindable;
            // Resets the grid left by the previous value. The single-segment case sets the
            // background as an app-theme binding, so the binding is removed and the value is
            // cleared.
            diagramLayout.RowDefinitions.Clear();
            diagramLayout.Children.Clear();
            diagramLayout.RemoveBinding(BackgroundColorProperty);
            diagramLayout.ClearValue(BackgroundColorProperty);

            if (newValue is null)
                return;

            // Sorting by Start puts the earliest segment in the top row.
            var diagramItems = ((IEnumerable<DiagramDataSegment>)newValue)
                .OrderBy(x => x.Start)
                .ToArray();
            // Example: with MaxSegmentMinutes 60, one 60-minute night sleep fills the grid through
            // its background color alone. A single full-length segment of any other type returns
            // here and leaves the grid blank.
            if (diagramItems.Length == 1 && diagramItems[0].DurationInMinutes >= diagramLayout.MaxSegmentMinutes)
            {
                switch (diagramItems[0].Type)
                {
                    case DiagramSegmentTypeEnum.NightSleep:
                        diagramLayout.SetAppThemeColor(BackgroundColorProperty, Colors.NightSleepLayoutLight, Colors.NightSleepLayoutDark);
                        break;
                    case DiagramSegmentTypeEnum.DaySleep:
                        diagramLayout.SetAppThemeColor(BackgroundColorProperty, Colors.DaySleepLayoutLight, Colors.DaySleepLayoutDark);
                        break;
                }
                return;
            }

            var allDurationInMinutes = 0D;
            for (var index = 0; index < diagramItems.Length; index++)
            {
                var diagramItem = diagramItems[index];

                // InputTransparent lets taps pass through the colored boxes to whatever lies
                // beneath the grid.
                var colorView = new BoxView
                {
                    InputTransparent = true
                };
                // Types other than night or day sleep get a box with no color set, which still
                // takes its share of the height.
                switch (diagramItem.Type)
                {
                    case DiagramSegmentTypeEnum.NightSleep:
                        colorView.SetAppThemeColor(BoxView.ColorProperty, Colors.NightSleepLayoutLight, Colors.NightSleepLayoutDark);
                        break;
                    case DiagramSegmentTypeEnum.DaySleep:
                        colorView.SetAppThemeColor(BoxView.ColorProperty, Colors.DaySleepLayoutLight, Colors.DaySleepLayoutDark);
                        break;
                }

                // Example: a 15-minute segment out of 60 gives a 0.25* row. Negative durations are
                // clamped to zero because a star height cannot be negative.
                var calculatedRatio = diagramItem.DurationInMinutes / diagramLayout.MaxSegmentMinutes;
                if (calculatedRatio < 0)
                    calculatedRatio = 0;

                diagramLayout.RowDefinitions.Add(new RowDefinition
                {
                    Height = new GridLength(calculatedRatio, GridUnitType.Star)
                });

                colorView.Row(index);
                diagramLayout.Children.Add(colorView);
                // The unclamped duration is added to the total, so a negative value lowers it.
                allDurationInMinutes += diagramItem.DurationInMinutes;
            }

            // Example: segments totalling 45 of 60 minutes add a 0.25* filler row with no child.
            // Rounding keeps a total such as 59.7 from adding a near-zero filler row.
            if (System.Math.Round(allDurationInMinutes) < diagramLayout.MaxSegmentMinutes)
            {
                var percentRequired = (diagramLayout.MaxSegmentMinutes - allDurationInMinutes) / diagramLayout.MaxSegmentMinutes;
                diagramLayout.RowDefinitions.Add(new RowDefinition
                {
                    Height = new GridLength(percentRequired, GridUnitType.Star)
                });
            }
        }
    }
}
