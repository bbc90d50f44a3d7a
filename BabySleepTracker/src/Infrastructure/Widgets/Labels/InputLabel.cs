/*
 * Defines centered, theme-colored input labels. The placeholder variant switches its text and
 * color between two contents according to a filled flag. Any change to IsFilled, FilledContent or
 * EmptyContent reruns SetState, which writes Text from the matching content and applies the
 * primary or secondary text color, so the label reflects the latest of the three.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Widgets.Renderers;
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Widgets.Labels
{
    public class InputLabel : CustomLabel
    {
        #region Constructors

        public InputLabel()
        {
            HorizontalTextAlignment = TextAlignment.Center;
            VerticalTextAlignment = TextAlignment.Center;
            FontSize = FontSizes.Button;
            FontWeight = FontWeightTypeEnum.Medium;
            // Picks the light or dark primary color by the current app theme and updates it when
            // the theme changes.
            this.SetAppThemeColor(TextColorProperty, Colors.PrimaryTextLight, Colors.PrimaryTextDark);
        }

        #endregion
    }

    public sealed class InputLabelWithPlaceholder : InputLabel
    {
        public static readonly BindableProperty IsFilledProperty = BindableProperty.Create(
            nameof(IsFilled),
            typeof(bool),
            typeof(InputLabelWithPlaceholder),
            false,
            BindingMode.OneWay);

        public static readonly BindableProperty FilledContentProperty = BindableProperty.Create(
            nameof(FilledContent),
            typeof(string),
            typeof(InputLabelWithPlaceholder),
            string.Empty,
            BindingMode.OneWay);

        public static readonly BindableProperty EmptyContentProperty = BindableProperty.Create(
            nameof(EmptyContent),
            typeof(string),
            typeof(InputLabelWithPlaceholder),
            string.Empty,
            BindingMode.OneWay);

        public bool IsFilled
        {
            get => (bool)GetValue(IsFilledProperty);
            set => SetValue(IsFilledProperty, value);
        }

        public string FilledContent
        {
            get => (string)GetValue(FilledContentProperty);
            set => SetValue(FilledContentProperty, value);
        }

        public string EmptyContent
        {
            get => (string)GetValue(EmptyContentProperty);
            set => SetValue(EmptyContentProperty, value);
        }

        #region Methods

        protected override void OnPropertyChanged(string propertyName = null)
        {
            // Only these three properties affect what is shown, so the Text change made by
            // SetState does not loop back into it.
            if(propertyName == nameof(IsFilled)
               || propertyName == nameof(FilledContent)
               || propertyName == nameof(EmptyContent))
            {
                SetState();
            }

            base.OnPropertyChanged(propertyName);
        }

        private void SetState()
        {
            // Example: with IsFilled false and EmptyContent "Select time", that text shows in the
            // secondary color. Setting FilledContent later changes nothing visible until IsFilled
            // becomes true.
            if (IsFilled)
            {
                Text = FilledContent;
                this.PrimaryTextColor();
            }
            else
            {
                Text = EmptyContent;
                this.SecondaryTextColor();
            }
        }

        #endregion
    }
}
