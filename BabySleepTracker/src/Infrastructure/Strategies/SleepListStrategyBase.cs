/*
 * Shared base for sleep-list strategies: subclasses supply list generation and display ordering,
 * and two static helpers do the common work. GetSleepList turns ordered sleeps into alternating
 * sleep and wake entries stamped with one presentation date. ProcessNumbering assigns Order to
 * sleep cells according to SleepListPreferences.SleepNumberingType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Areas.Sleeps.SleepList.ViewModels.Items;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Infrastructure.DtoConverters;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Settings;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Infrastructure.Strategies
{
    public abstract class SleepListStrategyBase : ISleepListStrategy
    {
        public abstract IReadOnlyList<ISleepOrWakeDto> GenerateSleepList(DateTime date,
            IReadOnlyList<SleepDto> sleepsDate, IReadOnlyList<SleepDto> sleepsLastDate, SleepDto firstSleepNextDate);

        public abstract IReadOnlyCollection<object> SetTimeLabelsAndOrder(object state);

        /// <summary>
        /// Sleeps must arrive ordered by start, because each wake runs from one sleep's end to the
        /// next entry's start; n sleeps give n-1 wakes, and an empty input gives an empty list.
        /// </summary>
        protected static IEnumerable<ISleepOrWakeDto> GetSleepList(DateTime date, IReadOnlyCollection<SleepDto> orderedSleeps)
        {
            var sleepList = new List<ISleepOrWakeDto>();
            
            for (var i = 0; i < orderedSleeps.Count; i++)
            {
                var currentSleep = orderedSleeps.ElementAt(i);

                var presentation = SleepDtoConverter.DbToDto(currentSleep);
                
                // Every entry gets the requested date, including a sleep that started the day
                // before.
                presentation.PresentationDate = date;
                
                sleepList.Add(presentation);
                
                if (i < orderedSleeps.Count - 1)
                {
                    // A sleep with no end yields default(DateTime), which then becomes the wake's
                    // start.
                    var currentSleepEndTime = currentSleep.EndTime.GetValueOrDefault();

                    DateTime wakeEndTime;
                    
                    bool isNight;
                    
                    var nextSleep = orderedSleeps.ElementAtOrDefault(i + 1);
                    
                    if (nextSleep != null)
                    {
                        wakeEndTime = nextSleep.StartTime;
                        
                        // A wake counts as night only when both neighbouring sleeps are night, so
                        // a night sleep followed by a day sleep gives a day wake.
                        isNight = currentSleep.IsNight && nextSleep.IsNight;
                    }
                    else
                    {
                        wakeEndTime = NodaTimeHelper.Now;
                        
                        isNight = NightTimeHelper.IsNightTime(currentSleepEndTime.TimeOfDay);
                    }

                    var wakePresentation = new WakePresentationDto(currentSleepEndTime, wakeEndTime, isNight)
                    {
                        PresentationDate = date
                    };

                    sleepList.Add(wakePresentation);
                }
            }

            return sleepList;
        }

        /// <summary>
        /// Walks the cells in the given order and overwrites Order; the numbering type is read
        /// again from preferences for each item.
        /// </summary>
        protected static void ProcessNumbering(IReadOnlyList<SleepCellItem> result)
        {
            var separateNormalCounter = 0;

            var separateNightCounter = 0;

            for (var i = 0; i < result.Count; i++)
            {
                var sleepItem = result[i];
                
                switch (SleepListPreferences.SleepNumberingType)
                {
                    // Numbers by position, so all sleeps share one sequence: day, day, night, day
                    // get 1, 2, 3, 4.
                    case SleepNumberingTypeEnum.EndToEnd:
                        
                        sleepItem.Order = i + 1;
                        
                        break;
                    
                    // Keeps one counter for night cells and one for the rest: day, day, night, day
                    // get 1, 2, 1, 3.
                    case SleepNumberingTypeEnum.Separate:
                        
                        if (sleepItem.IsNight)
                        {
                            separateNightCounter++;
                            
                            sleepItem.Order = separateNightCounter;
                        }
                        else
                        {
                            separateNormalCounter++;
                            
                            sleepItem.Order = separateNormalCounter;
                        }

                        break;
                    
                    // Any other type, including None, leaves Order unchanged.
                    default:
                        continue;
                }
            }
        }
    }
}
