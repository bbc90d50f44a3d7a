using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Layouts
{
    /// <summary>
    /// BorderWithTap whose CornerRadius is given per corner, like CustomFrame; the frame is drawn
    /// with the largest corner.
    /// </summary>
    public class BorderWithTap2 : BorderWithTap
    {
        public new static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(
            nameof(CornerRadius), typeof(CornerRadius), typeof(BorderWithTap2), new CornerRadius(0),
            propertyChanged: (b, _, n) =>
            {
                var r = (CornerRadius)n;
                b.SetValue(Frame.CornerRadiusProperty, (float)System.Math.Max(System.Math.Max(r.TopLeft, r.TopRight), System.Math.Max(r.BottomLeft, r.BottomRight)));
            });

        public new CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
    }
}
