namespace BabySleepTracker.Models.Dto
{
	public abstract record DtoBase
	{
		public int DbId { get; set; }

		public string SyncId { get; set; }

		// A DbId of 0 means the entry is not stored yet.
		public bool IsNew => DbId == 0;
	}
}
