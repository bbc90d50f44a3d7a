/*
 * Chooses the sleep-list strategy from the DayCalculation setting, which is read on each call.
 * Midnight gets the midnight strategy, and any other value falls through to the last-night
 * strategy.
 */
using BabySleepTracker.Data.Infrastructure.Settings;
using BabySleepTracker.Infrastructure.Strategies;

namespace BabySleepTracker.Infrastructure.Factories
{
    public static class SleepListStrategyFactory
    {
        public static ISleepListStrategy CreateStrategy()
        {
            return AppSettings.DayCalculation switch
            {
                DayCalculationTypeEnum.Midnight => new MidnightSleepListStrategy(),
                _ => new LastNightSleepListStrategy()
            };
        }
    }
}
