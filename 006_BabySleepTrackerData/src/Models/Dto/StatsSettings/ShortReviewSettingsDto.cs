/*
 * Settings item that adds no fields beyond those of SettingsItemDtoBase.
 */
namespace BabySleepTracker.Data.Models.Dto.StatsSettings
{
	public sealed record ShortReviewSettingsDto : SettingsItemDtoBase
	{
	}
}
