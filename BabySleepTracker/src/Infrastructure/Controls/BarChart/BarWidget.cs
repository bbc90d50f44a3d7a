/*
 * Draws one vertical bar as a two-row grid, with a colored BoxView in the lower row. When Value
 * changes, the row heights are reset as star proportions from the base class's GetProgress.
 */
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.BarChart
{
    public sealed class BarWidget : BarWidgetBase
    {
        // fields
        private readonly BoxView _bx;
        private readonly Grid _grd;

        // #### Life circle

        public BarWidget()
        {
            _grd = new Grid { RowSpacing = 2 };
            _grd.RowDefinitions.Add(new RowDefinition());
            _grd.RowDefinitions.Add(new RowDefinition());

            _bx = new BoxView()
                .Row(1);
            _grd.Children.Add(_bx);

            Content = _grd;
        }

        protected override void OnPropertyChanged(string? propertyName = null)
        {
            switch (propertyName)
            {
                case nameof(ValueColor):
                {
                    // ValueColor tints only the filled part; the remainder row stays empty.
                    _bx.Color = ValueColor;
                    break;
                }
                case nameof(Value):
                {
                    (double box2Height, double box1Height) = GetProgress();
                    // GetProgress returns (value, rest), so row 0 gets the remainder and row 1 the
                    // filled share. For example, Value 3 of Max 4 gives 0.25* above and 0.75* for
                    // the bar.
                    _grd.RowDefinitions[0].Height = new GridLength(box1Height, GridUnitType.Star);
                    _grd.RowDefinitions[1].Height = new GridLength(box2Height, GridUnitType.Star);
                    break;
                }
            }

            // The base call is still needed for both handled names, so BindableObject's own change
            // handling runs for every property.
            base.OnPropertyChanged(propertyName);
        }
    }
}
