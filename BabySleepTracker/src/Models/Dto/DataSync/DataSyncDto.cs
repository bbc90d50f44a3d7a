/*
 * Carries one sync entry: a key, its JSON payload and hash, and local and server timestamps.
 */
using System;

namespace BabySleepTracker.Models.Dto.DataSync;

public sealed record DataSyncDto : DtoBase
{
    public DataSyncDto()
    {
    }

    public string? Key { get; set; }
    public string? JsonData { get; set; }
    public string? Hash { get; set; }
    /// <summary>
    /// Both timestamps start at DateTime.MinValue rather than null.
    /// </summary>
    public DateTime LocalTimestamp { get; set; } = DateTime.MinValue;
    public DateTime ServerTimestamp { get; set; } = DateTime.MinValue;
}
