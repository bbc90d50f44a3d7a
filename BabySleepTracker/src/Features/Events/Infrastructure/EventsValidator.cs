/*
 * Runs an event's start and optional end through rules in order and returns the first non-empty
 * message, so an empty or null result means every rule passed. The end-based rules run only when
 * end is given. The intersection check always runs last, with dbId passed along.
 */
using System;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Validation.Events;

namespace BabySleepTracker.Features.Events.Infrastructure;

public static class EventsValidator
{
  public static string Validate(DateTimeOffset start, DateTimeOffset? end, int dbId)
  {
    var now = TimeZoneHelper.Now();

    string result = new EventStartIsGreatNowRule().Validate(start, now);

    if (end != null)
    {
      if (string.IsNullOrEmpty(result))
      {
        result = new EventEndIsGreatNowRule().Validate(end.Value, now);
      }

      if (string.IsNullOrEmpty(result))
      {
        result = new EventStartIsGreatEndRule().Validate(start, end.Value);
      }

      if (string.IsNullOrEmpty(result))
      {
        result = new EventDurationRule().Validate(start, end.Value);
      }
    }

    if (string.IsNullOrEmpty(result))
    {
      //check intersections
      result = new EventsIntersectionRule().Validate(start, end, dbId);
    }

    return result;
  }
}
