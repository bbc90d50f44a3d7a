using BabySleepTracker.Resources;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Controls.Layouts;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls.Pickers
{
    /// <summary>
    /// Tappable input that shows ContentView and, when tapped, opens the platform picker held out
    /// of sight behind it; derived controls take the picked value from that picker.
    /// </summary>
    public abstract class PickerBase : BorderWithTap
    {
        public static readonly BindableProperty ContentViewProperty = BindableProperty.Create(
            nameof(ContentView), typeof(View), typeof(PickerBase),
            propertyChanged: (b, o, n) => ((PickerBase)b).OnContentViewChanged((View)o, (View)n));

        // fields
        protected readonly Grid Grd = new Grid { ColumnSpacing = 8 };

        // #### Life circle

        protected PickerBase()
        {
            Grd.ColumnDefinitions.Add(new ColumnDefinition());
            Grd.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            Content = Grd;
            OpenPickerCommand = new Command(OpenPicker);
            Command = OpenPickerCommand;
            this.SetAppThemeColor(NormalColorProperty, Colors.InputLight, Colors.InputDark);
        }

        public ICommand OpenPickerCommand { get; }

        public View ContentView
        {
            get => (View)GetValue(ContentViewProperty);
            set => SetValue(ContentViewProperty, value);
        }

        /// <summary>
        /// The platform picker; it stays invisible to the user and only its dialog is shown.
        /// </summary>
        protected abstract View NativePicker { get; }

        protected void AddNativePicker()
        {
            NativePicker.Opacity = 0;
            NativePicker.InputTransparent = true;
            Grd.Children.Add(NativePicker, 0, 0);
        }

        protected virtual void OpenPicker()
        {
            NativePicker.Focus();
        }

        private void OnContentViewChanged(View oldView, View newView)
        {
            if (oldView != null)
            {
                Grd.Children.Remove(oldView);
            }

            if (newView != null)
            {
                newView.InputTransparent = true;
                Grd.Children.Add(newView, 0, 0);
            }
        }
    }
}
