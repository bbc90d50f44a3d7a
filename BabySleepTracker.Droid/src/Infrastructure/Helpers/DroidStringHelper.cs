/*
 * Turns Android string resources into the text a widget shows: most methods return a (title,
 * value) pair, and the sleep and wake pairs measure time from a given moment to now through
 * GetDurationString. GetDurationString builds "hours minutes" text, choosing each unit's word form
 * through TextPluralHelper, and falls back to a fixed string when nothing was appended.
 * GetButtonText and GetIntentAction apply the same rule to the last sleep, so the button label and
 * the action it triggers stay matched.
 */
using System;
using System.Text;
using Android.Content;
using BabySleepTracker.Data.Infrastructure.Extensions;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Resources.Localizations;

namespace BabySleepTracker.Droid.Infrastructure.Helpers
{
    public static class DroidStringHelper
    {
        /// <summary>
        /// Title is the sleep label; value is the time elapsed from sleepStart to the current time.
        /// </summary>
        public static (string, string) GetSleepDurationText(Context context, DateTime sleepStart)
        {
            var duration = TimeSpanHelper.GetDuration(sleepStart, NodaTimeHelper.Now);

            return (context.GetText(Resource.String.widget_sleep), GetDurationString(context, duration));
        }

        /// <summary>
        /// Same as the sleep pair, but measured from sleepEnd under the wake label.
        /// </summary>
        public static (string, string) GetWakeDurationText(Context context, DateTime sleepEnd)
        {
            var duration = TimeSpanHelper.GetDuration(sleepEnd, NodaTimeHelper.Now);

            return (context.GetText(Resource.String.widget_wake), GetDurationString(context, duration));
        }

        public static (string, string) GetEmptySleepsText(Context context)
        {
            return (context.GetText(Resource.String.widget_warning), context.GetText(Resource.String.duration_not_available));
        }

        public static (string, string) GetBigEmptySleepsText(Context context)
        {
            // Unlike GetEmptySleepsText, the not-available text is the title here and the value is
            // left empty.
            return (context.GetText(Resource.String.duration_not_available), string.Empty);
        }

        public static (string, string) GetNoProfileText(Context context)
        {
            return (context.GetText(Resource.String.widget_warning), context.GetText(Resource.String.widget_no_child));
        }

        public static (string, string) GetEventsNoData(Context context)
        {
            return (context.GetText(Resource.String.widget_events), context.GetText(Resource.String.widget_no_data));
        }

        public static (string, string) GetEventsLongTime(Context context)
        {
            return (context.GetText(Resource.String.widget_events), context.GetText(Resource.String.widget_events_long_time));
        }
        
        public static string GetButtonText(Context context, SleepDto lastSleep)
        {
            // No sleep yet, or a finished sleep (EndTime set), gives the start label; only an open
            // sleep gives the stop label.
            return lastSleep != null ? context.GetText(lastSleep.EndTime.HasValue ? Resource.String.widget_start_sleep : Resource.String.widget_stop_sleep) : context.GetText(Resource.String.widget_start_sleep);
        }

        public static string GetContinueButtonText(Context context)
        {
            return context.GetText(Resource.String.widget_continue_sleep);
        }

        public static string GetIntentAction(SleepDto lastSleep)
        {
            // Mirrors GetButtonText: null or ended sleep maps to the start action and an open
            // sleep to the stop action.
            return lastSleep != null ? (lastSleep.EndTime.HasValue ? PendingIntentActions.StartSleepAction : PendingIntentActions.StopSleepAction) : PendingIntentActions.StartSleepAction;
        }
        
        public static string GetDurationString(Context context, TimeSpan duration)
        {
            StringBuilder sb = new StringBuilder();

            if (duration.IsGreatThanZero())
            {
                if (duration.HasHours(0))
                {
                    // TotalHours is truncated, so days fold into hours: 1 day 2 h 5 min gives 26
                    // here, not 2.
                    int hoursValue = (int)duration.TotalHours;
                    sb.Append(hoursValue.ToString() + " " + GetHoursDurationNominative(context, hoursValue));
                }

                // Minutes is the 0–59 component and seconds are dropped, so 1 h 0 min 40 s yields
                // only the hour part.
                if (duration.Minutes != 0)
                {
                    // Adds the separator only when an hour part is already present.
                    if (sb.Length > 0)
                        sb.Append(" ");

                    sb.Append(duration.Minutes.ToString() + " " + GetMinutesDurationNominative(context, duration.Minutes));
                }
            }

            // Covers every case that appended nothing, such as a span that fails the positive
            // check or one with no hours and zero minutes.
            if (sb.Length == 0)
            {
                sb.Append(context.GetText(Resource.String.duration_less_minute));
            }

            return sb.ToString();
        }

        public static string GetEventString(Context context)
        {
            return context.GetText(Resource.String.widget_event);
        }

        private static string GetHoursDurationNominative(Context context, int value)
        {
            // Passes the three stored forms (for 1, 2 and 5) so the helper can pick the one that
            // agrees with the number.
            return TextPluralHelper.GetPluralForm(value, context.GetText(Resource.String.hour_nominative_1), context.GetText(Resource.String.hour_nominative_2), context.GetText(Resource.String.hour_nominative_5));
        }

        private static string GetMinutesDurationNominative(Context context, int value)
        {
            return TextPluralHelper.GetPluralForm(value, context.GetText(Resource.String.minute_nominative_1), context.GetText(Resource.String.minute_nominative_2), context.GetText(Resource.String.minute_nominative_5));
        }
    }
}
