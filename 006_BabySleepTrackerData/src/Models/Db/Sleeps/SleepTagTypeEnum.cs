/*
 * Tags a sleep entry; an unset value reads as Neutral.
 */
namespace BabySleepTracker.Data.Models.Db.Sleeps
{
    public enum SleepTagTypeEnum
    {
        Neutral = 0,
        Positive = 1,
        /// <summary>
        /// Negative is 2 here but 1 in DayStatusEnum.
        /// </summary>
        Negative = 2
    }
}
