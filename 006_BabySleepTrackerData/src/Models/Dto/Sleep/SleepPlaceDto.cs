/*
 * Stored sleep place with its header text and an Order value.
 */
namespace BabySleepTracker.Data.Models.Dto.Sleep
{
	public sealed record SleepPlaceDto : DtoBase
	{
		public string Header { get; set; }
		public int Order { get; set; }
	}
}
