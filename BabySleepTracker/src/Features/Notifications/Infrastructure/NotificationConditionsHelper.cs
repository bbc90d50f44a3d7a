/*
 * Keeps the list of notification conditions as one JSON string in NotificationsPreferences. Every
 * member reads the whole list from there, changes it in memory and writes the whole list back. Get
 * filters by starting point and sleep type and orders the result. GetMaxId gives the highest
 * stored notification id, so callers can number new notifications above it. Because each read of
 * Conditions deserializes a new list, a change must be kept in a local variable and assigned back,
 * as the mutating methods do.
 */
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Features.Notifications.Models;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using Plugin.LocalNotification.Platforms.Shared;

namespace BabySleepTracker.Features.Notifications.Infrastructure
{
    public static class NotificationConditionsHelper
    {
        /// <summary>
        /// Each get returns a freshly deserialized list, so edits to it are lost unless the list is
        /// assigned back; a null deserialization result becomes an empty list.
        /// </summary>
        private static List<NotificationCondition> Conditions
        {
            get => JsonHelper.Deserialize<List<NotificationCondition>>(NotificationsPreferences.NotificationConditions) ?? new List<NotificationCondition>();
            set
            {
                // Assigning null stores an empty list rather than null, so later reads always
                // deserialize to a list.
                if (value == null)
                {
                    value = new List<NotificationCondition>();
                }

                NotificationsPreferences.NotificationConditions = JsonHelper.Serialize(value);
            }
        }
        
        public static IReadOnlyList<NotificationCondition> Get
            (NotificationsStartingPointEnum? startingPoint = null, NotificationConditionSleepTypeEnum? sleepType = null)
        {
            IEnumerable<NotificationCondition> enumerable = Conditions?.AsEnumerable() ?? new List<NotificationCondition>();

            if (startingPoint.HasValue)
            {
                // The conditions store their fields as ints, so the enum is cast before comparing.
                enumerable = enumerable.Where(x => x.StartingPoint == (int) startingPoint.Value);
            }

            if (sleepType.HasValue)
            {
                // The sleep type filter is matched against the SleepTime field.
                enumerable = enumerable.Where(x => x.SleepTime == (int) sleepType.Value);
            }

            // Ordered by the Interval string; ToArray returns a snapshot that later preference
            // writes do not change.
            return enumerable.OrderBy(x => x.Interval).ToArray();
        }

        public static int GetMaxId()
        {
            List<NotificationCondition> conditions = Conditions;
            
            // An empty list gives 0, so a caller that increments before use starts numbering at 1.
            return conditions.Any() ? conditions.Max(x => x.NotificationId) : 0;
        }

        public static void AddCondition(NotificationCondition condition)
        {
            List<NotificationCondition> conditions = Conditions;
            
            conditions.Add(condition);

            Conditions = conditions;
        }
        
        public static void UpdateCondition(NotificationCondition condition)
        {
            List<NotificationCondition> conditions = Conditions;

            // The stored item is found by these four fields, not by NotificationId, so the passed
            // condition can carry a new id and still replace its stored copy.
            NotificationCondition conditionToRemove =
                conditions.Find(x =>
                                    x.StartingPoint == condition.StartingPoint
                                    && x.SleepTime == condition.SleepTime
                                    && x.Interval == condition.Interval
                                    && x.SleepNumber == condition.SleepNumber);

            // When no stored condition matches, nothing is written.
            if (conditionToRemove != null)
            {
                conditions.Remove(conditionToRemove);
                // The replacement is appended, so list order changes; Get orders its result again.
                conditions.Add(condition);

                Conditions = conditions;
            }
        }
        
        public static void RemoveCondition(NotificationCondition condition)
        {
            if (condition == null)
            {
                return;
            }
            
            List<NotificationCondition> conditions = Conditions;
            
            // The list was just deserialized, so the passed instance is matched through
            // NotificationCondition's equality, not by being the same object as a stored item.
            conditions.Remove(condition);

            Conditions = conditions;
        }
        
        public static void CancelNotifications(IEnumerable<string> ids)
        {
            foreach (string id in ids)
            {
                // Ids that are not integers are skipped without error.
                if (int.TryParse(id, out int number))
                {
                    LocalNotificationCenter.Current.Cancel(number);
                }
            }
        }
    }
}
