/*
 * Holds the text for the gap between two events, computed once when constructed.
 */
using System;

using BabySleepTracker.Infrastructure.Helpers;

using Resources = BabySleepTracker.Resources.LocalizedResources;

namespace BabySleepTracker.Infrastructure.Controls
{
    public sealed class EventBlockSpaceItem
    {
        public EventBlockSpaceItem(TimeSpan durationBetweenEvent)
        {
            // A 30-second gap has TotalMinutes 0.5 and is formatted; zero or negative gaps show
            // the less-than-a-minute text.
            Text = durationBetweenEvent.TotalMinutes > 0
                ? StringManager.GetHoursAndMinutesNominativeString(durationBetweenEvent)
                : Resources.Common_Duration_LessMinute;
        }

        public string Text { get; }
    }
}
