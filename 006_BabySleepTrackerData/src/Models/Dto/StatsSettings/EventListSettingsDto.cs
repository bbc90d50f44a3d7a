/*
 * Settings item for an event list, tied to one event category by id.
 */
namespace BabySleepTracker.Data.Models.Dto.StatsSettings
{
	public sealed record EventListSettingsDto : SettingsItemDtoBase
	{
		public int EventCategoryId { get; set; }
	}
}
