/*
 * Base for stored entries that belong to a child, referenced by ChildId.
 */
namespace BabySleepTracker.Data.Models.Dto
{
	public abstract record DtoWithChildBase : DtoBase
	{
		public int ChildId { get; set; }
	}
}
