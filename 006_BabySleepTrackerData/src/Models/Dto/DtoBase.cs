namespace BabySleepTracker.Data.Models.Dto
{
	public abstract record DtoBase
	{
		public int DbId { get; set; }
	}
}
