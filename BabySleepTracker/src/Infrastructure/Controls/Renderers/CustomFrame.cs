using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Renderers
{
    /// <summary>
    /// Frame whose CornerRadius is given per corner; the frame is drawn with the largest corner.
    /// </summary>
    public class CustomFrame : Frame
    {
        public new static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(
            nameof(CornerRadius), typeof(CornerRadius), typeof(CustomFrame), new CornerRadius(0),
            propertyChanged: (b, _, n) => b.SetValue(Frame.CornerRadiusProperty, (float)System.Math.Max(System.Math.Max(((CornerRadius)n).TopLeft, ((CornerRadius)n).TopRight), System.Math.Max(((CornerRadius)n).BottomLeft, ((CornerRadius)n).BottomRight))));

        public new CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
    }
}
