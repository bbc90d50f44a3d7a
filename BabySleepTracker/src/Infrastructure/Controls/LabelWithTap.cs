/*
 * A label with the same tap contract as BorderWithTap. A tap hands the label to
 * TouchableLayoutHelper.ProcessTapAsync. NormalColor is copied into BackgroundColor whenever it
 * changes, so the resting colour should be set through NormalColor. IsBusy is a plain property
 * with no change notification. Unlike BorderWithTap, this class raises no Tapped event.
 */
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Controls.Layouts.Helpers;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls
{
    /// <summary>
    /// A label that runs Command with CommandParameter when tapped, with the press animation of the
    /// tap layouts; NormalColor is its resting background.
    /// </summary>
    public class LabelWithTap : Label, ITouchableLayout
    {
        /// <summary>
        /// The callback fires only on change, so the Transparent default is never written into
        /// BackgroundColor.
        /// </summary>
        public static readonly BindableProperty NormalColorProperty = BindableProperty.Create(
            nameof(NormalColor), typeof(Color), typeof(LabelWithTap), Color.Transparent,
            propertyChanged: (b, _, n) => ((LabelWithTap)b).BackgroundColor = (Color)n);

        public static readonly BindableProperty CommandProperty = BindableProperty.Create(
            nameof(Command), typeof(ICommand), typeof(LabelWithTap));

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(
            nameof(CommandParameter), typeof(object), typeof(LabelWithTap));

        // #### Life circle

        public LabelWithTap()
        {
            // The task from ProcessTapAsync is not awaited here, so the gesture handler returns at
            // once.
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => TouchableLayoutHelper.ProcessTapAsync(this)) });
        }

        public bool IsBusy { get; set; }

        public Color NormalColor
        {
            get => (Color)GetValue(NormalColorProperty);
            set => SetValue(NormalColorProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }
    }
}
