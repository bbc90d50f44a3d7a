/*
 * Centred message in secondary text colour, shown when a list has no items; the Text property is
 * copied into an inner label whenever it changes.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls
{
    public sealed class EmptyListWidget : ContentView
    {
        private readonly Label _lbl;
        /// <summary>
        /// Defaults to the localised empty-view message, so the widget shows that text when nothing
        /// is bound.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(EmptyListWidget), LocalizedResources.EmptyView_Default);

        public EmptyListWidget()
        {
            _lbl = new Label()
               .FontSize(FontSizes.Body)
               .Paddings(left: 16, right: 0, top: 0, bottom: 0)
               .Center();
            // A property left at its default fires no change event, so the default text has to be
            // copied into the label here.
            _lbl.Text = this.Text;
            _lbl.SecondaryTextColor();
            this.Content = _lbl;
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

        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == TextProperty.PropertyName)
            {
                _lbl.Text = this.Text;
            }
            base.OnPropertyChanged(propertyName);
        }
    }
}
