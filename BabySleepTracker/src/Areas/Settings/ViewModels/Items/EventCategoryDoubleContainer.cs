/*
 * Closes the pair holder over StatsEventCategoryItem and adds no members of its own.
 */
using BabySleepTracker.Data.Models.Dto.Events;
using BabySleepTracker.Infrastructure.Settings;

namespace BabySleepTracker.Areas.Settings.ViewModels.Items
{
    public sealed class EventCategoryDoubleContainer : DoubleItemContainer<StatsEventCategoryItem>
    {
    }
}
