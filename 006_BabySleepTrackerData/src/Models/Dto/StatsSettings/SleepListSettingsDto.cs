/*
 * Sleep list settings item that adds nothing beyond SettingsItemDtoBase's fields.
 */
namespace BabySleepTracker.Data.Models.Dto.StatsSettings
{
	public sealed record SleepListSettingsDto : SettingsItemDtoBase
	{
	}
}
