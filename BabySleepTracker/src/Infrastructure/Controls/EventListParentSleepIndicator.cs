/*
 * A tappable strip that marks an event row as belonging to a day or night sleep period. Its width
 * is chosen once, from the device type and orientation. Any change to ParentType goes through
 * OnPropertyChanged, which sets NormalColor to a theme-dependent day or night colour, or to
 * transparent.
 */
using BabySleepTracker.Areas.Events.List.Models;
using BabySleepTracker.Infrastructure.Controls.Layouts;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources;
using Point = Syncfusion.SfChart.XForms.Point;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls
{
    public sealed class EventListParentSleepIndicator : ContentViewWithTap
    {
        public EventListParentSleepIndicator()
        {
            // The width is fixed at construction, so a later rotation does not resize it. For
            // example, a non-phone device in landscape gets 16.
            WidthRequest = DeviceHelper.IsPhone
                ? 4
                : DeviceHelper.IsPortrait
                    ? 12
                    : 16;
        }

        public static readonly BindableProperty ParentTypeProperty =
            BindableProperty.Create(nameof(ParentType),
                typeof(EventParentTypeEnum),
                typeof(EventListParentSleepIndicator),
                EventParentTypeEnum.None);

        public EventParentTypeEnum ParentType
        {
            get => (EventParentTypeEnum) GetValue(ParentTypeProperty);
            set => SetValue(ParentTypeProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (propertyName == nameof(ParentType))
            {
                // The colour is updated before base.OnPropertyChanged raises the change, so
                // listeners already see the new colour.
                UpdateColors();
            }

            base.OnPropertyChanged(propertyName);
        }

        private void UpdateColors()
        {
            switch (ParentType)
            {
                case EventParentTypeEnum.Day:
                    this.SetAppThemeColor(NormalColorProperty, Colors.DayLight, Colors.DayDark);
                    return;
                case EventParentTypeEnum.Night:
                    this.SetAppThemeColor(NormalColorProperty, Colors.NightLight, Colors.NightDark);
                    return;
                // None, or any other value that is not Day or Night, makes the strip transparent.
                default:
                    NormalColor = Color.Transparent;
                    return;
            }
        }
    }
}
