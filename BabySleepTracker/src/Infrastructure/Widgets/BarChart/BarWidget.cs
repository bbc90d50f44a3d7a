/*
 * Draws one vertical bar as a two-row grid with a colored BoxView in the lower row; whenever Value
 * changes, the row heights are reset as star weights taken from GetProgress.
 */
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Widgets.BarChart
{
    public sealed class BarWidget : BarWidgetBase
    {
        public BarWidget()
        {
            _grd = new Grid { RowSpacing = 2 };
            _grd.RowDefinitions.Add(new RowDefinition());
            _grd.RowDefinitions.Add(new RowDefinition());
            _bx = new BoxView().Row(1);
            _grd.Children.Add(_bx);
            Content = _grd;
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == nameof(ValueColor))
            {
                _bx.Color = ValueColor;
            }
            else if (propertyName == nameof(Value))
            {
                var progress = GetProgress();
                // Row 0 is the empty remainder and row 1 the filled part, so for Value 3 and Max 4
                // the weights are 0.25 and 0.75 and the box fills the bottom three quarters.
                _grd.RowDefinitions[0].Height = new GridLength(progress.Item2, GridUnitType.Star);
                _grd.RowDefinitions[1].Height = new GridLength(progress.Item1, GridUnitType.Star);
            }

            base.OnPropertyChanged(propertyName);
        }

        private readonly BoxView _bx;
        private readonly Grid _grd;
    }
}
