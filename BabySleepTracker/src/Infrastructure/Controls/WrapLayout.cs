/*
 * OnMeasure and LayoutChildren both run Arrange, which walks the visible children once. When
 * measuring it only sums sizes; when laying out it also places each child. Both therefore come
 * from the same walk and agree.
 */
using System;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls
{
    /// <summary>
    /// Lays its children out left to right and starts a new row when the next child does not fit;
    /// Spacing separates children and rows.
    /// </summary>
    public class WrapLayout : Layout<View>
    {
        /// <summary>
        /// A Spacing change invalidates the layout, so the children are measured and placed again.
        /// </summary>
        public static readonly BindableProperty SpacingProperty = BindableProperty.Create(
            nameof(Spacing), typeof(double), typeof(WrapLayout), 0d,
            propertyChanged: (b, _, _) => ((WrapLayout)b).InvalidateLayout());

        public double Spacing
        {
            get => (double)GetValue(SpacingProperty);
            set => SetValue(SpacingProperty, value);
        }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            var size = Arrange(widthConstraint, heightConstraint, false);
            return new SizeRequest(size);
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            Arrange(width, height, true, x, y);
        }

        private Size Arrange(double width, double height, bool place, double x0 = 0, double y0 = 0)
        {
            double x = 0, y = 0, rowHeight = 0, maxWidth = 0;
            foreach (var child in Children)
            {
                if (!child.IsVisible)
                {
                    continue;
                }

                var request = child.Measure(width, height, MeasureFlags.IncludeMargins).Request;
                // The x > 0 test lets a child wider than the whole width start a row by itself,
                // instead of wrapping first and leaving an empty row.
                if (x > 0 && x + request.Width > width)
                {
                    x = 0;
                    y += rowHeight + Spacing;
                    rowHeight = 0;
                }

                if (place)
                {
                    LayoutChildIntoBoundingRegion(child, new Rectangle(x0 + x, y0 + y, request.Width, request.Height));
                }

                x += request.Width + Spacing;
                rowHeight = Math.Max(rowHeight, request.Height);
                // With width 100, Spacing 10 and three children 40 wide, the first two end at x
                // 100 and the third wraps. maxWidth is 90 because the trailing Spacing is
                // subtracted.
                maxWidth = Math.Max(maxWidth, x - Spacing);
            }

            return new Size(maxWidth, y + rowHeight);
        }
    }
}
