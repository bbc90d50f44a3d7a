/*
 * Turns a stored notification condition into a list row whose styled text is built once at
 * construction: the sleep type, an optional sleep number in parentheses, an arrow, then the
 * starting point. The integer SleepTime and StartingPoint fields are cast to their enums to pick
 * localized strings. Text is passed through from the condition, and Interval parses the stored
 * interval string on every read.
 */
using BabySleepTracker.Features.Notifications.Models;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using Xamarin.Forms;

namespace BabySleepTracker.Features.Notifications.List.ViewModels.Items
{
    public sealed class NotificationListConditionCellItem : CellItemBase
    {
        public NotificationCondition InnerItem { get; }
        
        public NotificationListConditionCellItem(NotificationCondition dto)
        {
            InnerItem = dto;

            var text = new FormattedString();
            var sleepStr = L10nHelper.GetNotificationConditionSleepTypeLocalization((NotificationConditionSleepTypeEnum)dto.SleepTime);
            text.Spans.Add(SpanFactory.Primary(sleepStr, FontSizes.Header));
            // With SleepNumber 2 the text reads "<sleep type> (2) -> <starting point>". Without
            // it, both the parenthesized number and the space before it are left out.
            if (dto.SleepNumber.HasValue)
            {
                text.Spans.Add(SpanFactory.Secondary(" ", FontSizes.Hint));
                text.Spans.Add(SpanFactory.Primary($"({dto.SleepNumber.Value})", FontSizes.Header));
            }
            text.Spans.Add(SpanFactory.Secondary(" -> ", FontSizes.Hint));
            var startingPointStr = L10nHelper.GetNotificationStartingPointLocalization((NotificationsStartingPointEnum)dto.StartingPoint);
            text.Spans.Add(SpanFactory.Primary(startingPointStr, FontSizes.Header));

            NotificationContent = text;
        }

        public FormattedString NotificationContent { get; }
        
        public string Text => InnerItem.Text;
        
        public System.TimeSpan Interval => TimeSpanHelper.StringToTimeSpan(InnerItem.Interval);
    }
}
