/*
 * Renders one statistic inside a norm-status layout, which the XAML gives a corner radius of 6.
 * The value is fixed at construction, and Build runs once. An active value sets the layout's
 * NormStatus and gets content chosen by its type. A time value is shown as hours, minutes or both.
 * An integer value is shown as a bare count. Null or inactive values reset NormStatus to None and
 * show nothing.
 */
using BabySleepTracker.Infrastructure.Controls;
using BabySleepTracker.Infrastructure.Controls.Stats;
using BabySleepTracker.Infrastructure.Data.Converters;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Common.Stats.Base;
using BabySleepTracker.Models.Common.Stats.StatsValues;
using BabySleepTracker.Models.Extensions;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BabySleepTracker.Features.Stats.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatsTextFullInfoWidget : NormIndicatorForStatsLayout
    {
        /// <summary>
        /// Readonly and set only in the constructor, so this widget never redraws for a different
        /// value.
        /// </summary>
        private readonly IStatsValue? _value;

        public StatsTextFullInfoWidget(IStatsValue? value)
        {
            InitializeComponent();
            
            _value = value;

            Build();
        }

        private void Build()
        {
            Content = null;

            // A null value makes the ?. chain yield null, and the ?? false sends it to the else
            // branch.
            if (_value?.IsActive ?? false)
            {
                // NormStatus is set before the content is chosen, so a value of an unhandled type
                // still carries its status with empty content.
                NormStatus = _value.NormStatus;

                switch (_value)
                {
                    case TimeStatsValue container:
                        {
                            // The cast truncates total hours, and Minutes is the leftover minute
                            // part. For example, 1:45 gives h=1, m=45, and 26:30 gives h=26, m=30.
                            var h = (int) container.Value.TotalHours;
                            var m = container.Value.Minutes;

                            // Both parts are shown stacked only when both are non-zero. 2:00 shows
                            // hours alone, 0:40 shows minutes alone, and a duration under one
                            // minute matches no branch and leaves Content empty.
                            if (h > 0 && m > 0)
                            {
                                var stack = new StackLayout
                                    {
                                        Spacing = 0
                                    }
                                    .Center();

                                stack.Children.Add(GetHours(h, _value.NormStatus));
                                stack.Children.Add(GetMinutes(m, _value.NormStatus));
                            
                                Content = stack;
                            }
                            else if (h > 0)
                            {
                                Content = GetHours(h, _value.NormStatus)
                                    .Center();
                            }
                            else if (m > 0)
                            {
                                Content = GetMinutes(m, _value.NormStatus)
                                    .Center();
                            }

                            break;
                        }
                    // The count uses the same widget as the durations, with an empty unit text.
                    case IntStatsValue container:
                        {
                            Content = GetCount((int) container.Value, _value.NormStatus)
                                .Center();
                            break;
                        }
                }
            }
            else
            {
                NormStatus = NormStatusEnum.None;
            }
        }

        /// <summary>
        /// Pairs the hour number with its nominative unit word from StringManager. The widget is
        /// flagged active unless the status is None, so an active value whose status is None still
        /// renders as inactive.
        /// </summary>
        private static View GetHours(int hours, NormStatusEnum status)
        {
            var value = hours.ToString();
            var subValue = StringManager.GetHoursDurationNominative(hours);
            var isActive = status is not NormStatusEnum.None;
            var result = new HoursAndMinutesWidget(value, subValue, isActive);
            
            return result;
        }

        /// <summary>
        /// Same as GetHours, with the minute unit word.
        /// </summary>
        private static View GetMinutes(int minutes, NormStatusEnum status)
        {
            var value = minutes.ToString();
            var subValue = StringManager.GetMinutesDurationNominative(minutes);
            var isActive = status is not NormStatusEnum.None;
            var result = new HoursAndMinutesWidget(value, subValue, isActive);
            
            return result;
        }

        /// <summary>
        /// Same as GetHours, with an empty string in place of a unit word.
        /// </summary>
        private static View GetCount(int count, NormStatusEnum status)
        {
            var value = count.ToString();
            var subValue = string.Empty;
            var isActive = status is not NormStatusEnum.None;
            var result = new HoursAndMinutesWidget(value, subValue, isActive);
            
            return result;
        }
    }
}
