/*
 * All three properties funnel into SetState, which rebuilds Text and the text colour from all
 * three current values. Because of that, it does not matter in what order the binding sets them.
 * Until one of them changes, SetState has not run, so Text and TextColor keep their inherited
 * values.
 */
using BabySleepTracker.Resources;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Buttons
{
    /// <summary>
    /// Input button showing FilledContent in the primary text colour while IsFilled, and
    /// EmptyContent in the secondary text colour otherwise.
    /// </summary>
    public sealed class InputButtonWithPlaceholder : InputButton
    {
        /// <summary>
        /// Setting IsFilled to true with FilledContent "10:30" shows "10:30" in the primary text
        /// colour; setting it back to false shows EmptyContent in the secondary colour.
        /// </summary>
        public static readonly BindableProperty IsFilledProperty = BindableProperty.Create(
            nameof(IsFilled), typeof(bool), typeof(InputButtonWithPlaceholder), false,
            propertyChanged: (b, _, _) => ((InputButtonWithPlaceholder)b).SetState());

        public static readonly BindableProperty FilledContentProperty = BindableProperty.Create(
            nameof(FilledContent), typeof(string), typeof(InputButtonWithPlaceholder), string.Empty,
            propertyChanged: (b, _, _) => ((InputButtonWithPlaceholder)b).SetState());

        public static readonly BindableProperty EmptyContentProperty = BindableProperty.Create(
            nameof(EmptyContent), typeof(string), typeof(InputButtonWithPlaceholder), string.Empty,
            propertyChanged: (b, _, _) => ((InputButtonWithPlaceholder)b).SetState());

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

        private void SetState()
        {
            // Both the text and the colour follow IsFilled in the same call, so they cannot
            // disagree.
            Text = IsFilled ? FilledContent : EmptyContent;
            if (IsFilled)
            {
                // SetAppThemeColor gives the light or dark variant depending on the app theme.
                this.SetAppThemeColor(TextColorProperty, Colors.PrimaryTextLight, Colors.PrimaryTextDark);
            }
            else
            {
                this.SetAppThemeColor(TextColorProperty, Colors.SecondaryTextLight, Colors.SecondaryTextDark);
            }
        }
    }
}
