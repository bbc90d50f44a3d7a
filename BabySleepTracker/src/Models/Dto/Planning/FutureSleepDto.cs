/*
 * Holds a planned sleep with its start, place id and notifications. DurationTillStart is worked
 * out again from the current time to Start on every read.
 */
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Models.Dto.Planning;

public sealed record FutureSleepDto : DtoWithChildBase
{
    public List<string> Notifications
    {
        get => field;
        set => field = value;
    } = [];

    public DateTimeOffset Start { get; set; }

    public string PlaceId { get; set; }

    public TimeSpan DurationTillStart => TimeZoneHelper.Now().GetDuration(Start);
};
