/*
 * Each tap on the stack runs OnTapped, which raises Tapped first and then passes the layout to
 * TouchableLayoutHelper.ProcessTapAsync as an ITouchableLayout. The Command, CommandParameter,
 * NormalColor and IsBusy values are held here for that helper.
 */
using System;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Controls.Layouts.Helpers;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Layouts
{
    /// <summary>
    /// A stack layout that runs Command with CommandParameter when tapped, with the same press
    /// animation as BorderWithTap.
    /// </summary>
    public class StackLayoutWithTap : StackLayout, ITouchableLayout
    {
        /// <summary>
        /// BackgroundColor is overwritten on every NormalColor change. Because the Transparent
        /// default never counts as a change, BackgroundColor stays at its own default until
        /// NormalColor is assigned.
        /// </summary>
        public static readonly BindableProperty NormalColorProperty = BindableProperty.Create(
            nameof(NormalColor), typeof(Color), typeof(StackLayoutWithTap), Color.Transparent,
            propertyChanged: (b, _, n) => ((StackLayoutWithTap)b).BackgroundColor = (Color)n);

        public static readonly BindableProperty CommandProperty = BindableProperty.Create(
            nameof(Command), typeof(ICommand), typeof(StackLayoutWithTap));

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(
            nameof(CommandParameter), typeof(object), typeof(StackLayoutWithTap));

        // #### Life circle

        public StackLayoutWithTap()
        {
            // The recognizer's command wraps the virtual OnTapped, so subclasses override that
            // method to change what a tap does.
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(OnTapped) });
        }

        public event EventHandler Tapped;

        /// <summary>
        /// Not bindable: no binding can drive it, and setting it notifies nobody.
        /// </summary>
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

        protected virtual void OnTapped()
        {
            Tapped?.Invoke(this, EventArgs.Empty);
            TouchableLayoutHelper.ProcessTapAsync(this);
        }
    }
}
