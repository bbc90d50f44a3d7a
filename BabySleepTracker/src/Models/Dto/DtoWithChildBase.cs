/*
 * Links a record to its child by an integer id and an optional sync id.
 */
#nullable enable


namespace BabySleepTracker.Models.Dto
{
    public abstract record DtoWithChildBase : DtoBase
    {
        public int ChildId { get; set; }

        public string? ChildIdForSync { get; set; }
    }
}
