/*
 * A frame with a radius per corner that runs Command with CommandParameter when tapped, after the
 * press animation; its background follows NormalColor.
 */
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Controls.Layouts.Helpers;
using BabySleepTracker.Infrastructure.Controls.Renderers;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Layouts
{
    public class BorderWithTap2 : CustomFrame, ITouchableLayout
    {
        public static readonly BindableProperty NormalColorProperty = BindableProperty.Create(
            nameof(NormalColor), typeof(Color), typeof(BorderWithTap2), Color.Transparent,
            propertyChanged: (b, _, n) => ((BorderWithTap2)b).BackgroundColor = (Color)n);

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(BorderWithTap2));

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(BorderWithTap2));

        public BorderWithTap2()
        {
            HasShadow = false;
            Padding = new Thickness(0);
            BackgroundColor = Color.Transparent;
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
