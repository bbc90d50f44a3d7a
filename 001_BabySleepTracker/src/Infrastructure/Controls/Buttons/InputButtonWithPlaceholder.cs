/*
 * An input-styled button that shows FilledContent while IsFilled is true and the placeholder
 * EmptyContent otherwise.
 */
using BabySleepTracker.Infrastructure.Controls.Borders;
using BabySleepTracker.Infrastructure.Controls.Labels;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Buttons
{
    public class InputButtonWithPlaceholder : InputBorderWithTap
    {
        public static readonly BindableProperty IsFilledProperty = BindableProperty.Create(
            nameof(IsFilled), typeof(bool), typeof(InputButtonWithPlaceholder), false);

        public static readonly BindableProperty FilledContentProperty = BindableProperty.Create(
            nameof(FilledContent), typeof(string), typeof(InputButtonWithPlaceholder), string.Empty);

        public static readonly BindableProperty EmptyContentProperty = BindableProperty.Create(
            nameof(EmptyContent), typeof(string), typeof(InputButtonWithPlaceholder), string.Empty);

        public InputButtonWithPlaceholder()
        {
            var label = new InputLabelWithPlaceholder();
            label.SetBinding(InputLabelWithPlaceholder.IsFilledProperty, new Binding(nameof(IsFilled), source: this));
            label.SetBinding(InputLabelWithPlaceholder.FilledContentProperty, new Binding(nameof(FilledContent), source: this));
            label.SetBinding(InputLabelWithPlaceholder.EmptyContentProperty, new Binding(nameof(EmptyContent), source: this));
            Content = label;
        }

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
    }
}
