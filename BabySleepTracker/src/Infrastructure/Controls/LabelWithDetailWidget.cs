/*
 * Lays out a row with a text label on the left and a bold detail label on the right, both centred
 * vertically. Text and Detail are bindable, and OnPropertyChanged copies each change into its own
 * label. Both default to null, so the labels start empty.
 */
using BabySleepTracker.Infrastructure.Helpers;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls
{
    public sealed class LabelWithDetailWidget : Grid
    {
        readonly Label _lbl;
        readonly Label _lblDetail;
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(LabelWithDetailWidget), default(string));
        public static readonly BindableProperty DetailProperty = BindableProperty.Create(nameof(Detail), typeof(string), typeof(LabelWithDetailWidget), default(string));

        public LabelWithDetailWidget()
        {
            this.ColumnSpacing = 8;
            this.Padding = new Thickness(12);
            // The auto column takes the width the detail needs, and the star column gives the text
            // whatever width is left.
            this.ColumnDefinitions = Xamarin.CommunityToolkit.Markup.GridRowsColumns.Columns.Define(GridLength.Star, GridLength.Auto);

            _lbl = new Label().FontSize(FontSizes.Body).CenterVertical().Column(0);
            _lbl.PrimaryTextColor();
            this.Children.Add(_lbl);

            // Right-aligned within its column; long detail text is cut off at the end instead of
            // wrapping onto more lines.
            _lblDetail = new Label
            {
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.End,
                LineBreakMode = LineBreakMode.TailTruncation
            }.FontSize(FontSizes.Body).CenterVertical().Column(1);
            _lblDetail.SecondaryTextColor();
            this.Children.Add(_lblDetail);
        }

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        public string Detail
        {
            get
            {
                return (string)GetValue(DetailProperty);
            }
            set
            {
                SetValue(DetailProperty, value);
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            // Each call reports one property, so an else-if is enough; any other property goes
            // straight to the base handler.
            if (propertyName == TextProperty.PropertyName)
            {
                _lbl.Text = Text;
            }
            else if (propertyName == DetailProperty.PropertyName)
            {
                _lblDetail.Text = Detail;
            }
            base.OnPropertyChanged(propertyName);
        }
    }

}
