/*
 * Shared fields for stored settings items: type, order, favorite flag and an enabled flag that
 * starts as true.
 */
namespace BabySleepTracker.Data.Models.Dto.StatsSettings
{
	public abstract record SettingsItemDtoBase : DtoBase
	{
		public int Type { get; set; }
		public int Order { get; set; }
		public bool IsEnabled { get; set; } = true;
		public bool IsInFavorites { get; set; }
	}
}
